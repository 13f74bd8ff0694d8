/*
 * Measures nested execution times as a tree of Time nodes and shows the totals in a message box.
 * Start on the manager opens a root timer when none is active, and otherwise a child of the active
 * one, then makes that timer active. Stop adds the elapsed ticks to the active or given node and
 * moves back to its parent, so Start and Stop calls need to pair in nesting order. A timer
 * restarted under the same parent with the same name is reused, so repeated runs accumulate into
 * its Total. Show prints every tree indented and then the sum of the root totals.
 */
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System;
using System.Globalization;

namespace MireMex.Managers
{
   public class Time
   {
      Time parent;

      public Time Parent
      {
         get { return parent; }
         set { parent = value; }
      }

      string name;

      public string Name
      {
         get { return name; }
         set { name = value; }
      }
      long total;

      public long Total
      {
         get { return total; }
         set { total = value; }
      }
      long begin;

      public long Begin
      {
         get { return begin; }
         set { begin = value; }
      }

      Dictionary<string, Time> subtimes;

      public Dictionary<string, Time> Subtimes
      {
         get { return subtimes; }
         set { subtimes = value; }
      }

      public Time(Time _parent, string _name, long _begin)
      {
         parent = _parent;
         name = _name;
         total = 0;
         begin = _begin;
         subtimes = new Dictionary<string, Time>();
      }

      public Time StartSubtime(string name)
      {
         if (subtimes.ContainsKey(name))
         {
            // Restarting only resets Begin; the accumulated Total is kept.
            subtimes[name].Begin = DateTime.Now.Ticks;
         }
         else
         {
            subtimes.Add(name, new Time(this, name, DateTime.Now.Ticks));
         }

         return subtimes[name];
      }

      public void StopSubtimes()
      {
         foreach (Time time in subtimes.Values)
         {
            // Deeper timers are closed first, so every still-open descendant gets its elapsed time
            // before the parent is stopped.
            time.StopSubtimes();

            // A nonzero Begin marks a running timer, and zero marks one that is already stopped.
            if (time.Begin > 0)
            {
               time.Total += DateTime.Now.Ticks - time.Begin;
               time.Begin = 0;
            }
         }
      }

      /// <summary>
      /// Reports the ticks elapsed since Begin without changing any state.
      /// </summary>
      public long End()
      {
         return DateTime.Now.Ticks - begin;
      }

      public void Summary(StringBuilder sb, int indent)
      {
         TimeSpan timeSpan = new TimeSpan(total);
         string tabs = "";

         for (int i = 0; i < indent; i++)
            tabs += "  ";

         // Only the Seconds and Milliseconds components are used, so a total of 65.25 s prints as
         // "5:250".
         string seconds = timeSpan.Seconds.ToString();
         string milliseconds = timeSpan.Milliseconds.ToString();

         // Pads milliseconds to three digits, e.g. 7 becomes "007".
         while (milliseconds.Length < 3)
         {
            milliseconds = "0" + milliseconds;
         }

         sb.AppendLine(tabs + name + "- " + seconds + ":" + milliseconds);
         indent++;

         foreach (Time tcz in subtimes.Values)
         {
            tcz.Summary(sb, indent);
         }
      }
   }

   public class MenadzerCzasowWykonania
   {
      private static MenadzerCzasowWykonania _instance;
      public static MenadzerCzasowWykonania Instance => _instance ?? (_instance = new MenadzerCzasowWykonania());

      private Time _current;
      private readonly Dictionary<string, Time> _times;

      private MenadzerCzasowWykonania()
      {
         _times = new Dictionary<string, Time>();
      }

      public void Init()
      {
         _times.Clear();
      }

      public Time Start(string name)
      {
         if (_current == null)
         {
            if (_times.ContainsKey(name))
            {
               _current = _times[name];
               _current.Begin = DateTime.Now.Ticks;
            }
            else
            {
               _current = new Time(null, name, DateTime.Now.Ticks);
               _times.Add(name, _current);
            }
         }
         else
         {
            _current = _current.StartSubtime(name);
         }

         return _current;
      }

      public void Stop(Time current)
      {
         // Passing a node closes its open subtimers and makes it active, so stopping an outer
         // timer also unwinds the inner ones.
         if (current != null)
         {
            current.StopSubtimes();
            _current = current;
         }

         // Stop is ignored when no timer is active.
         if (_current == null)
            return;

         _current.Total += DateTime.Now.Ticks - _current.Begin;
         _current.Begin = 0;
         // A root's parent is null, so the next Start after a root stops opens a new root.
         _current = _current.Parent;
      }

      public void Stop()
      {
         Stop(null);
      }

      public void Show()
      {
         StringBuilder builder = new StringBuilder();
         long duration = 0;

         foreach (Time tcz in _times.Values)
         {
            tcz.Summary(builder, 0);
            // Only the root totals are summed, because a child's time already falls within its
            // parent's measured span.
            duration += tcz.Total;
         }

         TimeSpan timeSpan = new TimeSpan(duration);

         string seconds = timeSpan.Seconds.ToString(CultureInfo.InvariantCulture);
         string milliseconds = timeSpan.Milliseconds.ToString(CultureInfo.InvariantCulture);

         while (milliseconds.Length < 3)
         {
            milliseconds = "0" + milliseconds;
         }

         builder.AppendLine("Sumaryczny czas Xelfina - " + seconds + ":" + milliseconds);

         MessageBox.Show(builder.ToString());
      }
   }
}

/*
 * Keeps process-wide lists of callbacks that run before and after a publication step, plus a small
 * holder for a CultureInfo value. Public events forward each handler to an internal event, which
 * merges it into a shared multicast field using a lock-free compare-exchange loop. The public
 * events also record each handler in a list, so the clear methods can later subtract them again.
 * The invoke methods read the merged field: before-hooks vote on whether to proceed, and
 * after-hooks are notified of the outcome.
 */
using System;
using System.Collections.Generic;

namespace Ixdavel
{
    //helper class for hold current language
    public class State
    {
        public System.Globalization.CultureInfo Result { get; set; }
    }

    /// <summary>
    /// Defines hooks invoked before and after publication
    /// </summary>
    public static class BIHooks
    {
        // Delegates
        public delegate bool OnPublikacjaBeforeHook(string functionName, string sourceName);
        public delegate void OnPublikacjaAfterHook(string functionName, string sourceName, bool success, bool connectionFailed);

        /// <summary>
        /// Records each handler added through the public event, including duplicates, so the clear
        /// methods can subtract them from the merged delegate one by one.
        /// </summary>
        private static readonly List<OnPublikacjaBeforeHook> PublikacjaBeforeHookDelegates = new List<OnPublikacjaBeforeHook>();
        private static readonly List<OnPublikacjaAfterHook> PublikacjaAfterHookDelegates = new List<OnPublikacjaAfterHook>();

        /// <summary>
        /// Merged multicast delegate that the invoke methods read; it is written only by the
        /// compare-exchange loops below.
        /// </summary>
        private static OnPublikacjaBeforeHook _onPublikacjaBeforeHook;
        private static OnPublikacjaAfterHook _onPublikacjaAfterHook;

        public static event OnPublikacjaBeforeHook PublikacjaBeforeHookInternal
        {
            add
            {
                // The handler is combined onto a snapshot and stored only if the field still holds
                // that snapshot. If another thread changed the field in between, CompareExchange
                // returns the newer value and the loop retries with it.
                OnPublikacjaBeforeHook oldHandler, handler = _onPublikacjaBeforeHook;
                do
                {
                    oldHandler = handler;
                    OnPublikacjaBeforeHook newHandler = (OnPublikacjaBeforeHook) Delegate.Combine(oldHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref _onPublikacjaBeforeHook, newHandler, oldHandler);
                }
                while (handler != oldHandler);
            }
            remove
            {
                OnPublikacjaBeforeHook oldHandler, handler = _onPublikacjaBeforeHook;
                do
                {
                    oldHandler = handler;
                    // Delegate.Remove takes out the last occurrence of value. If value is absent,
                    // the result equals the snapshot, so the exchange just writes it back.
                    OnPublikacjaBeforeHook newHandler = (OnPublikacjaBeforeHook) Delegate.Remove(oldHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref _onPublikacjaBeforeHook, newHandler, oldHandler);
                }
                while (handler != oldHandler);
            }
        }

        public static event OnPublikacjaAfterHook PublikacjaAfterHookInternal
        {
            add
            {
                OnPublikacjaAfterHook oldHandler, handler = _onPublikacjaAfterHook;
                do
                {
                    oldHandler = handler;
                    OnPublikacjaAfterHook newHandler = (OnPublikacjaAfterHook) Delegate.Combine(oldHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref _onPublikacjaAfterHook, newHandler, oldHandler);
                }
                while (handler != oldHandler);
            }
            remove
            {
                OnPublikacjaAfterHook oldHandler, handler = _onPublikacjaAfterHook;
                do
                {
                    oldHandler = handler;
                    OnPublikacjaAfterHook newHandler = (OnPublikacjaAfterHook) Delegate.Remove(oldHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref _onPublikacjaAfterHook, newHandler, oldHandler);
                }
                while (handler != oldHandler);
            }
        }

        public static event OnPublikacjaBeforeHook PublikacjaBeforeHook
        {
            add
            {
                // Subscribing the same handler twice adds it twice both here and to the list, so
                // it must be removed twice.
                PublikacjaBeforeHookInternal += value;
                PublikacjaBeforeHookDelegates.Add(value);
            }
            remove
            {
                PublikacjaBeforeHookInternal -= value;
                // List.Remove drops only the first matching entry, so one removal balances one
                // earlier add.
                PublikacjaBeforeHookDelegates.Remove(value);
            }
        }

        public static event OnPublikacjaAfterHook PublikacjaAfterHook
        {
            add
            {
                PublikacjaAfterHookInternal += value;
                PublikacjaAfterHookDelegates.Add(value);
            }
            remove
            {
                PublikacjaAfterHookInternal -= value;
                PublikacjaAfterHookDelegates.Remove(value);
            }
        }

        // Invoke methods
        public static bool InvokePublikacjaBeforeHook(string functionName, string sourceName)
        {
            // With several before-hooks, every handler is invoked and any one returning false
            // blocks publication; no handlers means publication is allowed.
            var hook = _onPublikacjaBeforeHook;
            // For example, handlers returning true, false and true give false. All three still
            // run, because the compound assignment does not short-circuit the calls.
            if (hook == null) return true;
            bool allowed = true;
            foreach (OnPublikacjaBeforeHook h in hook.GetInvocationList())
                allowed &= h(functionName, sourceName);
            return allowed;
        }

        public static void InvokePublikacjaAfterHook(string functionName, string sourceName, bool success, bool connectionFailed = false)
        {
            // The field is read once, so a concurrent unsubscribe cannot null it between the check
            // and the call. Handlers run in subscription order, and an exception in one stops the
            // rest.
            _onPublikacjaAfterHook?.Invoke(functionName, sourceName, success, connectionFailed);
        }

        // Clear methods
        public static void ClearPublikacjaBeforeHook()
        {
            // Only handlers added through the public event are subtracted; ones added directly to
            // the internal event stay subscribed.
            foreach (var handler in PublikacjaBeforeHookDelegates)
            {
                PublikacjaBeforeHookInternal -= handler;
            }
            // The list is emptied after the loop rather than inside it, because changing a List
            // while enumerating it throws.
            PublikacjaBeforeHookDelegates.Clear();
        }

        public static void ClearPublikacjaAfterHook()
        {
            foreach (var handler in PublikacjaAfterHookDelegates)
            {
                PublikacjaAfterHookInternal -= handler;
            }
            PublikacjaAfterHookDelegates.Clear();
        }
    }
}

/*
 * Models a scheduler job for one script and its triggers as thin wrappers over LINQ to XML.
 * IxdavelZadanie wraps a Zadanie element with Nazwa and SkryptId attributes and Trigger children,
 * and IxdavelTrigger wraps one Trigger element. Properties read and write the XAttribute objects
 * themselves, so every change shows at once in the XML that Zadanie returns. IxdavelZadanie also
 * keeps its triggers in a dictionary keyed by Id, and DodajTrigger and UsunTrigger change that
 * dictionary and the XML together. Each trigger turns its type, time and attribute lists into
 * Polish text through Opis and GenerujOpis.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace SolsaVia
{
    /// <summary>
    /// Klasa reprezentuje schedulera dla pojedynczego skryptu VBA.
    /// </summary>
    public class IxdavelZadanie
    {
        /// <summary>
        /// These attributes are the ones inside _zadanie, so setting a property edits the element
        /// directly.
        /// </summary>
        private readonly XAttribute _skryptId;
        private readonly XAttribute _nazwa;
        private readonly XElement _zadanie;
        /// <summary>
        /// Mirrors the Trigger children of _zadanie by Id. Add and remove triggers only through
        /// DodajTrigger and UsunTrigger to keep both in step.
        /// </summary>
        private readonly Dictionary<int, IxdavelTrigger> _triggery;

        public int SkryptId
        {
            // An empty attribute reads as 0. Otherwise int.Parse uses the current culture, so text
            // that is not a number throws FormatException.
            get { return !string.IsNullOrEmpty(_skryptId.Value) ? int.Parse(_skryptId.Value) : 0; }
            set { _skryptId.Value = value.ToString(CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// Nazwa zadania schedulera. Brak gwarancji unikatowości.
        /// </summary>
        public string Nazwa {
            get { return _nazwa.Value; }
            // Null or empty values are ignored, and the old name stays.
            set { if(!string.IsNullOrEmpty(value)) _nazwa.Value = value;}
        }

        /// <summary>
        /// XML representujący IxdavelZadanie. Do użytku przez inne klasy, do wglądu dla użytkownika.
        /// </summary>
        public string Zadanie
        {
            get { return _zadanie.ToString(); }
        }

        /// <summary>
        /// Odwołanie do triggera po jego id.
        /// </summary>
        /// <param name="idTrigger"></param>
        /// <returns>IxdavelTrigger, wyjątek gdy brak triggera</returns>
        public IxdavelTrigger this[int idTrigger]
        {
            get 
            {
                if(_triggery.ContainsKey(idTrigger)) return _triggery[idTrigger];
                else throw new ApplicationException("Trigger o podanym Id nie istnieje");
            }
        }

        public List<OpisTriggera> OpisTriggerow
        {
            // One description per trigger, in the dictionary's enumeration order.
            get { return _triggery.Values.Select(trigger => trigger.GenerujOpis()).ToList(); }
        }

        public int LiczbaTriggerow
        {
            get { return _triggery.Count; }
        }

        /// <summary>
        /// Tworzy nowe zadanie dla schedulera.
        /// </summary>
        /// <param name="skryptId">Id skryptu w bazie schedulera</param>
        public IxdavelZadanie(string skryptId)
        {
            // The name starts empty. The id is kept as given, so a null skryptId makes the
            // XAttribute constructor throw.
            _nazwa = new XAttribute("Nazwa", string.Empty);
            _skryptId = new XAttribute("SkryptId", skryptId);
            _zadanie = new XElement("Zadanie",
                                    _nazwa,
                                    _skryptId);
            _triggery = new Dictionary<int, IxdavelTrigger>();
        }

        /// <summary>
        /// Tworzy nowe zadanie na podstawie xmla z bazy
        /// </summary>
        /// <param name="zadanie">XElement zadania</param>
        public IxdavelZadanie(XElement zadanie)
        {
            // Wraps the element itself. A missing SkryptId or Nazwa attribute leaves its field
            // null, and the matching property then throws.
            _zadanie = zadanie;
            _skryptId = zadanie.Attribute("SkryptId");
            _nazwa = zadanie.Attribute("Nazwa");
            _triggery = new Dictionary<int, IxdavelTrigger>();
            // Each Trigger child must carry a distinct Id; a repeat makes Dictionary.Add throw
            // ArgumentException.
            foreach(var trigger in zadanie.Elements("Trigger").Select(trigger => new IxdavelTrigger(trigger)))
                _triggery.Add(trigger.Id, trigger);
        }

        /// <summary>
        /// The Where lambda reads id as it changes during enumeration, so the result is one past
        /// the largest key, or 1 when no key is 1 or more. Keys 1 and 3 give 1 to 2, then 3 is at
        /// least 2 and gives 4; gaps are not reused.
        /// </summary>
        protected int ZnajdzKolejnyIdTriggera()
        {
            int id = 1;
            foreach (int x in _triggery.Keys.Where(x => x >= id))
                id = x + 1;
            return id;
        }

        /// <summary>
        /// Tworzy i dodaje trigger do zadania.
        /// </summary>
        /// <param name="typTriggera"></param>
        /// <param name="czasWykonania"></param>
        /// <param name="stanTriggera"></param>
        /// <param name="atrybutyTriggera"></param>
        /// <returns>Id nowego triggera</returns>
        public int DodajTrigger(TypTriggera typTriggera, DateTime czasWykonania, StanTriggera stanTriggera,
                                Dictionary<string, List<string>> atrybutyTriggera)
        {
            
            var id = ZnajdzKolejnyIdTriggera();

            // The AtrybutyTriggera setter runs before anything is added, so a null dictionary
            // throws and leaves the job unchanged; a non-null one is kept by reference.
            var trigger = new IxdavelTrigger(typTriggera, id, stanTriggera, czasWykonania)
                {
                    AtrybutyTriggera = atrybutyTriggera
                };

            _triggery.Add(id, trigger);
            // Appending to _zadanie makes the trigger part of the job's XML, so the dictionary and
            // the XML both hold it.
            _zadanie.Add(trigger.Trigger);
            return id;
        }

        public void UsunTrigger(int triggerId)
        {
            // An unknown Id is ignored. Otherwise the element leaves the XML first, and then the
            // dictionary entry is removed.
            if (!_triggery.ContainsKey(triggerId)) return;
            this[triggerId].Trigger.Remove();
            _triggery.Remove(triggerId);
        }
    }

    /// <summary>
    /// Enkapsuluje dane z pojedyńczego Triggera w schedulerze
    /// </summary>
    public class IxdavelTrigger
    {
        /// <summary>
        /// All four attributes belong to _trigger, so the properties read and write the element's
        /// XML directly.
        /// </summary>
        private readonly XAttribute _typTriggera;
        private readonly XAttribute _stanTriggera;
        private readonly XAttribute _id;
        private readonly XAttribute _czasWykonania;
        private readonly XElement _trigger;
        private Dictionary<string, List<string>> _atrybutyTriggera;
        /// <summary>
        /// możliwe nazwy triggerów: Jednorazowy, Codzienny, Cotygodniowy, Comiesieczny
        /// </summary>
        public TypTriggera Nazwa
        {
            // Enum.Parse needs the stored text to match a member name exactly, case included, and
            // throws otherwise.
            get { return (TypTriggera)Enum.Parse(typeof(TypTriggera), _typTriggera.Value); }
            set { _typTriggera.Value = value.ToString(); }
        }

        /// <summary>
        /// Stan Triggera w systemie Schedulera.
        /// </summary>
        public StanTriggera StanTriggera
        {
            // Stored as the enum's integer. Parsing uses the current culture while writing uses
            // the invariant one, and the cast accepts numbers with no matching member.
            get { return (StanTriggera)int.Parse(_stanTriggera.Value); }
            set { _stanTriggera.Value = ((int)value).ToString(CultureInfo.InvariantCulture); }
        }
        
        public int Id
        {
            // Fixed at creation; there is no setter.
            get { return int.Parse(_id.Value); }
        }
        public DateTime CzasWykonania
        {
            // Written in the invariant culture's general format, which keeps whole seconds and
            // drops any fraction; reading must use the same culture.
            get { return DateTime.Parse(_czasWykonania.Value, CultureInfo.InvariantCulture); }
            set { _czasWykonania.Value = value.ToString(CultureInfo.InvariantCulture); }
        }
        public XElement Trigger
        {
            get { return _trigger; }
        }
        public Dictionary<string, List<string>> AtrybutyTriggera
        {
            get { return _atrybutyTriggera; }
            set
            {
                // Rebuilds the trigger's child elements: each key becomes an element and each of
                // its values a Wartosc child, so Dni with the one value 2 gives a Dni element
                // holding one Wartosc element with text 2. Attributes stay, since RemoveNodes
                // removes only child nodes.
                if (value != null)
                {
                    _trigger.RemoveNodes();
                    foreach (var n in value.Keys)
                    {
                        var atrybut = new XElement(n);
                        foreach (var a in value[n]) atrybut.Add(new XElement("Wartosc", a));
                        _trigger.Add(atrybut);
                    }
                    // The previous dictionary object is emptied and the new one is kept by
                    // reference. Later edits to it are not written to the XML until it is set
                    // again.
                    _atrybutyTriggera.Clear();
                    _atrybutyTriggera = value;
                }
                else throw new ApplicationException("Atrybuty triggera muszą istnieć");
            }
        }
        public string Opis
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                // Times and dates use the current culture's short formats.
                sb.Append("O godzinie " + CzasWykonania.ToShortTimeString());
                
                switch (Nazwa)
                {
                    case (TypTriggera.Jednorazowy):
                        sb.Append(" w dniu " + CzasWykonania.ToShortDateString());
                        break;
                    case (TypTriggera.Codzienny):
                        // Each case reads fixed keys. A missing key throws KeyNotFoundException,
                        // and Dni or Tygodni need at least one value here.
                        sb.Append(" co " + _atrybutyTriggera["Dni"][0] + " dni");
                        sb.Append(", data początkowa: " + CzasWykonania.ToShortDateString());
                        break;
                    case (TypTriggera.Cotygodniowy):
                        sb.Append(", dzień: ");
                        // Each value is followed by a comma and space, so DniTygodnia Pon, Wt with
                        // Tygodni 1 gives ", dzień: Pon, Wt, odstęp w tygodniach: 1" before the
                        // start date.
                        foreach (string dzien in _atrybutyTriggera["DniTygodnia"])
                        {
                            sb.Append(dzien + ", ");
                        }
                        sb.Append("odstęp w tygodniach: " + _atrybutyTriggera["Tygodni"][0]);
                        sb.Append(", data początkowa: " + CzasWykonania.ToShortDateString());
                        break;
                    case (TypTriggera.Comiesieczny):
                        // The presence of DniMiesiaca alone picks the form. The other form needs
                        // Dni, DniTygodnia and Miesiace.
                        if (_atrybutyTriggera.ContainsKey("DniMiesiaca")) // uruchamiany w konkretne dni miesiaca
                        {
                            sb.Append(", dzień: ");
                            foreach (string dni in _atrybutyTriggera["DniMiesiaca"]) sb.Append(dni + ", ");
                            sb.Append("miesiąc ");
                            foreach(string miesiac in _atrybutyTriggera["Miesiace"])
                            {
                                sb.Append(miesiac + ", ");
                            }
                            sb.Append("data początkowa: " + CzasWykonania.ToShortDateString());
                        }
                        else // uruchamiany we wskazane tygodnie w miesiacu i konkretny dzien tygodnia
                        {
                            sb.Append(" uruchamiane w tygodniu ");
                            foreach (string tydzien in _atrybutyTriggera["Dni"]) sb.Append(tydzien + ", ");
                            sb.Append("dzień: ");
                            foreach (string dzienTygodnia in _atrybutyTriggera["DniTygodnia"])
                                sb.Append(dzienTygodnia + ", ");
                            sb.Append("miesiąc: ");
                            foreach (string miesiac in _atrybutyTriggera["Miesiace"])
                            {
                                sb.Append(miesiac + ", ");
                            }
                            sb.Append("data początkowa: " + CzasWykonania.ToShortDateString());
                        }
                        break;
                    
                }
                return sb.ToString();
            }
        }
        
        /// <summary>
        /// Tworzy obiekt triggera.
        /// </summary>
        /// <param name="trigger"></param>
        public IxdavelTrigger(XElement trigger)
        {
            // Wraps the given element. Each child element becomes a key named by its local name,
            // holding the texts of its Wartosc children; a repeated child name makes Add throw.
            // Missing attributes leave fields null, so the matching properties throw.
            _trigger = trigger;
            _typTriggera = trigger.Attribute("Typ");
            _id = trigger.Attribute("Id");
            _stanTriggera = trigger.Attribute("Stan");
            _czasWykonania = trigger.Attribute("CzasWykonania");
            _atrybutyTriggera = new Dictionary<string, List<string>>();
            foreach (XElement atrybut in trigger.Elements())
            {
                var wartosci = atrybut.Elements("Wartosc").Select(wartosc => wartosc.Value).ToList();
                _atrybutyTriggera.Add(atrybut.Name.LocalName, wartosci);
            }
        }

        /// <summary>
        /// Tworzy  nowy trigger.
        /// </summary>
        /// <param name="typTriggera"></param>
        /// <param name="id"></param>
        /// <param name="stanTriggera"></param>
        /// <param name="czasWykonania"></param>
        public IxdavelTrigger(TypTriggera typTriggera,
                             int id,
                             StanTriggera stanTriggera,
                             DateTime czasWykonania)
        {
            
            // Attributes are written in the order Typ, Stan, Id, CzasWykonania. The element starts
            // with no children and an empty attribute dictionary.
            _typTriggera = new XAttribute("Typ", typTriggera.ToString());
            _id = new XAttribute("Id", id);
            _stanTriggera = new XAttribute("Stan",((int)stanTriggera).ToString(CultureInfo.InvariantCulture));
            _czasWykonania = new XAttribute("CzasWykonania",czasWykonania.ToString(CultureInfo.InvariantCulture));
            _trigger = new XElement("Trigger",
                                    _typTriggera,
                                    _stanTriggera,
                                    _id,
                                    _czasWykonania);
            _atrybutyTriggera = new Dictionary<string, List<string>>();
        }

        public OpisTriggera GenerujOpis()
        {
            // Takes a snapshot as strings, with StanTriggera as the enum name. Opis needs the keys
            // its trigger type reads.
            var opis = new OpisTriggera
                {
                    Id = Id.ToString(CultureInfo.InvariantCulture),
                    StanTriggera = StanTriggera.ToString(),
                    Nazwa = Nazwa.ToString(),
                    Opis = Opis
                };
            return opis;
        }

        public static void KopiujAtrybuty(Dictionary<string, List<string>> zrodlo,
                         out Dictionary<string, List<string>> wynik)
        {
            // A null source gives null. Otherwise every list is copied, so changing the copy's
            // lists leaves the source alone, while the strings themselves are shared.
            wynik = null;
            if (zrodlo == null) return;

            wynik = zrodlo.Keys.ToDictionary(key => key,
                                             key =>
                                             new List<string>(zrodlo[key]));

        }

    }
}

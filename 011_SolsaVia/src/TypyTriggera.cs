namespace SolsaVia
{
    public enum TypTriggera
    {
        Jednorazowy,
        Codzienny,
        Cotygodniowy,
        Comiesieczny
    }

    public enum StanTriggera
    {
        Aktywny,
        Nieaktywny
    }

    /// <summary>
    /// Opis triggera do wyświetlenia użytkownikowi.
    /// </summary>
    public class OpisTriggera
    {
        public string Id { get; set; }
        public string StanTriggera { get; set; }
        public string Nazwa { get; set; }
        public string Opis { get; set; }
    }
}

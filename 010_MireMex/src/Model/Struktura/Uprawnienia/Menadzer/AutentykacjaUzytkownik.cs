namespace MireMex.Model.Struktura.Uprawnienia.Menadzer
{
    /// <summary>
    /// Signed-in user as read from one permissions row. It is immutable, and the cache shares one
    /// instance per server and model database.
    /// </summary>
    public class AutentykacjaUzytkownik
    {
        private int id;
        private string imie;
        private string nazwisko;
        private string login;
        /// <summary>
        /// Holds the password value from the row. It stays in memory as long as the user is cached.
        /// </summary>
        private string haslo;
        private AutentykacjaGrupa grupa;

        /// <summary>
        /// Numer ID użytkownika
        /// </summary>
        public int Id { get { return id; } }
        /// <summary>
        /// Imię użytkownika
        /// </summary>
        public string Imie { get { return imie; } }
        /// <summary>
        /// Nazwisko użytkownika
        /// </summary>
        public string Nazwisko { get { return nazwisko; } }
        /// <summary>
        /// Login użytkownika
        /// </summary>
        public string Login { get { return login; } }
        /// <summary>
        /// Hasło użytkownika
        /// </summary>
        public string Haslo { get { return haslo; } }
        /// <summary>
        /// Obiekt klasy autentykacjaGrupa definiujący grupę uprawnień do której należy użytkownik
        /// </summary>
        public AutentykacjaGrupa Grupa { get { return grupa; } }

        public AutentykacjaUzytkownik(int _id, string _imie, string _nazwisko, string _login, string _haslo, AutentykacjaGrupa _grupa)
        {
            id = _id;
            imie = _imie;
            nazwisko = _nazwisko;
            login = _login;
            haslo = _haslo;
            grupa = _grupa;
        }
    }
}

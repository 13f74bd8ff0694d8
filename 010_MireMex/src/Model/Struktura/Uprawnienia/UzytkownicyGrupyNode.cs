using System.Windows.Forms;
using System.Drawing;
using MireMex.Managers;
using Lib;

namespace MireMex.Model.Struktura.Uprawnienia
{
    /// <summary>
    /// abstrakcyjna klasa do tworzenia u¿ytkownika i grupy
    /// </summary>
    public abstract class UzytkownicyGrupyNode : MultilangNode
    {
        /// <summary>
        /// Base for user and group nodes in the rights tree; each subclass supplies its own icon,
        /// display name and login.
        /// </summary>
        private static readonly IManagerJezykow Lang = MenadzerJezykow.ForClass(typeof(UzytkownicyGrupyNode));

        /// <summary>
        /// Typ bitmapy
        /// </summary>
        public abstract Bitmap Ikona
        {
            get;
        }

        /// <summary>
        /// pobiera nazwê
        /// </summary>
        public abstract string Nazwa
        {
            get;
        }

        public abstract string Login
        {
            get;
        }

    }

    /// <summary>
    /// Tworzy obiekt noda do u¿ytkownika
    /// </summary>
    public class UzytkownikNode : UzytkownicyGrupyNode
    {
        //prywatne dane dla noda u¿ytkownika        
        private string imie;
        private string nazwisko;
        private string login;
        private string haslo;

        //publiczne w³asnoœci dla noda u¿ytkownika
        public string Imie
        {
            get { return imie; }
            set { imie = value; }
        }

        public string Nazwisko
        {
            get { return nazwisko; }
            set { nazwisko = value; }
        }

        public string Haslo
        {
            get { return haslo; }
            set { haslo = value; }
        }

        public override Bitmap Ikona
        {
            get { return MireMex.Properties.Resources.user; }
        }

        public override string Nazwa
        {
            // Joins first and last name with one space; a null part concatenates as empty, so a
            // node with neither gives just the single space.
            get { return imie + " " + nazwisko; }
        }

        public override string Login
        {
            // Login has no setter; it changes only through the constructor or UaktualnijDane.
            get { return login; }
        }

        /// <summary>
        /// Tworzy obiekt noda do u¿ytkownika
        /// </summary>
        /// <param name="_imie"></param>
        /// <param name="_nazwisko"></param>
        /// <param name="_login"></param>
        /// <param name="_haslo"></param>
        public UzytkownikNode(string _imie, string _nazwisko, string _login, string _haslo)
        {
            imie = _imie;
            nazwisko = _nazwisko;
            login = _login;
            haslo = _haslo;            
        }

        /// <summary>
        /// Replaces all four fields together, including the login that has no setter of its own.
        /// </summary>
        public void UaktualnijDane(string _imie, string _nazwisko, string _login, string _haslo)
        {
            imie = _imie;
            nazwisko = _nazwisko;
            login = _login;
            haslo = _haslo;
        }

        
    }
}

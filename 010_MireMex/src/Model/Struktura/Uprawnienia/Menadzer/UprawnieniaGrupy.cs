using Lib;
using MireMex.Model.Serwery;

namespace MireMex.Model.Struktura.Uprawnienia.Menadzer
{
    /// <summary>
    /// Klasa przechowująca uprawnienia grupy - w tym miary i atrybuty wymiarów.
    /// </summary>
    public class UprawnieniaGrupy
    {
        #region Pola prywatne
        string nazwaGrupy;
        ISerwerDanych serwerDanych;
        string nazwaSQLBazyDanych;
        UprawnieniaAtrybutowWymiaru uprawnieniaAtrybutowWymiaru;
        UprawnieniaMiar uprawnieniaMiar;
        #endregion

        #region Właściwości
        /// <summary>
        /// Właściwość (typu UprawnieniaAtrybutowWymiaru) przechowująca informację o uprawnieniach grupy do atrybutów wymiarów
        /// </summary>
        public UprawnieniaAtrybutowWymiaru UprawnieniaAtrybutowWymiaru
        {
            get { return uprawnieniaAtrybutowWymiaru; }
        }

        /// <summary>
        /// Właściwość (typu UprawnieniaMiar) przechowująca informację o uprawnieniach grupy do miar
        /// </summary>
        public UprawnieniaMiar UprawnieniaMiar
        {
            get { return uprawnieniaMiar; }
        }
        #endregion

        #region Konstruktor
        /// <summary>
        /// Holds the connection details for later lazy attribute reads. Both permission sets start
        /// empty.
        /// </summary>
        public UprawnieniaGrupy(ISerwerDanych _serwerDanych, string _nazwaSQLBazyDanych, string _nazwaGrupy)
        {
            nazwaGrupy = _nazwaGrupy;
            serwerDanych = _serwerDanych;
            nazwaSQLBazyDanych = _nazwaSQLBazyDanych;
            // Attribute permissions are read from the server per attribute when first requested,
            // for this group.
            uprawnieniaAtrybutowWymiaru = new UprawnieniaAtrybutowWymiaru(_serwerDanych, _nazwaSQLBazyDanych, _nazwaGrupy);
            // Measure permissions receive no group name, because the caller fills them.
            uprawnieniaMiar = new UprawnieniaMiar(_serwerDanych, _nazwaSQLBazyDanych);
        }
        #endregion
    }
}

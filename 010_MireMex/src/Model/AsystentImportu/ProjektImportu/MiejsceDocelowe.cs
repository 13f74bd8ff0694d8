/*
 * Defines the targets an import writes to: an abstract MiejsceDocelowe with two concrete kinds, a
 * model chosen by its number and a database table. Przygotuj takes a data server and reports
 * through its result whether the target can be used. Zakoncz disconnects the server it is given.
 * Each kind's Serialize stamps the node with its own full type name in the typMiejscaDocelowego
 * attribute. The base Deserialize reads that attribute back to choose which subclass deserializer
 * to call.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Lib;
using Lib.Serializer;
using Serwery;
using MireMex.Model.Struktura.Uprawnienia.Menadzer;
using MireMex.Model.Struktura.Uprawnienia;
using MireMex.Model.Serwery;

namespace MireMex.Model.AsystentImportu.ProjektImportu
{
    using ISerwerDanych = MireMex.Model.Serwery.ISerwerDanych;
    /// <summary>
    /// Miejsce docelowe, do którego wyprowadzane będą dane z pliku
    /// </summary>
    public abstract class MiejsceDocelowe
    {
        /// <summary>
        /// Typed view of this target. It throws InvalidCastException rather than returning null
        /// when the object is the other kind, and AsTabela works the same way.
        /// </summary>
        public MiejsceDoceloweModel AsModel
        {
            get
            {
                if (this is MiejsceDoceloweModel)
                    return (MiejsceDoceloweModel)this;
                else
                    throw new InvalidCastException();
            }
        }

        public MiejsceDoceloweTabela AsTabela
        {
            get
            {
                if (this is MiejsceDoceloweTabela)
                    return (MiejsceDoceloweTabela)this;
                else
                    throw new InvalidCastException();
            }
        }



        /// <summary>
        /// Returns false when the target cannot be used. Implementations may show an error message
        /// themselves before returning.
        /// </summary>
        public abstract Boolean Przygotuj(ISerwerDanych serwerDanych);

        public abstract void Zakoncz(ISerwerDanych serwerDanych);



        /// <summary>
        /// Returns null when node is null, lacks the attribute, or names a type other than the two
        /// subclasses, so a caller has to handle a null result.
        /// </summary>
        public static MiejsceDocelowe Deserialize(object parentObject, XmlSerializer doc, XmlNode node)
        {
            if (node != null && node.Attributes["typMiejscaDocelowego"] != null)
            {
                if (node.Attributes["typMiejscaDocelowego"].InnerText == typeof(MiejsceDoceloweModel).FullName)
                    return MiejsceDoceloweModel.Deserialize(parentObject, doc, node);
                else if (node.Attributes["typMiejscaDocelowego"].InnerText == typeof(MiejsceDoceloweTabela).FullName)
                    return MiejsceDoceloweTabela.Deserialize(parentObject, doc, node);
            }

            return null;
        }
    }



    /// <summary>
    /// Model docelowy
    /// </summary>
    public class MiejsceDoceloweModel : MiejsceDocelowe, IXmlSerializable
    {
        private int identyfikatorModelu;
        public int IdentyfikatorModelu
        {
            get { return identyfikatorModelu; }
        }

        /// <summary>
        /// Filled in by Przygotuj and null until it has run.
        /// </summary>
        private Model model;

        private AutentykacjaUzytkownik uzytkownik;

        /// <summary>
        /// Set only when the model has permission control and the user lookup succeeds; in every
        /// other case Uprawnienia stays null.
        /// </summary>
        private UprawnieniaGrupy uprawnienia;
        public UprawnieniaGrupy Uprawnienia
        {
            get { return uprawnienia; }
        }



        public MiejsceDoceloweModel(int identyfikatorModelu)
        {
            this.identyfikatorModelu = identyfikatorModelu;
        }



        public override Boolean Przygotuj(ISerwerDanych serwerDanych)
        {
            // Loads the model by its number from the given server. A null result ends preparation
            // with an error message and false.
            this.model = MenadzerModelu.Instance.PobierzModel(serwerDanych, this.identyfikatorModelu);
            if (this.model == null)
            {
                Komunikaty.ShowError("Nie udalo się odczytanie modelu", null);
                return false;
            }

            if (this.model.PosiadaKontroleUprawnien)
            {
                // The user and permissions are looked up against the model's own data server and
                // its SQL database name, not against the server passed in.
                this.uzytkownik = MenadzerAutentykacji.Instance.PobierzUzytkownika(this.model.SerwerDanych, model.NazwaSQLBazy);

                if (this.uzytkownik != null)
                {
                    // Permissions are read for the user's group name. Preparation succeeds exactly
                    // when a permission set comes back.
                    this.uprawnienia = MenadzerUprawnien.Instance.PobierzUprawnienia(this.model.SerwerDanych, model.NazwaSQLBazy, uzytkownik.Grupa.Nazwa);
                    if (this.uprawnienia == null)
                        Komunikaty.ShowError("Nie udało się odczytanie uprawnień użytkownika do modelu", null);
                    return (this.uprawnienia != null);
                }
                else
                {
                    // A missing user is reported to the user as a wrong login or password.
                    Komunikaty.ShowError("Błędny login lub hasło", null);
                    return false;
                }
            }
            else
                return true;
        }


        public override void Zakoncz(ISerwerDanych serwerDanych)
        {
            // Disconnects the passed server whatever Przygotuj returned.
            serwerDanych.Rozlacz();
        }


        public void Serialize(XmlSerializer doc, XmlNode node)
        {
            // The attribute value must equal what the base Deserialize compares against, so the
            // class's full name is the format key. Renaming the class or moving it to another
            // namespace changes what is written.
            doc.CreateAttribute(node, "typMiejscaDocelowego", typeof(MiejsceDoceloweModel).FullName);
            doc.CreateNode(node, "identyfikatorModelu", this.identyfikatorModelu);
        }

        public static new MiejsceDoceloweModel Deserialize(object parentObject, XmlSerializer doc, XmlNode node)
        {
            // Only the model number is restored. The model, user and permissions are fetched again
            // by Przygotuj.
            int identyfikatorModelu = doc.GetAsInt(node, "identyfikatorModelu");

            return new MiejsceDoceloweModel(identyfikatorModelu);
        }
    }



    /// <summary>
    /// Tabela w bazie danych
    /// </summary>
    public class MiejsceDoceloweTabela : MiejsceDocelowe, IXmlSerializable
    {
        private String nazwaBazyDanych;
        public String NazwaBazyDanych
        {
            get { return this.nazwaBazyDanych; }
        }

        private String nazwaTabeli;
        public String NazwaTabeli
        {
            get { return this.nazwaTabeli; }
        }

        /// <summary>
        /// Column names used when clearing data in the table. The constructor keeps the caller's
        /// list object and the property hands out that same object, so changes through either are
        /// seen by this target.
        /// </summary>
        private List<String> czyscDaneWgKolumn;
        public List<String> CzyscDaneWgKolumn
        {
            get { return czyscDaneWgKolumn; }
        }


        public MiejsceDoceloweTabela(String nazwaBazyDanych, String nazwaTabeli, List<String> czyscDaneWgKolumn)
        {
            this.nazwaBazyDanych = nazwaBazyDanych;
            this.nazwaTabeli = nazwaTabeli;
            this.czyscDaneWgKolumn = czyscDaneWgKolumn;
        }



        public override Boolean Przygotuj(ISerwerDanych serwerDanych)
        {
            // A table target needs no preparation, so it always reports itself ready.
            return true;
        }


        public override void Zakoncz(ISerwerDanych serwerDanych)
        {
            serwerDanych.Rozlacz();
        }


        public void Serialize(XmlSerializer doc, XmlNode node)
        {
            doc.CreateAttribute(node, "typMiejscaDocelowego", typeof(MiejsceDoceloweTabela).FullName);
            doc.CreateNode(node, "nazwaBazyDanych", this.nazwaBazyDanych);
            doc.CreateNode(node, "nazwaTabeli", this.nazwaTabeli);

            // The whole list goes into one node. Deserialize expects each column name as a child
            // of that node.
            doc.CreateNode(node, "czyscDaneWgKolumn", this.czyscDaneWgKolumn);
        }

        public static new MiejsceDoceloweTabela Deserialize(object parentObject, XmlSerializer doc, XmlNode node)
        {
            // Each child of czyscDaneWgKolumn adds its inner text as one column name. With no
            // children the list is empty rather than null.
            List<String> czyscDaneWgKolumn = new List<String>();
            foreach (XmlNode n in doc.GetChild(node, "czyscDaneWgKolumn").ChildNodes)
                czyscDaneWgKolumn.Add(n.InnerText);


            return new MiejsceDoceloweTabela(doc.GetAsString(node, "nazwaBazyDanych"), doc.GetAsString(node, "nazwaTabeli"), czyscDaneWgKolumn);
        }
    }

}

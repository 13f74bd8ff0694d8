/*
 * Describes the database end of a mapping, that is, where one element of a file is written. It is
 * either a model element, named and classed by RodzajObiektuEnum, or a table column with a value
 * type and an input conversion. Each kind can build an InputForm that asks for a value, with its
 * texts built from the mapped object's name and the file name. Each kind is written to XML with
 * its full type name in a typ attribute. The base Deserialize uses that attribute to choose the
 * subclass.
 */
using Lib.Serializer;
using System;
using System.Xml;
using static MireMex.Model.AsystentImportu.ProjektAsystentaImportu.StrukturaModelu;
using MireMex.Model.Struktura;

using MireMex.Dialogs;

namespace MireMex.Model.AsystentImportu.ProjektImportu
{
    /// <summary>
    /// zawiera informację o obiektów bazy danych, do którego powinien zostać wyprowadzony dany element pliku
    /// </summary>
    public abstract class ObiektBazyDanych
    {
        /// <summary>
        /// Typed view that throws InvalidCastException rather than returning null when the object
        /// is a model element; AsElementModelu mirrors it for the other kind.
        /// </summary>
        public ObiektBazyDanychKolumnaTabeli AsKolumnaTabeli
        {
            get
            {
                if (this is ObiektBazyDanychKolumnaTabeli)
                    return (ObiektBazyDanychKolumnaTabeli)this;
                else
                    throw new InvalidCastException();
            }
        }

        public ObiektBazyDanychElementModelu AsElementModelu
        {
            get
            {
                if (this is ObiektBazyDanychElementModelu)
                    return (ObiektBazyDanychElementModelu)this;
                else
                    throw new InvalidCastException();
            }
        }


        /// <summary>
        /// Builds the prompt window for a value in the given mapping. Both implementations take the
        /// name from mapping.ObiektBazyDanych rather than from this object, so that object must be
        /// of the same kind or the As cast throws.
        /// </summary>
        public abstract InputForm PrzygotujOknoPytaniaOWartosc(Mapowanie mapowanie, String plik);



        /// <summary>
        /// Returns null for a null node, a missing typ attribute or an unrecognised type name. The
        /// subclass deserializers receive null as parentObject.
        /// </summary>
        public static ObiektBazyDanych Deserialize(object parentObject, XmlSerializer doc, XmlNode node)
        {
            if (node != null)
            {
                if (node.Attributes["typ"] != null)
                {
                    if (typeof(ObiektBazyDanychKolumnaTabeli).FullName == node.Attributes["typ"].Value)
                        return ObiektBazyDanychKolumnaTabeli.Deserialize(null, doc, node);
                    else if (typeof(ObiektBazyDanychElementModelu).FullName == node.Attributes["typ"].Value)
                        return ObiektBazyDanychElementModelu.Deserialize(null, doc, node);
                }
            }

            return null;
        }


    }

    /// <summary>
    /// ObiektBazyDanych będący elementem modelu (miara, atrybut, model biznesowy)
    /// </summary>
    public class ObiektBazyDanychElementModelu : ObiektBazyDanych, IXmlSerializable
    {
        private String nazwa;
        public String Nazwa
        {
            get { return nazwa; }
        }

        private RodzajObiektuEnum rodzajObiektu;
        public RodzajObiektuEnum RodzajObiektu
        {
            get { return rodzajObiektu; }
        }


        public ObiektBazyDanychElementModelu(String nazwa, RodzajObiektuEnum rodzajObiektu)
        {
            this.nazwa = nazwa;
            this.rodzajObiektu = rodzajObiektu;
        }


        public override InputForm PrzygotujOknoPytaniaOWartosc(Mapowanie mapowanie, String plik)
        {
            // The mapping's database object must be a model element here, or AsElementModelu
            // throws.
            String nazwaMapowanegoElementu = mapowanie.ObiektBazyDanych.AsElementModelu.Nazwa;

            // The texts depend on the kind of element. Example: for a measure named X in file f,
            // the second text passed to InputForm is Miara 'X', plik 'f'.
            switch (this.rodzajObiektu)
            {
                case RodzajObiektuEnum.miara:
                    return new InputForm("Podaj wartość miary o nazwie '" + nazwaMapowanegoElementu + "'", "Miara '" + nazwaMapowanegoElementu + "', plik '" + plik + "'");
                // The business-model prompt names only the file, not the mapped element.
                case RodzajObiektuEnum.modelBiznesowy:
                    return new InputForm("Podaj wartość modelu biznesowego", "Model biznesowy, plik '" + plik + "'");
                case RodzajObiektuEnum.atrybutWymiaru:
                    return new InputForm("Podaj wartość atrybutu o nazwie '" + nazwaMapowanegoElementu + "'", "Atrybut '" + nazwaMapowanegoElementu + "', plik '" + plik + "'");

                // Any other kind yields null, so no window is produced for it.
                default:
                    return null;
            }
        }


        public void Serialize(XmlSerializer doc, XmlNode node)
        {
            // The full type name written here is what the base Deserialize matches, so it acts as
            // the format key.
            doc.CreateAttribute(node, "typ", typeof(ObiektBazyDanychElementModelu).FullName);

            doc.CreateNode(node, "nazwa", this.nazwa);
            doc.CreateNode(node, "rodzajObiektu", this.rodzajObiektu);
        }

        public static new ObiektBazyDanychElementModelu Deserialize(object parentObject, XmlSerializer doc, XmlNode node)
        {
            String nazwa = doc.GetAsString(node, "nazwa");
            // Enum.Parse throws if the stored text is not a member name of RodzajObiektuEnum;
            // there is no fallback value.
            RodzajObiektuEnum rodzajObiektu = (RodzajObiektuEnum)(Enum.Parse(typeof(RodzajObiektuEnum), doc.GetAsString(node, "rodzajObiektu")));

            return new ObiektBazyDanychElementModelu(nazwa, rodzajObiektu);
        }
    }


    /// <summary>
    /// ObiektBazyDanych będący kolumną w jakiejś tabeli
    /// </summary>
    public class ObiektBazyDanychKolumnaTabeli : ObiektBazyDanych, IXmlSerializable
    {
        private String nazwa;
        public String Nazwa
        {
            get { return nazwa; }
        }

        private TypWartosci typWartosci;
        public TypWartosci TypWartosci
        {
            get { return typWartosci; }
        }

        private KonwersjaDanychWejsciowych konwersjaDanychWejsciowych;
        public KonwersjaDanychWejsciowych KonwersjaDanychWejsciowych
        {
            get { return konwersjaDanychWejsciowych; }
        }


        public ObiektBazyDanychKolumnaTabeli(String nazwa, TypWartosci typWartosci, KonwersjaDanychWejsciowych konwersjaDanychWejsciowych)
        {
            this.nazwa = nazwa;
            this.typWartosci = typWartosci;
            this.konwersjaDanychWejsciowych = konwersjaDanychWejsciowych;
        }

        /// <summary>
        /// Shorter constructor that sets the conversion to KonwersjaDanychWejsciowych.Brak.
        /// </summary>
        public ObiektBazyDanychKolumnaTabeli(String nazwa, TypWartosci typWartosci) : this(nazwa, typWartosci, KonwersjaDanychWejsciowych.Brak) { }



        public override InputForm PrzygotujOknoPytaniaOWartosc(Mapowanie mapowanie, String plik)
        {
            // The mapping's database object must be a table column here, or AsKolumnaTabeli
            // throws.
            String nazwaMapowanegoElementu = mapowanie.ObiektBazyDanych.AsKolumnaTabeli.Nazwa;
            return new InputForm("Podaj wartość dla kolumny tabeli o nazwie '" + nazwaMapowanegoElementu + "'", "Kolumna '" + nazwaMapowanegoElementu + "', plik '" + plik + "'");
        }


        public void Serialize(XmlSerializer doc, XmlNode node)
        {
            doc.CreateAttribute(node, "typ", typeof(ObiektBazyDanychKolumnaTabeli).FullName);

            doc.CreateNode(node, "nazwa", this.nazwa);
            doc.CreateNode(node, "typWartosci", this.typWartosci);
            // The conversion is always written, and Deserialize requires it when reading.
            doc.CreateNode(node, "konwersjaDanychWejsciowych", this.konwersjaDanychWejsciowych);
        }

        public static new ObiektBazyDanychKolumnaTabeli Deserialize(object parentObject, XmlSerializer doc, XmlNode node)
        {
            String nazwa = doc.GetAsString(node, "nazwa");
            // Both enums are parsed by member name and throw on an unknown name. Unlike the
            // shorter constructor, this path gives the conversion no default value.
            TypWartosci typWartosci = (TypWartosci)(Enum.Parse(typeof(TypWartosci), doc.GetAsString(node, "typWartosci")));
            KonwersjaDanychWejsciowych konwersjaDanychWejsciowych = (KonwersjaDanychWejsciowych)(Enum.Parse(typeof(KonwersjaDanychWejsciowych), doc.GetAsString(node, "konwersjaDanychWejsciowych")));

            return new ObiektBazyDanychKolumnaTabeli(nazwa, typWartosci, konwersjaDanychWejsciowych);
        }
    }



}

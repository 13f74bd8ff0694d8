/*
 * Describes the file end of a mapping: what supplies the value that goes to the database, such as
 * a file column or one of the other subclasses. Each subclass reports its kind through
 * RodzajMapowania. In XML each subclass stores its full type name in a typ attribute. The base
 * Deserialize matches that attribute against four subclass names and passes parentObject on to the
 * chosen one.
 */
using Lib.Serializer;
using System;
using System.Xml;
using static MireMex.Model.AsystentImportu.ProjektAsystentaImportu.StrukturaModelu;

namespace MireMex.Model.AsystentImportu.ProjektImportu
{
    /// <summary>
    /// zawiera informację o danym mapowaniu
    /// </summary>
    public abstract class ObiektPliku 
    {
        /// <summary>
        /// Typed views such as this one throw InvalidCastException when the object is another
        /// subclass, instead of returning null.
        /// </summary>
        public ObiektPlikuKolumna AsKolumna
        {
            get
            {
                if (this is ObiektPlikuKolumna)
                    return (ObiektPlikuKolumna)this;
                else
                    throw new InvalidCastException();
            }
        }

        public ObiektPlikuSegment AsSegment
        {
            get
            {
                if (this is ObiektPlikuSegment)
                    return (ObiektPlikuSegment)this;
                else
                    throw new InvalidCastException();
            }
        }

        public ObiektPlikuStalaWartosc AsStalaWartosc
        {
            get
            {
                if (this is ObiektPlikuStalaWartosc)
                    return (ObiektPlikuStalaWartosc)this;
                else
                    throw new InvalidCastException();
            }
        }



        /// <summary>
        /// Each subclass shown returns one fixed value here.
        /// </summary>
        public abstract RodzajMapowaniaEnum RodzajMapowania { get; }



        /// <summary>
        /// Returns null for a null node, a missing typ attribute, or a type name matching none of
        /// the four subclasses.
        /// </summary>
        public static ObiektPliku Deserialize(object parentObject, XmlSerializer doc, XmlNode node)
        {
            if (node != null)
            {
                if (node.Attributes["typ"] != null)
                {
                    if (typeof(ObiektPlikuKolumna).FullName == node.Attributes["typ"].Value)
                        return ObiektPlikuKolumna.Deserialize(parentObject, doc, node);
                    else if (typeof(ObiektPlikuSegment).FullName == node.Attributes["typ"].Value)
                        return ObiektPlikuSegment.Deserialize(parentObject, doc, node);
                    else if (typeof(ObiektPlikuStalaWartosc).FullName == node.Attributes["typ"].Value)
                        return ObiektPlikuStalaWartosc.Deserialize(parentObject, doc, node);
                    else if (typeof(ObiektPlikuPytanie).FullName == node.Attributes["typ"].Value)
                        return ObiektPlikuPytanie.Deserialize(parentObject, doc, node);
                }
            }

            return null;
        }


    }


    /// <summary>
    /// ObiektPlikuKolumna
    /// </summary>
    public class ObiektPlikuKolumna : ObiektPliku, IXmlSerializable
    {
        public override RodzajMapowaniaEnum RodzajMapowania
        {
            get { return RodzajMapowaniaEnum.kolumna; }
        }

        /// <summary>
        /// Both the column name and its index are kept. Nothing here checks that they agree or that
        /// the index is non-negative.
        /// </summary>
        private string nazwaKolumny;
        public string NazwaKolumny
        {
            get { return nazwaKolumny; }
        }

        private int indeksKolumny;
        public int IndeksKolumny
        {
            get { return indeksKolumny; }
        }


        public ObiektPlikuKolumna(string nazwaKolumny, int indeksKolumny)
        {
            this.nazwaKolumny = nazwaKolumny;
            this.indeksKolumny = indeksKolumny;
        }


        public void Serialize(XmlSerializer doc, XmlNode node)
        {
            doc.CreateAttribute(node, "typ", typeof(ObiektPlikuKolumna).FullName);
            doc.CreateNode(node, "nazwaKolumny", this.nazwaKolumny);
            // The index is written as a number and read back with GetAsInt.
            doc.CreateNode(node, "indeksKolumny", this.indeksKolumny);
        }

        public static new ObiektPlikuKolumna Deserialize(object parentObject, XmlSerializer doc, XmlNode node)
        {
            string nazwaKolumny = doc.GetAsString(node, "nazwaKolumny");
            int indeksKolumny = doc.GetAsInt(node, "indeksKolumny");

            return new ObiektPlikuKolumna(nazwaKolumny, indeksKolumny);
        }
    }

    /// <summary>
    /// ObiektPlikuPytanie
    /// </summary>
    public class ObiektPlikuPytanie : ObiektPliku, IXmlSerializable
    {
        public override RodzajMapowaniaEnum RodzajMapowania
        {
            get { return RodzajMapowaniaEnum.pytanie; }
        }


        /// <summary>
        /// Has no fields, so every instance is alike apart from its identity.
        /// </summary>
        public ObiektPlikuPytanie()
        {
        }


        public void Serialize(XmlSerializer doc, XmlNode node)
        {
            // Only the type attribute is written, and Deserialize ignores the node's content.
            doc.CreateAttribute(node, "typ", typeof(ObiektPlikuPytanie).FullName);
        }

        public static new ObiektPlikuPytanie Deserialize(object parentObject, XmlSerializer doc, XmlNode node)
        {
            return new ObiektPlikuPytanie();
        }

    }
}

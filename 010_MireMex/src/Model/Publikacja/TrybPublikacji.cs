/*
 * Defines a named publishing mode: a set of stripping flags plus a publishing area, which
 * ElementPublikacji refers to by name. UtworzKopie makes a full copy including the name, while
 * SkopiujWartosci overwrites only the flags and area of an existing mode and keeps its name.
 * Serialize and Deserialize store the same fields as child nodes, with the area written as a
 * localized label rather than an enum value.
 */
using System.Xml;
using Lib.Serializer;

namespace MireMex.Model.Publikacja
{
    public class TrybPublikacji : IXmlSerializable
    {
        /// <summary>
        /// Identifier that ElementPublikacji stores and later uses to look up the mode; there the
        /// stored name is lowercased before the lookup.
        /// </summary>
        private string nazwa;
        public string Nazwa { get { return nazwa; } set { nazwa = value; } }

        private bool usunKomentarze;
        public bool UsunKomentarze { get { return usunKomentarze; } set { usunKomentarze = value; } }

        private bool usunObiektyVB;
        public bool UsunObiektyVB { get { return usunObiektyVB; } set { usunObiektyVB = value; } }

        private bool tnijLaczaWewnatrzskoroszytowe;
        public bool TnijLaczaWewnatrzskoroszytowe { get { return tnijLaczaWewnatrzskoroszytowe; } set { tnijLaczaWewnatrzskoroszytowe = value; } }

        private bool tnijLaczaMiedzyskoroszytowe;
        public bool TnijLaczaMiedzyskoroszytowe { get { return tnijLaczaMiedzyskoroszytowe; } set { tnijLaczaMiedzyskoroszytowe = value; } }

        private bool usunUkryte;
        public bool UsunUkryte { get { return usunUkryte; } set { usunUkryte = value; } }

        private bool tylkoWartosci;
        public bool TylkoWartosci { get { return tylkoWartosci; } set { tylkoWartosci = value; } }

        private bool usunFunkcje;
        public bool UsunFunkcje { get { return usunFunkcje; } set { usunFunkcje = value; } }

        private ObszarPublikacji obszar;
        public ObszarPublikacji Obszar { get { return obszar; } set { obszar = value; } }

        /// <summary>
        /// Takes tylkoWartosci before usunFunkcje, the order in which UtworzKopie and Deserialize
        /// pass them. Both are plain booleans, so swapping the order on either side would exchange
        /// the two flags without any error.
        /// </summary>
        public TrybPublikacji(string nazwa, bool usunKomentarze, bool usunObiektyVB, 
            bool tnijLaczaWewnatrzskoroszytowe, bool tnijLaczaMiedzyskoroszytowe, bool usunUkryte, bool tylkoWartosci, bool usunFunkcje, ObszarPublikacji obszar)
        {
            this.nazwa = nazwa;
            this.usunKomentarze = usunKomentarze;
            this.usunObiektyVB = usunObiektyVB;
            this.tnijLaczaWewnatrzskoroszytowe = tnijLaczaWewnatrzskoroszytowe;
            this.tnijLaczaMiedzyskoroszytowe = tnijLaczaMiedzyskoroszytowe;
            this.usunUkryte = usunUkryte;
            this.tylkoWartosci = tylkoWartosci;
            this.usunFunkcje = usunFunkcje;
            this.obszar = obszar;
        }

        /// <summary>
        /// Returns a separate instance holding every field, including the name, so editing the copy
        /// leaves this mode unchanged.
        /// </summary>
        public TrybPublikacji UtworzKopie()
        {
            return new TrybPublikacji(nazwa, usunKomentarze, usunObiektyVB, tnijLaczaWewnatrzskoroszytowe, tnijLaczaMiedzyskoroszytowe, usunUkryte, tylkoWartosci, 
                usunFunkcje, obszar);
        }

        /// <summary>
        /// Copies everything except the name, so the target keeps its identity while taking on the
        /// source's settings. zrodlo must not be null, since its properties are read directly.
        /// </summary>
        public void SkopiujWartosci(TrybPublikacji zrodlo)
        {
            usunKomentarze = zrodlo.UsunKomentarze;
            usunObiektyVB = zrodlo.UsunObiektyVB;
            tnijLaczaWewnatrzskoroszytowe = zrodlo.TnijLaczaWewnatrzskoroszytowe;
            tnijLaczaMiedzyskoroszytowe = zrodlo.TnijLaczaMiedzyskoroszytowe;
            usunUkryte = zrodlo.UsunUkryte;
            tylkoWartosci = zrodlo.TylkoWartosci;
            usunFunkcje = zrodlo.UsunFunkcje;
            obszar = zrodlo.Obszar;
        }

        /// <summary>
        /// Serializuje tryb publikacji
        /// </summary>
        /// <param name="doc">dokument xml, do którego dodawana jest informacja o trybie publikacji</param>
        /// <param name="node">node w dokumencie xml, do którego dodawane są pola</param>
        public void Serialize(XmlSerializer doc, XmlNode node)
        {
            // Written under the same node names that Deserialize reads back.
            doc.CreateNode(node, "Nazwa", nazwa);
            doc.CreateNode(node, "UsunKomentarze", usunKomentarze);
            doc.CreateNode(node, "UsunObiektyVB", usunObiektyVB);
            doc.CreateNode(node, "TnijLaczaWewnatrzskoroszytowe", tnijLaczaWewnatrzskoroszytowe);
            doc.CreateNode(node, "TnijLaczaMiedzyskoroszytowe", tnijLaczaMiedzyskoroszytowe);
            doc.CreateNode(node, "UsunUkryte", usunUkryte);
            doc.CreateNode(node, "TylkoWartosci", tylkoWartosci);
            doc.CreateNode(node, "UsunFunkcje", usunFunkcje);
            // The area is stored as the label returned by ElementPublikacji.ObszarNaString, not as
            // the enum value, so reading it back depends on the text Lang returns at load time.
            doc.CreateNode(node, "Obszar", ElementPublikacji.ObszarNaString(obszar));
        }

        /// <summary>
        /// Deserializuje tryb publikacji
        /// </summary>
        /// <param name="doc">dokument xml z trybem publikacji</param>
        /// <param name="node">node dokumentu xml, z której rekonstruowany jest tryb publikacji</param>
        /// <returns>tryb publikacji</returns>
        public static TrybPublikacji Deserialize(XmlSerializer doc, XmlNode node)
        {
            // StringNaObszar turns any text other than the exact ObszarWydruku label into
            // Wszystko. The booleans are passed in constructor order, with TylkoWartosci before
            // UsunFunkcje.
            return new TrybPublikacji(doc.GetAsString(node, "Nazwa"), doc.GetAsBool(node, "UsunKomentarze"), doc.GetAsBool(node, "UsunObiektyVB"),
                doc.GetAsBool(node, "TnijLaczaWewnatrzskoroszytowe"), doc.GetAsBool(node, "TnijLaczaMiedzyskoroszytowe"), doc.GetAsBool(node, "UsunUkryte"),
                doc.GetAsBool(node, "TylkoWartosci"),
                doc.GetAsBool(node, "UsunFunkcje"), ElementPublikacji.StringNaObszar(doc.GetAsString(node, "Obszar")));
        }
    }
}

using System.Collections.Generic;
using System.Linq;
using MireMex.Model;
using MireMex.Model.Struktura;
using MireMex.Model.Struktura.Miary;
using Xunit;

namespace Tests.MireMex.Model
{
    public class ModelTests
    {
        [Fact]
        public void ModelXmlRoundTrip_KeepsDimensionsAttributesMeasuresAndBusinessModel()
        {
            var model = new global::MireMex.Model.Model(7, int.MinValue, "Sprzedaż", "opis", false);
            model.SerwerDanych = new global::MireMex.Model.Serwery.SerwerDanychMsSQL("srv", "localhost",
                new global::Serwery.SerwerDanychMsSQLAutoryzacja(global::Serwery.TypAutoryzacjiSQL.taAutoryzacjaWidows, null, null));
            var wymiar = new Wymiar(model, "Region", "", false);
            var kraj = new AtrybutWymiaru(model, wymiar, "Kraj", TypWartosci.twTekst, true, false);
            var miasto = new AtrybutWymiaru(model, wymiar, "Miasto", TypWartosci.twTekst, false, true) { AtrybutNadrzedny = kraj };
            kraj.AtrybutPodrzedny = miasto;
            wymiar.AtrybutWymiaru = kraj;
            model.Wymiary.Add(wymiar);
            model.Miary.Add(new Measure(model, TypWartosci.twMoneta, TypAgregacjiMiary.Sum, "Obrót", ""));
            model.ModelBiznesowy.Obiekty.Add(new ModelBiznesowyObiekt(model, 3, "Firma A", ""));

            string xml = model.Serialize().OuterXml;
            var kopia = global::MireMex.Model.Model.Deserialize(7, int.MinValue, "Sprzedaż", "opis", false, xml);

            Assert.IsType<global::MireMex.Model.Serwery.SerwerDanychMsSQL>(kopia.SerwerDanych);
            var w = Assert.Single(kopia.Wymiary);
            Assert.Equal(new[] { "Kraj", "Miasto" }, new[] { w.AtrybutWymiaru.Nazwa, w.AtrybutWymiaru.AtrybutPodrzedny.Nazwa });
            Assert.True(w.AtrybutWymiaru.OgraniczWartosciDoZdefiniowanejListy);
            Assert.True(w.AtrybutWymiaru.AtrybutPodrzedny.WidocznyJakoWiecejPolWKostce);
            Assert.Same(w.AtrybutWymiaru, w.AtrybutWymiaru.AtrybutPodrzedny.AtrybutNadrzedny);
            var m = Assert.Single(kopia.Miary);
            Assert.Equal(new object[] { "Obrót", TypWartosci.twMoneta, TypAgregacjiMiary.Sum }, new object[] { m.Nazwa, m.TypWartosci, m.TypAgregacji });
            Assert.Equal("Firma A", Assert.Single(kopia.ModelBiznesowy.Obiekty).Wartosc);
        }

        [Fact]
        public void ZmianaNazwyMiaryNarastajacejNaDwochWymiarachZachowujeDrugiWymiar()
        {
            var model = new global::MireMex.Model.Model(7, int.MinValue, "Sprzedaz", "", false);
            var region = new Wymiar(model, "Region", "", false);
            var okres = new Wymiar(model, "Okres", "", false);
            model.Wymiary.Add(region);
            model.Wymiary.Add(okres);
            var obrot = new Measure(model, TypWartosci.twMoneta, TypAgregacjiMiary.Sum, "Obrot", "");
            model.Miary.Add(obrot);
            var narastajaco = new Measure(model, TypWartosci.twMoneta, TypAgregacjiMiary.Sum, "Narastajaco", "", true, true,
                DodajEdytujMiareNarastajaca.ZbudujFormuleWyliczeniowa(obrot, region, okres, null, "Narastajaco", false), true);

            narastajaco.Nazwa = "ObrotNarastajaco";

            Assert.Equal(DodajEdytujMiareNarastajaca.ZbudujFormuleWyliczeniowa(obrot, region, okres, null, "ObrotNarastajaco", false), narastajaco.FormulaWyliczeniowa);
        }

        [Fact]
        public void GrupaZSamymUprawnieniemDoAtrybutuDostajeJeWLiscieUprawnien()
        {
            var typ = typeof(global::MireMex.Model.Model).Assembly.GetType("MireMex.Model.Struktura.Uprawnienia.UprawnieniaGrupyDoAtrybutowWymiarow");
            object uprawnienia = typ.GetProperty("Instance").GetValue(null);
            typ.GetMethod("DodajUprawnienie", new[] { typeof(string), typeof(string) }).Invoke(uprawnienia, new object[] { "TylkoAtrybut", "kraj" });
            try
            {
                Assert.Equal(new[] { int.MinValue }, (List<int>)typ.GetMethod("PobierzUprawnienia").Invoke(uprawnienia, new object[] { "TylkoAtrybut", "kraj" }));
            }
            finally { typ.GetMethod("WyczyscListeUprawnien", new[] { typeof(string) }).Invoke(uprawnienia, new object[] { "TylkoAtrybut" }); }
        }
    }
}

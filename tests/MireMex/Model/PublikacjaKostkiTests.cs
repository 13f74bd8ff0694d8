using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using MireMex.Model.Struktura;
using Xunit;
using M = global::MireMex.Model;

namespace Tests.MireMex.Model
{
	public class PublikacjaKostkiTests
	{
		[Fact]
		public void PublikacjaWysylaAlterBazyKostkiZWymiaramiMiaramiIZrodlemDanychAPotemProcessFull()
		{
			var model = new M.Model(7, int.MinValue, "Sprzedaż", "", false);
			model.SerwerDanych = new M.Serwery.SerwerDanychMsSQL("srv", "db1", new global::Serwery.SerwerDanychMsSQLAutoryzacja(global::Serwery.TypAutoryzacjiSQL.taAutoryzacjaWidows, null, null));
			var wymiar = new M.Wymiar(model, "Region", "", false);
			wymiar.AtrybutWymiaru = new M.AtrybutWymiaru(model, wymiar, "Kraj", TypWartosci.twTekst, false, false);
			wymiar.AtrybutWymiaru.AtrybutPodrzedny = new M.AtrybutWymiaru(model, wymiar, "Miasto", TypWartosci.twTekst, false, false) { AtrybutNadrzedny = wymiar.AtrybutWymiaru };
			model.Wymiary.Add(wymiar);
			model.Miary.Add(new M.Measure(model, TypWartosci.twMoneta, TypAgregacjiMiary.Sum, "Obrót", ""));
			model.Miary.Add(new M.Measure(model, TypWartosci.twMoneta, TypAgregacjiMiary.Sum, "Obrót 2023", "", true, false, "([Measures].[Obrót], [Okres].&[2023])", false));
			var serwer = new SerwerTestowy();
			model.KostkaOLAP = new M.KostkaOLAP(serwer, M.TypProcesowaniaKostki.ROLAP);

			// Uprawnień OLAP nie udało się odczytać: przed ich nadpisaniem użytkownik dostaje pytanie.
			Assert.Single(OknaModalne.Zamykaj(model.PublikujKostkeOLAP));

			Assert.Equal(2, serwer.Polecenia.Count);
			var xmla = new XmlDocument();
			xmla.LoadXml(serwer.Polecenia[0]);
			var ns = new XmlNamespaceManager(xmla.NameTable);
			ns.AddNamespace("e", "http://schemas.microsoft.com/analysisservices/2003/engine");
			Func<string, string[]> teksty = xpath => xmla.SelectNodes(xpath, ns).Cast<XmlNode>().Select(n => n.InnerText.Trim()).ToArray();
			Assert.Equal(new[] { "Sprzedaz" }, teksty("/e:Batch/e:Alter/e:Object/e:DatabaseID"));
			Assert.Equal(new[] { "Model", "Miasto" }, teksty("//e:Database/e:Dimensions/e:Dimension/e:ID"));
			Assert.Equal(new[] { "Kraj_Id", "Miasto_Id" }, teksty("//e:Database/e:Dimensions/e:Dimension/e:Hierarchies/e:Hierarchy/e:Levels/e:Level/e:ID"));
			Assert.Equal(new[] { "Model", "Miasto" }, teksty("//e:Cube/e:Dimensions/e:Dimension/e:DimensionID"));
			Assert.Equal(new[] { "Obrót", "Sum", "Obrot" }, teksty("//e:Measure/e:Name | //e:Measure/e:AggregateFunction | //e:Measure/e:Source/e:Source/e:ColumnID"));
			Assert.Contains("[Obrót 2023] AS ([Measures].[Obrót], [Okres].&[2023])", teksty("//e:MdxScript//e:Text")[0]);
			Assert.Equal(new[] { "Rolap", "Rolap" }, teksty("//e:MeasureGroup//e:StorageMode"));
			Assert.Equal(new[] { "_sz_Sprzedaz", "MireMex" }, teksty("//e:DataSources/e:DataSource/e:ID"));
			Assert.EndsWith("Data Source=db1;Integrated Security=SSPI;Initial Catalog=_sz_Sprzedaz", teksty("//e:DataSources/e:DataSource/e:ConnectionString")[0]);
			Assert.Contains("<Type>ProcessFull</Type>    <Object>      <DatabaseID>Sprzedaz</DatabaseID>", serwer.Polecenia[1]);
		}

		[Fact]
		public void NieudanaPublikacjaModeluZostawiaZmianyNiezapisane()
		{
			var kultura = System.Threading.Thread.CurrentThread.CurrentCulture;
			typeof(global::MireMex.ModulStartowy).GetField("_connector", BindingFlags.NonPublic | BindingFlags.Static)
				.SetValue(null, new global::ExcelConnector.ExcelConnector(global::ExcelConnector.RCNames.Pl_WK, new global::Excel.Application()));
			System.Threading.Thread.CurrentThread.CurrentCulture = kultura;
			var model = new M.Model(7, int.MinValue, "Sprzedaż", "", false) { ModelBiznesowyNiewykorzystywany = true };
			model.SerwerDanych = new M.Serwery.SerwerDanychMsSQL("srv", "127.0.0.1,1", new global::Serwery.SerwerDanychMsSQLAutoryzacja(global::Serwery.TypAutoryzacjiSQL.taAutoryzacjaWidows, null, null));
			var wymiar = new M.Wymiar(model, "Region", "", false);
			wymiar.AtrybutWymiaru = new M.AtrybutWymiaru(model, wymiar, "Kraj", TypWartosci.twTekst, false, false);
			model.Wymiary.Add(wymiar);
			model.Miary.Add(new M.Measure(model, TypWartosci.twMoneta, TypAgregacjiMiary.Sum, "Obrót", ""));
			var edytor = EdytujStruktureModelu.GetInstance(model, EdytujStruktureModelu.EdytujModelContext.Projektowanie);
			try
			{
				var projekt = (global::MireMex.Kontrolki.szProjektowanieModelu)typeof(EdytujStruktureModelu).GetField("kontrolkaProjektowanie", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(edytor);
				projekt.Modified = true;

				// Serwer nie odpowiada: użytkownik dostaje błąd, a zmiany zostają do zapisania.
				Assert.NotEmpty(OknaModalne.Zamykaj(() => typeof(EdytujStruktureModelu).GetMethod("bProjektAktualizuj_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(edytor, new object[] { null, EventArgs.Empty })));
				Assert.True(projekt.Modified);
				Assert.False(((Button)edytor.Controls.Find("bProjektMapujModel", true).Single()).Enabled);
			}
			finally
			{
				edytor.OdepnijZdarzeniaOdExcela();
				EdytujStruktureModelu.Opened = false;
				global::MireMex.Model.Struktura.KreatorBazyDanych.Operacje.ListaOperacji.Instance.Operacje.Clear();
			}
		}
	}
}

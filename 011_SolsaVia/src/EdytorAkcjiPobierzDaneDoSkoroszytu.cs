/*
 * Lets the user edit a workbook-data fetch action. The user types or picks a file path or
 * SharePoint address, the workbook's data is read through MenadzerSkoroszytu, and each distinct
 * model location in its mapping list becomes a checkable item. Opening with an existing action
 * restores its path and re-checks stored models that still appear in the list. Saving requires at
 * least one checked item, and the Akcja property then copies the path and checked items back into
 * the same action object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using AkcjeKonsolidacji;
using AkcjeKonsolidacji.Akcje;
using System.Xml;
using Lib;

namespace SolsaVia
{
    public partial class EdytorAkcjiPobierzDaneDoSkoroszytu : Form, IEdytorAkcji
    {
        /// <summary>
        /// The parameterless constructor uses this instance. The other constructor replaces it with
        /// the caller's action, which the Akcja getter then changes in place.
        /// </summary>
        private readonly AkcjaPobierzDaneDoSkoroszytu _akcja = new AkcjaPobierzDaneDoSkoroszytu();

        public EdytorAkcjiPobierzDaneDoSkoroszytu()
        {
            InitializeComponent();
        }

        public EdytorAkcjiPobierzDaneDoSkoroszytu(AkcjaPobierzDaneDoSkoroszytu akcja)
            : this()
        {
            _akcja = akcja;
            tbAdres.Text = _akcja.Lokalizacja;
            // The list must be filled before the loop below, because previously chosen models are
            // matched against its items with Porownaj. Stored models missing from the rebuilt list
            // stay unchecked and are dropped the next time Akcja is read.
            OdswierzListeModeli();

            //zaznaczamy wczesniej wybrane pozycje (jezeli nie sa dostepne na liscie to je ignorujemy)
            for (var i = 0; i < clbModeleSkoroszytu.Items.Count; i++)
                // ReSharper disable once LoopCanBeConvertedToQuery
                if (
                    _akcja.WybraneModele.Any(
                        lm => lm.Porownaj((LokalizacjaModelu) clbModeleSkoroszytu.Items[i]))) {
                    clbModeleSkoroszytu.SetItemChecked(i, true);
                }
        }

        private void OdswierzListeModeli()
        {
            try
            {
                // The form is disabled while reading, and the finally block re-enables it on every
                // exit, including the early returns.
                Enabled = false;
                // With an empty path the existing items are left as they are rather than cleared.
                if (string.IsNullOrEmpty(tbAdres.Text))
                    return;

                // Items are cleared before reading, so if reading throws, the list stays empty or
                // holds only the entries added before the error.
                clbModeleSkoroszytu.Items.Clear();
                var zebrane = new List<LokalizacjaModelu>();

                var serializer = MenadzerSkoroszytu.Menadzer.OdczytajDaneSkoroszytu(tbAdres.Text);
                var wezMapowania = serializer.SelectNodes("/daneSkoroszytu/listaMapowan/elem");
                if (wezMapowania == null)
                    return;

                foreach (XmlNode wezMapowania1 in wezMapowania)
                {
                    // ReSharper disable PossibleNullReferenceException
                    // ReSharper disable AssignNullToNotNullAttribute
                    LokalizacjaModelu lokalizacjaModelu;
                    var seDane = wezMapowania1.SelectSingleNode("value/serwerDanych");

                    var nrSwZmiennych = wezMapowania1.SelectSingleNode("value/identyfikatorSwiataZmiennych");
                    // Mapping entries without an identifier or name node are skipped. serwerDanych
                    // is not checked here and is passed as found to DeserializeSerwerDanych.
                    if (nrSwZmiennych == null) continue;
                    var identyfikatorSwiataZmiennych = Conv.ToInt32(nrSwZmiennych.InnerText);

                    var nazwaSwZmiennych = wezMapowania1.SelectSingleNode("value/nazwaSwiataZmiennych");
                    if (nazwaSwZmiennych == null) continue;
                    var nazwaSwiataZmiennych = nazwaSwZmiennych.InnerText;
                    // ReSharper restore PossibleNullReferenceException
                    // ReSharper restore AssignNullToNotNullAttribute

                    lokalizacjaModelu = new LokalizacjaModelu(
                        LokalizacjaModelu.DeserializeSerwerDanych(serializer, seDane), identyfikatorSwiataZmiennych,
                        nazwaSwiataZmiennych);

                    // ReSharper disable once LoopCanBeConvertedToQuery
                    if (zebrane.Any(lm => lm.Porownaj(lokalizacjaModelu)))
                    {
                        // Entries that compare equal by Porownaj are shown once; for example,
                        // three mappings where two compare equal give two items.
                        continue;
                    }
                    zebrane.Add(lokalizacjaModelu);
                    clbModeleSkoroszytu.Items.Add(lokalizacjaModelu);
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so the dialog stays usable with whatever the
                // list holds.
                PlikLogu.ZapiszWyjatek("Błąd przy odświeżaniu listy modeli", ex);
            }
            finally
            {
                Enabled = true;
            }
        }


        private void btZapisz_Click(object sender, EventArgs e)
        {
            if (clbModeleSkoroszytu.CheckedIndices.Count == 0)
            {
                Komunikaty.ShowError("Należy wskazać przynajmniej jedno źródło na liście źródeł");
                // The button's DialogResult is OK, which would close the modal dialog. Setting
                // None keeps it open so the user can check an item.
                DialogResult = DialogResult.None;
            }
            else Close();
        }

        private void btWskazPlik_Click(object sender, EventArgs e)
        {
            var ofd = new OpenFileDialog
                {
                    Filter = @"Excel|*.xls;*.xlsx| Wszystko|*.*",
                    FilterIndex = 0,
                    RestoreDirectory = true
                };

            // Cancelling the file dialog leaves the path and the list unchanged.
            if (ofd.ShowDialog() != DialogResult.OK) return;
            tbAdres.Text = ofd.FileName;
            OdswierzListeModeli();
        }

        private void btZaznaczWszystkie_Click(object sender, EventArgs e)
        {
            for (var i = 0; i < clbModeleSkoroszytu.Items.Count; i++) clbModeleSkoroszytu.SetItemChecked(i, true);
        }

        private void btOdznaczWszystkie_Click(object sender, EventArgs e)
        {
            for (var i = 0; i < clbModeleSkoroszytu.Items.Count; i++) clbModeleSkoroszytu.SetItemChecked(i, false);
        }

        private void btOdswiezListe_Click(object sender, EventArgs e)
        {
            OdswierzListeModeli();
        }

        public AkcjeKonsolidacji.Akcja Akcja
        {
            get
            {
                // Each read overwrites the action's location and rebuilds WybraneModele from the
                // checked items, so reading this property changes the shared action object.
                _akcja.Lokalizacja = tbAdres.Text;
                _akcja.WybraneModele.Clear();
                foreach (var lm in clbModeleSkoroszytu.CheckedItems) _akcja.WybraneModele.Add((LokalizacjaModelu) lm);
                return _akcja;
            }
        }

        public DialogResult Pokaz()
        {
            // Blocks until the dialog closes. Zapisz yields OK only when at least one item is
            // checked, and Anuluj or Escape yields Cancel through CancelButton.
            return ShowDialog();
        }
    }
}

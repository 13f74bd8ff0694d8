/*
 * Settings dialog: builds a tabbed form, translates it, then calls Init on every IKonfigurator
 * control nested anywhere in it. On OK each IKonfigurator gets Zapisz, then
 * MenadzerKonfiguracji.Instance.ZapiszZmiany runs, the form closes and the ribbon is refreshed. On
 * Cancel only MenadzerKonfiguracji.Refresh runs before closing, so no configurator's Zapisz is
 * called. GetAllControls supplies the flattened control list for both passes.
 */
using MireMex.Managers;

using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using Lib;

namespace MireMex.Dialogs
{
    using System;
    using System.Collections;
    using System.Windows.Forms;

    public partial class Konfiguracja : Form
    {
        /// <summary>
        /// Values follow the order in which the tabs are added to ZakladkiGlowne, and UstawZakladke
        /// relies on that order.
        /// </summary>
        public enum Zakladka
        {
            TrybyPracy,
            Zaawansowane,
            KatalogiDomyslne,
            FormularzDat,
            WebService
        }

        public Konfiguracja() : this(false)
        {
        }

        public Konfiguracja(bool formularzDat)
        {
            InitializeComponent();
            MenadzerJezykow.Instance.ApplyForForm(this);
            // Must follow InitializeComponent, because Init searches the controls created there.
            Init();

            if (formularzDat)
                UstawZakladke(Zakladka.FormularzDat);
        }

        private void Init()
        {
            var ctrls =  GetAllControls(Controls);
            foreach (Control c in ctrls)
            {
                if(c is IKonfigurator)
                    ((IKonfigurator)c).Init();
            }
        }


        /// <summary>
        /// Maps each value to a fixed tab index. For example, FormularzDat maps to 3, the fourth
        /// page "Formularz dat". Reordering or inserting tabs in the designer shifts these indices.
        /// </summary>
        public void UstawZakladke(Zakladka z)
        {
            switch (z)
            {
                case Zakladka.TrybyPracy:
                    ZakladkiGlowne.SelectTab(0);
                    break;
                case Zakladka.Zaawansowane:
                    ZakladkiGlowne.SelectTab(1);
                    break;
                case Zakladka.KatalogiDomyslne:
                    ZakladkiGlowne.SelectTab(2);
                    break;
                case Zakladka.FormularzDat:
                    ZakladkiGlowne.SelectTab(3);
                    break;
                case Zakladka.WebService:
                    ZakladkiGlowne.SelectTab(4);
                    break;
            }
        }
        /// <summary>
        /// Parses the string and writes it back with indentation. Input that is not well-formed XML
        /// makes LoadXml throw before anything is written.
        /// </summary>
        private string FormatXml(string sUnformattedXml)
        {
            var xd = new XmlDocument();
            // A null resolver stops LoadXml from fetching external DTDs or entities that the input
            // references.
            xd.XmlResolver = null;
            xd.LoadXml(sUnformattedXml);
            var sb = new StringBuilder();
            var sw = new StringWriter(sb);

            XmlTextWriter xtw = null;
            try
            {
                xtw = new XmlTextWriter(sw);
                xtw.Formatting = Formatting.Indented;
                xd.WriteTo(xtw);
            }
            finally
            {
                if (xtw != null)
                    xtw.Close();
            }
            return sb.ToString();
        }


        private void bZamknij_Click(object sender, EventArgs e)
        {
            // Walks the whole tree, so configurators placed inside tab pages are reached as well.
            var ctrls = GetAllControls(Controls);
            foreach (Control c in ctrls)
            {
                if (c is IKonfigurator)
                    ((IKonfigurator)c).Zapisz();
            }

            MenadzerKonfiguracji.Instance.ZapiszZmiany();
            Close();
            ModulStartowy.RibbonRefresh();
        }

        private void bAnuluj_Click(object sender, EventArgs e)
        {
            MenadzerKonfiguracji.Refresh();
            Close();
        }

        /// <summary>
        /// Depth-first, each parent before its children. For a form holding panel1 with two
        /// buttons, the list is panel1 followed by both buttons.
        /// </summary>
        private List<Control> GetAllControls(IList ctrls)
        {
            var res = new List<Control>();
            foreach (Control c in ctrls)
            {
                res.Add(c);
                var l = GetAllControls(c.Controls);
                res.AddRange(l);
            }
            return res;
        }

        private void llResetujZapamietaneHasla_Click(object sender, EventArgs e)
        {
            var f = new ZapamietaneLoginyIHasla();
            f.ShowDialog();
        }

    }
}

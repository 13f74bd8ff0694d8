using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ExcelConnector;
using Lib;

namespace MireMex.Dialogs
{
    /// <summary>
    /// Okno komórek powiązanych kreatora funkcji ELEMENT: Dodaj bierze komórki zaznaczone w arkuszu,
    /// Usuń usuwa wybrane z listy; po każdej zmianie kreator dostaje listę adresów i odświeża drzewo.
    /// </summary>
    public class ElementyPowiazane : Form
    {
        private readonly KreatorFunkcjiElement kreator;
        private readonly List<string> elementyPowiazane;
        private readonly System.Windows.Forms.ListBox lbAdresy;

        public ElementyPowiazane(string nazwaZrodla, List<string> elementyPowiazane, KreatorFunkcjiElement kreator)
        {
            this.kreator = kreator;
            this.elementyPowiazane = elementyPowiazane ?? new List<string>();
            Name = "ElementyPowiazane";
            Text = "Elementy powiązane - " + nazwaZrodla;
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(300, 260);
            lbAdresy = new System.Windows.Forms.ListBox { Name = "lbAdresy", SelectionMode = SelectionMode.MultiExtended, Location = new Point(12, 12), Size = new Size(276, 200) };
            Button bDodaj = new Button { Name = "bDodaj", Text = "Dodaj", Location = new Point(12, 224) };
            Button bUsun = new Button { Name = "bUsun", Text = "Usuń", Location = new Point(93, 224) };
            Button bZamknij = new Button { Name = "bZamknij", Text = "Zamknij", Location = new Point(213, 224) };
            bDodaj.Click += delegate
            {
                foreach (ExcelArea ea in ModulStartowy.Connector.GetSelectedAreas())
                    for (int r = 0; r < ea.Rows; r++)
                        for (int c = 0; c < ea.Columns; c++)
                        {
                            string adres = ea.GetAddress(r, c).AsCanonicalAddress;
                            if (!this.elementyPowiazane.Contains(adres)) this.elementyPowiazane.Add(adres);
                        }
                Zmieniono();
            };
            bUsun.Click += delegate
            {
                foreach (string adres in new List<string>(System.Linq.Enumerable.Cast<string>(lbAdresy.SelectedItems)))
                    this.elementyPowiazane.Remove(adres);
                Zmieniono();
            };
            bZamknij.Click += delegate { Close(); };
            FormClosed += delegate { kreator.OznaczZamkniecieOknaPowiazanych(); };
            Controls.AddRange(new Control[] { lbAdresy, bDodaj, bUsun, bZamknij });
            MenadzerJezykow.Instance.ApplyForForm(this);
            lbAdresy.Items.AddRange(this.elementyPowiazane.ToArray());
        }

        private void Zmieniono()
        {
            lbAdresy.Items.Clear();
            lbAdresy.Items.AddRange(elementyPowiazane.ToArray());
            kreator.ElementyPowiazane = elementyPowiazane;
            kreator.OdswiezDrzewko();
        }
    }
}

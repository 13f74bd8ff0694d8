/*
 * Lists the CSV and Excel files of one folder as checkable rows and exposes the checked ones
 * through Wybrane. The constructor fills a TreeModel with File nodes; the tree binds each node's
 * Wybrany, Nazwa and DataModyfikacji to its columns. The link handlers change Wybrany directly on
 * the nodes and then call Refresh so the tree redraws.
 */
using System;
using System.Collections.Generic;
using System.IO;

using System.Windows.Forms;


using Lib;

using Aga.Controls.Tree;
using Aga.Controls.Tree.NodeControls;


namespace MireMex.Model.AsystentImportu
{
    public partial class AsystentImportuWyborPlikow : Form
    {
        private Aga.Controls.Tree.TreeViewAdv tvPliki;
        private readonly Aga.Controls.Tree.TreeModel tmPliki;

        /// <summary>
        /// Reads the check state lazily, only while the caller enumerates, and yields each checked
        /// node's Text, which is the path string Directory.GetFiles returned.
        /// </summary>
        public IEnumerable<string> Wybrane
        {
            get
            {
                foreach (Aga.Controls.Tree.Node node in tmPliki.Nodes)
                {
                    File nodeFile = (File)node;

                    if (nodeFile.Wybrany)
                    {
                        yield return nodeFile.Text;
                        continue;
                    }
                }
            }
        }

        public AsystentImportuWyborPlikow(string katalog, string nazwaProjektu)
        {
            InitializeComponent();

            Lib.MenadzerJezykow.Instance.ApplyForForm(this);

            this.tcPlik.Header = MenadzerJezykow.Instance.GetMsg(this, "tcPlik");
            this.tcDataModyfikacji.Header = MenadzerJezykow.Instance.GetMsg(this, "tcDataModyfikacji");

            this.tmPliki = new TreeModel();

            // If the folder does not exist, the model stays empty and the tree shows no rows.
            if (Directory.Exists(katalog))
            {
                string nazwaPliku;
                string[] pliki = Directory.GetFiles(katalog);

                for (int i = 0; i < pliki.Length; i++)
                {
                    nazwaPliku = pliki[i];

                    // The extension test ignores case through ToLower, so "DANE.XLSX" is listed.
                    if (nazwaPliku.ToLower().EndsWith(".csv") || nazwaPliku.ToLower().EndsWith(".xls") || nazwaPliku.ToLower().EndsWith(".xlsx") || nazwaPliku.ToLower().EndsWith(".xlsm") || nazwaPliku.ToLower().EndsWith(".xlsb"))
                        this.tmPliki.Nodes.Add(new File(nazwaPliku));
                }
            }

            this.tvPliki.Model = tmPliki;

            // Called once by hand so the columns get their widths before any real resize.
            this.tvPliki_Resize(this.tvPliki, new EventArgs());

            if (!string.IsNullOrEmpty(nazwaProjektu))
                this.lOpis.Text = MenadzerJezykow.Instance.GetMsg(this, "wskazPliki") + " (" + nazwaProjektu + "):";
            else
                this.lOpis.Text = MenadzerJezykow.Instance.GetMsg(this, "wskazPliki") + ":";
        }

        /// <summary>
        /// The date column stays 100 px wide and the name column takes the rest minus 4; for
        /// example, a 470 px tree gives a 366 px name column.
        /// </summary>
        private void tvPliki_Resize(object sender, EventArgs e)
        {
            this.tcDataModyfikacji.Width = 100;
            this.tcPlik.Width = this.tvPliki.Width - 100 - 4;
        }

        /// <summary>
        /// Text keeps the full path while Nazwa strips it to the file name shown in the list.
        /// </summary>
        private sealed class File : Aga.Controls.Tree.Node
        {
            private bool wybrany;

            public string Nazwa
            {
                get { return Path.GetFileName(base.Text); }
            }

            public bool Wybrany
            {
                get { return this.wybrany; }
                set { this.wybrany = value; }
            }

            public File(string nazwa)
            {
                base.Text = nazwa;
                // Every listed file starts checked.
                Wybrany = true;
            }
        }

        private void lZaznaczWszystkie_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            foreach (File file in this.tmPliki.Nodes)
                file.Wybrany = true;

            // Redraws the rows because the flags were changed on the nodes, not through the tree.
            this.tvPliki.Refresh();
        }

        private void lOdznaczWszystkie_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            foreach (File file in this.tmPliki.Nodes)
                file.Wybrany = false;

            this.tvPliki.Refresh();
        }

        /// <summary>
        /// Checks only files whose name, not folder, contains the fragment in any case and unchecks
        /// the rest; an empty fragment checks all, since Contains("") is true.
        /// </summary>
        private void lSzukaj_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            foreach (File file in this.tmPliki.Nodes)
                file.Wybrany = file.Nazwa.ToLower().Contains(this.tbFragmentNazwy.Text.ToLower());

            this.tvPliki.Refresh();
        }
    }
}

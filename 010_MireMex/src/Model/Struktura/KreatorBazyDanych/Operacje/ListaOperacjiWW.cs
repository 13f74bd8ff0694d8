/*
 * Keeps one shared, lazily created list of IOperacja operations and the name of the target
 * database. Init resets the list and records the name and flag; when the flag is true, a
 * BazaDanych_Utworz operation becomes the first entry. Operacje returns the live list rather than
 * a copy made here. ModyfikujeStrukture checks that list for structural changes, and Show lists
 * each operation's text in a modal dialog.
 */
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace MireMex.Model.Struktura.KreatorBazyDanych.Operacje
{
    public class ListaOperacjiWW
    {
        private static ListaOperacjiWW _instance;
        public static ListaOperacjiWW Instance
        {
            // The instance is built on first access; because the constructor is public, other
            // independent instances remain possible.
            get { return _instance ?? (_instance = new ListaOperacjiWW()); }
        }

        public bool ModyfikujeStrukture
        {
            get
            {
                // Stops at the first operation that reports a structure change; with no operations
                // the result is false.
                foreach (IOperacja op in _operacje)
                    if (op.ModyfikujeStrukture)
                        return true;
                return false;
            }
        }

        private string _nazwaBazyDanych;
        private bool _utworzBazeDanych;
        private readonly List<IOperacja> _operacje;

        public string NazwaBazyDanych { get { return _nazwaBazyDanych; } }
        public List<IOperacja> Operacje { get { return _operacje; } }

        public ListaOperacjiWW()
        {
            _operacje = new List<IOperacja>();
        }

        public void Init(string nazwaBazyDanych, bool utworzBazeDanych)
        {
            // Clearing first means each Init starts from an empty list, plus the optional creation
            // step.
            _operacje.Clear();

            _nazwaBazyDanych = nazwaBazyDanych;
            _utworzBazeDanych = utworzBazeDanych;
            if (_utworzBazeDanych)
                _operacje.Add(new BazaDanych_Utworz());
        }

        public List<string> PobierzListeOpisowOperacji()
        {
            var result = new List<string>();
            foreach (IOperacja op in _operacje)
                result.Add(op.ToString());
            return result;
        }

        public void Show()
        {
            var form = new Form { Width = 800, Height = 600 };
            var tB = new TextBox { Multiline = true, Dock = DockStyle.Fill };
            form.Controls.Add(tB);
            var sB = new StringBuilder();
            foreach (string line in PobierzListeOpisowOperacji())
                sB.AppendLine(line);
            tB.Text = sB.ToString();
            tB.ScrollBars = ScrollBars.Vertical;
            // The text box fills the form and scrolls vertically, and ShowDialog blocks until the
            // window closes.
            form.ShowDialog();
        }

    }
}

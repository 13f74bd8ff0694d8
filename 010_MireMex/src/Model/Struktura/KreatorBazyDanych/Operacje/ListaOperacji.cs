/*
 * Keeps one shared, lazily created list of IOperacja operations along with a database name. Init
 * should run first: it empties the list, stores the name and flag, and, if the flag is set, adds a
 * BazaDanych_Utworz operation as the first entry. Operacje hands out the list itself, so callers
 * can change it. ModyfikujeStrukture and the description methods read that same list, and Show
 * displays the descriptions in a modal window.
 */
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace MireMex.Model.Struktura.KreatorBazyDanych.Operacje
{
    public class ListaOperacji
    {
        private static ListaOperacji _instance;
        public static ListaOperacji Instance
        {
            // The instance is created on first access, but the constructor is public, so other
            // independent instances can still be made.
            get { return _instance ?? (_instance = new ListaOperacji()); }
        }

        public bool ModyfikujeStrukture
        {
            get
            {
                // Returns true at the first operation that reports a structure change; an empty
                // list gives false.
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

        public ListaOperacji()
        {
            _operacje = new List<IOperacja>();
        }

        public void Init(string nazwaBazyDanych, bool utworzBazeDanych)
        {
            // Because the list is cleared here, calling Init again drops every operation queued
            // since the previous call.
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
            var okno = new Form {Width = 800, Height = 600};
            var pole = new TextBox {Multiline = true, Dock = DockStyle.Fill};
            okno.Controls.Add(pole);
            var tekst = new StringBuilder();
            foreach (string line in PobierzListeOpisowOperacji())
                tekst.AppendLine(line);
            pole.Text = tekst.ToString();
            pole.ScrollBars = ScrollBars.Vertical;
            // ShowDialog blocks until the user closes the 800×600 window.
            okno.ShowDialog();
        }

    }
}

using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Lib;
using Ixdavel;

namespace MireMex.Dialogs
{
    /// <summary>
    /// Asks which months of the year the FK drill-down reads (the formula's month is checked)
    /// and whether only transactions matching the formula's sides are listed.
    /// </summary>
    public class ParametryDrilowaniaFK : Form
    {
        private readonly CheckedListBox clbMiesiace;
        private readonly CheckBox cbZgodnieZFormulaFK;

        public List<int> Miesiace
        {
            get
            {
                List<int> miesiace = new List<int>();
                foreach (int i in clbMiesiace.CheckedIndices) miesiace.Add(i + 1);
                return miesiace;
            }
        }

        public bool ZgodnieZFormulaFK { get { return cbZgodnieZFormulaFK.Checked; } }

        public ParametryDrilowaniaFK(string formula, int rok, int miesiac, List<FKWarunekWhere> warunki)
        {
            Name = "ParametryDrilowaniaFK";
            Text = "Transakcje";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(420, 300);
            Label lFormula = new Label { Name = "lFormula", Text = formula + "   (" + rok + ")", Location = new Point(12, 12), Size = new Size(396, 20) };
            clbMiesiace = new CheckedListBox { Name = "clbMiesiace", CheckOnClick = true, Location = new Point(12, 40), Size = new Size(120, 200) };
            for (int i = 1; i <= 12; i++) clbMiesiace.Items.Add(i.ToString("00"), i == miesiac);
            System.Windows.Forms.ListBox lbWarunki = new System.Windows.Forms.ListBox { Name = "lbWarunki", Location = new Point(144, 40), Size = new Size(264, 200) };
            if (warunki != null) foreach (FKWarunekWhere w in warunki) lbWarunki.Items.Add(w);
            cbZgodnieZFormulaFK = new CheckBox { Name = "cbZgodnieZFormulaFK", Text = "Tylko transakcje zgodne z formułą", Checked = true, Location = new Point(12, 248), Size = new Size(240, 20) };
            Button bOK = new Button { Name = "bOK", Text = "OK", DialogResult = DialogResult.OK, Location = new Point(252, 268) };
            Button bAnuluj = new Button { Name = "bAnuluj", Text = "Anuluj", DialogResult = DialogResult.Cancel, Location = new Point(333, 268) };
            Controls.AddRange(new Control[] { lFormula, clbMiesiace, lbWarunki, cbZgodnieZFormulaFK, bOK, bAnuluj });
            AcceptButton = bOK;
            CancelButton = bAnuluj;
            MenadzerJezykow.Instance.ApplyForForm(this);
        }
    }
}

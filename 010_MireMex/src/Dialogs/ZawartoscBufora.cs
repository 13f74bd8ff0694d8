/*
 * Shows every entry of the shared buffer Przeliczanie.Instance.Bufor in a grid, with one header
 * row and one row per entry, above totals for computed entries, uncomputed entries and summed
 * computation time. The constructor fills the grid and labels once, so the form shows the buffer
 * as it was when the form was built. sgZapytania_Resize keeps the column widths in step with the
 * grid's size, and the save button serializes the same buffer to an XML file the user picks.
 */
using System;
using System.Windows.Forms;
using MireMex.Ixdavel;


namespace MireMex.Dialogs
{
	/// <summary>
	/// @brief Formatka pokazujaca zawartosc bufora
	/// </summary>
	public class ZawartoscBufora : System.Windows.Forms.Form
	{
		#region Private fields

		private MireMex.Kontrolki.szStringGrid sgZapytania;
		private System.Windows.Forms.Label lPrzeliczone;
		private System.Windows.Forms.Label lNieprzeliczone;
		private System.Windows.Forms.Label lPrzeliczoneWartosc;
		private System.Windows.Forms.Label lNieprzeliczoneWartosc;
		private System.Windows.Forms.Label lCzasWartosc;
		private System.Windows.Forms.Label lCzas;
		private System.Windows.Forms.Button bZapisz;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#endregion Private fields

		/// <summary>
		/// Konstruktor
		/// </summary>
		public ZawartoscBufora()
		{
			InitializeComponent();
			Lib.MenadzerJezykow.Instance.ApplyForForm(this);

			// Seven columns and Count + 1 rows: row 0 holds the headers, so an empty buffer gives
			// a grid with only the header row.
			sgZapytania.Initialize(7, Przeliczanie.Instance.Bufor.PozycjeBufora.Count + 1, 100, 25);
			sgZapytania.WordWrap = true;
			sgZapytania.Cells[0, 0].Text = Lib.MenadzerJezykow.Instance.GetMsg(this, "ColLP");
			sgZapytania.Cells[1, 0].Text = Lib.MenadzerJezykow.Instance.GetMsg(this, "ColZrodlo");
			sgZapytania.Cells[2, 0].Text = Lib.MenadzerJezykow.Instance.GetMsg(this, "ColTyp");
			sgZapytania.Cells[3, 0].Text = Lib.MenadzerJezykow.Instance.GetMsg(this, "ColZapytanie");
			sgZapytania.Cells[4, 0].Text = Lib.MenadzerJezykow.Instance.GetMsg(this, "ColPrzeliczone");
			sgZapytania.Cells[5, 0].Text = Lib.MenadzerJezykow.Instance.GetMsg(this, "ColWartosc");
			sgZapytania.Cells[6, 0].Text = Lib.MenadzerJezykow.Instance.GetMsg(this, "ColCzas");

			sgZapytania.Cells[0, 0].TextAlignment = System.Drawing.ContentAlignment.TopLeft;
			sgZapytania.Cells[1, 0].TextAlignment = System.Drawing.ContentAlignment.TopLeft;
			sgZapytania.Cells[2, 0].TextAlignment = System.Drawing.ContentAlignment.TopLeft;
			sgZapytania.Cells[3, 0].TextAlignment = System.Drawing.ContentAlignment.TopLeft;
			sgZapytania.Cells[4, 0].TextAlignment = System.Drawing.ContentAlignment.TopLeft;
			sgZapytania.Cells[5, 0].TextAlignment = System.Drawing.ContentAlignment.TopLeft;
			sgZapytania.Cells[6, 0].TextAlignment = System.Drawing.ContentAlignment.TopLeft;

			sgZapytania.FixedCols = 1;
			sgZapytania.FixedRows = 1;

			// Row starts at 1 to skip the header, and it also serves as the ordinal in column 0,
			// so the third entry is written to row 3 with the text "3".
			int row = 1;
			int ilePrzeliczonych = 0;
			int ileNieprzeliczonych = 0;
			long czasPrzeliczania = 0;
			foreach (Ixdavel.Bufor.PozycjaBufora pozycja in Przeliczanie.Instance.Bufor.PozycjeBufora)
			{
				sgZapytania.Cells[0, row].Text = row.ToString();
				sgZapytania.Cells[1, row].Text = pozycja.Zrodlo.NazwaZrodla;
				sgZapytania.Cells[2, row].Text = pozycja.Typ.ToString();
				sgZapytania.Cells[3, row].Text = pozycja.Zapytanie;
				// Column 4 reads "Nie" for entries flagged WartoscNieprzeliczona and "Tak"
				// otherwise. The background set just below turns only the "Nie" cells red.
				sgZapytania.Cells[4, row].Text = pozycja.WartoscNieprzeliczona ? Lib.MenadzerJezykow.Instance.GetMsg(this, "Nie") : Lib.MenadzerJezykow.Instance.GetMsg(this, "Tak");
				// A null value is shown as the literal text [NULL] instead of an empty cell.
				sgZapytania.Cells[5, row].Text = pozycja.Wartosc == null ? "[NULL]" : pozycja.Wartosc.ToString();
				sgZapytania.Cells[6, row].Text = pozycja.CzasPrzeliczaniaString;
				sgZapytania.Cells[4, row].BackgroundColor = pozycja.WartoscNieprzeliczona ? System.Drawing.Color.Red : System.Drawing.Color.White;

				sgZapytania.Cells[0, row].TextAlignment = System.Drawing.ContentAlignment.TopLeft;
				sgZapytania.Cells[1, row].TextAlignment = System.Drawing.ContentAlignment.TopLeft;
				sgZapytania.Cells[2, row].TextAlignment = System.Drawing.ContentAlignment.TopLeft;
				sgZapytania.Cells[3, row].TextAlignment = System.Drawing.ContentAlignment.TopLeft;
				sgZapytania.Cells[4, row].TextAlignment = System.Drawing.ContentAlignment.TopLeft;
				sgZapytania.Cells[5, row].TextAlignment = System.Drawing.ContentAlignment.TopLeft;
				sgZapytania.Cells[6, row].TextAlignment = System.Drawing.ContentAlignment.TopLeft;

				row++;

				if (pozycja.WartoscNieprzeliczona)
					ileNieprzeliczonych++;
				else
					ilePrzeliczonych++;

				// TimeSpan.MinValue marks an entry with no measured time, so its large negative
				// tick count is left out of the sum.
				if (pozycja.CzasPrzeliczania != TimeSpan.MinValue)
					czasPrzeliczania += pozycja.CzasPrzeliczania.Ticks;
			}

			lPrzeliczoneWartosc.Text = ilePrzeliczonych.ToString();
			lNieprzeliczoneWartosc.Text = ileNieprzeliczonych.ToString();
			// Only the Seconds and Milliseconds components are shown, so a total of 65.042 s gives
			// "5:42". Minutes are dropped and milliseconds are not zero-padded.
			lCzasWartosc.Text = new TimeSpan(czasPrzeliczania).Seconds + ":" + new TimeSpan(czasPrzeliczania).Milliseconds;

			// Sets the column widths for the grid's current size before the form is first shown.
			sgZapytania_Resize(this, new EventArgs());
			//nastepne zwiekszenie wymiarow w celu wywolania zdarzenia Resize kontrolki sgZapytania
			Width = Width + 1;
		}

		#region Private Methods


		private void sgZapytania_Resize(object sender, EventArgs e)
		{
			// (Width - 16) is split into tenths: one tenth each for six columns and four tenths
			// for the query column. For a grid 593 wide, that is 57 for each narrow column and 230
			// for column 3.
			sgZapytania.Columns[0].Width = (sgZapytania.Width - 16)/10;
			sgZapytania.Columns[1].Width = (sgZapytania.Width - 16)/10;
			sgZapytania.Columns[2].Width = (sgZapytania.Width - 16)/10;
			sgZapytania.Columns[3].Width = 4 * (sgZapytania.Width - 16)/10;
			sgZapytania.Columns[4].Width = (sgZapytania.Width - 16)/10;
			sgZapytania.Columns[5].Width = (sgZapytania.Width - 16)/10;
			sgZapytania.Columns[6].Width = (sgZapytania.Width - 16)/10;
			// Row heights are refitted after the widths change, because wrapped text needs more or
			// fewer lines.
			sgZapytania.FitAllRows();
		}

		/// <summary>
		/// Does nothing if the dialog is cancelled. It suggests bufor.xml and filters to *.xml
		/// under a localized description.
		/// </summary>
		private void bZapisz_Click(object sender, EventArgs e)
		{
			SaveFileDialog dlg = new SaveFileDialog();
			dlg.AddExtension = true;
			dlg.DefaultExt = "xml";
			dlg.FileName = "bufor.xml";
			dlg.Filter = Lib.MenadzerJezykow.Instance.GetMsg(this, "PlikXML") + "|*.xml";
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				try
				{
					// Serialization is inside the try, so a failure while building the XML is
					// reported the same way as a failure while writing the file.
					Lib.Serializer.XmlSerializer xml = Przeliczanie.Instance.Bufor.Serialize();
					xml.Save(dlg.FileName);
				}
				catch (Exception ex)
				{
					Lib.Komunikaty.ShowError(Lib.MenadzerJezykow.Instance.GetMsg(this, "BladZapisywania"), ex);
				}
			}
		}

		#endregion Private Methods

		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Cells, Columns and Rows of the grid are left null here. The constructor calls Initialize
		/// after this method and before it touches any cell.
		/// </summary>
		private void InitializeComponent()
		{
			this.lPrzeliczone = new System.Windows.Forms.Label();
			this.lNieprzeliczone = new System.Windows.Forms.Label();
			this.lPrzeliczoneWartosc = new System.Windows.Forms.Label();
			this.lNieprzeliczoneWartosc = new System.Windows.Forms.Label();
			this.lCzasWartosc = new System.Windows.Forms.Label();
			this.lCzas = new System.Windows.Forms.Label();
			this.sgZapytania = new MireMex.Kontrolki.szStringGrid();
			this.bZapisz = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lPrzeliczone
			// 
			this.lPrzeliczone.AutoSize = true;
			this.lPrzeliczone.Location = new System.Drawing.Point(12, 9);
			this.lPrzeliczone.Name = "lPrzeliczone";
			this.lPrzeliczone.Size = new System.Drawing.Size(139, 13);
			this.lPrzeliczone.TabIndex = 3;
			this.lPrzeliczone.Text = "Ilość zapytań przeliczonych:";
			// 
			// lNieprzeliczone
			// 
			this.lNieprzeliczone.AutoSize = true;
			this.lNieprzeliczone.Location = new System.Drawing.Point(12, 31);
			this.lNieprzeliczone.Name = "lNieprzeliczone";
			this.lNieprzeliczone.Size = new System.Drawing.Size(153, 13);
			this.lNieprzeliczone.TabIndex = 4;
			this.lNieprzeliczone.Text = "Ilość zapytań nieprzeliczonych:";
			// 
			// lPrzeliczoneWartosc
			// 
			this.lPrzeliczoneWartosc.AutoSize = true;
			this.lPrzeliczoneWartosc.Location = new System.Drawing.Point(177, 9);
			this.lPrzeliczoneWartosc.Name = "lPrzeliczoneWartosc";
			this.lPrzeliczoneWartosc.Size = new System.Drawing.Size(13, 13);
			this.lPrzeliczoneWartosc.TabIndex = 5;
			this.lPrzeliczoneWartosc.Text = "0";
			// 
			// lNieprzeliczoneWartosc
			// 
			this.lNieprzeliczoneWartosc.AutoSize = true;
			this.lNieprzeliczoneWartosc.Location = new System.Drawing.Point(177, 31);
			this.lNieprzeliczoneWartosc.Name = "lNieprzeliczoneWartosc";
			this.lNieprzeliczoneWartosc.Size = new System.Drawing.Size(13, 13);
			this.lNieprzeliczoneWartosc.TabIndex = 6;
			this.lNieprzeliczoneWartosc.Text = "0";
			// 
			// lCzasWartosc
			// 
			this.lCzasWartosc.AutoSize = true;
			this.lCzasWartosc.Location = new System.Drawing.Point(177, 53);
			this.lCzasWartosc.Name = "lCzasWartosc";
			this.lCzasWartosc.Size = new System.Drawing.Size(13, 13);
			this.lCzasWartosc.TabIndex = 8;
			this.lCzasWartosc.Text = "0";
			// 
			// lCzas
			// 
			this.lCzas.AutoSize = true;
			this.lCzas.Location = new System.Drawing.Point(12, 53);
			this.lCzas.Name = "lCzas";
			this.lCzas.Size = new System.Drawing.Size(150, 13);
			this.lCzas.TabIndex = 7;
			this.lCzas.Text = "Sumaryczny czas przeliczania:";
			// 
			// sgZapytania
			// 
			this.sgZapytania.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.sgZapytania.Cells = null;
			this.sgZapytania.Columns = null;
			this.sgZapytania.FixedCols = 0;
			this.sgZapytania.FixedRows = 0;
			this.sgZapytania.Location = new System.Drawing.Point(15, 69);
			this.sgZapytania.Name = "sgZapytania";
			this.sgZapytania.Rows = null;
			this.sgZapytania.Size = new System.Drawing.Size(593, 497);
			this.sgZapytania.TabIndex = 2;
			this.sgZapytania.WordWrap = false;
			this.sgZapytania.Resize += new System.EventHandler(this.sgZapytania_Resize);
			// 
			// bZapisz
			// 
			this.bZapisz.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.bZapisz.Location = new System.Drawing.Point(508, 40);
			this.bZapisz.Name = "bZapisz";
			this.bZapisz.Size = new System.Drawing.Size(100, 23);
			this.bZapisz.TabIndex = 9;
			this.bZapisz.Text = "Zapisz";
			this.bZapisz.UseVisualStyleBackColor = true;
			this.bZapisz.Click += new System.EventHandler(this.bZapisz_Click);
			// 
			// ZawartoscBufora
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(620, 578);
			this.Controls.Add(this.bZapisz);
			this.Controls.Add(this.lCzasWartosc);
			this.Controls.Add(this.lCzas);
			this.Controls.Add(this.lNieprzeliczoneWartosc);
			this.Controls.Add(this.lPrzeliczoneWartosc);
			this.Controls.Add(this.lNieprzeliczone);
			this.Controls.Add(this.lPrzeliczone);
			this.Controls.Add(this.sgZapytania);
			this.Name = "ZawartoscBufora";
			this.Text = "Zawartość bufora";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}

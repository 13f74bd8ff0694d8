/*
 * Shows a message in a modal dialog. The constructor builds the controls, applies the language
 * settings, puts the text in the label and grows the form if the wrapped text is taller than the
 * label. The static Show methods create the form and block until the OK button closes it. A system
 * exclamation sound plays when the form first appears.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Media;

namespace Lib
{
	public class Info : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lInformacja;
		private System.Windows.Forms.PictureBox pbError;
		private System.Windows.Forms.Panel pnlPrzyciski;
		public Info(string opisInformacji)
		{
			InitializeComponent();
			// Must follow InitializeComponent, because the controls it translates are created
			// there.
			MenadzerJezykow.Instance.ApplyForForm(MenadzerJezykow.Project.Lib, this);

			this.lInformacja.Text = opisInformacji;

			//Tworzenie grafiki na podstawie obiektu głównego formularza
			Graphics g = this.lInformacja.CreateGraphics();

			//Ustalenie rozmiarów stringu na podstawie szerokości etykiety lInformacja
			SizeF size = g.MeasureString(this.lInformacja.Text, this.lInformacja.Font,
				this.lInformacja.Width);

			//Jeżeli faktyczna wysokość etykiety jest mniejsza od wymaganej, dodaj tyle ile brakuje do wymaganej
			if (size.Height > this.lInformacja.Height)
				this.Height += Convert.ToInt32(Math.Round(size.Height)) - this.lInformacja.Height;
		}

		/// <summary>
		/// Wyświetla informację w postaci formularza modalnego.
		/// </summary>
		/// <param name="opisInformacji">Opis wyświetlanej informacji.</param>
		/// <param name="topMost">Czy okno ma być wierzchnie względem innych.</param>
		public static void Show(string opisInformacji, bool topMost)
		{
			Info form = new Info(opisInformacji);
			// This overrides the designer's TopMost = true, so Show(text) gives a window that is
			// not topmost.
			form.TopMost = topMost;
			// Blocks until bOK_Click closes the form.
			form.ShowDialog();
		}

		/// <summary>
		/// Wyświetla informację w postaci formularza modalnego.
		/// </summary>
		/// <param name="opisInformacji">Opis wyświetlanej informacji.</param>
		public static void Show(string opisInformacji)
		{
			Show(opisInformacji, false);
		}

		private void bOK_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void Info_Shown(object sender, System.EventArgs e)
		{
			SystemSounds.Exclamation.Play();
		}
		#region Generated Code
		private System.Windows.Forms.Button bOK;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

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
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Info));
			this.lInformacja = new System.Windows.Forms.Label();
			this.pbError = new System.Windows.Forms.PictureBox();
			this.pnlPrzyciski = new System.Windows.Forms.Panel();
			this.bOK = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.pbError)).BeginInit();
			this.pnlPrzyciski.SuspendLayout();
			this.SuspendLayout();
			// 
			// lInformacja
			// 
			this.lInformacja.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.lInformacja.Location = new System.Drawing.Point(65, 26);
			this.lInformacja.Name = "lInformacja";
			this.lInformacja.Size = new System.Drawing.Size(360, 32);
			this.lInformacja.TabIndex = 0;
			this.lInformacja.Text = "Opis informacji";
			// 
			// pbError
			// 
			this.pbError.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pbError.BackgroundImage")));
			this.pbError.Location = new System.Drawing.Point(27, 26);
			this.pbError.Name = "pbError";
			this.pbError.Size = new System.Drawing.Size(32, 32);
			this.pbError.TabIndex = 1;
			this.pbError.TabStop = false;
			// 
			// pnlPrzyciski
			// 
			this.pnlPrzyciski.BackColor = System.Drawing.SystemColors.Control;
			this.pnlPrzyciski.Controls.Add(this.bOK);
			this.pnlPrzyciski.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlPrzyciski.Location = new System.Drawing.Point(0, 89);
			this.pnlPrzyciski.Name = "pnlPrzyciski";
			this.pnlPrzyciski.Size = new System.Drawing.Size(464, 49);
			this.pnlPrzyciski.TabIndex = 2;
			// 
			// bOK
			// 
			this.bOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.bOK.Location = new System.Drawing.Point(377, 14);
			this.bOK.Name = "bOK";
			this.bOK.Size = new System.Drawing.Size(75, 23);
			this.bOK.TabIndex = 0;
			this.bOK.Text = "OK";
			this.bOK.UseVisualStyleBackColor = true;
			this.bOK.Click += new System.EventHandler(this.bOK_Click);
			// 
			// Info
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(464, 138);
			this.ControlBox = false;
			this.Controls.Add(this.pnlPrzyciski);
			this.Controls.Add(this.pbError);
			this.Controls.Add(this.lInformacja);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Info";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Informacja";
			this.TopMost = true;
			this.Shown += new System.EventHandler(this.Info_Shown);
			((System.ComponentModel.ISupportInitialize)(this.pbError)).EndInit();
			this.pnlPrzyciski.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}

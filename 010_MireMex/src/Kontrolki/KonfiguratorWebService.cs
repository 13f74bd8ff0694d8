/*
 * Edits the web service connection settings held in
 * MenadzerKonfiguracji.Instance.WebServiceConfig: address, timeout, availability flag and one of
 * three credential modes. Init copies the stored values into the controls and Zapisz writes them
 * back, so Init must run before the control is shown or the fields start empty. The Testuj button
 * builds a client from the current, unsaved field values and calls getPackSize as a probe. The
 * probe's result lands only in the availability check box, which reaches the configuration on the
 * next Zapisz. All three radio buttons share one click handler, which enables the login and
 * password boxes only in login-and-password mode.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.Web.Services;
using System.Windows.Forms;

using Lib;
using Serwery;
using MireMex.Managers;

namespace MireMex.Kontrolki
{
    public class KonfiguratorWebService : UserControl, IKonfigurator
    {
        private CheckBox cbDostepnyWebService;
        private Label label1;
        private TextBox tbAdres;
        private Button btTestuj;
        private GroupBox groupBox1;
        private TextBox tbHaslo;
        private Label label3;
        private TextBox tbLogin;
        private Label label2;
        private RadioButton rbLoginHaslo;
        private RadioButton rbPytaj;
        private RadioButton rbWindows;
        private Label label4;
        private TextBox tbTimeOut;
        private Label label5;

        /// <summary> 
        /// Wymagana zmienna projektanta.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public KonfiguratorWebService()
        {
            InitializeComponent();
            Lib.MenadzerJezykow.Instance.ApplyForControl(this);
        }

        public void Init()
        {
			tbAdres.Text = MenadzerKonfiguracji.Instance.WebServiceConfig.Adres;
			tbTimeOut.Text = Conv.ToString(MenadzerKonfiguracji.Instance.WebServiceConfig.TimeOut);
			cbDostepnyWebService.Checked = MenadzerKonfiguracji.Instance.WebServiceConfig.Dostepny;
			switch (MenadzerKonfiguracji.Instance.WebServiceConfig.TypAutoryzacji)
			{
				case TypAutoryzacjiSQL.taAutoryzacjaSQL: rbLoginHaslo.Checked = true; break;
				case TypAutoryzacjiSQL.taAutoryzacjaWidows: rbWindows.Checked = true; break;
				case TypAutoryzacjiSQL.taAutoryzacjaZPytaniem: rbPytaj.Checked = true; break;
			}
			tbLogin.Text = MenadzerKonfiguracji.Instance.WebServiceConfig.Login;
			tbHaslo.Text = MenadzerKonfiguracji.Instance.WebServiceConfig.Haslo;

			// Setting Checked from code does not raise Click, so the enabled state of the login
			// and password boxes is synced here explicitly.
			UstalAktywnoscKontrolek();
        }

        /// <summary>
        /// Login and password are cleared first and stored only in login-and-password mode, so
        /// Windows and prompt modes keep no stale credentials; with no radio button checked, the
        /// stored authorization type is left as it was.
        /// </summary>
        public void Zapisz()
        {
			MenadzerKonfiguracji.Instance.WebServiceConfig.Adres = tbAdres.Text;
			// The same 60000 is passed to Conv.ToInt32 here and in Testuj, so a test and a save
			// read the timeout box alike.
			MenadzerKonfiguracji.Instance.WebServiceConfig.TimeOut = Conv.ToInt32(tbTimeOut.Text, false, 60000);
			MenadzerKonfiguracji.Instance.WebServiceConfig.Dostepny = cbDostepnyWebService.Checked;
			MenadzerKonfiguracji.Instance.WebServiceConfig.Login = "";
			MenadzerKonfiguracji.Instance.WebServiceConfig.Haslo = "";
			if (rbWindows.Checked) MenadzerKonfiguracji.Instance.WebServiceConfig.TypAutoryzacji = TypAutoryzacjiSQL.taAutoryzacjaWidows;
			else if (rbPytaj.Checked) MenadzerKonfiguracji.Instance.WebServiceConfig.TypAutoryzacji = TypAutoryzacjiSQL.taAutoryzacjaZPytaniem;
			else if (rbLoginHaslo.Checked) { MenadzerKonfiguracji.Instance.WebServiceConfig.TypAutoryzacji = TypAutoryzacjiSQL.taAutoryzacjaSQL; MenadzerKonfiguracji.Instance.WebServiceConfig.Login = tbLogin.Text; MenadzerKonfiguracji.Instance.WebServiceConfig.Haslo = tbHaslo.Text; }
        }

		/// <summary>
		/// Rozdziela login i domenę, jeśli login zawiera domenę odzielaną od loginu znakiem [\]
		/// </summary>
		/// <param name="loginZDomena">Parametr wejściowy przechowujący login zawierający domenę</param>
		/// <param name="uzytkownik">login</param>
		/// <param name="domena">domena</param>
		public static void RozdzielDomene(string loginZDomena, out string uzytkownik, out string domena)
		{
			// Only a backslash after the first character splits: "DOM\jan" gives domena "DOM" and
			// uzytkownik "jan", while "\jan" or "jan" is returned whole as uzytkownik with an
			// empty domena; a null loginZDomena throws here.
			int iPozycjaSeparatora = loginZDomena.IndexOf('\\');
			if (iPozycjaSeparatora > 0)
			{
				domena = loginZDomena.Substring(0, iPozycjaSeparatora);
				uzytkownik = loginZDomena.Substring(iPozycjaSeparatora + 1);
			}
			else { uzytkownik = loginZDomena; domena = ""; }
		}

		/// <summary>
		/// With wyswietlKomunikat false the probe only updates the check box and reports nothing,
		/// but address errors are shown either way.
		/// </summary>
		private void Testuj(bool wyswietlKomunikat)
		{
			string sAdres = tbAdres.Text.Trim();
			if (sAdres == "") 
			{ Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "komunikat1")); return; }
			// RelativeOrAbsolute also lets relative strings through; failures from setting Url or
			// Timeout are caught below and reported.
			if (!Uri.IsWellFormedUriString(sAdres, UriKind.RelativeOrAbsolute)) 
			{ Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "komunikat2")); return; }
			int iTimeOut=Conv.ToInt32(tbTimeOut.Text, false, 60000);

			IxdavelWS.IxdavelWebService ws = new IxdavelWS.IxdavelWebService();
			try
			{
				ws.Url = sAdres;
				ws.Timeout = iTimeOut;
			}
			catch(Exception ex)
			{ Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "komunikat3"), ex); return; }
			if (rbWindows.Checked)
			{
				ws.Credentials = System.Net.CredentialCache.DefaultCredentials;
			}
			else if (rbPytaj.Checked)
			{
				InputLoginIHaslo l = new InputLoginIHaslo(MenadzerJezykow.Instance.GetMsg(this, "komunikat4"));
				// Cancelling the prompt ends the test without calling the service and leaves the
				// check box as it was.
				if (l.ShowDialog() == DialogResult.OK) ws.Credentials = new NetworkCredential(l.Login, l.Haslo);
				else return;
			}
			else if (rbLoginHaslo.Checked)
			{
				string login, domena;
				RozdzielDomene(tbLogin.Text, out login, out domena);
				ws.Credentials = new System.Net.NetworkCredential(login, tbHaslo.Text, domena);
			}

			try
			{
				// Any exception from the probe call, whether a timeout, a bad address or a
				// rejected credential, marks the service unavailable.
				ws.getPackSize(); cbDostepnyWebService.Checked = true;
				if (wyswietlKomunikat) Komunikaty.ShowInfo(MenadzerJezykow.Instance.GetMsg(this, "PolaczenieNawiazanePoprawnie"));
			}
			catch(Exception ex)
			{ 
				if (wyswietlKomunikat) Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "PolaczenieZWebServiceNiePowiadloSie"), ex); 
				cbDostepnyWebService.Checked = false; }
			finally { ws.Dispose(); }
			}

		private void btTestuj_Click(object sender, EventArgs e)
		{
			Testuj(true);
		}

        private void UstalAktywnoscKontrolek()
        {
			// Both boxes follow rbLoginHaslo, matching Zapisz, which stores login and password
			// only in that mode.
			tbLogin.Enabled = tbHaslo.Enabled = rbLoginHaslo.Checked;
        }

        private void rbWindows_Click(object sender, EventArgs e)
        {
			UstalAktywnoscKontrolek();
        }

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null ) components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Kod generowany przez Projektanta składników

		private void InitializeComponent()
		{
			this.cbDostepnyWebService = new System.Windows.Forms.CheckBox();
			this.label1 = new System.Windows.Forms.Label();
			this.tbAdres = new System.Windows.Forms.TextBox();
			this.btTestuj = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.tbHaslo = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.tbLogin = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.rbLoginHaslo = new System.Windows.Forms.RadioButton();
			this.rbPytaj = new System.Windows.Forms.RadioButton();
			this.rbWindows = new System.Windows.Forms.RadioButton();
			this.label4 = new System.Windows.Forms.Label();
			this.tbTimeOut = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// cbDostepnyWebService
			// 
			this.cbDostepnyWebService.AutoSize = true;
			this.cbDostepnyWebService.Location = new System.Drawing.Point(14, 14);
			this.cbDostepnyWebService.Name = "cbDostepnyWebService";
			this.cbDostepnyWebService.Size = new System.Drawing.Size(133, 17);
			this.cbDostepnyWebService.TabIndex = 0;
			this.cbDostepnyWebService.Text = "Dostępny WebService";
			this.cbDostepnyWebService.UseVisualStyleBackColor = true;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(11, 40);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(34, 13);
			this.label1.TabIndex = 1;
			this.label1.Text = "Adres";
			// 
			// tbAdres
			// 
			this.tbAdres.Location = new System.Drawing.Point(65, 37);
			this.tbAdres.Name = "tbAdres";
			this.tbAdres.Size = new System.Drawing.Size(252, 20);
			this.tbAdres.TabIndex = 2;
			// 
			// btTestuj
			// 
			this.btTestuj.Location = new System.Drawing.Point(323, 35);
			this.btTestuj.Name = "btTestuj";
			this.btTestuj.Size = new System.Drawing.Size(100, 23);
			this.btTestuj.TabIndex = 3;
			this.btTestuj.Text = "Testuj";
			this.btTestuj.UseVisualStyleBackColor = true;
			this.btTestuj.Click += new System.EventHandler(this.btTestuj_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this.tbHaslo);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.tbLogin);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.rbLoginHaslo);
			this.groupBox1.Controls.Add(this.rbPytaj);
			this.groupBox1.Controls.Add(this.rbWindows);
			this.groupBox1.Location = new System.Drawing.Point(14, 91);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(409, 152);
			this.groupBox1.TabIndex = 4;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Poświadczenie dostępu";
			// 
			// tbHaslo
			// 
			this.tbHaslo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.tbHaslo.Location = new System.Drawing.Point(141, 119);
			this.tbHaslo.Name = "tbHaslo";
			this.tbHaslo.Size = new System.Drawing.Size(262, 20);
			this.tbHaslo.TabIndex = 6;
			this.tbHaslo.UseSystemPasswordChar = true;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(18, 122);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(117, 13);
			this.label3.TabIndex = 5;
			this.label3.Text = "Hasło";
			this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// tbLogin
			// 
			this.tbLogin.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.tbLogin.Location = new System.Drawing.Point(141, 92);
			this.tbLogin.Name = "tbLogin";
			this.tbLogin.Size = new System.Drawing.Size(262, 20);
			this.tbLogin.TabIndex = 4;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(15, 95);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(120, 13);
			this.label2.TabIndex = 3;
			this.label2.Text = "Nazwa użytkownika";
			this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// rbLoginHaslo
			// 
			this.rbLoginHaslo.AutoSize = true;
			this.rbLoginHaslo.Location = new System.Drawing.Point(15, 69);
			this.rbLoginHaslo.Name = "rbLoginHaslo";
			this.rbLoginHaslo.Size = new System.Drawing.Size(241, 17);
			this.rbLoginHaslo.TabIndex = 2;
			this.rbLoginHaslo.TabStop = true;
			this.rbLoginHaslo.Text = "Użyj następującej nazwy użytkownika i hasła:";
			this.rbLoginHaslo.UseVisualStyleBackColor = true;
			this.rbLoginHaslo.Click += new System.EventHandler(this.rbWindows_Click);
			// 
			// rbPytaj
			// 
			this.rbPytaj.AutoSize = true;
			this.rbPytaj.Location = new System.Drawing.Point(15, 45);
			this.rbPytaj.Name = "rbPytaj";
			this.rbPytaj.Size = new System.Drawing.Size(188, 17);
			this.rbPytaj.TabIndex = 1;
			this.rbPytaj.TabStop = true;
			this.rbPytaj.Text = "Pytaj o nazwę użytkownika i hasło";
			this.rbPytaj.UseVisualStyleBackColor = true;
			this.rbPytaj.Click += new System.EventHandler(this.rbWindows_Click);
			// 
			// rbWindows
			// 
			this.rbWindows.AutoSize = true;
			this.rbWindows.Location = new System.Drawing.Point(15, 22);
			this.rbWindows.Name = "rbWindows";
			this.rbWindows.Size = new System.Drawing.Size(210, 17);
			this.rbWindows.TabIndex = 0;
			this.rbWindows.TabStop = true;
			this.rbWindows.Text = "Użyj uwierzytelniania systemu Windows";
			this.rbWindows.UseVisualStyleBackColor = true;
			this.rbWindows.Click += new System.EventHandler(this.rbWindows_Click);
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(11, 68);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(48, 13);
			this.label4.TabIndex = 5;
			this.label4.Text = "Time out";
			// 
			// tbTimeOut
			// 
			this.tbTimeOut.Location = new System.Drawing.Point(65, 65);
			this.tbTimeOut.Name = "tbTimeOut";
			this.tbTimeOut.Size = new System.Drawing.Size(82, 20);
			this.tbTimeOut.TabIndex = 6;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(152, 68);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(20, 13);
			this.label5.TabIndex = 7;
			this.label5.Text = "ms";
			// 
			// KonfiguratorWebService
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.label5);
			this.Controls.Add(this.tbTimeOut);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.btTestuj);
			this.Controls.Add(this.tbAdres);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.cbDostepnyWebService);
			this.Name = "KonfiguratorWebService";
			this.Size = new System.Drawing.Size(426, 251);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}

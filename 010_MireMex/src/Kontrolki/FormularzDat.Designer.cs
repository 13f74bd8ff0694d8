namespace MireMex.Kontrolki
	{
	partial class FormularzDat
		{
		/// <summary> 
		/// Wymagana zmienna projektanta.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Wyczyść wszystkie używane zasoby.
		/// </summary>
		/// <param name="disposing">prawda, jeżeli zarządzane zasoby powinny zostać zlikwidowane; Fałsz w przeciwnym wypadku.</param>
		protected override void Dispose(bool disposing)
			{
			if (disposing && (components != null))
				{
				components.Dispose();
				}
			base.Dispose(disposing);
			}

		#region Kod generowany przez Projektanta składników

		/// <summary> 
		/// Metoda wymagana do obsługi projektanta — nie należy modyfikować 
		/// zawartość tej metody z edytorem kodu.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.data1 = new System.Windows.Forms.DateTimePicker();
			this.label2 = new System.Windows.Forms.Label();
			this.data2 = new System.Windows.Forms.DateTimePicker();
			this.label3 = new System.Windows.Forms.Label();
			this.data3 = new System.Windows.Forms.DateTimePicker();
			this.label4 = new System.Windows.Forms.Label();
			this.data4 = new System.Windows.Forms.DateTimePicker();
			this.label5 = new System.Windows.Forms.Label();
			this.data5 = new System.Windows.Forms.DateTimePicker();
			this.label6 = new System.Windows.Forms.Label();
			this.data6 = new System.Windows.Forms.DateTimePicker();
			this.label7 = new System.Windows.Forms.Label();
			this.data7 = new System.Windows.Forms.DateTimePicker();
			this.label8 = new System.Windows.Forms.Label();
			this.data8 = new System.Windows.Forms.DateTimePicker();
			this.label9 = new System.Windows.Forms.Label();
			this.data9 = new System.Windows.Forms.DateTimePicker();
			this.label10 = new System.Windows.Forms.Label();
			this.data10 = new System.Windows.Forms.DateTimePicker();
			this.label11 = new System.Windows.Forms.Label();
			this.data11 = new System.Windows.Forms.DateTimePicker();
			this.label12 = new System.Windows.Forms.Label();
			this.data12 = new System.Windows.Forms.DateTimePicker();
			this.label13 = new System.Windows.Forms.Label();
			this.data13 = new System.Windows.Forms.DateTimePicker();
			this.label14 = new System.Windows.Forms.Label();
			this.data14 = new System.Windows.Forms.DateTimePicker();
			this.label15 = new System.Windows.Forms.Label();
			this.data15 = new System.Windows.Forms.DateTimePicker();
			this.label16 = new System.Windows.Forms.Label();
			this.data16 = new System.Windows.Forms.DateTimePicker();
			this.label17 = new System.Windows.Forms.Label();
			this.data17 = new System.Windows.Forms.DateTimePicker();
			this.label18 = new System.Windows.Forms.Label();
			this.data18 = new System.Windows.Forms.DateTimePicker();
			this.label19 = new System.Windows.Forms.Label();
			this.data19 = new System.Windows.Forms.DateTimePicker();
			this.label20 = new System.Windows.Forms.Label();
			this.data20 = new System.Windows.Forms.DateTimePicker();
			this.label21 = new System.Windows.Forms.Label();
			this.data21 = new System.Windows.Forms.DateTimePicker();
			this.label22 = new System.Windows.Forms.Label();
			this.label23 = new System.Windows.Forms.Label();
			this.label24 = new System.Windows.Forms.Label();
			this.data22 = new System.Windows.Forms.DateTimePicker();
			this.data23 = new System.Windows.Forms.DateTimePicker();
			this.data24 = new System.Windows.Forms.DateTimePicker();
			this.btWczytaj = new System.Windows.Forms.Button();
			this.btZapisz = new System.Windows.Forms.Button();
			this.btWypelnij = new System.Windows.Forms.Button();
			this.btZaznacz = new System.Windows.Forms.Button();
			this.btOdznacz = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.cbSortujDaty = new System.Windows.Forms.CheckBox();
			this.cbNaOstatnieDni = new System.Windows.Forms.CheckBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(14, 14);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(13, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "1";
			// 
			// data1
			// 
			this.data1.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.data1.Location = new System.Drawing.Point(33, 10);
			this.data1.Name = "data1";
			this.data1.ShowCheckBox = true;
			this.data1.Size = new System.Drawing.Size(99, 20);
			this.data1.TabIndex = 1;
			this.data1.ValueChanged += new System.EventHandler(this.data12_ValueChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(14, 40);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(13, 13);
			this.label2.TabIndex = 0;
			this.label2.Text = "2";
			// 
			// data2
			// 
			this.data2.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.data2.Location = new System.Drawing.Point(33, 36);
			this.data2.Name = "data2";
			this.data2.ShowCheckBox = true;
			this.data2.Size = new System.Drawing.Size(99, 20);
			this.data2.TabIndex = 1;
			this.data2.ValueChanged += new System.EventHandler(this.data12_ValueChanged);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(14, 66);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(13, 13);
			this.label3.TabIndex = 0;
			this.label3.Text = "3";
			// 
			// data3
			// 
			this.data3.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.data3.Location = new System.Drawing.Point(33, 62);
			this.data3.Name = "data3";
			this.data3.ShowCheckBox = true;
			this.data3.Size = new System.Drawing.Size(99, 20);
			this.data3.TabIndex = 1;
			this.data3.ValueChanged += new System.EventHandler(this.data12_ValueChanged);
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(14, 92);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(13, 13);
			this.label4.TabIndex = 0;
			this.label4.Text = "4";
			// 
			// data4
			// 
			this.data4.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.data4.Location = new System.Drawing.Point(33, 88);
			this.data4.Name = "data4";
			this.data4.ShowCheckBox = true;
			this.data4.Size = new System.Drawing.Size(99, 20);
			this.data4.TabIndex = 1;
			this.data4.ValueChanged += new System.EventHandler(this.data12_ValueChanged);
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(14, 118);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(13, 13);
			this.label5.TabIndex = 0;
			this.label5.Text = "5";
			// 
			// data5
			// 
			this.data5.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.data5.Location = new System.Drawing.Point(33, 114);
			this.data5.Name = "data5";
			this.data5.ShowCheckBox = true;
			this.data5.Size = new System.Drawing.Size(99, 20);
			this.data5.TabIndex = 1;
			this.data5.ValueChanged += new System.EventHandler(this.data12_ValueChanged);
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(14, 144);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(13, 13);
			this.label6.TabIndex = 0;
			this.label6.Text = "6";
			// 
			// data6
			// 
			this.data6.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.data6.Location = new System.Drawing.Point(33, 140);
			this.data6.Name = "data6";
			this.data6.ShowCheckBox = true;
			this.data6.Size = new System.Drawing.Size(99, 20);
			this.data6.TabIndex = 1;
			this.data6.ValueChanged += new System.EventHandler(this.data12_ValueChanged);
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(14, 170);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(13, 13);
			this.label7.TabIndex = 0;
			this.label7.Text = "7";
			// 
			// data7
			// 
			this.data7.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.data7.Location = new System.Drawing.Point(33, 166);
			this.data7.Name = "data7";
			this.data7.ShowCheckBox = true;
			this.data7.Size = new System.Drawing.Size(99, 20);
			this.data7.TabIndex = 1;
			this.data7.ValueChanged += new System.EventHandler(this.data12_ValueChanged);
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(14, 196);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(13, 13);
			this.label8.TabIndex = 0;
			this.label8.Text = "8";
			// 
			// data8
			// 
			this.data8.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.data8.Location = new System.Drawing.Point(33, 192);
			this.data8.Name = "data8";
			this.data8.ShowCheckBox = true;
			this.data8.Size = new System.Drawing.Size(99, 20);
			this.data8.TabIndex = 1;
			this.data8.ValueChanged += new System.EventHandler(this.data12_ValueChanged);
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(14, 222);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(13, 13);
			this.label9.TabIndex = 0;
			this.label9.Text = "9";
			// 
			// data9
			// 
			this.data9.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.data9.Location = new System.Drawing.Point(33, 218);
			this.data9.Name = "data9";
			this.data9.ShowCheckBox = true;
			this.data9.Size = new System.Drawing.Size(99, 20);
			this.data9.TabIndex = 1;
			this.data9.ValueChanged += new System.EventHandler(this.data12_ValueChanged);
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(14, 248);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(19, 13);
			this.label10.TabIndex = 0;
			this.label10.Text = "10";
			// 
			// data10
			// 
			this.data10.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.data10.Location = new System.Drawing.Point(33, 244);
			this.data10.Name = "data10";
			this.data10.ShowCheckBox = true;
			this.data10.Size = new System.Drawing.Size(99, 20);
			this.data10.TabIndex = 1;
			this.data10.ValueChanged += new System.EventHandler(this.data12_ValueChanged);
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(14, 273);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(19, 13);
			this.label11.TabIndex = 0;
			this.label11.Text = "11";
			// 
			// data11
			// 
			this.data11.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.data11.Location = new System.Drawing.Point(33, 269);
			this.data11.Name = "data11";
			this.data11.ShowCheckBox = true;
			this.data11.Size = new System.Drawing.Size(99, 20);
			this.data11.TabIndex = 1;
			this.data11.ValueChanged += new System.EventHandler(this.data12_ValueChanged);
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(14, 298);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(19, 13);
			this.label12.TabIndex = 0;
			this.label12.Text = "12";
			// 
			// data12
			// 
			this.data12.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.data12.Location = new System.Drawing.Point(33, 294);
			this.data12.Name = "data12";
			this.data12.ShowCheckBox = true;
			this.data12.Size = new System.Drawing.Size(99, 20);
			this.data12.TabIndex = 1;
			this.data12.ValueChanged += new System.EventHandler(this.data12_ValueChanged);
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(139, 14);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(19, 13);
			this.label13.TabIndex = 0;
			this.label13.Text = "13";
			// 
			// data13
			// 
			this.data13.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.data13.Location = new System.Drawing.Point(158, 10);
			this.data13.Name = "data13";
			this.data13.ShowCheckBox = true;
			this.data13.Size = new System.Drawing.Size(99, 20);
			this.data13.TabIndex = 1;
			this.data13.ValueChanged += new System.EventHandler(this.data12_ValueChanged);
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.Location = new System.Drawing.Point(139, 40);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(19, 13);
			this.label14.TabIndex = 0;
			this.label14.Text = "14";
			// 
			// data14
			// 
			this.data14.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.data14.Location = new System.Drawing.Point(158, 36);
			this.data14.Name = "data14";
			this.data14.ShowCheckBox = true;
			this.data14.Size = new System.Drawing.Size(99, 20);
			this.data14.TabIndex = 1;
			this.data14.ValueChanged += new System.EventHandler(this.data12_ValueChanged);
			// 
			// label15
			// 
			this.label15.AutoSize = true;
			this.label15.Location = new System.Drawing.Point(139, 66);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(19, 13);
			this.label15.TabIndex = 0;
			this.label15.Text = "15";
			// 
			// data15
			// 
			this.data15.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.data15.Location = new System.Drawing.Point(158, 62);
			this.data15.Name = "data15";
			this.data15.ShowCheckBox = true;
			this.data15.Size = new System.Drawing.Size(99, 20);
			this.data15.TabIndex = 1;
			this.data15.ValueChanged += new System.EventHandler(this.data12_ValueChanged);
			// 
			// label16
			// 
			this.label16.AutoSize = true;
			this.label16.Location = new System.Drawing.Point(139, 92);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(19, 13);
			this.label16.TabIndex = 0;
			this.label16.Text = "16";
			// 
			// data16
			// 
			this.data16.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.data16.Location = new System.Drawing.Point(158, 88);
			this.data16.Name = "data16";
			this.data16.ShowCheckBox = true;
			this.data16.Size = new System.Drawing.Size(99, 20);
			this.data16.TabIndex = 1;
			this.data16.ValueChanged += new System.EventHandler(this.data12_ValueChanged);
			// 
			// label17
			// 
			this.label17.AutoSize = true;
			this.label17.Location = new System.Drawing.Point(139, 118);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(19, 13);
			this.label17.TabIndex = 0;
			this.label17.Text = "17";
			// 
			// data17
			// 
			this.data17.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.data17.Location = new System.Drawing.Point(158, 114);
			this.data17.Name = "data17";
			this.data17.ShowCheckBox = true;
			this.data17.Size = new System.Drawing.Size(99, 20);
			this.data17.TabIndex = 1;
			this.data17.ValueChanged += new System.EventHandler(this.data12_ValueChanged);
			// 
			// label18
			// 
			this.label18.AutoSize = true;
			this.label18.Location = new System.Drawing.Point(139, 144);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(19, 13);
			this.label18.TabIndex = 0;
			this.label18.Text = "18";
			// 
			// data18
			// 
			this.data18.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.data18.Location = new System.Drawing.Point(158, 140);
			this.data18.Name = "data18";
			this.data18.ShowCheckBox = true;
			this.data18.Size = new System.Drawing.Size(99, 20);
			this.data18.TabIndex = 1;
			this.data18.ValueChanged += new System.EventHandler(this.data12_ValueChanged);
			// 
			// label19
			// 
			this.label19.AutoSize = true;
			this.label19.Location = new System.Drawing.Point(139, 170);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(19, 13);
			this.label19.TabIndex = 0;
			this.label19.Text = "19";
			// 
			// data19
			// 
			this.data19.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.data19.Location = new System.Drawing.Point(158, 166);
			this.data19.Name = "data19";
			this.data19.ShowCheckBox = true;
			this.data19.Size = new System.Drawing.Size(99, 20);
			this.data19.TabIndex = 1;
			this.data19.ValueChanged += new System.EventHandler(this.data12_ValueChanged);
			// 
			// label20
			// 
			this.label20.AutoSize = true;
			this.label20.Location = new System.Drawing.Point(139, 196);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(19, 13);
			this.label20.TabIndex = 0;
			this.label20.Text = "20";
			// 
			// data20
			// 
			this.data20.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.data20.Location = new System.Drawing.Point(158, 192);
			this.data20.Name = "data20";
			this.data20.ShowCheckBox = true;
			this.data20.Size = new System.Drawing.Size(99, 20);
			this.data20.TabIndex = 1;
			this.data20.ValueChanged += new System.EventHandler(this.data12_ValueChanged);
			// 
			// label21
			// 
			this.label21.AutoSize = true;
			this.label21.Location = new System.Drawing.Point(139, 222);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(19, 13);
			this.label21.TabIndex = 0;
			this.label21.Text = "21";
			// 
			// data21
			// 
			this.data21.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.data21.Location = new System.Drawing.Point(158, 218);
			this.data21.Name = "data21";
			this.data21.ShowCheckBox = true;
			this.data21.Size = new System.Drawing.Size(99, 20);
			this.data21.TabIndex = 1;
			this.data21.ValueChanged += new System.EventHandler(this.data12_ValueChanged);
			// 
			// label22
			// 
			this.label22.AutoSize = true;
			this.label22.Location = new System.Drawing.Point(139, 248);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(19, 13);
			this.label22.TabIndex = 0;
			this.label22.Text = "22";
			// 
			// label23
			// 
			this.label23.AutoSize = true;
			this.label23.Location = new System.Drawing.Point(139, 273);
			this.label23.Name = "label23";
			this.label23.Size = new System.Drawing.Size(19, 13);
			this.label23.TabIndex = 0;
			this.label23.Text = "23";
			// 
			// label24
			// 
			this.label24.AutoSize = true;
			this.label24.Location = new System.Drawing.Point(139, 298);
			this.label24.Name = "label24";
			this.label24.Size = new System.Drawing.Size(19, 13);
			this.label24.TabIndex = 0;
			this.label24.Text = "24";
			// 
			// data22
			// 
			this.data22.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.data22.Location = new System.Drawing.Point(158, 244);
			this.data22.Name = "data22";
			this.data22.ShowCheckBox = true;
			this.data22.Size = new System.Drawing.Size(99, 20);
			this.data22.TabIndex = 1;
			this.data22.ValueChanged += new System.EventHandler(this.data12_ValueChanged);
			// 
			// data23
			// 
			this.data23.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.data23.Location = new System.Drawing.Point(158, 269);
			this.data23.Name = "data23";
			this.data23.ShowCheckBox = true;
			this.data23.Size = new System.Drawing.Size(99, 20);
			this.data23.TabIndex = 1;
			this.data23.ValueChanged += new System.EventHandler(this.data12_ValueChanged);
			// 
			// data24
			// 
			this.data24.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.data24.Location = new System.Drawing.Point(158, 294);
			this.data24.Name = "data24";
			this.data24.ShowCheckBox = true;
			this.data24.Size = new System.Drawing.Size(99, 20);
			this.data24.TabIndex = 1;
			this.data24.ValueChanged += new System.EventHandler(this.data12_ValueChanged);
			// 
			// btWczytaj
			// 
			this.btWczytaj.Location = new System.Drawing.Point(263, 10);
			this.btWczytaj.Name = "btWczytaj";
			this.btWczytaj.Size = new System.Drawing.Size(109, 23);
			this.btWczytaj.TabIndex = 2;
			this.btWczytaj.Text = "Wczytaj daty";
			this.btWczytaj.UseVisualStyleBackColor = true;
			this.btWczytaj.Click += new System.EventHandler(this.btWczytaj_Click);
			// 
			// btZapisz
			// 
			this.btZapisz.Location = new System.Drawing.Point(263, 39);
			this.btZapisz.Name = "btZapisz";
			this.btZapisz.Size = new System.Drawing.Size(109, 23);
			this.btZapisz.TabIndex = 3;
			this.btZapisz.Text = "Zapisz daty";
			this.btZapisz.UseVisualStyleBackColor = true;
			this.btZapisz.Click += new System.EventHandler(this.btZapisz_Click);
			// 
			// btWypelnij
			// 
			this.btWypelnij.Location = new System.Drawing.Point(263, 89);
			this.btWypelnij.Name = "btWypelnij";
			this.btWypelnij.Size = new System.Drawing.Size(109, 23);
			this.btWypelnij.TabIndex = 2;
			this.btWypelnij.Text = "Wypełnij w dół";
			this.btWypelnij.UseVisualStyleBackColor = true;
			this.btWypelnij.Click += new System.EventHandler(this.btWypelnij_Click);
			// 
			// btZaznacz
			// 
			this.btZaznacz.Location = new System.Drawing.Point(263, 118);
			this.btZaznacz.Name = "btZaznacz";
			this.btZaznacz.Size = new System.Drawing.Size(109, 23);
			this.btZaznacz.TabIndex = 3;
			this.btZaznacz.Text = "Zaznacz wszystkie";
			this.btZaznacz.UseVisualStyleBackColor = true;
			this.btZaznacz.Click += new System.EventHandler(this.btZaznacz_Click);
			// 
			// btOdznacz
			// 
			this.btOdznacz.Location = new System.Drawing.Point(263, 147);
			this.btOdznacz.Name = "btOdznacz";
			this.btOdznacz.Size = new System.Drawing.Size(109, 23);
			this.btOdznacz.TabIndex = 4;
			this.btOdznacz.Text = "Odznacz wszystkie";
			this.btOdznacz.UseVisualStyleBackColor = true;
			this.btOdznacz.Click += new System.EventHandler(this.btOdznacz_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this.cbSortujDaty);
			this.groupBox1.Controls.Add(this.cbNaOstatnieDni);
			this.groupBox1.Location = new System.Drawing.Point(263, 244);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(186, 70);
			this.groupBox1.TabIndex = 5;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Dodatkowe opcje";
			// 
			// cbSortujDaty
			// 
			this.cbSortujDaty.AutoSize = true;
			this.cbSortujDaty.Location = new System.Drawing.Point(7, 43);
			this.cbSortujDaty.Name = "cbSortujDaty";
			this.cbSortujDaty.Size = new System.Drawing.Size(76, 17);
			this.cbSortujDaty.TabIndex = 0;
			this.cbSortujDaty.Text = "Sortuj daty";
			this.cbSortujDaty.UseVisualStyleBackColor = true;
			// 
			// cbNaOstatnieDni
			// 
			this.cbNaOstatnieDni.AutoSize = true;
			this.cbNaOstatnieDni.Location = new System.Drawing.Point(7, 20);
			this.cbNaOstatnieDni.Name = "cbNaOstatnieDni";
			this.cbNaOstatnieDni.Size = new System.Drawing.Size(163, 17);
			this.cbNaOstatnieDni.TabIndex = 0;
			this.cbNaOstatnieDni.Text = "Daty na ostatnie dni miesięcy";
			this.cbNaOstatnieDni.UseVisualStyleBackColor = true;
			this.cbNaOstatnieDni.CheckedChanged += new System.EventHandler(this.cbNaOstatnieDni_CheckedChanged);
			// 
			// FormularzDat
			// 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.btOdznacz);
			this.Controls.Add(this.btZaznacz);
			this.Controls.Add(this.btWypelnij);
			this.Controls.Add(this.btZapisz);
			this.Controls.Add(this.btWczytaj);
			this.Controls.Add(this.data24);
			this.Controls.Add(this.data23);
			this.Controls.Add(this.data12);
			this.Controls.Add(this.data22);
			this.Controls.Add(this.data11);
			this.Controls.Add(this.label24);
			this.Controls.Add(this.data10);
			this.Controls.Add(this.label23);
			this.Controls.Add(this.label12);
			this.Controls.Add(this.label22);
			this.Controls.Add(this.label11);
			this.Controls.Add(this.data21);
			this.Controls.Add(this.label10);
			this.Controls.Add(this.label21);
			this.Controls.Add(this.data9);
			this.Controls.Add(this.data20);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.label20);
			this.Controls.Add(this.data8);
			this.Controls.Add(this.data19);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.label19);
			this.Controls.Add(this.data7);
			this.Controls.Add(this.data18);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.label18);
			this.Controls.Add(this.data6);
			this.Controls.Add(this.data17);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.label17);
			this.Controls.Add(this.data5);
			this.Controls.Add(this.data16);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label16);
			this.Controls.Add(this.data4);
			this.Controls.Add(this.data15);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label15);
			this.Controls.Add(this.data3);
			this.Controls.Add(this.data14);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label14);
			this.Controls.Add(this.data2);
			this.Controls.Add(this.data13);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label13);
			this.Controls.Add(this.data1);
			this.Controls.Add(this.label1);
			this.Name = "FormularzDat";
			this.Size = new System.Drawing.Size(452, 324);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.DateTimePicker data1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.DateTimePicker data2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.DateTimePicker data3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.DateTimePicker data4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.DateTimePicker data5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.DateTimePicker data6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.DateTimePicker data7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.DateTimePicker data8;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.DateTimePicker data9;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.DateTimePicker data10;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.DateTimePicker data11;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.DateTimePicker data12;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.DateTimePicker data13;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.DateTimePicker data14;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.DateTimePicker data15;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.DateTimePicker data16;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.DateTimePicker data17;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.DateTimePicker data18;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.DateTimePicker data19;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.DateTimePicker data20;
		private System.Windows.Forms.Label label21;
		private System.Windows.Forms.DateTimePicker data21;
		private System.Windows.Forms.Label label22;
		private System.Windows.Forms.Label label23;
		private System.Windows.Forms.Label label24;
		private System.Windows.Forms.DateTimePicker data22;
		private System.Windows.Forms.DateTimePicker data23;
		private System.Windows.Forms.DateTimePicker data24;
		private System.Windows.Forms.Button btWczytaj;
		private System.Windows.Forms.Button btZapisz;
		private System.Windows.Forms.Button btWypelnij;
		private System.Windows.Forms.Button btZaznacz;
		private System.Windows.Forms.Button btOdznacz;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.CheckBox cbSortujDaty;
		private System.Windows.Forms.CheckBox cbNaOstatnieDni;
		}
	}

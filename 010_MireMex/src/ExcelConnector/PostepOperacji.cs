/*
 * Progress window for long operations, showing a progress bar, a description line, an elapsed-time
 * label and an optional cancel button. The Minimum, Maximum, Value and Opis setters and End check
 * InvokeRequired; off the UI thread, they marshal through Invoke to the public Thread* methods. If
 * Thread is set before the form is shown, the Shown handler starts it with ThreadParameters.
 * Cancel sets Canceled and aborts that thread.
 */
using System;
using System.Windows.Forms;

namespace ExcelConnector
{
    public class PostepOperacji : Form, IPostepOperacji
    {
        private delegate void ThreadSetMinimumCallback(int i);
        private delegate void ThreadSetMaximumCallback(int i);
        private delegate void ThreadSetValueCallback(int i);
        private delegate void ThreadSetOpisCallback(string s);
        private delegate void ThreadEndCallback();

        private System.Threading.Thread _thread;
        private object _threadParameters;
        /// <summary>
        /// Taken in the constructor, so the elapsed time counts from creation, not from showing.
        /// </summary>
        private readonly DateTime _start;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lOpis;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Button bCancel;
        private System.Windows.Forms.Label lCzas;

        public System.Threading.Thread Thread { get { return _thread; } set { _thread = value; } }
        public object ThreadParameters { get { return _threadParameters; } set { _threadParameters = value; } }

        public PostepOperacji()
        {
            InitializeComponent();

            Lib.MenadzerJezykow.Instance.ApplyForForm(this);

            _start = DateTime.Now;
        }

        /// <summary>
        /// The designer hides the cancel button; showing it adds 36 pixels of height to make room.
        /// </summary>
        public PostepOperacji(bool cancel)
            : this()
        {
            if (cancel)
            {
                bCancel.Visible = true;
                Height += 36;
            }
        }

        /// <summary>
        /// Value must lie between the new minimum and maximum, or ProgressBar throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public void InitBoundaries(int minimum, int maximum, int value)
        {
            Minimum = minimum;
            Maximum = maximum;
            Value = value;

            this.Invalidate();
        }

        /// <summary>
        /// Updates only on multiples of step, capped at Maximum; with step 10, value 20 is shown
        /// and 25 is ignored. A step of 0 throws DivideByZeroException.
        /// </summary>
        public void InitStep(int value, int step)
        {
            if (value % step == 0)
            {
                Value = (value < Maximum) ? value : Maximum;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Invoke targets for the property setters; they touch the controls directly and must run
        /// on the UI thread.
        /// </summary>
        public void ThreadSetMinimum(int i)
        {
            this.progressBar1.Minimum = i;
        }

        public void ThreadSetMaximum(int i)
        {
            this.progressBar1.Maximum = i;
        }

        public void ThreadSetValue(int i)
        {
            UpdateValue(i);
        }

        public void ThreadSetOpis(string s)
        {
            this.lOpis.Text = s;
        }

        /// <summary>
        /// Like End, closes the form and then disposes it.
        /// </summary>
        public void ThreadEnd()
        {
            Close();
            base.Dispose();
        }

        /// <summary>
        /// Getters read the controls directly, without marshaling.
        /// </summary>
        public int Minimum
        {
            get { return progressBar1.Minimum; }
            set
            {
                if (this.InvokeRequired)
                {
                    ThreadSetMinimumCallback d = new ThreadSetMinimumCallback(this.ThreadSetMinimum);
                    this.Invoke(d, new object[] { value });
                }
                else
                    this.progressBar1.Minimum = value;
            }
        }
        public int Maximum
        {
            get { return progressBar1.Maximum; }
            set
            {
                if (this.InvokeRequired)
                {
                    ThreadSetMaximumCallback d = new ThreadSetMaximumCallback(this.ThreadSetMaximum);
                    this.Invoke(d, new object[] { value });
                }
                else
                    this.progressBar1.Maximum = value;
            }
        }

        public int Value
        {
            get { return progressBar1.Value; }
            set
            {
                if (this.InvokeRequired)
                {
                    ThreadSetValueCallback d = new ThreadSetValueCallback(this.ThreadSetValue);
                    this.Invoke(d, new object[] { value });
                }
                else
                    UpdateValue(value);
            }
        }

        public string Opis
        {
            get { return lOpis.Text; }
            set
            {
                if (this.InvokeRequired)
                {
                    ThreadSetOpisCallback d = new ThreadSetOpisCallback(this.ThreadSetOpis);
                    this.Invoke(d, new object[] { value });
                }
                else
                    this.lOpis.Text = value;
            }
        }

        public bool Canceled
        {
            get { return _canceled; }
        }
        
        /// <summary>
        /// Explicit interface members forward to the Form's own Show, Invalidate and Close.
        /// </summary>
        void IPostepOperacji.Show()
        {
            base.Show();
        }
        void IPostepOperacji.Invalidate()
        {
            base.Invalidate();
        }
        void IPostepOperacji.Invalidate(bool a)
        {
            base.Invalidate(a);
        }
        void IPostepOperacji.Close()
        {
            Close();
        }

        bool _canceled = false;
        private void bCancel_Click(object sender, EventArgs e)
        {
            // Set first so code polling Canceled sees the request. A thread that is still alive
            // is aborted, and without an attached thread nothing else happens here.
            _canceled = true;
            if (_thread != null)
            {
                if (_thread.IsAlive)
                    _thread.Abort();
                Close();
                base.Dispose();
            }
        }

        /// <summary>
        /// Elapsed time uses the Hours, Minutes and Seconds components, so 1 h 2 min 5 s shows
        /// 01:02:05, and TimeSpan.Hours never exceeds 23. Refresh repaints immediately instead of
        /// waiting for the message loop.
        /// </summary>
        private void UpdateValue(int value)
        {
            this.progressBar1.Value = value;

            var TimeSpanTimer = DateTime.Now.Subtract(_start);

            this.lCzas.Text = TimeSpanTimer.Hours.ToString("00") + ":" + TimeSpanTimer.Minutes.ToString("00") + ":" + TimeSpanTimer.Seconds.ToString("00");

            this.Refresh();
        }

        /// <summary>
        /// The worker starts only when the window first appears; Thread.Start(object) requires a
        /// thread built with a parameterized start delegate.
        /// </summary>
        private void PostepOperacji_Shown(object sender, EventArgs e)
        {
            if (_thread != null)
                _thread.Start(_threadParameters);
        }

        /// <summary>
        /// Callable from any thread; off the UI thread, Invoke blocks until ThreadEnd has run.
        /// </summary>
        public void End()
        {
            if (this.InvokeRequired)
            {
                ThreadEndCallback d = new ThreadEndCallback(this.ThreadEnd);
                this.Invoke(d);
            }
            else
            {
                Close();
                base.Dispose();
            }
        }

        bool cd = false;
        public bool DoNotClose { get => cd; set => cd = value; }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PostepOperacji));
            this.lOpis = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.bCancel = new System.Windows.Forms.Button();
            this.lCzas = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lOpis
            // 
            this.lOpis.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lOpis.Location = new System.Drawing.Point(12, 9);
            this.lOpis.Name = "lOpis";
            this.lOpis.Size = new System.Drawing.Size(392, 16);
            this.lOpis.TabIndex = 0;
            this.lOpis.Text = "Opis";
            // 
            // progressBar1
            // 
            this.progressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar1.Location = new System.Drawing.Point(12, 28);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(361, 23);
            this.progressBar1.TabIndex = 1;
            // 
            // bCancel
            // 
            this.bCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bCancel.BackgroundImage = global::MireMex.Properties.Resources.cancel;
            this.bCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancel.Location = new System.Drawing.Point(379, 28);
            this.bCancel.Name = "bCancel";
            this.bCancel.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bCancel.Size = new System.Drawing.Size(100, 23);
            this.bCancel.TabIndex = 2;
            this.bCancel.Text = "Anuluj";
            this.bCancel.UseVisualStyleBackColor = true;
            this.bCancel.Visible = false;
            this.bCancel.Click += new System.EventHandler(this.bCancel_Click);
            // 
            // lCzas
            // 
            this.lCzas.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lCzas.Location = new System.Drawing.Point(410, 9);
            this.lCzas.Name = "lCzas";
            this.lCzas.Size = new System.Drawing.Size(69, 16);
            this.lCzas.TabIndex = 3;
            this.lCzas.Text = "00:00:00";
            this.lCzas.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // PostepOperacji
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(491, 63);
            this.Controls.Add(this.lCzas);
            this.Controls.Add(this.bCancel);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.lOpis);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "PostepOperacji";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Postęp operacji";
            this.TopMost = true;
            this.Shown += new System.EventHandler(this.PostepOperacji_Shown);
            this.ResumeLayout(false);

        }
    }
}

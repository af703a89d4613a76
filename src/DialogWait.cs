/*
 * Runs a caller-supplied delegate on a worker thread and shows a topmost wait dialog until that
 * thread ends or the user aborts it. The worker reports through the Progress and InfoMessage
 * properties, each guarded by its own mutex. ShowModeless pumps messages on the calling thread,
 * polls those values and copies them into the label and progress bar. The Abort button asks for
 * confirmation through the injected message window service, then aborts the worker and sets
 * Aborted. ShowModeless touches controls directly, so it belongs on the thread that owns the form.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.Threading;

namespace MonCtrlLib
{
    internal class DialogWait : System.Windows.Forms.Form, IDialogWait
	{
        #region private data members
        private readonly Core.Lib.UserControls.MessageWindowServices.IMessageWindowService messageWindowService;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labelInfoMessage;
        private Button Button_Abort;
        private ProgressBar ProgressBar;
        private Panel panelAbort;
        /// <summary>
        /// These mutexes are static, so every instance of the dialog shares them; each one guards a
        /// single backing field below.
        /// </summary>
        private static readonly Mutex AbortedLock = new Mutex();
        private static readonly Mutex AbortPossibleLock = new Mutex();
        private static readonly Mutex InfoMessageLock = new Mutex();
        private static readonly Mutex ProgressLock = new Mutex();
        private static readonly Mutex RunningLock = new Mutex();
        private bool _Aborted = false;
        private bool _AbortPossible = false;
        private string _InfoMessage = null;
        private int _Progress = 0;
        private bool _Running = false;
        private Thread workerThread = null;
        #endregion private data members

        #region public properties
        public bool Aborted
        {
            get { AbortedLock.WaitOne(); bool b = _Aborted; AbortedLock.ReleaseMutex(); return b; }
            set { AbortedLock.WaitOne(); _Aborted = value; AbortedLock.ReleaseMutex(); }
        }
        public bool AbortPossible
        {
            get { AbortPossibleLock.WaitOne(); bool b = _AbortPossible; AbortPossibleLock.ReleaseMutex(); return b; }
            set
            {
                AbortPossibleLock.WaitOne();
                _AbortPossible = value;
                // Besides storing the flag, the setter shows or hides the Abort button while
                // holding the lock.
                Button_Abort.Visible = _AbortPossible;
                AbortPossibleLock.ReleaseMutex();
            }
        }
        public string InfoMessage
        {
            get { InfoMessageLock.WaitOne(); string s = _InfoMessage; InfoMessageLock.ReleaseMutex(); return s; }
            set { InfoMessageLock.WaitOne(); _InfoMessage = value; InfoMessageLock.ReleaseMutex(); }
        }
        public int Progress
        {
            get { ProgressLock.WaitOne(); int i = _Progress; ProgressLock.ReleaseMutex(); return i; }
            set { ProgressLock.WaitOne(); _Progress = value; ProgressLock.ReleaseMutex(); }
        }
        public bool Running
        {
            get { RunningLock.WaitOne(); bool b = _Running; RunningLock.ReleaseMutex(); return b; }
            set { RunningLock.WaitOne(); _Running = value; RunningLock.ReleaseMutex(); }
        }
        #endregion public properties

        #region public methods
        // Ctor
        internal DialogWait(Core.Lib.UserControls.MessageWindowServices.IMessageWindowService messageWindowService)
        {
            this.messageWindowService = messageWindowService;
            Progress = 0;
            InfoMessage = null;
            // The controls are created here, so the lines below that touch Button_Abort and
            // ProgressBar must stay after this call.
            InitializeComponent();
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Left = 100;
            Top = 100;
            _AbortPossible = false;
            Button_Abort.Visible = false;
            ProgressBar.Minimum = 0;
            ProgressBar.Maximum = 100;
            // Centering replaces the Left and Top values set just above.
            CenterToScreen();
            Aborted = false;
            Running = false;
        }

        /// <see cref="IDialogWait.ShowDialog"/>
        DialogResult IDialogWait.ShowDialog()
		{
			return ShowDialog();
		}

        /// <see cref="IDialogWait.Show"/>
        void IDialogWait.Show()
        {
            Show();
        }

        /// <see cref="IDialogWait.Hide"/>
        void IDialogWait.Hide()
        {
            Hide();
        }
    
        /// <see cref="IDialogWait.Close"/>
        void IDialogWait.Close()
        {
            Close();
        }

        public void ShowModeless(ThreadStart tsDelegate)
        {
            // Running stays true from before the worker starts until after the polling loop ends.
            Running = true;
            workerThread = new Thread(tsDelegate);
            workerThread.Start();
            this.Show();
            Aborted = false;
            ProgressBar.Value = 0;
            // The bar only starts updating once the clock second differs from this one. For
            // example, if the start is at second 7, nothing updates for the rest of that second.
            // From second 8 on it updates on every pass, except when the clock comes back around
            // to second 7.
            int startSecond = DateTime.Now.Second;
            while (workerThread.IsAlive)
            {
                NativeMethods.SwitchToThread();
                if (InfoMessage != null) labelInfoMessage.Text = InfoMessage;
                // DoEvents keeps the form painting and lets the Abort click handler run on this
                // thread while the loop polls.
                System.Windows.Forms.Application.DoEvents();
                if (startSecond != DateTime.Now.Second)
                {
                    int progress = Progress;
                    // Progress is clamped before assigning, because ProgressBar.Value throws
                    // ArgumentOutOfRangeException outside Minimum..Maximum. For example, 150 shows
                    // as 100 and -5 shows as 0.
                    if (progress < ProgressBar.Minimum)
                    {
                        ProgressBar.Value = ProgressBar.Minimum;
                    }
                    else if (progress > ProgressBar.Maximum)
                    {
                        ProgressBar.Value = ProgressBar.Maximum;
                    }
                    else
                    {
                        ProgressBar.Value = progress;
                    }
                }
            }
            this.Hide();
            Running = false;
        }
		#endregion public methods

		#region private methods

        /// <summary>
        /// Invoked when 'abort' button is pressed
        /// </summary>
        /// <param name="sender">sender's object</param>
        /// <param name="e">event's arguments</param>
        private void Abort_Click(object sender, EventArgs e)
		{
            // A click can arrive before any worker exists or after it has finished; in both cases
            // nothing is asked.
            if (workerThread == null) return;
            if (!workerThread.IsAlive) return;
            messageWindowService.ShowDialog(
                Core.Lib.UserControls.MessageWindowServices.DialogType.Question,
                new Core.Lib.UserControls.MessageWindowServices.DialogConfiguration(
                    MonitorControl.GetLangString("Dialog_General"),
                    MonitorControl.GetLangString("BusySwitchingInput"), 
                    new Guid("201a151c-cfca-46f9-8714-55ee79936dc6"),
                    MessageBoxButton.YesNo));
            // Only a Yes answer aborts. Once the worker thread dies, the IsAlive loop in
            // ShowModeless exits and resets Running.
            if (messageWindowService.Result == MessageBoxResult.Yes)
            {
                workerThread.Abort();
                Hide();
                Aborted = true;
            }
		}

        /// <summary>
        /// Invoked if the text shall be displayed
        /// </summary>
        /// <param name="sender">sender's object</param>
        /// <param name="e">event's arguments</param>
        private void OnDisplayText(object sender, EventArgs e)
        {
            // This handler is wired to Load, so the message is copied once when the form first
            // loads; a null message keeps the label's text from InitializeComponent.
            if (InfoMessage != null)
            {
                labelInfoMessage.Text = InfoMessage;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
		{
			// The components container is disposed only on an explicit Dispose call, not when
			// disposing is false.
			if (disposing)
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.labelInfoMessage = new System.Windows.Forms.Label();
            this.Button_Abort = new System.Windows.Forms.Button();
            this.ProgressBar = new System.Windows.Forms.ProgressBar();
            this.panelAbort = new System.Windows.Forms.Panel();
            this.panelAbort.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelInfoMessage
            // 
            this.labelInfoMessage.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.labelInfoMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInfoMessage.Location = new System.Drawing.Point(12, 47);
            this.labelInfoMessage.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelInfoMessage.Name = "Label1";
            this.labelInfoMessage.Size = new System.Drawing.Size(281, 64);
            this.labelInfoMessage.TabIndex = 0;
            this.labelInfoMessage.Text = "Busy switching input...";
            this.labelInfoMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Button_Abort
            // 
            this.Button_Abort.Location = new System.Drawing.Point(92, 12);
            this.Button_Abort.Margin = new System.Windows.Forms.Padding(4);
            this.Button_Abort.Name = "Button_Abort";
            this.Button_Abort.Size = new System.Drawing.Size(115, 28);
            this.Button_Abort.TabIndex = 1;
            this.Button_Abort.Text = "Abort";
            this.Button_Abort.UseVisualStyleBackColor = true;
            this.Button_Abort.Click += new System.EventHandler(this.Abort_Click);
            // 
            // ProgressBar
            // 
            this.ProgressBar.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.ProgressBar.ForeColor = System.Drawing.Color.LawnGreen;
            this.ProgressBar.Location = new System.Drawing.Point(12, 10);
            this.ProgressBar.Margin = new System.Windows.Forms.Padding(4);
            this.ProgressBar.Name = "ProgressBar";
            this.ProgressBar.Size = new System.Drawing.Size(281, 28);
            this.ProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.ProgressBar.TabIndex = 2;
            // 
            // panelAbort
            // 
            this.panelAbort.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.panelAbort.BackColor = System.Drawing.Color.LightGray;
            this.panelAbort.Controls.Add(this.Button_Abort);
            this.panelAbort.Location = new System.Drawing.Point(0, 116);
            this.panelAbort.Name = "panel2";
            this.panelAbort.Size = new System.Drawing.Size(304, 50);
            this.panelAbort.TabIndex = 3;
            // 
            // DialogWait
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(304, 167);
            this.ControlBox = false;
            this.Controls.Add(this.panelAbort);
            this.Controls.Add(this.ProgressBar);
            this.Controls.Add(this.labelInfoMessage);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DialogWait";
            this.Text = "Please wait";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.OnDisplayText);
            this.panelAbort.ResumeLayout(false);
            this.ResumeLayout(false);
		}
		#endregion private methods
	}
}

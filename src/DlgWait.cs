/*
 * Shows a borderless pop-up whose only visible part is a grey, bordered label carrying a wait
 * message, with everything else made see-through. Callers reach it through IDlgWait: set the text
 * and Location, then call Show or ShowDialog, and later Hide.
 */
#pragma warning disable


using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace MonCtrlLib
{
    internal class DlgWait: Form, IDlgWait
    {
        #region constructor/destructor

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal DlgWait()
        {
            InitializeComponent();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetWaitText(string text)
        {
            // The label has AutoSize on, so it resizes to fit the new text and the fixed Size set
            // at build time does not hold.
            m_labelWait.Text = text;
        }
        #endregion

        #region event handler

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DlgWait_Click(object sender, EventArgs e)
        {

        }
        #endregion

        #region implementation

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // The components container is never assigned here, so this null check is what keeps
            // Dispose from failing.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The form's white background equals TransparencyKey, so only the label shows. The 545 by
        /// 65 client area bounds how far the label can grow and still be seen.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.m_labelWait = new Label();
            this.SuspendLayout();

            // Label_Wait
            this.m_labelWait.AutoSize = true;
            this.m_labelWait.BackColor = Color.Gainsboro;
            this.m_labelWait.Location = new Point(12, 9);
            this.m_labelWait.Name = "Label_Wait";
            this.m_labelWait.Size = new Size((148),
                                             (47));
            this.m_labelWait.TabIndex = 0;
            this.m_labelWait.Text = "wait";
            this.m_labelWait.BorderStyle = BorderStyle.FixedSingle;
            this.m_labelWait.Font = new Font("Arial", 12,
                                            System.Drawing.FontStyle.Regular,
                                            System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_labelWait.Padding = new Padding(10);
            this.m_labelWait.UseWaitCursor = true;
            this.m_labelWait.Click += new System.EventHandler(this.DlgWait_Click);

            // DlgWait
            this.AutoScaleDimensions = new SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size((184 + 361), 65);
            this.ControlBox = false;
            this.Controls.Add(this.m_labelWait);
            this.FormBorderStyle = FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WaitDlg";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.Manual;
            this.TransparencyKey = Color.White;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #region IDlgWait

        /// <summary>
        /// Assigning Location takes effect because StartPosition is Manual; otherwise the form is
        /// positioned automatically when shown.
        /// </summary>
        Point IDlgWait.Location
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Location; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { Location = value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        DialogResult IDlgWait.ShowDialog()
        {
            // Blocks the caller until the form closes, whereas Show returns at once.
            return (ShowDialog());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void IDlgWait.Show()
        {
            Show();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void IDlgWait.Hide()
        {
            Hide();
        }
        #endregion

        #endregion

        private IContainer components;
        private Label m_labelWait;
    }
}

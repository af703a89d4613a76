/*
 * Shows a dialog that gathers graph export options: which signals (all or visible), which samples
 * (all, visible or between cursors) and a free-text comment. The constructor builds the controls,
 * selects a default button in each group and can disable the all-samples choice. On Load, the
 * design-time captions are replaced with localized strings from MonitorControl.GetLangString.
 * Callers use it through IDialogExportGraph, whose explicit members forward to the Form's own
 * display methods.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace MonCtrlLib
{
    internal class DialogExportGraph : Form, IDialogExportGraph
    {
        private IContainer components;
        internal RadioButton radioButtonAllSignals;
        internal RadioButton radioButtonVisibleSignals;
        internal GroupBox groupBoxSignals;
        internal GroupBox groupBoxSamples;
        internal RadioButton radioButtonVisibleSamples;
        internal RadioButton radioButtonAllSamples;
        internal RadioButton radioButtonBetweenCursors;
        private Button buttonOK;
        private Button buttonCancel;
        internal Label labelComment;
        internal TextBox textBoxComment;
        /// <summary>
        /// Only these three controls are public; the other option buttons are internal and so
        /// reachable only within the assembly.
        /// </summary>
        public RadioButton RadioButtonAllSamples => radioButtonAllSamples;

        public RadioButton RadioButtonVisibleSamples => radioButtonVisibleSamples;

        public TextBox TextBoxComment => textBoxComment;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal DialogExportGraph(bool allowSelectionAllSamples)
        {
            InitializeComponent();
            FormBorderStyle = FormBorderStyle.FixedDialog;
            radioButtonAllSignals.Select();
            radioButtonBetweenCursors.Select();
            // When allowSelectionAllSamples is false, the user can pick only visible or
            // between-cursors samples.
            radioButtonAllSamples.Enabled = allowSelectionAllSamples;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // buttonOK also carries DialogResult.OK, which ends a modal showing with that result;
            // Close also ends a showing started through Show.
            Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DialogExportGraph_Load(object sender, EventArgs e)
        {
            Text = MonitorControl.GetLangString("GRAPH_EXPORT_TITLE");
            labelComment.Text = MonitorControl.GetLangString("GRAPH_EXPORT_COMMENT");
            radioButtonAllSamples.Text = MonitorControl.GetLangString("GRAPH_EXPORT_ALL_SIGNAL_SAMPLES");
            radioButtonVisibleSamples.Text = MonitorControl.GetLangString("GRAPH_EXPORT_VISIBLE_SIGNAL_SAMPLES");
            groupBoxSignals.Text = MonitorControl.GetLangString("GRAPH_EXPORT_SIGNALS");
            // The signal buttons reuse the sample buttons' keys, so both groups show the same
            // all/visible captions.
            radioButtonAllSignals.Text = MonitorControl.GetLangString("GRAPH_EXPORT_ALL_SIGNAL_SAMPLES");
            radioButtonVisibleSignals.Text = MonitorControl.GetLangString("GRAPH_EXPORT_VISIBLE_SIGNAL_SAMPLES");
            radioButtonBetweenCursors.Text = MonitorControl.GetLangString("GRAPH_EXPORT_BETWEEN_CURSORS");
            buttonOK.Text = MonitorControl.GetLangString("BUTTON_OK");
            buttonCancel.Text = MonitorControl.GetLangString("BUTTON_CANCEL");
            groupBoxSamples.Text = MonitorControl.GetLangString("GRAPH_EXPORT_SIGNAL_SAMPLES");
        }

        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so the null check keeps Dispose from
            // failing.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Positions and sizes are in pixels at a 6x13 font scale, and AutoScaleMode.Font rescales
        /// them for other fonts.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.radioButtonAllSignals = new System.Windows.Forms.RadioButton();
            this.radioButtonVisibleSignals = new System.Windows.Forms.RadioButton();
            this.groupBoxSignals = new System.Windows.Forms.GroupBox();
            this.groupBoxSamples = new System.Windows.Forms.GroupBox();
            this.radioButtonBetweenCursors = new System.Windows.Forms.RadioButton();
            this.radioButtonVisibleSamples = new System.Windows.Forms.RadioButton();
            this.radioButtonAllSamples = new System.Windows.Forms.RadioButton();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.labelComment = new System.Windows.Forms.Label();
            this.textBoxComment = new System.Windows.Forms.TextBox();
            this.groupBoxSignals.SuspendLayout();
            this.groupBoxSamples.SuspendLayout();
            this.SuspendLayout();
            // 
            // radioButtonAllSignals
            // 
            this.radioButtonAllSignals.AutoSize = true;
            this.radioButtonAllSignals.Location = new System.Drawing.Point(29, 29);
            this.radioButtonAllSignals.Name = "radioButtonAllSignals";
            this.radioButtonAllSignals.Size = new System.Drawing.Size(36, 17);
            this.radioButtonAllSignals.TabIndex = 0;
            this.radioButtonAllSignals.TabStop = true;
            this.radioButtonAllSignals.Text = "All";
            this.radioButtonAllSignals.UseVisualStyleBackColor = true;
            // 
            // radioButtonVisibleSignals
            // 
            this.radioButtonVisibleSignals.AutoSize = true;
            this.radioButtonVisibleSignals.Location = new System.Drawing.Point(29, 52);
            this.radioButtonVisibleSignals.Name = "radioButtonVisibleSignals";
            this.radioButtonVisibleSignals.Size = new System.Drawing.Size(55, 17);
            this.radioButtonVisibleSignals.TabIndex = 1;
            this.radioButtonVisibleSignals.TabStop = true;
            this.radioButtonVisibleSignals.Text = "Visible";
            this.radioButtonVisibleSignals.UseVisualStyleBackColor = true;
            // 
            // groupBoxSignals
            // 
            this.groupBoxSignals.Controls.Add(this.radioButtonAllSignals);
            this.groupBoxSignals.Controls.Add(this.radioButtonVisibleSignals);
            this.groupBoxSignals.Location = new System.Drawing.Point(12, 12);
            this.groupBoxSignals.Name = "groupBoxSignals";
            this.groupBoxSignals.Size = new System.Drawing.Size(108, 102);
            this.groupBoxSignals.TabIndex = 2;
            this.groupBoxSignals.TabStop = false;
            this.groupBoxSignals.Text = "Signals";
            // 
            // groupBoxSamples
            // 
            this.groupBoxSamples.Controls.Add(this.radioButtonBetweenCursors);
            this.groupBoxSamples.Controls.Add(this.radioButtonVisibleSamples);
            this.groupBoxSamples.Controls.Add(this.radioButtonAllSamples);
            this.groupBoxSamples.Location = new System.Drawing.Point(136, 12);
            this.groupBoxSamples.Name = "groupBoxSamples";
            this.groupBoxSamples.Size = new System.Drawing.Size(165, 102);
            this.groupBoxSamples.TabIndex = 3;
            this.groupBoxSamples.TabStop = false;
            this.groupBoxSamples.Text = "Samples";
            // 
            // radioButtonBetweenCursors
            // 
            this.radioButtonBetweenCursors.AutoSize = true;
            this.radioButtonBetweenCursors.Location = new System.Drawing.Point(41, 66);
            this.radioButtonBetweenCursors.Name = "radioButtonBetweenCursors";
            this.radioButtonBetweenCursors.Size = new System.Drawing.Size(104, 17);
            this.radioButtonBetweenCursors.TabIndex = 2;
            this.radioButtonBetweenCursors.TabStop = true;
            this.radioButtonBetweenCursors.Text = "Between cursors";
            this.radioButtonBetweenCursors.UseVisualStyleBackColor = true;
            // 
            // radioButtonVisibleSamples
            // 
            this.radioButtonVisibleSamples.AutoSize = true;
            this.radioButtonVisibleSamples.Location = new System.Drawing.Point(41, 43);
            this.radioButtonVisibleSamples.Name = "radioButtonVisibleSamples";
            this.radioButtonVisibleSamples.Size = new System.Drawing.Size(55, 17);
            this.radioButtonVisibleSamples.TabIndex = 1;
            this.radioButtonVisibleSamples.TabStop = true;
            this.radioButtonVisibleSamples.Text = "Visible";
            this.radioButtonVisibleSamples.UseVisualStyleBackColor = true;
            // 
            // radioButtonAllSamples
            // 
            this.radioButtonAllSamples.AutoSize = true;
            this.radioButtonAllSamples.Location = new System.Drawing.Point(41, 20);
            this.radioButtonAllSamples.Name = "radioButtonAllSamples";
            this.radioButtonAllSamples.Size = new System.Drawing.Size(36, 17);
            this.radioButtonAllSamples.TabIndex = 0;
            this.radioButtonAllSamples.TabStop = true;
            this.radioButtonAllSamples.Text = "All";
            this.radioButtonAllSamples.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(41, 171);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 4;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(182, 171);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // labelComment
            // 
            this.labelComment.AutoSize = true;
            this.labelComment.Location = new System.Drawing.Point(12, 121);
            this.labelComment.Name = "labelComment";
            this.labelComment.Size = new System.Drawing.Size(54, 13);
            this.labelComment.TabIndex = 6;
            this.labelComment.Text = "Comment";
            // 
            // textBoxComment
            // 
            this.textBoxComment.Location = new System.Drawing.Point(12, 137);
            this.textBoxComment.Name = "textBoxComment";
            this.textBoxComment.Size = new System.Drawing.Size(287, 20);
            this.textBoxComment.TabIndex = 7;
            // 
            // DialogExportGraph
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(311, 204);
            this.Controls.Add(this.textBoxComment);
            this.Controls.Add(this.labelComment);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.groupBoxSamples);
            this.Controls.Add(this.groupBoxSignals);
            this.Name = "DialogExportGraph";
            this.Text = "DialogExportGraph";
            this.Load += new System.EventHandler(this.DialogExportGraph_Load);
            this.groupBoxSignals.ResumeLayout(false);
            this.groupBoxSignals.PerformLayout();
            this.groupBoxSamples.ResumeLayout(false);
            this.groupBoxSamples.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        DialogResult IDialogExportGraph.ShowDialog()
        {
            return ShowDialog();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void IDialogExportGraph.Show()
        {
            Show();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void IDialogExportGraph.Hide()
        {
            Hide();
        }
    }
}

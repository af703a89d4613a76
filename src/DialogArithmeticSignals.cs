using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Core.Lib.UserControls.MessageWindowServices;

namespace MonCtrlLib
{
    /// <summary>
    /// <br>Instanciates an Arithmetic signal window.</br>
    /// </summary>
    internal class DialogArithmeticSignals : Form, IDialogArithmeticSignals
    {
        /// <summary>
        /// <br>List of arithmetic signals.</br>
        /// </summary>
        private readonly List<IArithmeticSignal> arithmeticSignals = new List<IArithmeticSignal>();

        /// <summary>
        /// <br>Message box service.</br>
        /// </summary>
        private readonly IMessageWindowService messageWindowService;

        /// <summary>
        /// <br>Monitor control.</br>
        /// </summary>
        private readonly IMonitorControl monitorControl;

        /// <summary>
        /// <br>Flag for changed arithmetic signals.</br>
        /// </summary>
        private bool signalsChanged;


        /// <summary>
        /// <br>Initializes an instance of the
        /// <see cref="DialogArithmeticSignals"/> type.</br>
        /// </summary>
        /// <param name="monitorControl">
        /// <br>Monitor control instance of
        /// <see cref="IMonitorControl"/> type.</br>
        /// </param>
        /// <param name="messageWindowService">
        /// <br>Message box service instance of
        /// <see cref="IMessageWindowService"/> type.</br>
        /// </param>
        internal DialogArithmeticSignals(IMonitorControl monitorControl, IMessageWindowService messageWindowService)
        {
            //Saves the monitor control instance.
            this.monitorControl = monitorControl;

            //Initializes this.messageWindowService with the passed messageWindowService.
            this.messageWindowService = messageWindowService;

            InitializeComponent();

            FormBorderStyle = FormBorderStyle.FixedDialog;

            //Copy all arithmetic signals of the monitor control.
            for (int i = 0; i < monitorControl.ArithmeticSignals.Count; i++)
            {
                //Create an arithmetic signal from the ArithmeticSignal object.
                IArithmeticSignal newArithmeticSignal =
                    new ArithmeticSignal(monitorControl.ArithmeticSignals[i], messageWindowService);

                //Insert the arithmetic signal into the list.
                arithmeticSignals.Add(newArithmeticSignal);
            }

            //Update the arithmetic signals.
            UpdateSignals();

            //Insert all operators into the combo box.
            cbArithOper.Items.Clear();
            foreach (ArithmeticOprator oper in Enum.GetValues(typeof(ArithmeticOprator)))
            {
                cbArithOper.Items.Add(oper);
            }

            cbArithOper.SelectedIndex = 0;

            //Show the arithmetic signals.
            RefreshSignalList();

            //Disable the "add" button.
            buttonAdd.Enabled = false;

            SignalsChanged = false;
        }


        /// <summary>
        /// <br>Whether the arithmetic signals have been changed.</br>
        /// </summary>
        private bool SignalsChanged
        {
            get { return signalsChanged; }
            set { signalsChanged = value; }
        }


        /// <summary>
        /// <br>Merges the arithmetic signals of the monitor control with the
        /// ones of this dialog when the form is loaded.</br>
        /// </summary>
        /// <param name="sender">
        /// <br>Object firing the event.</br>
        /// </param>
        /// <param name="e">
        /// <br>Event arguments.</br>
        /// </param>
        private void DialogArithmeticSignalsLoad(object sender, EventArgs e)
        {
            List<IArithmeticSignal> oldSignals = new List<IArithmeticSignal>(arithmeticSignals);

            arithmeticSignals.Clear();
            arithmeticSignals.AddRange(monitorControl.ArithmeticSignals);

            foreach (IArithmeticSignal oldSignal in oldSignals)
            {
                //Keep signals whose name is unknown and whose sources still exist.
                if (arithmeticSignals.All(x => x.Name != oldSignal.Name) &&
                    monitorControl.Signals.Any(x => x.FaceName == oldSignal.SignalA.FaceName) &&
                    monitorControl.Signals.Any(x => x.FaceName == oldSignal.SignalB.FaceName))
                {
                    arithmeticSignals.Add(oldSignal);
                }
            }

            RefreshSignalList();
        }


        /// <summary>
        /// <br>Updates all the signals.</br>
        /// </summary>
        public void UpdateSignals()
        {
            //Clear current combo box's items.
            cbA.Items.Clear();
            cbB.Items.Clear();

            //Disable the name textbox.
            textName.Enabled = false;

            //Insert all signals into the combo boxes.
            for (int i = 0; i < monitorControl.Signals.Count; i++)
            {
                cbA.Items.Add(monitorControl.Signals[i].FaceName);
                cbB.Items.Add(monitorControl.Signals[i].FaceName);

                //Select the first index if possible.
                if (i == 0)
                {
                    cbA.SelectedIndex = 0;
                    cbB.SelectedIndex = 0;
                }

                if (i == 1)
                {
                    cbB.SelectedIndex = 1;
                }
            }
        }


        /// <summary>
        /// <br>Creates an arithmetic signal from the values in the controls and
        /// adds it, displaying any errors.</br>
        /// </summary>
        /// <returns>
        /// <b>True</b> if the signal has been added, <b>false</b> otherwise.
        /// </returns>
        private bool AddArithmeticSignal()
        {
            //Check if the max number of signals is reached.
            if (monitorControl.Signals.Count + arithmeticSignals.Count >= monitorControl.MaxNumberOfSignals)
            {
                messageWindowService.ShowDialog(DialogType.Error,
                    new DialogConfiguration(MonitorControl.GetLangString("DIALOG_MSGBOX_ARITH_MSG_ERROR"),
                    MonitorControl.GetLangString("DIALOG_MSGBOX_CAPTION_ERROR"),
                    new Guid("C64578F8-F44A-4606-B817-EAE75F1AD91B"), System.Windows.MessageBoxButton.OK, null, null),
                    null, null);
                return false;
            }

            //Creates the new signal.
            ArithmeticSignal newSignal = new ArithmeticSignal(messageWindowService)
            {
                Name = textName.Text
            };

            //Check whether name has been occupied.
            for (int i = 0; i < arithmeticSignals.Count; i++)
            {
                if (newSignal.Name == arithmeticSignals[i].Name)
                {
                    messageWindowService.ShowDialog(DialogType.Warning,
                        new DialogConfiguration(MonitorControl.GetLangString("DIALOG_MSGBOX_ARITH_DUPLICATED_ERROR") +
                        "\"" + newSignal.Name + "\"" +
                        MonitorControl.GetLangString("DIALOG_MSGBOX_ARITH_DUPLICATED_HINT"),
                        MonitorControl.GetLangString("DIALOG_MSGBOX_CAPTION_ERROR"),
                        new Guid("B807D4B2-B9AB-4CF9-8886-227D6C5435AB"), System.Windows.MessageBoxButton.OK, null, null),
                        null, null);

                    textName.Text = string.Empty;
                    return false;
                }
            }

            //Reset textbox.
            textName.Text = string.Empty;

            //Find the source signals.
            for (int i = 0; i < monitorControl.Signals.Count; i++)
            {
                if (cbA.Text == monitorControl.Signals[i].FaceName)
                {
                    newSignal.SignalA = monitorControl.Signals[i];
                }

                if (cbB.Text == monitorControl.Signals[i].FaceName)
                {
                    newSignal.SignalB = monitorControl.Signals[i];
                }
            }

            //Find the chosen mathematical operator.
            foreach (ArithmeticOprator oper in Enum.GetValues(typeof(ArithmeticOprator)))
            {
                if (oper.ToString() == cbArithOper.Text)
                {
                    newSignal.ArithmeticOper = oper;
                    break;
                }
            }

            //Default value.
            newSignal.NumberOfDecimals = 0;

            switch (newSignal.ArithmeticOper)
            {
                case ArithmeticOprator.ADD:
                case ArithmeticOprator.SUB:

                    newSignal.NumberOfDecimals = Math.Max(newSignal.SignalA.NumberOfDecimals, newSignal.SignalB.NumberOfDecimals);
                    break;

                default:

                    newSignal.NumberOfDecimals = newSignal.SignalA.NumberOfDecimals + newSignal.SignalB.NumberOfDecimals;
                    break;
            }

            if (newSignal.ArithmeticOper == ArithmeticOprator.DIV && newSignal.NumberOfDecimals < 2)
            {
                newSignal.NumberOfDecimals = 2;
            }

            newSignal.SignalPen = new ChartPen(messageWindowService);

            arithmeticSignals.Add(newSignal);
            SignalsChanged = true;

            RefreshSignalList();
            return true;
        }


        /// <summary>
        /// <br>Adds an arithmetic signal with the given parameters.</br>
        /// </summary>
        /// <param name="sender">
        /// <br>Object firing the event.</br>
        /// </param>
        /// <param name="e">
        /// <br>Event arguments.</br>
        /// </param>
        private void AddArithmeticSignalClick(object sender, EventArgs e)
        {
            AddArithmeticSignal();
        }


        /// <summary>
        /// <br>Cancels the dialog.</br>
        /// </summary>
        /// <param name="sender">
        /// <br>Object firing the event.</br>
        /// </param>
        /// <param name="e">
        /// <br>Event arguments.</br>
        /// </param>
        private void Cancel(object sender, EventArgs e)
        {
            //Drop the changes: the next showing lists the signals of the monitor control.
            arithmeticSignals.Clear();
            SignalsChanged = false;

            //Set result.
            DialogResult = DialogResult.Cancel;

            //Close dialog.
            Close();
        }


        /// <summary>
        /// <br>Saves the changes made to the monitor control properly.</br>
        /// </summary>
        /// <param name="sender">
        /// <br>Object firing the event.</br>
        /// </param>
        /// <param name="e">
        /// <br>Event arguments.</br>
        /// </param>
        private void Save(object sender, EventArgs e)
        {
            //Add a pending signal first.
            if (buttonAdd.Enabled && !AddArithmeticSignal())
            {
                return;
            }

            if (SignalsChanged)
            {
                //Set result.
                DialogResult = DialogResult.OK;

                //Hand the arithmetic signals to the monitor control.
                monitorControl.ArithmeticSignals = new List<IArithmeticSignal>(arithmeticSignals);
            }

            //Close dialog.
            Close();
        }


        /// <summary>
        /// <br>Removes the selected arithmetic signals.</br>
        /// </summary>
        /// <param name="sender">
        /// <br>Object firing the event.</br>
        /// </param>
        /// <param name="e">
        /// <br>Event arguments.</br>
        /// </param>
        private void RemoveArithmeticSignals(object sender, EventArgs e)
        {
            ListView.SelectedIndexCollection selected = listViewSignals.SelectedIndices;

            while (selected.Count > 0)
            {
                arithmeticSignals.RemoveAt(selected[0]);
                listViewSignals.Items.RemoveAt(selected[0]);
                selected = listViewSignals.SelectedIndices;
                SignalsChanged = true;
            }

            RefreshSignalList();
        }


        /// <summary>
        /// <br>Enables the name textbox when a signal is selected.</br>
        /// </summary>
        /// <param name="sender">
        /// <br>Object firing the event.</br>
        /// </param>
        /// <param name="e">
        /// <br>Event arguments.</br>
        /// </param>
        private void SignalASelectedIndexChanged(object sender, EventArgs e)
        {
            textName.Enabled = cbA.SelectedIndex >= 0;
        }


        /// <summary>
        /// <br>Fills the list view with the arithmetic signals.</br>
        /// </summary>
        private void RefreshSignalList()
        {
            listViewSignals.Items.Clear();
            listViewSignals.Columns.Clear();

            listViewSignals.Columns.Add(MonitorControl.GetLangString("DIALOG_ARITH_COLUMN_NAME"), 175, HorizontalAlignment.Left);
            listViewSignals.Columns.Add(MonitorControl.GetLangString("DIALOG_ARITH_COLUMN_SIGNAL") + " A", 175, HorizontalAlignment.Left);
            listViewSignals.Columns.Add(MonitorControl.GetLangString("DIALOG_ARITH_COLUMN_OPERATOR"), 70, HorizontalAlignment.Left);
            listViewSignals.Columns.Add(MonitorControl.GetLangString("DIALOG_ARITH_COLUMN_SIGNAL") + " B", 175, HorizontalAlignment.Left);

            ListViewItem[] items = new ListViewItem[arithmeticSignals.Count];

            for (int i = 0; i < arithmeticSignals.Count; i++)
            {
                items[i] = new ListViewItem(arithmeticSignals[i].Name);
                items[i].SubItems.Add(arithmeticSignals[i].SignalA.FaceName);
                items[i].SubItems.Add(arithmeticSignals[i].ArithmeticOper.ToString());
                items[i].SubItems.Add(arithmeticSignals[i].SignalB.FaceName);
            }

            listViewSignals.Items.AddRange(items);
        }


        /// <summary>
        /// <br>Enables the "add" button when a name has been entered.</br>
        /// </summary>
        /// <param name="sender">
        /// <br>Object firing the event.</br>
        /// </param>
        /// <param name="e">
        /// <br>Event arguments.</br>
        /// </param>
        private void NameTextChanged(object sender, EventArgs e)
        {
            buttonAdd.Enabled = textName.Text.Length != 0;
        }


        /// <summary>
        /// <br>An override to properly release unmanaged resources used by this
        /// form.</br>
        /// </summary>
        /// <param name="disposing">
        /// <br><b>True</b> to release both managed and unmanaged resources,
        /// <b>false</b> to release only unmanaged resources.</br>
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components is not null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }


        /// <summary>
        /// <br>Creates and lays out the controls of the form.</br>
        /// </summary>
        private void InitializeComponent()
        {
            cbA = new ComboBox();
            cbArithOper = new ComboBox();
            cbB = new ComboBox();
            textName = new TextBox();
            labelA = new Label();
            labelOperator = new Label();
            labelB = new Label();
            labelName = new Label();
            groupBoxNewSignal = new GroupBox();
            buttonAdd = new Button();
            listViewSignals = new ListView();
            buttonRemove = new Button();
            buttonCancel = new Button();
            buttonOk = new Button();
            groupBoxNewSignal.SuspendLayout();
            SuspendLayout();
            // 
            // cbA
            // 
            cbA.DropDownStyle = ComboBoxStyle.DropDownList;
            cbA.FormattingEnabled = true;
            cbA.Location = new Point(19, 43);
            cbA.Margin = new Padding(4);
            cbA.Name = "cbA";
            cbA.Size = new Size(324, 24);
            cbA.TabIndex = 0;
            cbA.SelectedIndexChanged += new EventHandler(SignalASelectedIndexChanged);
            // 
            // cbArithOper
            // 
            cbArithOper.DropDownStyle = ComboBoxStyle.DropDownList;
            cbArithOper.FormattingEnabled = true;
            cbArithOper.Location = new Point(355, 43);
            cbArithOper.Margin = new Padding(4);
            cbArithOper.Name = "cbArithOper";
            cbArithOper.Size = new Size(75, 24);
            cbArithOper.TabIndex = 1;
            // 
            // cbB
            // 
            cbB.DropDownStyle = ComboBoxStyle.DropDownList;
            cbB.FormattingEnabled = true;
            cbB.Location = new Point(447, 43);
            cbB.Margin = new Padding(4);
            cbB.Name = "cbB";
            cbB.Size = new Size(324, 24);
            cbB.TabIndex = 2;
            // 
            // textName
            // 
            textName.Enabled = false;
            textName.Location = new Point(19, 103);
            textName.Margin = new Padding(4);
            textName.Name = "textName";
            textName.Size = new Size(411, 22);
            textName.TabIndex = 3;
            textName.TextChanged += new EventHandler(NameTextChanged);
            // 
            // labelA
            // 
            labelA.AutoSize = true;
            labelA.Location = new Point(19, 22);
            labelA.Margin = new Padding(4, 0, 4, 0);
            labelA.Name = "labelA";
            labelA.Size = new Size(59, 17);
            labelA.TabIndex = 4;
            labelA.Text = "Signal A";
            // 
            // labelOperator
            // 
            labelOperator.AutoSize = true;
            labelOperator.Location = new Point(351, 23);
            labelOperator.Margin = new Padding(4, 0, 4, 0);
            labelOperator.Name = "labelOperator";
            labelOperator.Size = new Size(65, 17);
            labelOperator.TabIndex = 5;
            labelOperator.Text = "Operator";
            // 
            // labelB
            // 
            labelB.AutoSize = true;
            labelB.Location = new Point(443, 23);
            labelB.Margin = new Padding(4, 0, 4, 0);
            labelB.Name = "labelB";
            labelB.Size = new Size(59, 17);
            labelB.TabIndex = 6;
            labelB.Text = "Signal B";
            // 
            // labelName
            // 
            labelName.AutoSize = true;
            labelName.Location = new Point(15, 82);
            labelName.Margin = new Padding(4, 0, 4, 0);
            labelName.Name = "labelName";
            labelName.Size = new Size(86, 17);
            labelName.TabIndex = 7;
            labelName.Text = "Signal name";
            // 
            // groupBoxNewSignal
            // 
            groupBoxNewSignal.Controls.Add(labelName);
            groupBoxNewSignal.Controls.Add(cbA);
            groupBoxNewSignal.Controls.Add(labelB);
            groupBoxNewSignal.Controls.Add(cbArithOper);
            groupBoxNewSignal.Controls.Add(labelOperator);
            groupBoxNewSignal.Controls.Add(cbB);
            groupBoxNewSignal.Controls.Add(labelA);
            groupBoxNewSignal.Controls.Add(textName);
            groupBoxNewSignal.Location = new Point(16, 15);
            groupBoxNewSignal.Margin = new Padding(4);
            groupBoxNewSignal.Name = "groupBoxNewSignal";
            groupBoxNewSignal.Padding = new Padding(4);
            groupBoxNewSignal.Size = new Size(800, 155);
            groupBoxNewSignal.TabIndex = 8;
            groupBoxNewSignal.TabStop = false;
            groupBoxNewSignal.Text = "New arithmetic signal";
            // 
            // buttonAdd
            // 
            buttonAdd.Location = new Point(840, 79);
            buttonAdd.Margin = new Padding(4);
            buttonAdd.Name = "buttonAdd";
            buttonAdd.Size = new Size(152, 36);
            buttonAdd.TabIndex = 9;
            buttonAdd.Text = "Add";
            buttonAdd.UseVisualStyleBackColor = true;
            buttonAdd.Click += new EventHandler(AddArithmeticSignalClick);
            // 
            // listViewSignals
            // 
            listViewSignals.FullRowSelect = true;
            listViewSignals.GridLines = true;
            listViewSignals.Location = new Point(16, 192);
            listViewSignals.Margin = new Padding(4);
            listViewSignals.Name = "listViewSignals";
            listViewSignals.Size = new Size(799, 212);
            listViewSignals.TabIndex = 10;
            listViewSignals.UseCompatibleStateImageBehavior = false;
            listViewSignals.View = View.Details;
            // 
            // buttonRemove
            // 
            buttonRemove.Location = new Point(840, 294);
            buttonRemove.Margin = new Padding(4);
            buttonRemove.Name = "buttonRemove";
            buttonRemove.Size = new Size(152, 36);
            buttonRemove.TabIndex = 11;
            buttonRemove.Text = "Remove";
            buttonRemove.UseVisualStyleBackColor = true;
            buttonRemove.Click += new EventHandler(RemoveArithmeticSignals);
            // 
            // buttonCancel
            // 
            buttonCancel.BackColor = SystemColors.Control;
            buttonCancel.Location = new Point(655, 422);
            buttonCancel.Margin = new Padding(4);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(100, 28);
            buttonCancel.TabIndex = 12;
            buttonCancel.Text = "Cancel";
            buttonCancel.UseVisualStyleBackColor = false;
            buttonCancel.Click += new EventHandler(Cancel);
            // 
            // buttonOk
            // 
            buttonOk.BackColor = SystemColors.Control;
            buttonOk.Location = new Point(153, 422);
            buttonOk.Margin = new Padding(4);
            buttonOk.Name = "buttonOk";
            buttonOk.Size = new Size(100, 28);
            buttonOk.TabIndex = 13;
            buttonOk.Text = "OK";
            buttonOk.UseVisualStyleBackColor = false;
            buttonOk.Click += new EventHandler(Save);
            // 
            // DialogArithmeticSignals
            // 
            AutoScaleDimensions = new SizeF(8F, 16F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.Control;
            ClientSize = new Size(1015, 465);
            ControlBox = false;
            Controls.Add(buttonOk);
            Controls.Add(buttonCancel);
            Controls.Add(buttonRemove);
            Controls.Add(listViewSignals);
            Controls.Add(buttonAdd);
            Controls.Add(groupBoxNewSignal);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "DialogArithmeticSignals";
            Text = "Arithmetic signals";
            Load += new EventHandler(DialogArithmeticSignalsLoad);
            groupBoxNewSignal.ResumeLayout(false);
            groupBoxNewSignal.PerformLayout();
            ResumeLayout(false);
        }


        /// <summary>
        /// <br>Shows the form as a dialog box.</br>
        /// </summary>
        /// <returns>
        /// <br>One of the <see cref="DialogResult"/> values indicating the results
        /// for the dialog box.</br>
        /// </returns>
        DialogResult IDialogArithmeticSignals.ShowDialog()
        {
            //Displays form as a dialog box.
            return ShowDialog();
        }


        private IContainer components = null;
        private ComboBox cbA;
        private ComboBox cbArithOper;
        private ComboBox cbB;
        private TextBox textName;
        private Label labelA;
        private Label labelOperator;
        private Label labelB;
        private Label labelName;
        private GroupBox groupBoxNewSignal;
        private Button buttonAdd;
        private ListView listViewSignals;
        private Button buttonRemove;
        private Button buttonCancel;
        private Button buttonOk;
    }
}

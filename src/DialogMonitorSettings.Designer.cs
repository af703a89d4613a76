using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Forms;

using Core.Lib;
using Core.Lib.Interface;
using Core.Lib.UserControls.MessageWindowServices;

namespace MonCtrlLib
{
    class DialogMonitorSettings : System.Windows.Forms.Form, IDialogMonitorSettings
    {
        readonly IMessageWindowService _messageWindowService;

        internal DialogMonitorSettings(IMessageWindowService messageWindowService)
        { 
            _messageWindowService = messageWindowService;

            InitializeComponent();

            this.FormBorderStyle = FormBorderStyle.FixedDialog;
        }

        IMonitorControl _monitorControl;
        public void SetMonitorControl(IMonitorControl value)
        {
            _monitorControl = value;
        }

        MonitorSetting _monitorSettings; // internal class, das eine Kopie der Daten enthält auf welche die Controls/Buttons/.. bezogen sind

        void OnPathsButtonClick(object c, EventArgs e)
        {
            folderBrowserDialog.RootFolder = System.Environment.SpecialFolder.MyComputer;

            folderBrowserDialog.SelectedPath = PathForPaths.Text;

            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                PathForPaths.Text = folderBrowserDialog.SelectedPath;

                CheckPath();

                UpdateInfo();
            }
        }

        void OnOKButtonClick(object c, EventArgs e)
        {
            if (!CheckPath())
                return;

            if (_monitorControl.ComposerVersion == ComposerVersion.Demo)
            {
                try
                {
                    List<ISignal> selectedSignals = new List<ISignal> { };

                    int i = 0;

                    while (i < Convert.ToInt32(comboBoxSignalTypes.Text))
                    {
                        if (i == 0)
                        {
                            selectedSignals.Add(new Signal("Node #" + (i + 1), 0, 32767, null, _messageWindowService));

                            selectedSignals[i].DisplayFormat = DisplayFormat.Binary;
                        }
                        else
                        {
                            selectedSignals.Add(new Signal("Node #" + (i + 1), -1000, 1000, null, _messageWindowService));

                            selectedSignals[i].DisplayFormat = DisplayFormat.INT2;
                        }

                        i++;
                    }

                    _monitorControl.SetSignals(selectedSignals);
                }
                catch { }
            }

            if (_monitorControl.Signals.Count == 0)
            {
                _monitorSettings.StartCondition = StartStopCondition.byHand;

                _monitorSettings.StopCondition = StartStopCondition.byHand;
            }

            _monitorControl.MonitorSettings = _monitorSettings;

            Close();
        }

        void OnImportButtonClick(object c, EventArgs e)
        {
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                if (_monitorControl.ComposerVersion == ComposerVersion.Entry)
                {
                    openFileDialog.Filter = "Monitor configuration (*.xml)|*.xml";
                }

                else
                {
                    openFileDialog.Filter = "Monitor configuration (*.xml)|*.xml|All files (*.*)|*.*";
                }

                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    if (string.IsNullOrWhiteSpace(openFileDialog.FileName))
                        return;

                    using (StreamReader streamReader = new StreamReader(openFileDialog.FileName))
                    {
                        StringBuilder inStr = new StringBuilder();

                        while (streamReader.Peek() > -1)
                        {
                            inStr.Append(streamReader.ReadLine());
                        }

                        _monitorControl.ProcessConfiguration(inStr.ToString());

                        if (_monitorControl.Signals.Count == 0)
                        {
                            IList<IDeviceDrive> driveList =
                                ((IServer)_monitorControl.OPCServer).GetDrives();

                            if (driveList != null && driveList.Count > 0)
                            {
                                _messageWindowService.ShowDialog(DialogType.WarningDialog,
                                    new DialogConfiguration(
                                        MonitorControl.GetLangString("Hinweis"),
                                        MonitorControl.GetLangString("MsgAskForDriveSelectionForMeasurement"),
                                        new System.Guid("d201a051-e4a9-465c-81e9-bd772d3cbf40"),
                                        System.Windows.MessageBoxButton.YesNo));

                                if (_messageWindowService.Result == MessageBoxResult.Yes)
                                {
                                    using (DialogSelecetDrive dialogSelectDrive = new DialogSelecetDrive())
                                    {
                                        dialogSelectDrive.Location = PointToScreen(buttonImport.Location);

                                        dialogSelectDrive.SelectedDrive = driveList[0].Name;

                                        dialogSelectDrive.DriveList = driveList;

                                        if (DialogResult.OK == dialogSelectDrive.ShowDialog())
                                        {
                                            IDeviceDrive driveObject = null;

                                            foreach (IDeviceDrive drive in driveList)
                                            {
                                                if (drive.Name == dialogSelectDrive.SelectedDrive)
                                                {
                                                    driveObject = drive;
                                                }
                                            }

                                            if (driveObject == null)
                                                return;

                                            _monitorControl.DriveOfSignals = driveObject;

                                            _monitorControl.ProcessConfiguration(inStr.ToString());

                                            _monitorControl.DriveOfSignals = null;

                                            {
                                                List<ISignal> signalsToDelete = new List<ISignal>();

                                                // Suche nach doppelden Bezeichnungen 

                                                for (int i = 0; i < _monitorControl.Signals.Count; i++)
                                                {
                                                    for (int j = i + 1; j < _monitorControl.Signals.Count; j++)
                                                    {
                                                        if (_monitorControl.Signals[i].Channel == _monitorControl.Signals[j].Channel
                                                            && _monitorControl.Signals[i].Node == _monitorControl.Signals[j].Node
                                                            && _monitorControl.Signals[i].Group == _monitorControl.Signals[j].Group
                                                            && _monitorControl.Signals[i].Index == _monitorControl.Signals[j].Index)
                                                        { // in der Liste NUR als dopplet erkannte Matchings (Signale) merken
                                                            signalsToDelete.Add(_monitorControl.Signals[j]);
                                                        }
                                                    }
                                                }
                                                // Doppelbezeichnungen aus der Liste löschen
                                                foreach (ISignal s in signalsToDelete)
                                                {
                                                    _monitorControl.Signals.Remove(s);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    _messageWindowService.ShowDialog(DialogType.HintDialog,
                        new DialogConfiguration(
                        MonitorControl.GetLangString("Hinweis"),
                        MonitorControl.GetLangString("MsgUseProjectsettingViaButtons"),
                        new System.Guid("2de75e3b-8e9c-42c4-8085-174a9c27d5c0"),
                        System.Windows.MessageBoxButton.OK));

                    Close();
                }
            }
        }

        void OnExportButtonClick(object c, EventArgs e)
        {
            using (SaveFileDialog saveFileDialog = new SaveFileDialog())
            {
                if (_monitorControl.ComposerVersion == ComposerVersion.Entry)
                {
                    saveFileDialog.Filter = "Monitor configuration (*.xml)|*.xml";
                }

                else
                {
                    saveFileDialog.Filter = "Monitor configuration (*.xml)|*.xml|All files (*.*)|*.*";
                }

                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    if (string.IsNullOrWhiteSpace(saveFileDialog.FileName))
                        return;

                    _monitorControl.SaveConfiguration(saveFileDialog.FileName);

                    _messageWindowService.ShowDialog(DialogType.HintDialog,
                        new DialogConfiguration(
                            MonitorControl.GetLangString("Hinweis"),
                            MonitorControl.GetLangString("MsgFeatureLockedSignalSettings"),
                            new System.Guid("6d2f9068-805b-4cf7-9798-b6fc764041bc"),
                            System.Windows.MessageBoxButton.OK));
                }
            }
        }

        int GetTotalSeconds()
        {
            int hh, mm;

            try { hh = Convert.ToInt32(HourTextBox.Text); } catch { hh = 0; }
            try { mm = Convert.ToInt32(MinuteTextBox.Text); } catch { mm = 0; }

            return hh * 3600 + mm * 60;
        }

        bool CheckInput()
        {
            errorProvider.Clear();

            if (_monitorSettings.StartCondition == StartStopCondition.byTime
                && _monitorSettings.StartTime < DateTime.Now)
            {
                errorProvider.SetError(dateTimePickerStart, MonitorControl.GetLangString("DayTime"));

                return false;
            }

            errorProvider.SetError(dateTimePickerStart, "");

            if (_monitorSettings.StopCondition != StartStopCondition.byTime)
                return true;

            try
            {
                if (!string.IsNullOrWhiteSpace(HourTextBox.Text))
                {
                    Convert.ToInt32(HourTextBox.Text);
                }
            }
            catch
            {
                errorProvider.SetError(labelMinutes,
                    MonitorControl.GetLangString("Hours") + ": " + MonitorControl.GetLangString("Number"));

                return false;
            }

            try
            {
                if (!string.IsNullOrWhiteSpace(MinuteTextBox.Text))
                {
                    Convert.ToInt32(MinuteTextBox.Text);
                }
            }
            catch
            {
                errorProvider.SetError(labelMinutes,
                    MonitorControl.GetLangString("Minutes") + " " + MonitorControl.GetLangString("Number"));

                return false;
            }

            if (_monitorSettings.MeasurementDurationInSeconds == 0)
            {
                errorProvider.SetError(labelMinutes,
                    MonitorControl.GetLangString("MeasurementDuration") + " " + MonitorControl.GetLangString("Number"));

                return false;
            }

            errorProvider.SetError(labelMinutes, "");

            return true;
        }

        bool CheckPath()
        {
            if (!PathForPaths.Text.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                PathForPaths.Text = PathForPaths.Text + Path.DirectorySeparatorChar;
            }

            try
            {
                string testFileName = PathForPaths.Text + "writetest.tmp";

                using (BinaryWriter writer = new BinaryWriter(File.Open(testFileName, FileMode.Create)))
                {
                    writer.Write("test");
                }

                File.Delete(testFileName);
            }
            catch
            {
                _messageWindowService.ShowDialog(DialogType.WarningDialog,
                    new DialogConfiguration(
                        MonitorControl.GetLangString("MsgPathNotWritable") + ": " + PathForPaths.Text,
                        MonitorControl.GetLangString("MsgSelectOtherPath"),
                        new System.Guid("3f0c2a7e-5b1d-4c8e-9a62-7d4e1b90c5f3"),
                        System.Windows.MessageBoxButton.OK));

                PathForPaths.Text = _monitorSettings.PathOfTemporaryFiles;

                return false;
            }

            _monitorSettings.PathOfTemporaryFiles = PathForPaths.Text;

            return true;
        }

        void OnAutoIntervalCheckedChanged(object c, EventArgs e)
        {
            _monitorSettings.UseAutoInterval = checkBoxInterval.Checked;

            UpdateInfo();
        }

        void OnSignalTypesSelectedIndexChanged(object c, EventArgs e)
        {
            UpdateInfo();
        }

        void OnIntervalSelectedIndexChanged(object c, EventArgs e)
        {
            try
            {
                int numberOfSeconds = Convert.ToInt32(comboBoxInterval.Text);

                _monitorSettings.SampleInterval = numberOfSeconds * 1000;
            }
            catch { }

            UpdateInfo();
        }

        void OnDateTimePickerChanged(object c, EventArgs e)
        {
            _monitorSettings.StartTime = dateTimePickerStart.Value;

            UpdateInfo();
        }

        /// <summary>
        /// Zeigt den benötigten Speicher und die Pufferdauer an
        /// </summary>
        void UpdateInfo()
        {
            if (_monitorSettings == null)
                return;

            if (!CheckInput())
            {
                buttonOK.Enabled = false;

                return;
            }

            buttonOK.Enabled = true;

            int numberOfSignals = _monitorControl.Signals.Count;

            if (_monitorControl.ComposerVersion == ComposerVersion.Demo)
            {
                try
                {
                    numberOfSignals = Convert.ToInt32(comboBoxSignalTypes.Text);
                }
                catch { }
            }

            int tmpSeconds = (int)(_monitorControl.DataBufferLength * (double)_monitorSettings.SampleInterval / 1000000);

            string infoText = MonitorControl.GetLangString("FreeDiskSpace")
                + ": "
                + _monitorSettings.GetFreeDiskSpaceForTemporaryFilesMB()
                + " "
                + MonitorControl.GetLangString("MB");

            infoText += "\r\n";

            if (_monitorControl.ComposerVersion != ComposerVersion.Pro || !checkBoxInterval.Checked)
            {
                infoText += string.Format(MonitorControl.GetLangString("MsgTemporaryFileSize"),
                    numberOfSignals * _monitorControl.GetTemporaryFileSizeMB());

                infoText += " ";

                int hours = tmpSeconds / 3600;

                int minutes = (tmpSeconds % 3600) / 60;

                int seconds = tmpSeconds % 60;

                if (hours > 0)
                {
                    infoText += hours + " "
                        + MonitorControl.GetLangString("Hour") + " "
                        + minutes + " "
                        + MonitorControl.GetLangString("Minute") + " "
                        + seconds + " "
                        + MonitorControl.GetLangString("Sekunde");
                }

                else if (minutes > 0)
                {
                    infoText += minutes + " "
                        + MonitorControl.GetLangString("Minute") + " "
                        + seconds + " "
                        + MonitorControl.GetLangString("Sekunde");
                }

                else
                {
                    infoText += seconds + " "
                        + MonitorControl.GetLangString("Sekunde");
                }

                infoText += "\r\n";

                double requiredDiskSpace = 0;

                if (_monitorSettings.StartCondition == StartStopCondition.byTime
                    && _monitorSettings.StopCondition == StartStopCondition.byTime)
                {
                    requiredDiskSpace = (double)_monitorSettings.MeasurementDurationInSeconds / tmpSeconds
                        * numberOfSignals
                        * _monitorControl.GetTemporaryFileSizeMB();

                    infoText += MonitorControl.GetLangString("RequiredDiskSpace")
                        + ": "
                        + ((int)requiredDiskSpace).ToString()
                        + " "
                        + MonitorControl.GetLangString("MB")
                        + ".";
                }

                if (_monitorSettings.GetFreeDiskSpaceForTemporaryFilesMB()
                    < _monitorSettings.MinimumFreeDiskSpace + requiredDiskSpace)
                {
                    infoText += " "
                        + MonitorControl.GetLangString("MsgNotEnoughDiskSpace")
                        + " "
                        + MonitorControl.GetLangString("MsgReduceDuration")
                        + ".";

                    labelInfo.ForeColor = Color.Red;
                }

                else
                {
                    labelInfo.ForeColor = DefaultForeColor;
                }
            }

            this.labelInfo.Text = infoText;

            if (_monitorControl.ComposerVersion == ComposerVersion.Pro)
            {
                labelInterval.Enabled = !checkBoxInterval.Checked;

                labelIntervalUnit.Enabled = !checkBoxInterval.Checked;

                comboBoxInterval.Enabled = !checkBoxInterval.Checked;

                if (checkBoxInterval.Checked)
                {
                    comboBoxInterval.SelectedIndex = -1;
                }

                else
                {
                    comboBoxInterval.Text = (_monitorSettings.SampleInterval / 1000).ToString();
                }
            }
        }

        void FillIntervalComboBox()
        {
            comboBoxInterval.Items.Clear();

            if (_monitorControl.ComposerVersion == ComposerVersion.Pro)
            {
                for (int interval = 1; interval < 10; interval++)
                    comboBoxInterval.Items.Add(interval);

                for (int interval = 10; interval < 101; interval += 10)
                    comboBoxInterval.Items.Add(interval);

                for (int interval = 500; interval < 2001; interval += 500)
                    comboBoxInterval.Items.Add(interval);

                comboBoxInterval.SelectedItem = 0;

                return;
            }

            int step = 10;

            if (_monitorControl.ComposerVersion == ComposerVersion.Entry)
            {
                step = 100;

                if (_monitorSettings.SampleInterval < 100)
                {
                    _monitorSettings.SampleInterval = 100;
                }
            }

            int item = step;

            while (item <= 100)
            {
                comboBoxInterval.Items.Add(item);

                item += step;
            }

            item = 100 * (item / 100);

            int increment = step;

            while (increment < 100)
            {
                increment += step;
            }

            while (item < 2000)
            {
                item += increment;

                comboBoxInterval.Items.Add(item);
            }

            comboBoxInterval.Text = (_monitorSettings.SampleInterval / 1000).ToString();
        }

        void OnLoad(object c, EventArgs e)
        {
            if (_monitorControl.ComposerVersion == ComposerVersion.Demo)
            {
                labelNumberOfSignals.Visible = true;

                comboBoxSignalTypes.Visible = true;

                comboBoxSignalTypes.Items.Clear();

                for (int i = 0; i < _monitorControl.MaxNumberOfSignals; i++)
                {
                    comboBoxSignalTypes.Items.Add((i + 1).ToString());
                }

                comboBoxSignalTypes.SelectedIndex = 5;

                checkBoxInterval.Enabled = false;
            }

            else
            {
                if (_monitorControl.ComposerVersion == ComposerVersion.Entry)
                {
                    checkBoxInterval.Enabled = false;
                }

                else
                {
                    checkBoxInterval.Enabled = true;
                }

                labelNumberOfSignals.Visible = false;

                comboBoxSignalTypes.Visible = false;
            }

            _monitorSettings = new MonitorSetting(_monitorControl.MonitorSettings);

            FillIntervalComboBox();

            if (_monitorControl.ComposerVersion == ComposerVersion.Pro)
            {
                checkBoxInterval.Checked = _monitorSettings.UseAutoInterval;
            }

            PathForPaths.Text = _monitorSettings.PathOfTemporaryFiles;

            textBoxMinFreeDiskSpace.Text = _monitorSettings.MinimumFreeDiskSpace.ToString();

            HourTextBox.Text = (_monitorControl.MonitorSettings.MeasurementDurationInSeconds / 3600).ToString();

            MinuteTextBox.Text = (_monitorControl.MonitorSettings.MeasurementDurationInSeconds % 3600 / 60).ToString();

            _monitorSettings.MeasurementDurationInSeconds = _monitorControl.MonitorSettings.MeasurementDurationInSeconds;

            if (_monitorSettings.StartTime < DateTime.Now)
            {
                _monitorSettings.StartTime = DateTime.Now;

                _monitorSettings.StartCondition = StartStopCondition.byHand;
            }

            dateTimePickerStart.Value = _monitorSettings.StartTime;

            UpdateStartControls();

            UpdateStopControls();

            Text = MonitorControl.GetLangString("MonitorSettings");

            labelInterval.Text = MonitorControl.GetLangString("Interval");

            checkBoxInterval.Text = MonitorControl.GetLangString("AutoInterval");

            labelIntervalUnit.Text = MonitorControl.GetLangString("UnitSeconds");

            labelNumberOfSignals.Text = MonitorControl.GetLangString("NumberOfSignals");

            groupBoxStart.Text = MonitorControl.GetLangString("MeasurementStart");

            groupBoxStop.Text = MonitorControl.GetLangString("MeasurementStop");

            radioButtonStartByHand.Text = MonitorControl.GetLangString("ByHand");

            radioButtonStopByHand.Text = MonitorControl.GetLangString("ByHand");

            radioButtonStartByTime.Text = MonitorControl.GetLangString("ByTime");

            radioButtonStopByTime.Text = MonitorControl.GetLangString("ByTime");

            labelDuration.Text = MonitorControl.GetLangString("Duration");

            labelHours.Text = MonitorControl.GetLangString("Hour");

            labelMinutes.Text = MonitorControl.GetLangString("Minute");

            labelPath.Text = MonitorControl.GetLangString("PathTemporaryFiles") + ":";

            buttonPath.Text = MonitorControl.GetLangString("Browse") + "...";

            labelMinFreeDiskSpace.Text = MonitorControl.GetLangString("MinimumFreeDiskSpace");

            buttonOK.Text = MonitorControl.GetLangString("OK");

            buttonImport.Text = MonitorControl.GetLangString("Import");

            buttonExport.Text = MonitorControl.GetLangString("Export");

            UpdateInfo();
        }

        void OnStartByHandCheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonStartByHand.Checked)
            {
                _monitorSettings.StartCondition = StartStopCondition.byHand;

                UpdateStartControls();

                UpdateInfo();
            }
        }

        void OnStartByTimeCheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonStartByTime.Checked)
            {
                _monitorSettings.StartCondition = StartStopCondition.byTime;

                UpdateStartControls();

                UpdateInfo();
            }
        }

        void OnStopByHandCheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonStopByHand.Checked)
            {
                _monitorSettings.StopCondition = StartStopCondition.byHand;

                UpdateStopControls();

                UpdateInfo();
            }
        }

        void OnStopByTimeCheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonStopByTime.Checked)
            {
                _monitorSettings.StopCondition = StartStopCondition.byTime;

                UpdateStopControls();

                UpdateInfo();
            }
        }

        void UpdateStartControls()
        {
            if (_monitorControl.ComposerVersion == ComposerVersion.Entry)
            {
                radioButtonStartByHand.Checked = true;

                radioButtonStartByHand.Enabled = false;

                radioButtonStartByTime.Enabled = false;

                dateTimePickerStart.Enabled = false;

                return;
            }

            StartStopCondition condition = _monitorSettings.StartCondition;

            if (condition == StartStopCondition.byHand)
            {
                radioButtonStartByHand.Checked = true;

                dateTimePickerStart.Enabled = false;
            }

            else if (condition == StartStopCondition.byTime)
            {
                radioButtonStartByTime.Checked = true;

                dateTimePickerStart.Enabled = true;
            }
        }

        void UpdateStopControls()
        {
            if (_monitorControl.ComposerVersion == ComposerVersion.Entry)
            {
                radioButtonStopByHand.Checked = true;

                radioButtonStopByHand.Enabled = false;

                radioButtonStopByTime.Enabled = false;

                HourTextBox.Enabled = false;

                MinuteTextBox.Enabled = false;

                return;
            }

            StartStopCondition condition = _monitorSettings.StopCondition;

            if (condition == StartStopCondition.byHand)
            {
                radioButtonStopByHand.Checked = true;

                HourTextBox.Enabled = false;

                MinuteTextBox.Enabled = false;
            }

            else if (condition == StartStopCondition.byTime)
            {
                radioButtonStopByTime.Checked = true;

                HourTextBox.Enabled = true;

                MinuteTextBox.Enabled = true;
            }
        }

        void OnHourTextChanged(object c, EventArgs e)
        {
            _monitorSettings.MeasurementDurationInSeconds = GetTotalSeconds();

            UpdateInfo();
        }

        void OnMinuteTextChanged(object c, EventArgs e)
        {
            _monitorSettings.MeasurementDurationInSeconds = GetTotalSeconds();

            UpdateInfo();
        }

        void OnMinFreeDiskSpaceTextChanged(object c, EventArgs e)
        {
            int minFreeDiskSpace;

            try
            {
                minFreeDiskSpace = Convert.ToInt32(textBoxMinFreeDiskSpace.Text);
            }
            catch
            {
                minFreeDiskSpace = 0;
            }

            if (minFreeDiskSpace >= 10)
            {
                textBoxMinFreeDiskSpace.BackColor = Color.White;

                _monitorSettings.MinimumFreeDiskSpace = minFreeDiskSpace;
            }

            else
            {
                textBoxMinFreeDiskSpace.BackColor = Color.Red;
            }

            UpdateInfo();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.buttonOK = new System.Windows.Forms.Button();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.labelInfo = new System.Windows.Forms.Label();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.radioButtonStartByHand = new System.Windows.Forms.RadioButton();
            this.radioButtonStartByTime = new System.Windows.Forms.RadioButton();
            this.dateTimePickerStart = new System.Windows.Forms.DateTimePicker();
            this.labelInterval = new System.Windows.Forms.Label();
            this.comboBoxInterval = new System.Windows.Forms.ComboBox();
            this.radioButtonStopByHand = new System.Windows.Forms.RadioButton();
            this.radioButtonStopByTime = new System.Windows.Forms.RadioButton();
            this.labelDuration = new System.Windows.Forms.Label();
            this.HourTextBox = new System.Windows.Forms.TextBox();
            this.MinuteTextBox = new System.Windows.Forms.TextBox();
            this.labelHours = new System.Windows.Forms.Label();
            this.labelMinutes = new System.Windows.Forms.Label();
            this.PathForPaths = new System.Windows.Forms.TextBox();
            this.buttonPath = new System.Windows.Forms.Button();
            this.labelPath = new System.Windows.Forms.Label();
            this.labelMinFreeDiskSpace = new System.Windows.Forms.Label();
            this.textBoxMinFreeDiskSpace = new System.Windows.Forms.TextBox();
            this.comboBoxSignalTypes = new System.Windows.Forms.ComboBox();
            this.labelNumberOfSignals = new System.Windows.Forms.Label();
            this.groupBoxStart = new System.Windows.Forms.GroupBox();
            this.groupBoxStop = new System.Windows.Forms.GroupBox();
            this.labelIntervalUnit = new System.Windows.Forms.Label();
            this.checkBoxInterval = new System.Windows.Forms.CheckBox();
            this.buttonExport = new System.Windows.Forms.Button();
            this.buttonImport = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.groupBoxStart.SuspendLayout();
            this.groupBoxStop.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(376, 370);
            this.buttonOK.Margin = new System.Windows.Forms.Padding(4);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(100, 28);
            this.buttonOK.TabIndex = 7;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.OnOKButtonClick);
            // 
            // labelInfo
            // 
            this.labelInfo.BackColor = System.Drawing.Color.White;
            this.labelInfo.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInfo.Location = new System.Drawing.Point(24, 271);
            this.labelInfo.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelInfo.Name = "labelInfo";
            this.labelInfo.Size = new System.Drawing.Size(809, 87);
            this.labelInfo.TabIndex = 12;
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // radioButtonStartByHand
            // 
            this.radioButtonStartByHand.AutoSize = true;
            this.radioButtonStartByHand.Location = new System.Drawing.Point(41, 35);
            this.radioButtonStartByHand.Margin = new System.Windows.Forms.Padding(4);
            this.radioButtonStartByHand.Name = "radioButtonStartByHand";
            this.radioButtonStartByHand.Size = new System.Drawing.Size(81, 21);
            this.radioButtonStartByHand.TabIndex = 0;
            this.radioButtonStartByHand.TabStop = true;
            this.radioButtonStartByHand.Text = "by hand";
            this.radioButtonStartByHand.UseVisualStyleBackColor = true;
            this.radioButtonStartByHand.CheckedChanged += new System.EventHandler(this.OnStartByHandCheckedChanged);
            // 
            // radioButtonStartByTime
            // 
            this.radioButtonStartByTime.AutoSize = true;
            this.radioButtonStartByTime.Location = new System.Drawing.Point(41, 79);
            this.radioButtonStartByTime.Margin = new System.Windows.Forms.Padding(4);
            this.radioButtonStartByTime.Name = "radioButtonStartByTime";
            this.radioButtonStartByTime.Size = new System.Drawing.Size(75, 21);
            this.radioButtonStartByTime.TabIndex = 1;
            this.radioButtonStartByTime.TabStop = true;
            this.radioButtonStartByTime.Text = "by time";
            this.radioButtonStartByTime.UseVisualStyleBackColor = true;
            this.radioButtonStartByTime.CheckedChanged += new System.EventHandler(this.OnStartByTimeCheckedChanged);
            // 
            // dateTimePickerStart
            // 
            this.dateTimePickerStart.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dateTimePickerStart.Location = new System.Drawing.Point(177, 76);
            this.dateTimePickerStart.Margin = new System.Windows.Forms.Padding(4);
            this.dateTimePickerStart.Name = "dateTimePickerStart";
            this.dateTimePickerStart.Size = new System.Drawing.Size(160, 23);
            this.dateTimePickerStart.TabIndex = 3;
            this.dateTimePickerStart.ValueChanged += new System.EventHandler(this.OnDateTimePickerChanged);
            // 
            // labelInterval
            // 
            this.labelInterval.Location = new System.Drawing.Point(261, 18);
            this.labelInterval.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelInterval.Name = "labelInterval";
            this.labelInterval.Size = new System.Drawing.Size(120, 16);
            this.labelInterval.TabIndex = 4;
            this.labelInterval.Text = "Interval";
            this.labelInterval.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // comboBoxInterval
            // 
            this.comboBoxInterval.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxInterval.FormattingEnabled = true;
            this.comboBoxInterval.Location = new System.Drawing.Point(385, 14);
            this.comboBoxInterval.Margin = new System.Windows.Forms.Padding(4);
            this.comboBoxInterval.Name = "comboBoxInterval";
            this.comboBoxInterval.Size = new System.Drawing.Size(77, 24);
            this.comboBoxInterval.TabIndex = 5;
            this.comboBoxInterval.SelectedIndexChanged += new System.EventHandler(this.OnIntervalSelectedIndexChanged);
            // 
            // radioButtonStopByHand
            // 
            this.radioButtonStopByHand.AutoSize = true;
            this.radioButtonStopByHand.Location = new System.Drawing.Point(33, 40);
            this.radioButtonStopByHand.Margin = new System.Windows.Forms.Padding(4);
            this.radioButtonStopByHand.Name = "radioButtonStopByHand";
            this.radioButtonStopByHand.Size = new System.Drawing.Size(83, 21);
            this.radioButtonStopByHand.TabIndex = 0;
            this.radioButtonStopByHand.TabStop = true;
            this.radioButtonStopByHand.Text = "by hand";
            this.radioButtonStopByHand.UseVisualStyleBackColor = true;
            this.radioButtonStopByHand.CheckedChanged += new System.EventHandler(this.OnStopByHandCheckedChanged);
            // 
            // radioButtonStopByTime
            // 
            this.radioButtonStopByTime.AutoSize = true;
            this.radioButtonStopByTime.Location = new System.Drawing.Point(33, 79);
            this.radioButtonStopByTime.Margin = new System.Windows.Forms.Padding(4);
            this.radioButtonStopByTime.Name = "radioButtonStopByTime";
            this.radioButtonStopByTime.Size = new System.Drawing.Size(80, 21);
            this.radioButtonStopByTime.TabIndex = 1;
            this.radioButtonStopByTime.TabStop = true;
            this.radioButtonStopByTime.Text = "by time";
            this.radioButtonStopByTime.UseVisualStyleBackColor = true;
            this.radioButtonStopByTime.CheckedChanged += new System.EventHandler(this.OnStopByTimeCheckedChanged);
            // 
            // labelDuration
            // 
            this.labelDuration.AutoSize = true;
            this.labelDuration.Location = new System.Drawing.Point(147, 83);
            this.labelDuration.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelDuration.Name = "labelDuration";
            this.labelDuration.Size = new System.Drawing.Size(62, 17);
            this.labelDuration.TabIndex = 11;
            this.labelDuration.Text = "Duration";
            this.labelDuration.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // HourTextBox
            // 
            this.HourTextBox.Location = new System.Drawing.Point(227, 78);
            this.HourTextBox.Margin = new System.Windows.Forms.Padding(4);
            this.HourTextBox.Name = "HourTextBox";
            this.HourTextBox.Size = new System.Drawing.Size(43, 22);
            this.HourTextBox.TabIndex = 11;
            this.HourTextBox.TextChanged += new System.EventHandler(this.OnHourTextChanged);
            // 
            // MinuteTextBox
            // 
            this.MinuteTextBox.Location = new System.Drawing.Point(295, 78);
            this.MinuteTextBox.Margin = new System.Windows.Forms.Padding(4);
            this.MinuteTextBox.Name = "MinuteTextBox";
            this.MinuteTextBox.Size = new System.Drawing.Size(37, 22);
            this.MinuteTextBox.TabIndex = 12;
            this.MinuteTextBox.TextChanged += new System.EventHandler(this.OnMinuteTextChanged);
            // 
            // labelHours
            // 
            this.labelHours.AutoSize = true;
            this.labelHours.Location = new System.Drawing.Point(275, 83);
            this.labelHours.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelHours.Name = "labelHours";
            this.labelHours.Size = new System.Drawing.Size(16, 17);
            this.labelHours.TabIndex = 13;
            this.labelHours.Text = "h";
            this.labelHours.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelMinutes
            // 
            this.labelMinutes.AutoSize = true;
            this.labelMinutes.Location = new System.Drawing.Point(339, 83);
            this.labelMinutes.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelMinutes.Name = "labelMinutes";
            this.labelMinutes.Size = new System.Drawing.Size(30, 17);
            this.labelMinutes.TabIndex = 14;
            this.labelMinutes.Text = "min";
            this.labelMinutes.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // PathForPaths
            // 
            this.PathForPaths.Enabled = false;
            this.PathForPaths.Location = new System.Drawing.Point(163, 197);
            this.PathForPaths.Margin = new System.Windows.Forms.Padding(4);
            this.PathForPaths.Name = "PathForPaths";
            this.PathForPaths.Size = new System.Drawing.Size(548, 22);
            this.PathForPaths.TabIndex = 0;
            // 
            // buttonPath
            // 
            this.buttonPath.Location = new System.Drawing.Point(728, 197);
            this.buttonPath.Margin = new System.Windows.Forms.Padding(4);
            this.buttonPath.Name = "buttonPath";
            this.buttonPath.Size = new System.Drawing.Size(100, 28);
            this.buttonPath.TabIndex = 1;
            this.buttonPath.Text = "...";
            this.buttonPath.UseVisualStyleBackColor = true;
            this.buttonPath.Click += new System.EventHandler(this.OnPathsButtonClick);
            // 
            // labelPath
            // 
            this.labelPath.AutoSize = true;
            this.labelPath.Location = new System.Drawing.Point(36, 200);
            this.labelPath.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelPath.Name = "labelPath";
            this.labelPath.Size = new System.Drawing.Size(106, 17);
            this.labelPath.TabIndex = 2;
            this.labelPath.Text = "Path:";
            // 
            // labelMinFreeDiskSpace
            // 
            this.labelMinFreeDiskSpace.AutoSize = true;
            this.labelMinFreeDiskSpace.Location = new System.Drawing.Point(271, 235);
            this.labelMinFreeDiskSpace.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelMinFreeDiskSpace.Name = "labelMinFreeDiskSpace";
            this.labelMinFreeDiskSpace.Size = new System.Drawing.Size(554, 17);
            this.labelMinFreeDiskSpace.TabIndex = 3;
            this.labelMinFreeDiskSpace.Text = "MB minimum free disk space";
            // 
            // textBoxMinFreeDiskSpace
            // 
            this.textBoxMinFreeDiskSpace.Location = new System.Drawing.Point(163, 227);
            this.textBoxMinFreeDiskSpace.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxMinFreeDiskSpace.Name = "textBoxMinFreeDiskSpace";
            this.textBoxMinFreeDiskSpace.Size = new System.Drawing.Size(99, 22);
            this.textBoxMinFreeDiskSpace.TabIndex = 4;
            this.textBoxMinFreeDiskSpace.TextChanged += new System.EventHandler(this.OnMinFreeDiskSpaceTextChanged);
            // 
            // comboBoxSignalTypes
            // 
            this.comboBoxSignalTypes.FormattingEnabled = true;
            this.comboBoxSignalTypes.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8"});
            this.comboBoxSignalTypes.Location = new System.Drawing.Point(651, 9);
            this.comboBoxSignalTypes.Margin = new System.Windows.Forms.Padding(4);
            this.comboBoxSignalTypes.Name = "comboBoxSignalTypes";
            this.comboBoxSignalTypes.Size = new System.Drawing.Size(77, 24);
            this.comboBoxSignalTypes.TabIndex = 24;
            this.comboBoxSignalTypes.SelectedIndexChanged += new System.EventHandler(this.OnSignalTypesSelectedIndexChanged);
            // 
            // labelNumberOfSignals
            // 
            this.labelNumberOfSignals.Location = new System.Drawing.Point(501, 18);
            this.labelNumberOfSignals.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelNumberOfSignals.Name = "labelNumberOfSignals";
            this.labelNumberOfSignals.Size = new System.Drawing.Size(141, 16);
            this.labelNumberOfSignals.TabIndex = 23;
            this.labelNumberOfSignals.Text = "Number of signals";
            this.labelNumberOfSignals.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // groupBoxStart
            // 
            this.groupBoxStart.Controls.Add(this.radioButtonStartByHand);
            this.groupBoxStart.Controls.Add(this.radioButtonStartByTime);
            this.groupBoxStart.Controls.Add(this.dateTimePickerStart);
            this.groupBoxStart.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxStart.Location = new System.Drawing.Point(24, 56);
            this.groupBoxStart.Margin = new System.Windows.Forms.Padding(4);
            this.groupBoxStart.Name = "groupBoxStart";
            this.groupBoxStart.Padding = new System.Windows.Forms.Padding(4);
            this.groupBoxStart.Size = new System.Drawing.Size(381, 127);
            this.groupBoxStart.TabIndex = 25;
            this.groupBoxStart.TabStop = false;
            this.groupBoxStart.Text = "Start";
            // 
            // groupBoxStop
            // 
            this.groupBoxStop.Controls.Add(this.radioButtonStopByHand);
            this.groupBoxStop.Controls.Add(this.radioButtonStopByTime);
            this.groupBoxStop.Controls.Add(this.labelDuration);
            this.groupBoxStop.Controls.Add(this.HourTextBox);
            this.groupBoxStop.Controls.Add(this.labelMinutes);
            this.groupBoxStop.Controls.Add(this.MinuteTextBox);
            this.groupBoxStop.Controls.Add(this.labelHours);
            this.groupBoxStop.Location = new System.Drawing.Point(443, 56);
            this.groupBoxStop.Margin = new System.Windows.Forms.Padding(4);
            this.groupBoxStop.Name = "groupBoxStop";
            this.groupBoxStop.Padding = new System.Windows.Forms.Padding(4);
            this.groupBoxStop.Size = new System.Drawing.Size(381, 127);
            this.groupBoxStop.TabIndex = 26;
            this.groupBoxStop.TabStop = false;
            this.groupBoxStop.Text = "Stop";
            // 
            // labelIntervalUnit
            // 
            this.labelIntervalUnit.AutoSize = true;
            this.labelIntervalUnit.Location = new System.Drawing.Point(472, 18);
            this.labelIntervalUnit.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelIntervalUnit.Name = "labelIntervalUnit";
            this.labelIntervalUnit.Size = new System.Drawing.Size(26, 17);
            this.labelIntervalUnit.TabIndex = 27;
            this.labelIntervalUnit.Text = "s";
            this.labelIntervalUnit.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // checkBoxInterval
            // 
            this.checkBoxInterval.AutoSize = true;
            this.checkBoxInterval.Checked = true;
            this.checkBoxInterval.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxInterval.Location = new System.Drawing.Point(65, 18);
            this.checkBoxInterval.Margin = new System.Windows.Forms.Padding(4);
            this.checkBoxInterval.Name = "checkBoxInterval";
            this.checkBoxInterval.Size = new System.Drawing.Size(109, 21);
            this.checkBoxInterval.TabIndex = 28;
            this.checkBoxInterval.Text = "Auto";
            this.checkBoxInterval.UseVisualStyleBackColor = true;
            this.checkBoxInterval.CheckedChanged += new System.EventHandler(this.OnAutoIntervalCheckedChanged);
            // 
            // buttonExport
            // 
            this.buttonExport.Location = new System.Drawing.Point(625, 370);
            this.buttonExport.Margin = new System.Windows.Forms.Padding(4);
            this.buttonExport.Name = "buttonExport";
            this.buttonExport.Size = new System.Drawing.Size(100, 28);
            this.buttonExport.TabIndex = 29;
            this.buttonExport.Text = "Save";
            this.buttonExport.UseVisualStyleBackColor = true;
            this.buttonExport.Click += new System.EventHandler(this.OnExportButtonClick);
            // 
            // buttonImport
            // 
            this.buttonImport.Location = new System.Drawing.Point(733, 370);
            this.buttonImport.Margin = new System.Windows.Forms.Padding(4);
            this.buttonImport.Name = "buttonImport";
            this.buttonImport.Size = new System.Drawing.Size(100, 28);
            this.buttonImport.TabIndex = 30;
            this.buttonImport.Text = "Load";
            this.buttonImport.UseVisualStyleBackColor = true;
            this.buttonImport.Click += new System.EventHandler(this.OnImportButtonClick);
            // 
            // DialogMonitorSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(852, 406);
            this.Controls.Add(this.buttonImport);
            this.Controls.Add(this.buttonExport);
            this.Controls.Add(this.checkBoxInterval);
            this.Controls.Add(this.labelIntervalUnit);
            this.Controls.Add(this.groupBoxStop);
            this.Controls.Add(this.groupBoxStart);
            this.Controls.Add(this.comboBoxSignalTypes);
            this.Controls.Add(this.labelNumberOfSignals);
            this.Controls.Add(this.textBoxMinFreeDiskSpace);
            this.Controls.Add(this.labelMinFreeDiskSpace);
            this.Controls.Add(this.labelPath);
            this.Controls.Add(this.buttonPath);
            this.Controls.Add(this.PathForPaths);
            this.Controls.Add(this.labelInfo);
            this.Controls.Add(this.comboBoxInterval);
            this.Controls.Add(this.labelInterval);
            this.Controls.Add(this.buttonOK);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DialogMonitorSettings";
            this.ShowIcon = false;
            this.Text = "Monitor Settings";
            this.Load += new System.EventHandler(this.OnLoad);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.groupBoxStart.ResumeLayout(false);
            this.groupBoxStart.PerformLayout();
            this.groupBoxStop.ResumeLayout(false);
            this.groupBoxStop.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        System.ComponentModel.IContainer components;
        System.Windows.Forms.Button buttonOK;
        System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
        System.Windows.Forms.Label labelInfo;
        System.Windows.Forms.ErrorProvider errorProvider;
        System.Windows.Forms.ComboBox comboBoxInterval;
        System.Windows.Forms.Label labelInterval;
        System.Windows.Forms.DateTimePicker dateTimePickerStart;
        System.Windows.Forms.RadioButton radioButtonStartByTime;
        System.Windows.Forms.RadioButton radioButtonStartByHand;
        System.Windows.Forms.Label labelMinutes;
        System.Windows.Forms.Label labelHours;
        System.Windows.Forms.TextBox MinuteTextBox;
        System.Windows.Forms.TextBox HourTextBox;
        System.Windows.Forms.Label labelDuration;
        System.Windows.Forms.RadioButton radioButtonStopByTime;
        System.Windows.Forms.RadioButton radioButtonStopByHand;
        System.Windows.Forms.TextBox textBoxMinFreeDiskSpace;
        System.Windows.Forms.Label labelMinFreeDiskSpace;
        System.Windows.Forms.Label labelPath;
        System.Windows.Forms.Button buttonPath;
        System.Windows.Forms.TextBox PathForPaths;
        System.Windows.Forms.ComboBox comboBoxSignalTypes;
        System.Windows.Forms.Label labelNumberOfSignals;
        System.Windows.Forms.GroupBox groupBoxStart;
        System.Windows.Forms.GroupBox groupBoxStop;
        System.Windows.Forms.Label labelIntervalUnit;
        System.Windows.Forms.CheckBox checkBoxInterval;
        System.Windows.Forms.Button buttonImport;
        System.Windows.Forms.Button buttonExport;
    }
}

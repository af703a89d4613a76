using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Resources;
using System.Windows.Forms;

namespace MonCtrlLib
{
    public partial class MonitorControl : UserControl, IMonitorControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA1805:DoNotInitializeUnnecessarily")]
        IContainer components = null;

        private System.Windows.Forms.ColumnHeader columnHeaderSignalName;
        private System.Windows.Forms.ColumnHeader columnHeaderSignalColor;
        private System.Windows.Forms.ColumnHeader columnHeaderSignalLineStyle;
        private System.Windows.Forms.ColumnHeader columnHeaderSignalLineWidth;
        private System.Windows.Forms.ColumnHeader columnHeaderSignalMinimum;
        private System.Windows.Forms.ColumnHeader columnHeaderSignalMaximum;
        private System.Windows.Forms.ColumnHeader columnHeaderShowAlarm;
        private System.Windows.Forms.ColumnHeader columnHeaderAlarmLow;
        private System.Windows.Forms.ColumnHeader columnHeaderAlarmHigh;
        private System.Windows.Forms.ImageList imageListLineSample;
        private System.Windows.Forms.ImageList imageListButtons;
        private System.Windows.Forms.Timer hScrollBarTimer;

        #region Component Designer generated code

        /// <summary> 
        /// For required method support
        /// Do not modify the contents of this method with the code editor.
        /// </summary>
        [SuppressMessage("Microsoft.Globalization", "CA1307:Specify StringComparison")]
        protected void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MonitorControl));
            this.paintTimer = new System.Windows.Forms.Timer(this.components);
            this.panelActiveSignal = new System.Windows.Forms.Panel();
            this.panelToolbox = new System.Windows.Forms.Panel();
            this.listViewLegend = new System.Windows.Forms.ListView();
            this.columnHeaderSignalName = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeaderSignalColor = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeaderSignalLineStyle = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeaderSignalLineWidth = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeaderSignalMinimum = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeaderSignalMaximum = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeaderShowAlarm = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeaderAlarmLow = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeaderAlarmHigh = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.panelMonitorControls = new System.Windows.Forms.Panel();
            this.comboSignal = new System.Windows.Forms.ComboBox();
            this.imageListLineSample = new System.Windows.Forms.ImageList(this.components);
            this.vScrollBar = new System.Windows.Forms.VScrollBar();
            this.comboColor = new System.Windows.Forms.ComboBox();
            this.textBoxMaxValue = new System.Windows.Forms.TextBox();
            this.textBoxMinValue = new System.Windows.Forms.TextBox();
            this.checkBoxSignalVisible = new System.Windows.Forms.CheckBox();
            this.textBoxAlarmHigh = new System.Windows.Forms.TextBox();
            this.textBoxAlarmLow = new System.Windows.Forms.TextBox();
            this.comboLineWidth = new System.Windows.Forms.ComboBox();
            this.comboLineStyle = new System.Windows.Forms.ComboBox();
            this.comboActiveSignal = new System.Windows.Forms.ComboBox();
            this.textBoxScaleX = new System.Windows.Forms.TextBox();
            this.toolboxButtonOpenFile = new ToolboxButton();
            this.imageListButtons = new System.Windows.Forms.ImageList(this.components);
            this.toolboxButtonSaveFile = new ToolboxButton();
            this.toolboxButtonZoom = new ToolboxButton();
            this.toolboxButtonChartConfiguration = new ToolboxButton();
            this.toolboxButtonMonitorConfiguration = new ToolboxButton();
            this.toolboxButtonArithmeticSignals = new ToolboxButton();
            this.toolboxButtonCopyToClipboard = new ToolboxButton();
            this.toolboxButtonAutoScale = new ToolboxButton();
            this.toolboxButtonStopMonitor = new ToolboxButton();
            this.toolboxButtonStartMonitor = new ToolboxButton();
            this.toolboxButtonPauseMonitor = new ToolboxButton();
            this.toolboxButtonShowValues = new ToolboxButton();
            this.toolboxButtonShowMeasuringPoints = new ToolboxButton();
            this.toolboxButtonSearchBackwards = new ToolboxButton();
            this.toolboxButtonSearchForwards = new ToolboxButton();
            this.toolboxButtonExport = new ToolboxButton();
            this.toolboxButtonResetZoom = new ToolboxButton();
            this.toolboxButtonAddSignal = new ToolboxButton();
            this.toolboxButtonSignalList = new ToolboxButton();
            this.hScrollBar = new System.Windows.Forms.HScrollBar();
            this.hScrollBarTimer = new System.Windows.Forms.Timer(this.components);
            this.toolboxButtonChangeDrive = new ToolboxButton();
            this.toolboxAlignSignals = new ToolboxButton();
            this.panelMonitorControls.SuspendLayout();
            this.SuspendLayout();
            // 
            // PaintTimer
            // 
            this.paintTimer.Interval = 20;
            this.paintTimer.Tick += new System.EventHandler(this.PaintTimer_Tick);
            // 
            // panelActiveSignal
            // 
            this.panelActiveSignal.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelActiveSignal.Location = new System.Drawing.Point(56, 32);
            this.panelActiveSignal.Name = "panelActiveSignal";
            this.panelActiveSignal.Margin = new System.Windows.Forms.Padding(0);
            this.panelActiveSignal.Size = new System.Drawing.Size(165, 481);
            this.panelActiveSignal.TabIndex = 117;
            // 
            // panelToolbox
            // 
            this.panelToolbox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelToolbox.Location = new System.Drawing.Point(56, 0);
            this.panelToolbox.Name = "panelToolbox";
            this.panelToolbox.Margin = new System.Windows.Forms.Padding(0);
            this.panelToolbox.Size = new System.Drawing.Size(189, 32);
            this.panelToolbox.TabIndex = 164;
            // 
            // listViewLegend
            // 
            this.listViewLegend.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewLegend.BackColor = System.Drawing.Color.White;
            this.listViewLegend.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listViewLegend.CheckBoxes = true;
            this.listViewLegend.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderSignalName,
            this.columnHeaderSignalColor,
            this.columnHeaderSignalLineStyle,
            this.columnHeaderSignalLineWidth,
            this.columnHeaderSignalMinimum,
            this.columnHeaderSignalMaximum,
            this.columnHeaderShowAlarm,
            this.columnHeaderAlarmLow,
            this.columnHeaderAlarmHigh});
            this.listViewLegend.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.listViewLegend.FullRowSelect = true;
            this.listViewLegend.GridLines = true;
            this.listViewLegend.HideSelection = false;
            this.listViewLegend.Location = new System.Drawing.Point(56, 520);
            this.listViewLegend.MultiSelect = false;
            this.listViewLegend.Name = "listViewLegend";
            this.listViewLegend.Margin = new System.Windows.Forms.Padding(0);
            this.listViewLegend.OwnerDraw = true;
            this.listViewLegend.Size = new System.Drawing.Size(194, 187);
            this.listViewLegend.TabIndex = 0;
            this.listViewLegend.UseCompatibleStateImageBehavior = false;
            this.listViewLegend.View = System.Windows.Forms.View.Details;
            this.listViewLegend.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.listViewLegend_DrawColumnHeader);
            this.listViewLegend.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.listViewLegend_DrawSubItem);
            this.listViewLegend.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.listViewLegend_ItemSelectionChanged);
            this.listViewLegend.MouseClick += new System.Windows.Forms.MouseEventHandler(this.listViewLegend_MouseClick);
            this.listViewLegend.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listViewLegend_MouseDown);
            // 
            // columnHeaderSignalName
            // 
            this.columnHeaderSignalName.Text = "Name";
            // 
            // columnHeaderSignalColor
            // 
            this.columnHeaderSignalColor.Text = "Color";
            // 
            // columnHeaderSignalLineStyle
            // 
            this.columnHeaderSignalLineStyle.Text = "Line Style";
            // 
            // columnHeaderSignalLineWidth
            // 
            this.columnHeaderSignalLineWidth.Text = "Width";
            // 
            // columnHeaderSignalMinimum
            // 
            this.columnHeaderSignalMinimum.Text = "Minimum";
            // 
            // columnHeaderSignalMaximum
            // 
            this.columnHeaderSignalMaximum.Text = "Maximum";
            // 
            // columnHeaderShowAlarm
            // 
            this.columnHeaderShowAlarm.Text = "Show Alarm?";
            // 
            // columnHeaderAlarmLow
            // 
            this.columnHeaderAlarmLow.Text = "Alarm Low";
            // 
            // columnHeaderAlarmHigh
            // 
            this.columnHeaderAlarmHigh.Text = "Alarm High";
            // 
            // panelMonitorControls
            // 
            this.panelMonitorControls.Location = new System.Drawing.Point(56, 512);
            this.panelMonitorControls.Name = "panelMonitorControls";
            this.panelMonitorControls.Size = new System.Drawing.Size(195, 8);
            this.panelMonitorControls.TabIndex = 170;
            // 
            // comboSignal
            // 
            this.comboSignal.AllowDrop = true;
            this.comboSignal.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.comboSignal.FormattingEnabled = true;
            this.comboSignal.Location = new System.Drawing.Point(56, 512);
            this.comboSignal.MaxDropDownItems = 13;
            this.comboSignal.Name = "comboSignal";
            this.comboSignal.Size = new System.Drawing.Size(179, 21);
            this.comboSignal.Sorted = true;
            this.comboSignal.TabIndex = 1;
            this.comboSignal.TextChanged += new System.EventHandler(this.comboSignal_TextChanged);
            this.comboSignal.SelectedIndexChanged += new System.EventHandler(this.comboSignal_SelectedIndexChanged);
            // 
            // imageListLineSample
            // 
            this.imageListLineSample.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this.imageListLineSample.ImageSize = new System.Drawing.Size(56, 16);
            this.imageListLineSample.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // vScrollBar
            // 
            this.vScrollBar.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vScrollBar.Location = new System.Drawing.Point(221, 32);
            this.vScrollBar.Name = "vScrollBar";
            this.vScrollBar.Size = new System.Drawing.Size(24, 481);
            this.vScrollBar.TabIndex = 0;
            this.vScrollBar.ValueChanged += new System.EventHandler(this.vScrollBar_ValueChanged);
            // 
            // comboColor
            // 
            this.comboColor.AllowDrop = true;
            this.comboColor.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.comboColor.FormattingEnabled = true;
            this.comboColor.Location = new System.Drawing.Point(57, 514);
            this.comboColor.Name = "comboColor";
            this.comboColor.Size = new System.Drawing.Size(179, 21);
            this.comboColor.TabIndex = 0;
            this.comboColor.TextChanged += new System.EventHandler(this.comboColor_TextChanged);
            this.comboColor.SelectedIndexChanged += new System.EventHandler(this.comboColor_SelectedIndexChanged);
            this.comboColor.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboColor_DrawItem);
            // 
            // textBoxMaxValue
            // 
            this.textBoxMaxValue.AllowDrop = true;
            this.textBoxMaxValue.Location = new System.Drawing.Point(57, 514);
            this.textBoxMaxValue.Name = "textBoxMaxValue";
            this.textBoxMaxValue.Size = new System.Drawing.Size(160, 20);
            this.textBoxMaxValue.TabIndex = 2;
            this.textBoxMaxValue.Visible = false;
            this.textBoxMaxValue.Leave += new System.EventHandler(this.textBoxMaxValue_Leave);
            this.textBoxMaxValue.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxMaxValue_KeyPress);
            // 
            // textBoxMinValue
            // 
            this.textBoxMinValue.AllowDrop = true;
            this.textBoxMinValue.Location = new System.Drawing.Point(57, 514);
            this.textBoxMinValue.Name = "textBoxMinValue";
            this.textBoxMinValue.Size = new System.Drawing.Size(160, 20);
            this.textBoxMinValue.TabIndex = 4;
            this.textBoxMinValue.Visible = false;
            this.textBoxMinValue.Leave += new System.EventHandler(this.textBoxMinValue_Leave);
            this.textBoxMinValue.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxMinValue_KeyPress);
            // 
            // checkBoxSignalVisible
            // 
            this.checkBoxSignalVisible.AllowDrop = true;
            this.checkBoxSignalVisible.Location = new System.Drawing.Point(57, 514);
            this.checkBoxSignalVisible.Name = "checkBoxVisible";
            this.checkBoxSignalVisible.Size = new System.Drawing.Size(16, 16);
            this.checkBoxSignalVisible.TabIndex = 6;
            this.checkBoxSignalVisible.CheckedChanged += new System.EventHandler(this.checkBoxVisible_CheckedChanged);
            // 
            // textBoxAlarmHigh
            // 
            this.textBoxAlarmHigh.AllowDrop = true;
            this.textBoxAlarmHigh.Location = new System.Drawing.Point(57, 514);
            this.textBoxAlarmHigh.Name = "textBoxAlarmHigh";
            this.textBoxAlarmHigh.Size = new System.Drawing.Size(72, 20);
            this.textBoxAlarmHigh.TabIndex = 9;
            this.textBoxAlarmHigh.Visible = false;
            this.textBoxAlarmHigh.Leave += new System.EventHandler(this.textBoxAlarmHigh_Leave);
            this.textBoxAlarmHigh.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxAlarmHigh_KeyPress);
            // 
            // textBoxAlarmLow
            // 
            this.textBoxAlarmLow.AllowDrop = true;
            this.textBoxAlarmLow.Location = new System.Drawing.Point(57, 514);
            this.textBoxAlarmLow.Name = "textBoxAlarmLow";
            this.textBoxAlarmLow.Size = new System.Drawing.Size(79, 20);
            this.textBoxAlarmLow.TabIndex = 7;
            this.textBoxAlarmLow.Visible = false;
            this.textBoxAlarmLow.Leave += new System.EventHandler(this.textBoxAlarmLow_Leave);
            this.textBoxAlarmLow.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxAlarmLow_KeyPress);
            // 
            // comboLineWidth
            // 
            this.comboLineWidth.AllowDrop = true;
            this.comboLineWidth.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.comboLineWidth.FormattingEnabled = true;
            this.comboLineWidth.Location = new System.Drawing.Point(57, 514);
            this.comboLineWidth.Name = "comboLineWidth";
            this.comboLineWidth.Size = new System.Drawing.Size(179, 21);
            this.comboLineWidth.TabIndex = 3;
            this.comboLineWidth.TextChanged += new System.EventHandler(this.comboLineWidth_TextChanged);
            this.comboLineWidth.SelectedIndexChanged += new System.EventHandler(this.comboLineWidth_SelectedIndexChanged);
            // 
            // comboLineStyle
            // 
            this.comboLineStyle.AllowDrop = true;
            this.comboLineStyle.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.comboLineStyle.FormattingEnabled = true;
            this.comboLineStyle.Location = new System.Drawing.Point(57, 514);
            this.comboLineStyle.Name = "comboLineStyle";
            this.comboLineStyle.Size = new System.Drawing.Size(179, 21);
            this.comboLineStyle.TabIndex = 5;
            this.comboLineStyle.TextChanged += new System.EventHandler(this.comboLineStyle_TextChanged);
            this.comboLineStyle.SelectedIndexChanged += new System.EventHandler(this.comboLineStyle_SelectedIndexChanged);
            // 
            // comboActiveSignal
            // 
            this.comboActiveSignal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboActiveSignal.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.comboActiveSignal.FormattingEnabled = true;
            this.comboActiveSignal.Location = new System.Drawing.Point(56, 0);
            this.comboActiveSignal.MaxDropDownItems = 13;
            this.comboActiveSignal.Name = "comboActiveSignal";
            this.comboActiveSignal.Size = new System.Drawing.Size(189, 21);
            this.comboActiveSignal.Sorted = true;
            this.comboActiveSignal.TabIndex = 118;
            this.comboActiveSignal.SelectedIndexChanged += new System.EventHandler(this.comboActiveSignal_SelectedIndexChanged);
            // 
            // textBoxScaleX
            // 
            this.textBoxScaleX.Location = new System.Drawing.Point(56, 126);
            this.textBoxScaleX.Name = "textBoxScaleX";
            this.textBoxScaleX.Size = new System.Drawing.Size(59, 20);
            this.textBoxScaleX.TabIndex = 122;
            this.textBoxScaleX.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.textBoxScaleX.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxScaleX_KeyDown);
            this.textBoxScaleX.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxScaleX_KeyPress);
            // 
            // toolboxButtonOpenFile
            // 
            this.toolboxButtonOpenFile.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.toolboxButtonOpenFile.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolboxButtonOpenFile.ImageIndex = 13;
            this.toolboxButtonOpenFile.ImageList = this.imageListButtons;
            this.toolboxButtonOpenFile.Location = new System.Drawing.Point(0, 0);
            this.toolboxButtonOpenFile.Name = "toolboxButtonOpen";
            this.toolboxButtonOpenFile.Size = new System.Drawing.Size(28, 28);
            this.toolboxButtonOpenFile.TabIndex = 125;
            this.toolboxButtonOpenFile.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolboxButtonOpenFile.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolboxButtonOpenFile.Click += new System.EventHandler(this.toolboxButtonOpen_Click);
            // 
            // imageListButtons
            // 
            this.imageListButtons.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this.imageListButtons.ImageSize = new System.Drawing.Size(24, 24);
            this.imageListButtons.TransparentColor = System.Drawing.Color.Transparent;
            // The button images are not part of this project: blank placeholders at their indexes.
            for (int i = 0; i < 27; i++)
            {
                this.imageListButtons.Images.Add(new System.Drawing.Bitmap(24, 24));
            }
            // 
            // toolboxButtonSaveFile
            // 
            this.toolboxButtonSaveFile.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.toolboxButtonSaveFile.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolboxButtonSaveFile.ImageIndex = 9;
            this.toolboxButtonSaveFile.ImageList = this.imageListButtons;
            this.toolboxButtonSaveFile.Location = new System.Drawing.Point(27, 0);
            this.toolboxButtonSaveFile.Name = "toolboxButtonSave";
            this.toolboxButtonSaveFile.Size = new System.Drawing.Size(28, 28);
            this.toolboxButtonSaveFile.TabIndex = 126;
            this.toolboxButtonSaveFile.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolboxButtonSaveFile.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolboxButtonSaveFile.Click += new System.EventHandler(this.toolboxButtonSave_Click);
            // 
            // toolboxButtonZoom
            // 
            this.toolboxButtonZoom.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.toolboxButtonZoom.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolboxButtonZoom.ImageIndex = 23;
            this.toolboxButtonZoom.ImageList = this.imageListButtons;
            this.toolboxButtonZoom.Location = new System.Drawing.Point(56, 444);
            this.toolboxButtonZoom.Name = "toolboxButtonZoom";
            this.toolboxButtonZoom.Size = new System.Drawing.Size(28, 28);
            this.toolboxButtonZoom.TabIndex = 128;
            this.toolboxButtonZoom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolboxButtonZoom.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolboxButtonZoom.Click += new System.EventHandler(this.toolboxButtonZoom_Click);
            // 
            // toolboxButtonChartConfiguration
            // 
            this.toolboxButtonChartConfiguration.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.toolboxButtonChartConfiguration.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolboxButtonChartConfiguration.ImageIndex = 3;
            this.toolboxButtonChartConfiguration.ImageList = this.imageListButtons;
            this.toolboxButtonChartConfiguration.Location = new System.Drawing.Point(89, 0);
            this.toolboxButtonChartConfiguration.Name = "toolboxButtonChartConfiguration";
            this.toolboxButtonChartConfiguration.Size = new System.Drawing.Size(28, 28);
            this.toolboxButtonChartConfiguration.TabIndex = 129;
            this.toolboxButtonChartConfiguration.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolboxButtonChartConfiguration.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolboxButtonChartConfiguration.Click += new System.EventHandler(this.toolboxButtonChartConfiguration_Click);
            // 
            // toolboxButtonMonitorConfiguration
            // 
            this.toolboxButtonMonitorConfiguration.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.toolboxButtonMonitorConfiguration.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolboxButtonMonitorConfiguration.ImageIndex = 1;
            this.toolboxButtonMonitorConfiguration.ImageList = this.imageListButtons;
            this.toolboxButtonMonitorConfiguration.Location = new System.Drawing.Point(116, 0);
            this.toolboxButtonMonitorConfiguration.Name = "toolboxButtonMonitorConfiguration";
            this.toolboxButtonMonitorConfiguration.Size = new System.Drawing.Size(28, 28);
            this.toolboxButtonMonitorConfiguration.TabIndex = 130;
            this.toolboxButtonMonitorConfiguration.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolboxButtonMonitorConfiguration.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolboxButtonMonitorConfiguration.Click += new System.EventHandler(this.toolboxButtonMonitorConfiguration_Click);
            // 
            // toolboxButtonArithmeticSignals
            // 
            this.toolboxButtonArithmeticSignals.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.toolboxButtonArithmeticSignals.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolboxButtonArithmeticSignals.ImageIndex = 26;
            this.toolboxButtonArithmeticSignals.ImageList = this.imageListButtons;
            this.toolboxButtonArithmeticSignals.Location = new System.Drawing.Point(144, 0);
            this.toolboxButtonArithmeticSignals.Name = "toolboxButtonArithmeticSignals";
            this.toolboxButtonArithmeticSignals.Size = new System.Drawing.Size(28, 28);
            this.toolboxButtonArithmeticSignals.TabIndex = 131;
            this.toolboxButtonArithmeticSignals.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolboxButtonArithmeticSignals.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolboxButtonArithmeticSignals.Click += new System.EventHandler(this.toolboxButtonArithmeticSignals_Click);
            // 
            // toolboxButtonCopyToClipboard
            // 
            this.toolboxButtonCopyToClipboard.Enabled = false;
            this.toolboxButtonCopyToClipboard.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolboxButtonCopyToClipboard.ImageIndex = 18;
            this.toolboxButtonCopyToClipboard.ImageList = this.imageListButtons;
            this.toolboxButtonCopyToClipboard.Location = new System.Drawing.Point(0, 412);
            this.toolboxButtonCopyToClipboard.Name = "toolboxButtonCopyToClipboard";
            this.toolboxButtonCopyToClipboard.Size = new System.Drawing.Size(28, 28);
            this.toolboxButtonCopyToClipboard.TabIndex = 141;
            this.toolboxButtonCopyToClipboard.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolboxButtonCopyToClipboard.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolboxButtonCopyToClipboard.Click += new System.EventHandler(this.toolboxButtonCopyToClipboard_Click);
            // 
            // toolboxButtonAutoScale
            // 
            this.toolboxButtonAutoScale.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.toolboxButtonAutoScale.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolboxButtonAutoScale.ImageIndex = 16;
            this.toolboxButtonAutoScale.ImageList = this.imageListButtons;
            this.toolboxButtonAutoScale.Location = new System.Drawing.Point(0, 444);
            this.toolboxButtonAutoScale.Name = "toolboxButtonAutoScale";
            this.toolboxButtonAutoScale.Size = new System.Drawing.Size(28, 28);
            this.toolboxButtonAutoScale.TabIndex = 137;
            this.toolboxButtonAutoScale.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolboxButtonAutoScale.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolboxButtonAutoScale.Click += new System.EventHandler(this.toolboxButtonAutoScale_Click);
            // 
            // toolboxButtonStopMonitor
            // 
            this.toolboxButtonStopMonitor.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.toolboxButtonStopMonitor.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolboxButtonStopMonitor.ImageIndex = 11;
            this.toolboxButtonStopMonitor.ImageList = this.imageListButtons;
            this.toolboxButtonStopMonitor.Location = new System.Drawing.Point(28, 28);
            this.toolboxButtonStopMonitor.Name = "toolboxButtonStopMonitor";
            this.toolboxButtonStopMonitor.Size = new System.Drawing.Size(28, 28);
            this.toolboxButtonStopMonitor.TabIndex = 134;
            this.toolboxButtonStopMonitor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolboxButtonStopMonitor.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolboxButtonStopMonitor.Click += new System.EventHandler(this.toolboxButtonStopMonitor_Click);
            // 
            // toolboxButtonStartMonitor
            // 
            this.toolboxButtonStartMonitor.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.toolboxButtonStartMonitor.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolboxButtonStartMonitor.ImageIndex = 10;
            this.toolboxButtonStartMonitor.ImageList = this.imageListButtons;
            this.toolboxButtonStartMonitor.Location = new System.Drawing.Point(0, 28);
            this.toolboxButtonStartMonitor.Name = "toolboxButtonStartMonitor";
            this.toolboxButtonStartMonitor.Size = new System.Drawing.Size(28, 28);
            this.toolboxButtonStartMonitor.TabIndex = 132;
            this.toolboxButtonStartMonitor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolboxButtonStartMonitor.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolboxButtonStartMonitor.Click += new System.EventHandler(this.toolboxButtonStartMonitor_Click);
            // 
            // toolboxButtonPauseMonitor
            // 
            this.toolboxButtonPauseMonitor.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.toolboxButtonPauseMonitor.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolboxButtonPauseMonitor.ImageIndex = 14;
            this.toolboxButtonPauseMonitor.ImageList = this.imageListButtons;
            this.toolboxButtonPauseMonitor.Location = new System.Drawing.Point(56, 28);
            this.toolboxButtonPauseMonitor.Name = "toolboxButtonPauseMonitor";
            this.toolboxButtonPauseMonitor.Size = new System.Drawing.Size(28, 28);
            this.toolboxButtonPauseMonitor.TabIndex = 135;
            this.toolboxButtonPauseMonitor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolboxButtonPauseMonitor.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolboxButtonPauseMonitor.Click += new System.EventHandler(this.toolboxButtonPauseMonitor_Click);
            // 
            // toolboxButtonShowValues
            // 
            this.toolboxButtonShowValues.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolboxButtonShowValues.ImageIndex = 6;
            this.toolboxButtonShowValues.ImageList = this.imageListButtons;
            this.toolboxButtonShowValues.Location = new System.Drawing.Point(28, 412);
            this.toolboxButtonShowValues.Name = "toolboxButtonShowValues";
            this.toolboxButtonShowValues.Size = new System.Drawing.Size(28, 28);
            this.toolboxButtonShowValues.TabIndex = 139;
            this.toolboxButtonShowValues.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolboxButtonShowValues.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolboxButtonShowValues.Click += new System.EventHandler(this.toolboxButtonShowValues_Click);
            // 
            // toolboxButtonShowMeasuringPoints
            // 
            this.toolboxButtonShowMeasuringPoints.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolboxButtonShowMeasuringPoints.ImageIndex = 7;
            this.toolboxButtonShowMeasuringPoints.ImageList = this.imageListButtons;
            this.toolboxButtonShowMeasuringPoints.Location = new System.Drawing.Point(56, 412);
            this.toolboxButtonShowMeasuringPoints.Name = "toolboxButtonShowMeasuringPoints";
            this.toolboxButtonShowMeasuringPoints.Size = new System.Drawing.Size(28, 28);
            this.toolboxButtonShowMeasuringPoints.TabIndex = 140;
            this.toolboxButtonShowMeasuringPoints.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolboxButtonShowMeasuringPoints.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolboxButtonShowMeasuringPoints.Click += new System.EventHandler(this.toolboxButtonShowMeasuringPoints_Click);
            // 
            // toolboxButtonSearchBackwards
            // 
            this.toolboxButtonSearchBackwards.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.toolboxButtonSearchBackwards.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.toolboxButtonSearchBackwards.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolboxButtonSearchBackwards.ImageIndex = 22;
            this.toolboxButtonSearchBackwards.ImageList = this.imageListButtons;
            this.toolboxButtonSearchBackwards.Location = new System.Drawing.Point(188, 0);
            this.toolboxButtonSearchBackwards.Name = "toolboxButtonSearchBackwards";
            this.toolboxButtonSearchBackwards.Size = new System.Drawing.Size(28, 28);
            this.toolboxButtonSearchBackwards.TabIndex = 161;
            this.toolboxButtonSearchBackwards.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolboxButtonSearchBackwards.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolboxButtonSearchBackwards.Click += new System.EventHandler(this.toolboxButtonSearchBackwards_Click);
            // 
            // toolboxButtonSearchForwards
            // 
            this.toolboxButtonSearchForwards.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.toolboxButtonSearchForwards.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.toolboxButtonSearchForwards.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolboxButtonSearchForwards.ImageIndex = 21;
            this.toolboxButtonSearchForwards.ImageList = this.imageListButtons;
            this.toolboxButtonSearchForwards.Location = new System.Drawing.Point(216, 0);
            this.toolboxButtonSearchForwards.Name = "toolboxButtonSearchForwards";
            this.toolboxButtonSearchForwards.Size = new System.Drawing.Size(28, 28);
            this.toolboxButtonSearchForwards.TabIndex = 162;
            this.toolboxButtonSearchForwards.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolboxButtonSearchForwards.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolboxButtonSearchForwards.Click += new System.EventHandler(this.toolboxButtonSearchForwards_Click);
            // 
            // toolboxButtonExport
            // 
            this.toolboxButtonExport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolboxButtonExport.ImageIndex = 25;
            this.toolboxButtonExport.ImageList = this.imageListButtons;
            this.toolboxButtonExport.Location = new System.Drawing.Point(84, 412);
            this.toolboxButtonExport.Name = "toolboxButtonExport";
            this.toolboxButtonExport.Size = new System.Drawing.Size(28, 28);
            this.toolboxButtonExport.TabIndex = 148;
            this.toolboxButtonExport.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolboxButtonExport.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolboxButtonExport.Click += new System.EventHandler(this.toolboxButtonExport_Click);
            // 
            // toolboxButtonResetZoom
            // 
            this.toolboxButtonResetZoom.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolboxButtonResetZoom.ImageIndex = 24;
            this.toolboxButtonResetZoom.ImageList = this.imageListButtons;
            this.toolboxButtonResetZoom.Location = new System.Drawing.Point(28, 444);
            this.toolboxButtonResetZoom.Name = "toolboxButtonResetZoom";
            this.toolboxButtonResetZoom.Size = new System.Drawing.Size(28, 28);
            this.toolboxButtonResetZoom.TabIndex = 147;
            this.toolboxButtonResetZoom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolboxButtonResetZoom.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolboxButtonResetZoom.Click += new System.EventHandler(this.toolboxButtonResetZoom_Click);
            // 
            // toolboxButtonAddSignal
            // 
            this.toolboxButtonAddSignal.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolboxButtonAddSignal.ImageIndex = 20;
            this.toolboxButtonAddSignal.ImageList = this.imageListButtons;
            this.toolboxButtonAddSignal.Location = new System.Drawing.Point(112, 412);
            this.toolboxButtonAddSignal.Name = "toolboxButtonAddSignal";
            this.toolboxButtonAddSignal.Size = new System.Drawing.Size(28, 28);
            this.toolboxButtonAddSignal.TabIndex = 143;
            this.toolboxButtonAddSignal.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolboxButtonAddSignal.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolboxButtonAddSignal.Click += new System.EventHandler(this.toolboxButtonAddSignal_Click);
            // 
            // toolboxButtonSignalList
            // 
            this.toolboxButtonSignalList.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolboxButtonSignalList.ImageIndex = 17;
            this.toolboxButtonSignalList.ImageList = this.imageListButtons;
            this.toolboxButtonSignalList.Location = new System.Drawing.Point(84, 444);
            this.toolboxButtonSignalList.Name = "toolboxButtonSignalList";
            this.toolboxButtonSignalList.Size = new System.Drawing.Size(28, 28);
            this.toolboxButtonSignalList.TabIndex = 145;
            this.toolboxButtonSignalList.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolboxButtonSignalList.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolboxButtonSignalList.Click += new System.EventHandler(this.toolboxButtonSignalList_Click);
            // 
            // hScrollBar
            // 
            this.hScrollBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.hScrollBar.Location = new System.Drawing.Point(56, 513);
            this.hScrollBar.Name = "hScrollBar";
            this.hScrollBar.Margin = new System.Windows.Forms.Padding(0);
            this.hScrollBar.Size = new System.Drawing.Size(164, 16);
            this.hScrollBar.TabIndex = 163;
            this.hScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScrollBar_Scroll);
            this.hScrollBar.ValueChanged += new System.EventHandler(this.hScrollBar_ValueChanged);
            // 
            // hScrollBarTimer
            // 
            this.hScrollBarTimer.Interval = 50;
            // 
            // toolboxButtonChangeDrive
            // 
            this.toolboxButtonChangeDrive.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.toolboxButtonChangeDrive.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.toolboxButtonChangeDrive.ForeColor = System.Drawing.Color.Red;
            this.toolboxButtonChangeDrive.Location = new System.Drawing.Point(216, 0);
            this.toolboxButtonChangeDrive.Name = "toolboxButtonChangeDrive";
            this.toolboxButtonChangeDrive.Size = new System.Drawing.Size(28, 28);
            this.toolboxButtonChangeDrive.TabIndex = 165;
            this.toolboxButtonChangeDrive.Text = "ChD";
            this.toolboxButtonChangeDrive.UseVisualStyleBackColor = true;
            this.toolboxButtonChangeDrive.Visible = false;
            this.toolboxButtonChangeDrive.Click += new System.EventHandler(this.toolboxButtonChangeDrive_Click);
            // 
            // toolboxAlignSignals
            // 
            this.toolboxAlignSignals.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.toolboxAlignSignals.BackgroundImage = global::MonCtrlLib.Properties.Resources.Zoom_reset_XY_16x16;
            this.toolboxAlignSignals.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolboxAlignSignals.ImageIndex = 24;
            this.toolboxAlignSignals.Location = new System.Drawing.Point(188, 0);
            this.toolboxAlignSignals.Name = "toolboxAlignSignals";
            this.toolboxAlignSignals.Size = new System.Drawing.Size(28, 28);
            this.toolboxAlignSignals.TabIndex = 166;
            this.toolboxAlignSignals.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolboxAlignSignals.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolboxAlignSignals.Click += new System.EventHandler(this.toolboxAlignSignals_Click);
            // 
            // MonitorControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panelMonitorControls);
            this.SetStyle(System.Windows.Forms.ControlStyles.DoubleBuffer, true);
            this.Controls.Add(this.toolboxAlignSignals);
            this.Controls.Add(this.toolboxButtonChangeDrive);
            this.Controls.Add(this.toolboxButtonSearchBackwards);
            this.Controls.Add(this.toolboxButtonSearchForwards);
            this.Controls.Add(this.toolboxButtonCopyToClipboard);
            this.Controls.Add(this.toolboxButtonShowValues);
            this.Controls.Add(this.toolboxButtonShowMeasuringPoints);
            this.Controls.Add(this.toolboxButtonExport);
            this.Controls.Add(this.toolboxButtonResetZoom);
            this.Controls.Add(this.toolboxButtonAutoScale);
            this.Controls.Add(this.toolboxButtonAddSignal);
            this.Controls.Add(this.toolboxButtonSignalList);
            this.Controls.Add(this.vScrollBar);
            this.Controls.Add(this.toolboxButtonArithmeticSignals);
            this.Controls.Add(this.toolboxButtonZoom);
            this.Controls.Add(this.textBoxScaleX);
            this.Controls.Add(this.toolboxButtonChartConfiguration);
            this.Controls.Add(this.toolboxButtonPauseMonitor);
            this.Controls.Add(this.toolboxButtonMonitorConfiguration);
            this.Controls.Add(this.toolboxButtonSaveFile);
            this.Controls.Add(this.toolboxButtonStartMonitor);
            this.Controls.Add(this.comboActiveSignal);
            this.Controls.Add(this.panelActiveSignal);
            this.Controls.Add(this.toolboxButtonOpenFile);
            this.Controls.Add(this.toolboxButtonStopMonitor);
            this.Controls.Add(this.panelToolbox);
            this.Controls.Add(this.listViewLegend);
            this.Controls.Add(this.hScrollBar);
            this.Controls.Add(this.comboLineStyle);
            this.Controls.Add(this.comboLineWidth);
            this.Controls.Add(this.textBoxAlarmHigh);
            this.Controls.Add(this.textBoxAlarmLow);
            this.Controls.Add(this.checkBoxSignalVisible);
            this.Controls.Add(this.textBoxMaxValue);
            this.Controls.Add(this.textBoxMinValue);
            this.Controls.Add(this.comboColor);
            this.Controls.Add(this.comboSignal);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.Name = "MonitorControl";
            this.Size = new System.Drawing.Size(245, 707);
            // 
            // The chart and the widgets around it
            // 
            this.chartCtrl = new System.Windows.Forms.PictureBox();
            this.cursorCtrl = new System.Windows.Forms.PictureBox();
            this.horzScale = new System.Windows.Forms.PictureBox();
            this.vertScaleLeft = new System.Windows.Forms.PictureBox();
            this.vertScaleRight = new System.Windows.Forms.PictureBox();
            this.splitCtrl = new System.Windows.Forms.PictureBox();
            this.signalPanel = new System.Windows.Forms.Panel();
            this.panelScaleX = new System.Windows.Forms.Panel();
            this.panelMiniToolbox = new System.Windows.Forms.Panel();
            this.miniToolboxButtonStartMonitor = new ToolboxButton();
            this.miniToolboxButtonPauseMonitor = new ToolboxButton();
            this.miniToolboxButtonStopMonitor = new ToolboxButton();
            this.miniToolboxButtonResetZoom = new ToolboxButton();
            this.toolboxButtonOpenLegend = new ToolboxButton();
            this.toolboxButtonCloseLegend = new ToolboxButton();
            this.toolboxButtonHideControls = new ToolboxButton();
            this.toolboxButtonShowControls = new ToolboxButton();
            this.checkBoxDisablePolling = new System.Windows.Forms.CheckBox();
            this.comboBoxSearch = new System.Windows.Forms.ComboBox();
            this.textBoxLevel = new System.Windows.Forms.TextBox();
            this.labelTitle = new System.Windows.Forms.Label();
            this.labelActiveSignal = new System.Windows.Forms.Label();
            this.labelSearch = new System.Windows.Forms.Label();
            this.labelScaleX = new System.Windows.Forms.Label();
            this.labelScaleXUnit = new System.Windows.Forms.Label();
            this.labelLeftCursor = new System.Windows.Forms.Label();
            this.labelLeftCursor2 = new System.Windows.Forms.Label();
            this.labelRightCursor = new System.Windows.Forms.Label();
            this.labelRightCursor2 = new System.Windows.Forms.Label();
            this.labelSignalY1 = new System.Windows.Forms.Label();
            this.labelSignalY2 = new System.Windows.Forms.Label();
            this.labelSignalY2Y1 = new System.Windows.Forms.Label();
            this.labelSignalX2X1 = new System.Windows.Forms.Label();
            this.labelSignalMin = new System.Windows.Forms.Label();
            this.labelSignalMax = new System.Windows.Forms.Label();
            this.labelSignalAlarmLow = new System.Windows.Forms.Label();
            this.labelSignalAlarmHigh = new System.Windows.Forms.Label();
            System.Windows.Forms.Panel panelChart = new System.Windows.Forms.Panel();
            System.Windows.Forms.Panel panelCursor = new System.Windows.Forms.Panel();
            System.Windows.Forms.FlowLayoutPanel panelCursorLabels = new System.Windows.Forms.FlowLayoutPanel();
            System.Windows.Forms.FlowLayoutPanel panelSignal = new System.Windows.Forms.FlowLayoutPanel();

            this.chartCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartCtrl.BackColor = System.Drawing.Color.White;
            this.chartCtrl.Name = "chartCtrl";
            this.chartCtrl.Paint += new System.Windows.Forms.PaintEventHandler(this.HandleChartPaint);
            this.chartCtrl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.HandleChartMouseDown);
            this.chartCtrl.MouseMove += new System.Windows.Forms.MouseEventHandler(this.HandleChartMouseMove);
            this.chartCtrl.MouseUp += new System.Windows.Forms.MouseEventHandler(this.HandleChartMouseUp);
            this.chartCtrl.SizeChanged += new System.EventHandler(this.chartCtrl_SizeChanged);
            this.cursorCtrl.Height = 14;
            this.cursorCtrl.Name = "cursorCtrl";
            this.cursorCtrl.Paint += new System.Windows.Forms.PaintEventHandler(this.cursorCtrl_Paint);
            this.cursorCtrl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.HandleCursorMouseDown);
            this.cursorCtrl.MouseMove += new System.Windows.Forms.MouseEventHandler(this.HandleCursorMouseMove);
            this.cursorCtrl.MouseUp += new System.Windows.Forms.MouseEventHandler(this.cursorCtrl_MouseUp);
            this.cursorCtrl.MouseLeave += new System.EventHandler(this.cursorCtrl_MouseLeave);
            this.horzScale.Dock = System.Windows.Forms.DockStyle.Fill;
            this.horzScale.Name = "horzScale";
            this.horzScale.Paint += new System.Windows.Forms.PaintEventHandler(this.HandleHorizontalScalePaint);
            this.horzScale.MouseDown += new System.Windows.Forms.MouseEventHandler(this.horzScale_MouseDown);
            this.panelScaleX.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelScaleX.Height = 24;
            this.panelScaleX.Name = "panelScaleX";
            this.panelScaleX.Controls.Add(this.horzScale);
            this.vertScaleLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.vertScaleLeft.Width = 56;
            this.vertScaleLeft.Name = "vertScaleLeft";
            this.vertScaleLeft.Paint += new System.Windows.Forms.PaintEventHandler(this.HandleVerticalScalePaint);
            this.vertScaleLeft.MouseDown += new System.Windows.Forms.MouseEventHandler(this.vertScaleLeft_MouseDown);
            this.vertScaleRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.vertScaleRight.Width = 56;
            this.vertScaleRight.Name = "vertScaleRight";
            this.vertScaleRight.Paint += new System.Windows.Forms.PaintEventHandler(this.vertScaleRight_Paint);
            this.vertScaleRight.MouseDown += new System.Windows.Forms.MouseEventHandler(this.vertScaleRight_MouseDown);
            this.vScrollBar.Dock = System.Windows.Forms.DockStyle.Right;
            this.hScrollBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            panelChart.Dock = System.Windows.Forms.DockStyle.Fill;
            panelChart.Controls.Add(this.chartCtrl);
            // the vertical scales are as high as the chart (docked last = innermost)
            panelChart.Controls.Add(this.vertScaleLeft);
            panelChart.Controls.Add(this.vertScaleRight);
            panelChart.Controls.Add(this.vScrollBar);
            // the time scale spans the chart's width (the vertical scales widen to their labels)
            System.EventHandler alignScaleX = (sender, e) => this.panelScaleX.Padding = new System.Windows.Forms.Padding(this.chartCtrl.Left, 0, panelChart.ClientSize.Width - this.chartCtrl.Right, 0);
            this.chartCtrl.SizeChanged += alignScaleX;
            this.chartCtrl.LocationChanged += alignScaleX;
            // the cursor strip sizes itself to the chart when it paints: its panel keeps the place
            panelCursor.Dock = System.Windows.Forms.DockStyle.Top;
            panelCursor.Height = 40;
            panelCursor.Controls.Add(this.cursorCtrl);
            panelChart.Controls.Add(panelCursor);
            panelChart.Controls.Add(this.panelScaleX);
            panelChart.Controls.Add(this.hScrollBar);
            // the legend lies above the chart: the splitter below it drags its height
            this.splitCtrl.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitCtrl.Height = 8;
            this.splitCtrl.Cursor = System.Windows.Forms.Cursors.HSplit;
            this.splitCtrl.Name = "splitCtrl";
            this.splitCtrl.Paint += new System.Windows.Forms.PaintEventHandler(this.splitCtrl_Paint);
            this.splitCtrl.MouseEnter += new System.EventHandler(this.splitCtrl_MouseEnter);
            this.splitCtrl.MouseMove += new System.Windows.Forms.MouseEventHandler(this.splitCtrl_MouseMove);
            this.splitCtrl.MouseUp += new System.Windows.Forms.MouseEventHandler(this.splitCtrl_MouseUp);
            this.splitCtrl.MouseLeave += new System.EventHandler(this.splitCtrl_MouseLeave);
            this.listViewLegend.Dock = System.Windows.Forms.DockStyle.Top;
            this.listViewLegend.Height = 120;
            // the legend's columns are the presenter's 13 (InitLegend): name, pen, show, mask, scale, minimum,
            // maximum, the four cursor read-outs and the alarm limits
            this.listViewLegend.Columns.Clear();
            // 
            // toolbox: the buttons in one row, the active signal and the search row after them
            // 
            this.toolboxButtonOpenLegend.Click += new System.EventHandler(this.toolboxButtonOpenLegend_Click);
            this.toolboxButtonCloseLegend.Click += new System.EventHandler(this.toolboxButtonCloseLegend_Click);
            this.toolboxButtonHideControls.Click += new System.EventHandler(this.toolboxButtonHideControls_Click);
            this.toolboxButtonShowControls.Click += new System.EventHandler(this.toolboxButtonShowControls_Click);
            this.miniToolboxButtonStartMonitor.Click += new System.EventHandler(this.miniToolboxButtonStartMonitor_Click);
            this.miniToolboxButtonPauseMonitor.Click += new System.EventHandler(this.miniToolboxButtonPauseMonitor_Click);
            this.miniToolboxButtonStopMonitor.Click += new System.EventHandler(this.miniToolboxButtonStopMonitor_Click);
            this.miniToolboxButtonResetZoom.Click += new System.EventHandler(this.miniToolboxButtonResetZoom_Click);
            this.panelToolbox.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelToolbox.Height = 30;
            System.Windows.Forms.Control[] toolbox = {
                this.toolboxButtonHideControls, this.toolboxButtonOpenFile, this.toolboxButtonSaveFile, this.toolboxButtonStartMonitor, this.toolboxButtonPauseMonitor,
                this.toolboxButtonStopMonitor, this.toolboxButtonMonitorConfiguration, this.toolboxButtonChartConfiguration,
                this.toolboxButtonAddSignal, this.toolboxButtonArithmeticSignals, this.toolboxButtonZoom, this.toolboxButtonResetZoom,
                this.toolboxButtonAutoScale, this.toolboxButtonShowMeasuringPoints, this.toolboxButtonShowValues,
                this.toolboxButtonSignalList, this.toolboxButtonCopyToClipboard, this.toolboxButtonExport, this.toolboxAlignSignals,
                this.toolboxButtonChangeDrive, this.toolboxButtonOpenLegend,
                this.labelActiveSignal, this.comboActiveSignal, this.labelSearch,
                this.comboBoxSearch, this.textBoxLevel, this.toolboxButtonSearchBackwards, this.toolboxButtonSearchForwards,
                this.checkBoxDisablePolling };
            foreach (System.Windows.Forms.Control control in toolbox)
            {
                control.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
                if (control is System.Windows.Forms.Button)
                {
                    control.Size = new System.Drawing.Size(28, 28);
                }
                this.panelToolbox.Controls.Add(control);
            }
            this.panelToolbox.Controls.Add(this.toolboxButtonCloseLegend);
            // the row is placed at each width of the toolbox; where it is full it goes on below, and the toolbox is
            // as high as its rows (AdjustSplitResult gives it the height of one row)
            this.panelToolbox.Resize += (sender, e) =>
            {
                int toolboxX = 0, toolboxY = 0;
                foreach (System.Windows.Forms.Control control in toolbox)
                {
                    if (toolboxX > 0 && toolboxX + control.Width > this.panelToolbox.ClientSize.Width)
                    {
                        toolboxX = 0;
                        toolboxY += 30;
                    }
                    control.Location = new System.Drawing.Point(toolboxX, toolboxY + (control is System.Windows.Forms.Button ? 0 : 4));
                    toolboxX += control.Width + 1;
                }
                // the close legend button takes the place of the open legend button (AdjustSplitResult)
                this.toolboxButtonCloseLegend.Bounds = this.toolboxButtonOpenLegend.Bounds;
                this.panelToolbox.Height = System.Math.Max(this.panelToolbox.Height, toolboxY + 30);
            };
            // An empty label keeps a width: a control of no size can not be drawn under Mono.
            foreach (System.Windows.Forms.Label label in new[] { this.labelActiveSignal, this.labelSearch, this.labelTitle,
                this.labelScaleXUnit })
            {
                label.AutoSize = true;
                label.MinimumSize = new System.Drawing.Size(4, 16);
            }
            this.comboBoxSearch.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSearch.Width = 60;
            this.textBoxLevel.Width = 60;
            this.checkBoxDisablePolling.AutoSize = true;
            // the mini toolbox covers the toolbox while the controls are hidden (AdjustSplitResult); the show
            // controls button sits where the hide controls button is, the title on the right
            this.panelMiniToolbox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMiniToolbox.Height = 30;
            this.panelMiniToolbox.Visible = false;
            this.labelTitle.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelMiniToolbox.Controls.Add(this.labelTitle);
            System.Windows.Forms.Control[] miniToolbox = {
                this.toolboxButtonShowControls, this.miniToolboxButtonStartMonitor, this.miniToolboxButtonPauseMonitor,
                this.miniToolboxButtonStopMonitor, this.miniToolboxButtonResetZoom };
            for (int i = 0; i < miniToolbox.Length; i++)
            {
                miniToolbox[i].Location = new System.Drawing.Point(i * 29, 0);
                miniToolbox[i].Size = new System.Drawing.Size(28, 28);
                this.panelMiniToolbox.Controls.Add(miniToolbox[i]);
                miniToolbox[i].BringToFront();
            }
            this.panelToolbox.Controls.Add(this.panelMiniToolbox);
            this.panelMiniToolbox.BringToFront();
            // 
            // the read-outs of the cursors above the chart
            // 
            panelCursorLabels.Dock = System.Windows.Forms.DockStyle.Top;
            panelCursorLabels.Height = 20;
            foreach (System.Windows.Forms.Label label in new[] { this.labelLeftCursor, this.labelLeftCursor2, this.labelRightCursor,
                this.labelRightCursor2, this.labelSignalX2X1, this.labelSignalY1, this.labelSignalY2, this.labelSignalY2Y1 })
            {
                label.AutoSize = true;
                label.MinimumSize = new System.Drawing.Size(4, 16);
                panelCursorLabels.Controls.Add(label);
            }
            // 
            // the panel of the selected signal and the X scale below the chart
            // 
            this.panelMonitorControls.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelMonitorControls.Height = 30;
            panelSignal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.signalPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.signalPanel.Controls.Add(panelSignal);
            this.panelMonitorControls.Controls.Add(this.signalPanel);
            this.labelSignalMin.Text = "Min";
            this.labelSignalMax.Text = "Max";
            this.labelSignalAlarmLow.Text = "Alarm low";
            this.labelSignalAlarmHigh.Text = "Alarm high";
            this.labelScaleX.Text = "X";
            this.textBoxScaleX.Width = 50;
            this.comboSignal.Width = 120;
            this.comboColor.Width = 70;
            this.comboLineStyle.Width = 70;
            this.comboLineWidth.Width = 50;
            foreach (System.Windows.Forms.Control control in new System.Windows.Forms.Control[] { this.comboSignal,
                this.checkBoxSignalVisible, this.comboColor, this.comboLineStyle, this.comboLineWidth, this.labelSignalMin,
                this.textBoxMinValue, this.labelSignalMax, this.textBoxMaxValue, this.labelSignalAlarmLow, this.textBoxAlarmLow,
                this.labelSignalAlarmHigh, this.textBoxAlarmHigh, this.labelScaleX, this.textBoxScaleX, this.labelScaleXUnit })
            {
                if (control is System.Windows.Forms.Label)
                {
                    ((System.Windows.Forms.Label)control).AutoSize = true;
                    control.Margin = new System.Windows.Forms.Padding(3, 6, 0, 0);
                }
                else if (control is System.Windows.Forms.TextBox)
                {
                    control.Width = 60;
                }
                panelSignal.Controls.Add(control);
            }
            this.panelActiveSignal.Visible = false;
            this.Controls.Add(panelChart);
            this.Controls.Add(this.splitCtrl);
            this.Controls.Add(this.listViewLegend);
            this.Controls.Add(panelCursorLabels);
            this.Controls.Add(this.panelMonitorControls);
            this.Controls.Add(this.panelToolbox);
            // docking order, outermost first: toolbox, legend, splitter, cursor read-outs, signal panel, chart
            this.panelToolbox.BringToFront();
            this.listViewLegend.BringToFront();
            this.splitCtrl.BringToFront();
            panelCursorLabels.BringToFront();
            this.panelMonitorControls.BringToFront();
            panelChart.BringToFront();
            this.AllowDrop = true;
            this.Load += new System.EventHandler(this.HandleControlLoad);
            this.Resize += new System.EventHandler(this.HandleControlResize);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.HandleDragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.HandleDragEnter);
            this.panelMonitorControls.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion                
    }
}

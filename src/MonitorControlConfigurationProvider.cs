/*
 * Loads and saves a monitor configuration as XML text through an injected file system, logger and
 * dialog service. ReadConfiguration reads a file and hands its text to ProcessConfiguration.
 * ProcessConfiguration walks the XML node by node, collects leaf values into local variables and
 * builds a new configuration object from them, using CreateSignal to turn parameter addresses into
 * signals. SaveConfiguration snapshots the model with GetMonitorConfiguration and writes that
 * object's ToString text. A static translation table is shared by all instances; GetLangString
 * falls back to the key itself when no entry exists.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.IO.Abstractions;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Xml;

using Core.Lib.BaseClass;
using Core.Lib.Extensions;
using Core.Lib.Interface;
using Core.Lib.UserControls.MessageWindowServices;

namespace MonCtrlLib
{
    /// <summary>
    /// Converts between a monitor model and its serialized configuration. On failure it reports
    /// through the logger and, in most cases, a dialog.
    /// </summary>
    public class MonitorControlConfigurationProvider : IMonitorControlConfigurationProvider
    {
        private readonly IFileSystem _fileSystem;
        private readonly ICustomLogger _logger;
        /// <summary>
        /// Static, so one table serves every instance and every static caller. It stays null until
        /// ChangeTranslations is called, and while it is null every key is returned unchanged.
        /// </summary>
        private static Dictionary<string, string> _translations;
        private readonly IMessageWindowService _messageWindowService;


        [MethodImpl(MethodImplOptions.NoInlining)]
        public MonitorControlConfigurationProvider(ICustomLogger logger, IMessageWindowService messageWindowService, IFileSystem fileSystem)
        {
            this._fileSystem = fileSystem;

            this._messageWindowService = messageWindowService;

            this._logger = logger;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ChangeTranslations(Dictionary<string, string> translations)
        {
            _translations = translations;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetLangString(string sKey)
        {
            // Null or blank keys return before the lookup, so ContainsKey is never called with a
            // null key, which would throw on a Dictionary.
            if (string.IsNullOrWhiteSpace(sKey)) return sKey;

            if (null == _translations) return sKey;

            return _translations.ContainsKey(sKey) ? _translations[sKey] : sKey;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IMonitorConfiguration GetMonitorConfiguration(IMonitorControlModel model)
        {
            if (null == model) return null;

            return new MonitorConfiguration(this._logger, model.StartTime, model.MonCtrlStyle.Clone(),
                model.MonitorSettings, model.Signals, model.MaxNumberOfSignals, model.ArithmeticSignals,
                model.CheckBoxShowSignal, model.CheckBoxScaleValue);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IMonitorConfiguration ProcessConfiguration(string serializedConfiguration, IMonitorControlModel model)
        {
            if (null == model) return null;

            // Fresh checkbox arrays let the parsed show/scale states be applied without touching
            // the model's checkboxes. The model's own arrays must hold at least MaxNumberOfSignals
            // entries, because their parents are read by index.
            var chkBShowSignal = new CheckBox[model.MaxNumberOfSignals];
            var chkBScaleValue = new CheckBox[model.MaxNumberOfSignals];
            for (var i = 0; i < model.MaxNumberOfSignals; i++)
            {
                // Each box sits under the same parent as the model's box at that index, placed at
                // Top = -30. Its Name is the 1-based position, so index 0 gets "1". Boxes start
                // checked, so any box with no CheckBox element in the XML stays checked.
                chkBShowSignal[i] = new CheckBox() {Name = (i + 1).ToString(), Top = -30, Height = 14, Width = 14, Checked = true, Parent = model.CheckBoxShowSignal[i].Parent};
                chkBScaleValue[i] = new CheckBox() {Name = (i + 1).ToString(), Top = -30, Height = 14, Width = 14, Checked = true, Parent = model.CheckBoxScaleValue[i].Parent};
                chkBScaleValue[i].Enabled = true;
            }

            // Starts from the current time, a cloned style, default monitor settings and empty
            // signal lists. The XML elements then overwrite these piece by piece.
            var config = new MonitorConfiguration(this._logger, DateTime.Now, model.MonCtrlStyle.Clone(),
                new MonitorSetting(), new List<ISignal>(), model.MaxNumberOfSignals, new List<IArithmeticSignal>(),
                chkBShowSignal, chkBScaleValue);

            XmlReader reader = null;

            // These locals keep the last value seen for each leaf element across the whole
            // document and are never reset between groups. A signal whose XML lacks, for example,
            // Mask or LineWidth therefore inherits the value from the previous signal or pen.
            var value = "";
            var fontName = FontFamily.GenericSansSerif.Name;
            var fontSize = 8.0f;
            var fontBold = FontStyle.Regular;
            var fontItalic = FontStyle.Regular;
            var name = "";
            var channel = 0;
            var driveNode = -1;
            var group = -1;
            var index = -1;
            var parDataType = ParDataType.I16;
            var displayFormat = DisplayFormat.INT0;
            var minValue = 0.0;
            var maxValue = 0.0;
            var alarmLimitLow = 0.0;
            var alarmLimitHigh = 0.0;
            // All bits set is the mask used until a Mask element is read.
            var mask = uint.MaxValue;
            var numberOfDecimal = 0;
            var arithmeticOperator = ArithmeticOprator.ADD;
            var signalAIndex = 0;
            var signalBIndex = 0;
            var year = 0;
            var month = 0;
            var day = 0;
            var hour = 0;
            var minute = 0;
            var second = 0;
            var checkBoxIndex = 0;
            var showSignal = false;
            var scaleValue = false;
            var colorA = Color.Black;
            var penWidth = 1;
            DashStyle dashStyle = DashStyle.Solid;

            try
            {
                // The XML comes from the in-memory string. A null string makes the StringReader
                // constructor throw, which the catch below logs and rethrows.
                reader = XmlReader.Create(new StringReader(serializedConfiguration));

                // Skips any declaration, comments and whitespace so that reader.Name is the root
                // element's name.
                reader.MoveToContent();
                // A document with any other root is rejected with a warning and a dialog, and null
                // is returned instead of a partial configuration.
                if (reader.Name != "MonitorConfiguration")
                {
                    _logger.Warn(GetLangString("1770"));
                    this._messageWindowService.ShowDialog(DialogType.OK,
                        new DialogConfiguration(MonitorControl.GetLangString("1770"), MonitorControl.GetLangString("2520"),
                            new Guid("C3349E64-68D0-450E-B21F-A88903255156"), System.Windows.MessageBoxButton.OK, null, null,
                            default(ContentDisplayMethod), null, null), null, null);
                    return null;
                }

                // Values are applied on end elements only. A leaf's text is remembered first, then
                // consumed when its closing tag arrives.
                while (reader.Read())
                {
                    // The text is kept until the matching end element is processed.
                    if (reader.NodeType == XmlNodeType.Text)
                    {
                        value = reader.Value;
                        continue;
                    }

                    // Start elements and whitespace nodes clear the remembered text, so a
                    // container's end tag sees an empty value. A self-closing element such as
                    // <Name/> produces no EndElement node and is therefore ignored entirely.
                    if (reader.NodeType != XmlNodeType.EndElement)
                    {
                        value = "";
                        continue;
                    }

                    // Leaf names store their value in a local or a settings field. Container names
                    // (StartTime, the font and pen elements, Signal, ArithmeticSignal, CheckBox)
                    // build objects from the locals collected so far. This works only because each
                    // container's leaves are read before its closing tag.
                    switch (reader.Name)
                    {
                        //1.Read Monitor settings
                        case "SampleInterval":
                            // Convert.ToInt32 throws on empty or non-numeric text, which aborts
                            // the whole parse through the catch below; the same holds for every
                            // numeric case.
                            config.MonitorSettings.SampleInterval = Convert.ToInt32(value);
                            // With a default ComposerVersion the interval is raised to at least
                            // 100000. For example, 50000 becomes 100000, while 200000 is kept.
                            if (default(ComposerVersion) == model.ComposerVersion &&
                                config.MonitorSettings.SampleInterval < 100000)
                            {
                                config.MonitorSettings.SampleInterval = 100000;
                            }
                            break;
                        case "TemporaryFilePath":
                            config.MonitorSettings.PathOfTemporaryFiles = value;
                            break;
                        case "StartTimeYear":
                            year = Convert.ToInt32(value);
                            break;
                        case "StartTimeMonth":
                            month = Convert.ToInt32(value);
                            break;
                        case "StartTimeDay":
                            day = Convert.ToInt32(value);
                            break;
                        case "StartTimeHour":
                            hour = Convert.ToInt32(value);
                            break;
                        case "StartTimeMinute":
                            minute = Convert.ToInt32(value);
                            break;
                        case "StartTimeSecond":
                            second = Convert.ToInt32(value);
                            break;
                        case "StartTime":
                            // The six date parts must all have been read first. A part that never
                            // appeared stays 0, and a month or day of 0 makes the DateTime
                            // constructor throw, failing the parse.
                            config.StartTime = new DateTime(year, month, day, hour, minute, second);
                            break;

                        // 2.Read Monitor control style
                        case "FontFamily":
                            // Font name, size, bold and italic are shared by every font element;
                            // each font element below takes whatever was read last.
                            fontName = value;
                            break;
                        case "Size":
                            fontSize = (float)value.ConvertToDouble();
                            break;
                        case "Bold":
                            // Convert.ToBoolean accepts "True" or "False" in any letter case. Bold
                            // and Italic are OR-combined when a font is built, so both true gives
                            // Bold | Italic.
                            fontBold = Convert.ToBoolean(value) ? FontStyle.Bold : FontStyle.Regular;
                            break;
                        case "Italic":
                            fontItalic = Convert.ToBoolean(value) ? FontStyle.Italic : FontStyle.Regular;
                            break;
                        case "Color":
                            // The value is a signed 32-bit ARGB integer; for example, -16777216 is
                            // opaque black. It feeds both the pen elements and the signals that
                            // follow.
                            colorA = Color.FromArgb(Convert.ToInt32(value));
                            break;
                        case "LineWidth":
                            penWidth = Convert.ToInt32(value);
                            break;
                        case "LineStyle":
                            // The integer is cast to DashStyle without a range check.
                            dashStyle = (DashStyle)(Convert.ToInt32(value));
                            break;
                        case "LegendBackGroundColor":
                            config.MonCtrlStyle.LegendBackGroundColor = Color.FromArgb(Convert.ToInt32(value));
                            break;
                        case "CursorControlBackgroundColor":
                            config.MonCtrlStyle.CursorControlBackgroundColor = Color.FromArgb(Convert.ToInt32(value));
                            break;
                        case "CursorControlRectColor":
                            config.MonCtrlStyle.CursorControlRectColor = Color.FromArgb(Convert.ToInt32(value));
                            break;
                        case "TimeScaleLength":
                            config.MonCtrlStyle.TimeScaleLength = Convert.ToInt32(value);
                            break;
                        case "MonitorTimeScaleLength":
                            // Unlike the other style entries, this one writes into the model's
                            // style rather than the new configuration. It therefore takes effect
                            // even if the parse later fails.
                            model.MonCtrlStyle.TimeScaleLength = Convert.ToInt32(value);
                            break;
                        case "LegendSelectedSignalBackgroundColor":
                            config.MonCtrlStyle.LegendSelectedSignalBackgroundColor = Color.FromArgb(Convert.ToInt32(value));
                            break;
                        case "LegendSelectedSignalTextColor":
                            config.MonCtrlStyle.LegendSelectedSignalTextColor = Color.FromArgb(Convert.ToInt32(value));
                            break;
                        case "LegendGridColor":
                            config.MonCtrlStyle.LegendGridColor = Color.FromArgb(Convert.ToInt32(value));
                            break;
                        case "LegendTextColor":
                            config.MonCtrlStyle.LegendTextColor = Color.FromArgb(Convert.ToInt32(value));
                            break;
                        case "LegendTextFont":
                            // Each font element builds a new Font from the font values collected
                            // so far.
                            config.MonCtrlStyle.LegendTextFont = new Font(fontName, fontSize, fontBold | fontItalic);
                            break;
                        case "LegendTitleFont":
                            config.MonCtrlStyle.LegendTitleFont = new Font(fontName, fontSize, fontBold | fontItalic);
                            break;
                        case "ChartBackGroundColor":
                            config.MonCtrlStyle.ChartBackGroundColor = Color.FromArgb(Convert.ToInt32(value));
                            break;
                        case "AlarmedSignalPen":
                            // Each pen element builds a ChartPen from the color, width and dash
                            // style read most recently.
                            config.MonCtrlStyle.AlarmedSignalPen = new ChartPen(colorA, penWidth, dashStyle, this._messageWindowService);
                            break;
                        case "VerticalGridLines":
                            config.MonCtrlStyle.VerticalGridLines = Convert.ToInt32(value);
                            break;
                        case "HorizontalGridLines":
                            config.MonCtrlStyle.HorizontalGridLines = Convert.ToInt32(value);
                            break;
                        case "VerticalGridPen":
                            config.MonCtrlStyle.VerticalGridPen = new ChartPen(colorA, penWidth, dashStyle, this._messageWindowService);
                            break;
                        case "HorizontalGridPen":
                            config.MonCtrlStyle.HorizontalGridPen = new ChartPen(colorA, penWidth, dashStyle, this._messageWindowService);
                            break;
                        case "TimeScaleFont":
                            config.MonCtrlStyle.TimeScaleFont = new Font(fontName, fontSize, fontBold | fontItalic);
                            break;
                        case "TimeScaleBackgroundColor":
                            config.MonCtrlStyle.TimeScaleBackgroundColor = Color.FromArgb(Convert.ToInt32(value));
                            break;
                        case "TimeScaleTextColor":
                            config.MonCtrlStyle.TimeScaleTextColor = Color.FromArgb(Convert.ToInt32(value));
                            break;
                        case "TimeScaleLinePen":
                            config.MonCtrlStyle.TimeScaleLinePen = new ChartPen(colorA, penWidth, dashStyle, this._messageWindowService);
                            break;
                        case "YScaleFont":
                            config.MonCtrlStyle.YScaleFont = new Font(fontName, fontSize, fontBold | fontItalic);
                            break;
                        case "YScaleBackgroundColor":
                            config.MonCtrlStyle.YScaleBackgroundColor = Color.FromArgb(Convert.ToInt32(value));
                            break;
                        case "CursorPen1":
                            config.MonCtrlStyle.CursorPen1 = new ChartPen(colorA, penWidth, dashStyle, this._messageWindowService);
                            break;
                        case "CursorPen2":
                            config.MonCtrlStyle.CursorPen2 = new ChartPen(colorA, penWidth, dashStyle, this._messageWindowService);
                            break;
                        case "CursorHandleColor":
                            config.MonCtrlStyle.CursorHandleColor = Color.FromArgb(Convert.ToInt32(value));
                            break;
                        case "CursorActiveHandleColor":
                            config.MonCtrlStyle.CursorActiveHandleColor = Color.FromArgb(Convert.ToInt32(value));
                            break;
                        case "MeasuringValueMarkColor":
                            config.MonCtrlStyle.MeasuringValueMarkColor = Color.FromArgb(Convert.ToInt32(value));
                            break;
                        case "MeasuringValueTextColor":
                            config.MonCtrlStyle.MeasuringValueTextColor = Color.FromArgb(Convert.ToInt32(value));
                            break;
                        case "MeasuringValueTextFont":
                            config.MonCtrlStyle.MeasuringValueTextFont = new Font(fontName, fontSize, fontBold | fontItalic);
                            break;

                        //3.Read Signals
                        case "Name":
                            // Name is only consumed by ArithmeticSignal; drive signals take their
                            // name from the parameter.
                            name = value;
                            break;
                        case "Channel":
                            channel = Convert.ToInt32(value);
                            break;
                        case "DriveNode":
                            driveNode = Convert.ToInt32(value);
                            break;
                        case "Group":
                            group = Convert.ToInt32(value);
                            break;
                        case "Index":
                            index = Convert.ToInt32(value);
                            break;
                        case "ParDataType":
                            parDataType = (ParDataType)Convert.ToInt32(value);
                            break;
                        case "DisplayFormat":
                            displayFormat = (DisplayFormat)Convert.ToInt32(value);
                            break;
                        case "MinValue":
                            minValue = value.ConvertToDouble();
                            break;
                        case "MaxValue":
                            maxValue = value.ConvertToDouble();
                            break;
                        case "AlarmLimitLow":
                            alarmLimitLow = value.ConvertToDouble();
                            break;
                        case "AlarmLimitHigh":
                            alarmLimitHigh = value.ConvertToDouble();
                            break;
                        case "Mask":
                            // Convert.ToUInt32 throws on negative text such as "-1", which fails
                            // the whole parse.
                            mask = Convert.ToUInt32(value);
                            break;
                        case "NumberOfDecimals":
                            numberOfDecimal = Convert.ToInt32(value);
                            break;
                        case "ArithmeticOperation":
                            arithmeticOperator = (ArithmeticOprator)Convert.ToInt32(value);
                            break;
                        case "SignalA":
                            signalAIndex = Convert.ToInt32(value);
                            break;
                        case "SignalB":
                            signalBIndex = Convert.ToInt32(value);
                            break;
                        case "Signal":
                        {
                            // With a default ComposerVersion, signal elements are skipped,
                            // matching CreateSignal, which returns null in that case anyway.
                            if (default(ComposerVersion) == model.ComposerVersion) break;

                            // Looks up the parameter at the stored channel, node, group and index.
                            // If that fails, it retries with the model's DriveOfSignals channel
                            // and node, keeping group and index.
                            var par = (ParameterDTO)model.OPCServer.TestParameter(channel, driveNode, group, index);
                            if (null == par && null != model.DriveOfSignals)
                            {
                                par = (ParameterDTO)model.OPCServer.TestParameter(model.DriveOfSignals.Channel,
                                    model.DriveOfSignals.DriveNode, group, index);
                            }

                            // An unresolved signal is skipped silently. The signals after it then
                            // sit one position lower in config.Signals, which shifts what SignalA
                            // and SignalB indices refer to.
                            if (null == par) break;

                            // CreateSignal may show a dialog and return null, for unsupported
                            // parameter types or a full signal list; the element is then skipped.
                            var sSignal = this.CreateSignal(par, config, model);
                            if (null == sSignal) break;

                            sSignal.Group = group;
                            sSignal.Index = index;
                            sSignal.AlarmLimitLow = alarmLimitLow;
                            sSignal.AlarmLimitHigh = alarmLimitHigh;
                            sSignal.MinValue = minValue;
                            sSignal.MaxValue = maxValue;
                            sSignal.Mask = mask;
                            sSignal.DisplayFormat = displayFormat;
                            // With the monitor logger in use, Float is stored as I32. Because the
                            // local itself is changed, a following signal without its own
                            // ParDataType element inherits I32.
                            if (model.UseMonitorLogger && parDataType == ParDataType.Float)
                            {
                                parDataType = ParDataType.I32;
                            }
                            sSignal.ParDataType = parDataType;
                            (sSignal.SignalPen).Pen.Color = colorA;
                            (sSignal.SignalPen).Pen.DashStyle = dashStyle;
                            (sSignal.SignalPen).Pen.Width = penWidth;

                            config.Signals.Add(sSignal);
                            // Each signal that is added sets both start and stop conditions to
                            // byHand, whatever the settings section held.
                            config.MonitorSettings.StartCondition = StartStopCondition.byHand;
                            config.MonitorSettings.StopCondition = StartStopCondition.byHand;
                            break;
                        }
                        case "ArithmeticSignal":
                        {
                            // Arithmetic signals need no parameter lookup; they are built purely
                            // from the collected values.
                            ArithmeticSignal sSignal = new ArithmeticSignal(this._messageWindowService)
                            {
                                Name = name,
                                ArithmeticOper = arithmeticOperator
                            };
                            sSignal.SignalPen.Color = colorA;
                            sSignal.SignalPen.DashStyle = dashStyle;
                            sSignal.SignalPen.Width = penWidth;
                            sSignal.MinValue = minValue;
                            sSignal.MaxValue = maxValue;
                            sSignal.AlarmLow = alarmLimitLow;
                            sSignal.AlarmHigh = alarmLimitHigh;
                            sSignal.NumberOfDecimals = numberOfDecimal;
                            // SignalA and SignalB are positions in config.Signals as built so far.
                            // The referenced signals must therefore appear earlier in the XML. An
                            // index outside the list throws ArgumentOutOfRangeException and fails
                            // the whole parse.
                            sSignal.SignalA = config.Signals[signalAIndex];
                            sSignal.SignalB = config.Signals[signalBIndex];

                            config.ArithmeticSignals.Add(sSignal);
                            break;
                        }

                        //4.Read check box states
                        case "Number":
                            // Number is 0-based, while the checkbox Names set above are 1-based;
                            // Number 0 addresses the box named "1".
                            checkBoxIndex = Convert.ToInt32(value);
                            break;
                        case "ShowSignal":
                            showSignal = Convert.ToBoolean(value);
                            break;
                        case "ScaleValue":
                            scaleValue = Convert.ToBoolean(value);
                            break;
                        case "CheckBox":
                            // Numbers outside 0 to MaxNumberOfSignals-1 are ignored rather than
                            // thrown on.
                            if (checkBoxIndex >= 0 && checkBoxIndex < model.MaxNumberOfSignals)
                            {
                                config.CheckBoxShowSignal[checkBoxIndex].Checked = showSignal;
                                config.CheckBoxScaleValue[checkBoxIndex].Checked = scaleValue;
                            }
                            break;
                    }
                }

                // The reader is closed here only on the success path.
                reader.Close();
            }
            //Revert signal list, when process go wrongly.
            catch (Exception ex)
            {
                // Empties the partly filled signal lists before rethrowing; the configuration
                // object itself is never returned on this path.
                config.ArithmeticSignals.Clear();
                config.Signals.Clear();

                _logger.Warn("Reading configuration failed. " + ex.Message);
                // A bare throw keeps the original stack trace for the caller; ReadConfiguration
                // catches it.
                throw;

            }

            return config;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IMonitorConfiguration ReadConfiguration(string sFileName, bool reportErrorToUser, IMonitorControlModel model)
        {
            if (null == model) return null;

            try
            {
                if (!this._fileSystem.File.Exists(sFileName))
                {
                    // Clearing happens whether or not the user is told about the missing file.
                    model.Signals.Clear();
                    if (reportErrorToUser)
                    {
                        _logger.Warn(GetLangString("2394") + ": " + sFileName);
                        this._messageWindowService.ShowDialog(DialogType.OK,
                            new DialogConfiguration(MonitorControl.GetLangString("2394") + ". " + sFileName, MonitorControl.GetLangString("2520"),
                                new Guid("C3349E65-68D0-450E-B21F-A88903255156"), System.Windows.MessageBoxButton.OK, null, null,
                                default(ContentDisplayMethod), null, null), null, null);
                    }
                    return null;
                }

                var content = string.Empty;
                // The file is opened through the injected file system; StreamReader detects the
                // encoding from a byte order mark and otherwise reads UTF-8.
                using (StreamReader sr = new StreamReader(this._fileSystem.File.OpenRead(sFileName)))
                {
                    content = sr.ReadToEnd();
                }

                // Whitespace-only content falls through to the final return null without any log
                // entry or dialog.
                if (!string.IsNullOrWhiteSpace(content))
                {
                    return this.ProcessConfiguration(content, model);
                }
            }
            catch (Exception ex)
            {
                // Exceptions rethrown by ProcessConfiguration, such as malformed XML or bad
                // numbers, land here as well as file errors.
                model.Signals.Clear();
                _logger.Warn(GetLangString("2394") + ". " + sFileName + ": " + ex.Message);
                if (reportErrorToUser)
                {
                    this._messageWindowService.ShowDialog(DialogType.OK,
                        new DialogConfiguration(MonitorControl.GetLangString("828") + ": " + ex.Message, MonitorControl.GetLangString("2394") + ". " + sFileName,
                            new Guid("C3349E66-68D0-450E-B21F-A88903255156"), System.Windows.MessageBoxButton.OK, null, null,
                            default(ContentDisplayMethod), null, null), null, null);
                }
                return null;
            }

            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool SaveConfiguration(string fileName, IMonitorControlModel model, bool saveWhenNoSignals)
        {
            if (null == model)
            {
                return false;
            }

            // With a default ComposerVersion nothing is written, yet success is reported.
            if (default(ComposerVersion) == model.ComposerVersion)
            {
                return true;
            }

            // Unless saving is forced, an empty signal list skips the write and still counts as
            // success.
            if (saveWhenNoSignals == false)
            {
                if (model.Signals.Count <= 0)
                {
                    return true;
                }
            }

            // This call sits outside the try, so a failure here reaches the caller instead of
            // producing false.
            this._fileSystem.Directory.CreateDirectory(this._fileSystem.Path.GetDirectoryName(fileName));

            try
            {
                IMonitorConfiguration cfg = this.GetMonitorConfiguration(model);
                // File.Create overwrites an existing file, so an exception during writing can
                // leave it truncated.
                using (StreamWriter sw = new StreamWriter(this._fileSystem.File.Create(fileName)))
                {
                    // The file content is exactly the configuration's ToString text.
                    sw.Write(cfg.ToString());
                }

            }
            catch(System.Threading.ThreadAbortException)
            {
                // Logged only, because no dialog can be shown while the application is shutting
                // down.
                _logger.Warn("Saving configuration failed, because the application is closed when saving is not finished. File: " + fileName);
                return false;
            }
            catch(IOException ioEx)
            {
                // I/O failures, such as a locked file, are logged without a dialog.
                _logger.Warn(GetLangString("2382") + ": " + ioEx.Message + ", " + fileName);
                return false;
            }
            catch (Exception ex)
            {
                // Any other failure is logged and also shown to the user.
                _logger.Warn(GetLangString("2382") + ": " + ex.Message + ", " + fileName);

                this._messageWindowService.ShowDialog(DialogType.OK,
                              new DialogConfiguration(MonitorControl.GetLangString("828") + ": " + ex.Message, MonitorControl.GetLangString("2382") + ". " + fileName,
                                  new Guid("C3349E67-68D0-450E-B21F-A88903255156"), System.Windows.MessageBoxButton.OK, null, null,
                                  default(ContentDisplayMethod), null, null), null, null);
                return false;
            }
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Signal CreateSignal(ParameterBaseDTO parameter, IMonitorConfiguration configuration, IMonitorControlModel model, IDriveParameterSource parameterSource = null)
        {
            if (default(ComposerVersion) == model.ComposerVersion)
            {
                return null;
            }

            if (null == parameter)
            {
                return null;
            }

            // Drive parameters go through view-model and bit-name lookup; application parameters
            // are wrapped directly.
            var driveParameter = parameter as ParameterDTO;
            ParameterViewModel viewModel = null;
            var bitNames = new List<string>();

            if (null == driveParameter)
            {
                var appParameter = parameter as AppParameterDTO;
                if (null == appParameter)
                {
                    return null;
                }

                var appSignal = new Signal(appParameter, model.UseMonitorLogger, this._messageWindowService);
                // An application signal whose Name stays null is treated as unusable.
                return null != appSignal.Name ? appSignal : null;
            }

            // An explicit parameter source replaces the drive lookup. The only call in this class
            // passes none, so the drive path is used when loading.
            if (null != parameterSource)
            {
                viewModel = (ParameterViewModel)parameterSource.GetParameterViewModel(driveParameter.Group, driveParameter.Index);

                bitNames = parameterSource.GetParameterBitNames(driveParameter.Group, driveParameter.Index);
            }
            else
            {
                // The drive is found by the parameter's channel and node; an unknown drive yields
                // null.
                var drive = (IDeviceDrive)model.OPCServer.GetDrive(driveParameter.Channel, driveParameter.Node);
                if (null == drive)
                {
                    return null;
                }

                viewModel = (ParameterViewModel)drive.GetParameterSource().GetParameterViewModel(driveParameter.Group, driveParameter.Index);
                if (null == viewModel)
                {
                    return null;
                }

                bitNames = ((IDriveParameterSource)drive.GetParameterSource()).GetParameterBitNames(driveParameter.Group, driveParameter.Index);
            }

            // Still needed for the parameter-source branch, where the view model is not checked
            // before this point.
            if (null == viewModel)
            {
                return null;
            }

            var parameterInfo = (IDriveParameter)viewModel.Parameter;
            var parameterType = parameterInfo.Type;

            // Enum, bool, S, array and struct parameters are refused with a dialog. Loading a file
            // with several such signals shows one dialog per signal.
            if (parameterType == DriveParameterType.P_Enum || parameterType == DriveParameterType.P_BOOL ||
                parameterType == DriveParameterType.S || parameterType == DriveParameterType.P_Array ||
                parameterType == DriveParameterType.P_Struct)
            {
                _logger.Warn(GetLangString("1844"));
                this._messageWindowService.ShowDialog(DialogType.OK,
                    new DialogConfiguration(MonitorControl.GetLangString("1844"), "",
                        new Guid("C3349E6B-68D0-450E-B21F-A88903255156"), System.Windows.MessageBoxButton.OK, null, null,
                        default(ContentDisplayMethod), null, null), null, null);
                return null;
            }

            // The limit is inclusive of the current count. With MaxNumberOfSignals 8 and 8 signals
            // already present, a ninth is refused with a dialog.
            if (configuration.Signals.Count >= configuration.MaxNumberOfSignals)
            {
                _logger.Warn(GetLangString("2200"));
                this._messageWindowService.ShowDialog(DialogType.OK,
                    new DialogConfiguration(MonitorControl.GetLangString("2200"), MonitorControl.GetLangString("2520"),
                        new Guid("C3349E68-68D0-450E-B21F-A88903255156"), System.Windows.MessageBoxButton.OK, null, null,
                        default(ContentDisplayMethod), null, null), null, null);
                return null;
            }

            // Bit names are passed along with the parameter info; they stay an empty list when no
            // lookup ran.
            var signal = new Signal(driveParameter, parameterInfo, model.UseMonitorLogger, bitNames, this._messageWindowService);

            // As with application signals, a null Name means no signal is returned.
            return null != signal.Name ? signal : null;
        }
    }
}

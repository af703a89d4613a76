using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using Core.Lib.UserControls.MessageWindowServices;

namespace MonCtrlLib
{
    public partial class MonitorControlPresenter : IMonitorControlPresenter, IDisposable
    {
        private bool ConvertFile(string fileName, string targetFolder, int sampleRate)
        {
            if (sampleRate < MonitorSettings.SampleInterval)
            {
                return false;
            }

            if (!new FileInfo(fileName).Exists)
            {
                GdSwGeEhmU.Info(Constants.FileCantLocatedLazyInitDataExpression + Constants.CollonColonExpression + fileName);
                wj1wIKuZ2c.ShowDialog(DialogType.Error,
                    new DialogConfiguration(Constants.FileCantLocatedLazyInitDataExpression + Constants.CollonColonExpression + fileName,
                    Constants.ErrorCaption, new Guid(Constants.FileNotFoundDialogGuid), MessageBoxButton.OK));
                return false;
            }

            var convertedSizeMB = GetFileSizeMB(fileName) * sampleRate / MonitorSettings.SampleInterval;
            var remainingSpaceMB = (int)(MonitorSetting.GetFreeDiskSpaceMB(c43wBlxPJP.Path.GetPathRoot(c43wBlxPJP.Path.GetFullPath(targetFolder))) - convertedSizeMB);
            if (remainingSpaceMB < 10)
            {
                GdSwGeEhmU.Info(Constants.NotEnoughDiskSpaceCaption + Constants.NewLineExpression + Constants.NotEnoughDiskSpaceMessage);
                wj1wIKuZ2c.ShowDialog(DialogType.Error,
                    new DialogConfiguration(Constants.NotEnoughDiskSpaceMessage, Constants.NotEnoughDiskSpaceCaption,
                    new Guid(Constants.NotEnoughDiskSpaceDialogGuid), MessageBoxButton.OK));
                return false;
            }

            if (remainingSpaceMB < 100)
            {
                wj1wIKuZ2c.ShowDialog(DialogType.Warning,
                    new DialogConfiguration(Constants.LowDiskSpaceMessage + Constants.SpaceExpression +
                    remainingSpaceMB.ToString() + Constants.SpaceExpression +
                    Constants.MegaByteUnit + Constants.CommaExpression + Constants.ContinueQuestion,
                    Constants.LowDiskSpaceCaption, new Guid(Constants.LowDiskSpaceDialogGuid), MessageBoxButton.YesNo));
                if (wj1wIKuZ2c.Result == MessageBoxResult.No)
                {
                    return false;
                }
            }

            M5kwR2JPqD.NameOfFileToConvert = fileName;
            M5kwR2JPqD.NameOfConvertedFile = targetFolder;
            GetProgressWindow().IsIndeterminate = true;
            GetProgressWindow().Message = Constants.ConvertingData;
            GetProgressWindow().Run(new ThreadStart(FileConvertingThread));
            if (GetProgressWindow().IsCancelled)
            {
                return false;
            }

            if (M5kwR2JPqD.ConvertingException != null)
            {
                GdSwGeEhmU.Info(Constants.ConvertingFailedMessage + Constants.CollonColonExpression + M5kwR2JPqD.ConvertingException?.Message);
                wj1wIKuZ2c.ShowDialog(DialogType.Error,
                    new DialogConfiguration(Constants.ConvertingFailedMessage + Constants.DoubleNewLineExpression +
                    Constants.ErrorDetailExpression + Constants.CollonColonExpression + M5kwR2JPqD.ConvertingException.Message,
                    Constants.ErrorCaption, new Guid(Constants.ConvertingFailedDialogGuid), MessageBoxButton.OK));
                return false;
            }

            if (!c43wBlxPJP.File.Exists(M5kwR2JPqD.NameOfConvertedFile) || c43wBlxPJP.FileInfo.New(M5kwR2JPqD.NameOfConvertedFile).Length == 0)
            {
                GdSwGeEhmU.Info(Constants.ConvertingResultErrorMessage);
                wj1wIKuZ2c.ShowDialog(DialogType.Error,
                    new DialogConfiguration(Constants.ConvertingResultErrorMessage, Constants.ErrorCaption,
                    new Guid(Constants.ConvertingResultErrorDialogGuid), MessageBoxButton.OK));
                return false;
            }

            M5kwR2JPqD.MonitorState = MonitorState.idle;
            return true;
        }

        private int LoadedNumberofSignals
        {
            get
            {
                if (M5kwR2JPqD.LoadedNumberofSignals < 0d)
                {
                    return -1;
                }
                if (M5kwR2JPqD.LoadedNumberofSignals > 100d)
                {
                    if (VnowwtT27x == null)
                    {
                        return -1;
                    }
                    return VnowwtT27x.PlotPanel.Width + 1;
                }
                if (VnowwtT27x == null)
                {
                    return -1;
                }
                return (int)(M5kwR2JPqD.LoadedNumberofSignals * (VnowwtT27x.PlotPanel.Width / 100d));
            }
            set
            {
                if (VnowwtT27x == null)
                {
                    return;
                }
                M5kwR2JPqD.LoadedNumberofSignals = 100d * value / VnowwtT27x.PlotPanel.Width;
            }
        }

        private int DownsampledNumberofSignals
        {
            get
            {
                if (M5kwR2JPqD.DownsampledNumberofSignals < 0d)
                {
                    return -1;
                }
                if (M5kwR2JPqD.DownsampledNumberofSignals > 100d)
                {
                    if (VnowwtT27x == null)
                    {
                        return -1;
                    }
                    return VnowwtT27x.PlotPanel.Width + 1;
                }
                if (VnowwtT27x == null)
                {
                    return -1;
                }
                return (int)(M5kwR2JPqD.DownsampledNumberofSignals * (VnowwtT27x.PlotPanel.Width / 100d));
            }
            set
            {
                if (VnowwtT27x == null)
                {
                    return;
                }
                M5kwR2JPqD.DownsampledNumberofSignals = 100d * value / VnowwtT27x.PlotPanel.Width;
            }
        }

        public List<ISignal> Signals
        {
            get { return M5kwR2JPqD.Signals; }
            set { M5kwR2JPqD.Signals = value; }
        }

        public List<IArithmeticSignal> ArithmeticSignals
        {
            get { return M5kwR2JPqD.ArithmeticSignals; }
            set { M5kwR2JPqD.ArithmeticSignals = value; }
        }

        private void UpdateFileNameLabel()
        {
            string text;
            if (VnowwtT27x == null)
            {
                return;
            }

            if (M5kwR2JPqD.MonitorMode == MonitorMode.OnLineData && M5kwR2JPqD.UseMonitorLogger)
            {
                text = Constants.LoggerModeText;
            }
            else if (M5kwR2JPqD.MonitorMode == MonitorMode.LoggerData)
            {
                text = Constants.LoggerDataModeText;
            }
            else
            {
                text = Constants.FilesOnMonitorText + Constants.OpenBracket;
                for (var index = 0; index < M5kwR2JPqD.FilesOnMonitor.Count; index++)
                {
                    if (index > 0)
                    {
                        text += Constants.SpaceExpression;
                    }

                    text += c43wBlxPJP.Path.GetFileName(M5kwR2JPqD.FilesOnMonitor[index]);
                }

                text += Constants.CloseBracket;
            }

            if (text != VnowwtT27x.FileNameLabel.Text)
            {
                VnowwtT27x.FileNameLabel.Text = text;
                VnowwtT27x.FileNameLabel.Refresh();
            }
        }

        public IMonCtrlStyle MonCtrlStyle => M5kwR2JPqD.MonCtrlStyle;

        public IMonitorSetting MonitorSettings
        {
            get { return (IMonitorSetting)M5kwR2JPqD.MonitorSettings; }
            set
            {
                M5kwR2JPqD.MonitorSettings = value;
                VnowwtT27x?.Invalidate(true);
            }
        }

        private bool SignalsFromDevice
        {
            get
            {
                PTcwtlpw6X.WaitOne();
                var signalsFromDevice = M5kwR2JPqD.StopDataReadingThread;
                PTcwtlpw6X.ReleaseMutex();
                return signalsFromDevice;
            }
            set
            {
                PTcwtlpw6X.WaitOne();
                M5kwR2JPqD.StopDataReadingThread = value;
                PTcwtlpw6X.ReleaseMutex();
            }
        }

        public int MaxNumberOfSignals => M5kwR2JPqD.MaxNumberOfSignals;

        private Cursor HandCursor
        {
            get
            {
                if (M5kwR2JPqD.HandCursor == null)
                {
                    // the pan cursor of the resources
                    {
                        M5kwR2JPqD.HandCursor = Properties.Resources.cursor_pan;
                    }
                }

                return M5kwR2JPqD.HandCursor;
            }
        }
    }
}

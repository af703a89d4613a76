/*
 * The keys of the texts shown while monitor files are read, written and converted, the progress
 * worker behind the wait dialog, and the flags of the data reading loop.
 */
using System;
using System.Threading;

namespace MonCtrlLib
{
    public partial class MonitorControlPresenter
    {
        /// <summary>
        /// Keys of the texts shown while a monitor file is converted (GetLangString shows a key
        /// without translation as it is), and the separators between them.
        /// </summary>
        private static class Constants
        {
            internal static string FileCantLocatedLazyInitDataExpression => GetLangString("FileCantLocatedLazyInitDataExpression");
            internal static string ErrorCaption => GetLangString("ErrorCaption");
            internal static string NotEnoughDiskSpaceCaption => GetLangString("NotEnoughDiskSpaceCaption");
            internal static string NotEnoughDiskSpaceMessage => GetLangString("NotEnoughDiskSpaceMessage");
            internal static string LowDiskSpaceMessage => GetLangString("LowDiskSpaceMessage");
            internal static string LowDiskSpaceCaption => GetLangString("LowDiskSpaceCaption");
            internal static string ContinueQuestion => GetLangString("ContinueQuestion");
            internal static string ConvertingData => GetLangString("ConvertingData");
            internal static string ConvertingFailedMessage => GetLangString("ConvertingFailedMessage");
            internal static string ErrorDetailExpression => GetLangString("ErrorDetailExpression");
            internal static string ConvertingResultErrorMessage => GetLangString("ConvertingResultErrorMessage");
            internal static string LoggerModeText => GetLangString("LoggerModeText");
            internal static string LoggerDataModeText => GetLangString("LoggerDataModeText");
            internal static string FilesOnMonitorText => GetLangString("FilesOnMonitorText");

            internal const string MegaByteUnit = "MB";
            internal const string CollonColonExpression = ": ";
            internal const string SpaceExpression = " ";
            internal const string CommaExpression = ", ";
            internal const string OpenBracket = "(";
            internal const string CloseBracket = ")";
            internal static readonly string NewLineExpression = Environment.NewLine;
            internal static readonly string DoubleNewLineExpression = Environment.NewLine + Environment.NewLine;

            internal const string FileNotFoundDialogGuid = "00000000-0000-0000-0000-000000000000";
            internal const string NotEnoughDiskSpaceDialogGuid = "00000000-0000-0000-0000-000000000000";
            internal const string LowDiskSpaceDialogGuid = "00000000-0000-0000-0000-000000000000";
            internal const string ConvertingFailedDialogGuid = "00000000-0000-0000-0000-000000000000";
            internal const string ConvertingResultErrorDialogGuid = "00000000-0000-0000-0000-000000000000";
        }

        /// <summary>
        /// Progress of a file thread (saving, reading, converting) shown in the wait dialog.
        /// </summary>
        private sealed class FileProgress
        {
            private readonly IDialogWait dialog;

            internal FileProgress(IDialogWait dialog)
            {
                this.dialog = dialog;
            }

            /// <summary>The user may abort the work.</summary>
            internal bool IsEnabled { get => dialog.AbortPossible; set => dialog.AbortPossible = value; }

            internal string Title { get => dialog.InfoMessage; set => dialog.InfoMessage = value; }

            internal string Message { get => dialog.InfoMessage; set => dialog.InfoMessage = value; }

            /// <summary>The wait dialog has one look: a work that reports no progress stays at 0.</summary>
            internal bool IsIndeterminate { get; set; }

            internal bool IsCancelled => dialog.Aborted;

            internal void ReportProgress(int percent) => dialog.Progress = percent;

            /// <summary>Runs the work in its own thread while the dialog is shown; returns when it ends.</summary>
            internal void Start(ThreadStart work) => dialog.ShowModeless(work);

            internal void Run(ThreadStart work) => dialog.ShowModeless(work);
        }

        private FileProgress GetFileWorker() => new FileProgress(WaitDialog);

        /// <summary>Encoded string accessor: gives the number as text (nothing is decoded).</summary>
        private static string SWmwgar0k3DMIT9jQYS(int id) => id.ToString();

        private string Translate(string key) => GetLangString(key);

        /// <summary>The acquisition loop is asked to stop.</summary>
        private bool IsStopRequested() => StopDataReadingThread;

        /// <summary>
        /// The acquisition loop tells that it is no longer running: the model then holds no
        /// reading thread (a newer thread stays).
        /// </summary>
        private void SetUpdateThreadRunning(bool running)
        {
            if (!running && _model.DataReadingThread == Thread.CurrentThread)
            {
                _model.DataReadingThread = null;
            }
        }

    }
}

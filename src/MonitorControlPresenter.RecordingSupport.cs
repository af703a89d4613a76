/*
 * Members the recording and its temporary files need: the keys of the texts they log and show, the
 * start and end of the data reading, the temporary folder and the buffer files of a monitor file.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;

namespace MonCtrlLib
{
	public partial class MonitorControlPresenter
	{
		/// <summary>
		/// Keys of the texts that DrivesReconnected and the temporary folder methods log and show.
		/// </summary>
		private static class Strings
		{
			internal const string ErrorInvalidParameters = "ErrorInvalidParameters";
			internal const string LogMonitorParameters = "LogMonitorParameters";
			internal const string ErrorInformationHeaderText = "ErrorInformationHeaderText";
			internal const string LogFileSize = "LogFileSize";
			internal const string LogExceptionOccurred = "LogExceptionOccurred";
			internal const string LogFilePathCreate = "LogFilePathCreate";
			internal const string LogTemporaryFilesDelete = "LogTemporaryFilesDelete";
			internal const string LogCaption = "LogCaption";
			internal const string InfoFileNotCreated = "InfoFileNotCreated";
			internal const string ErrorString = "ErrorString";
			internal const string FileNotFoundError = "FileNotFoundError";

			// not a text: the two-digit format of the temporary folder names
			internal const string ValueFormatter = "00";
		}

		/// <summary>
		/// Clears the query: the drive no longer monitors (the data reading loop goes on).
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void StopDataReading()
		{
			OPCServer?.StopMonitoring(null);
		}

		/// <summary>
		/// Enables or disables the user input of the monitor control.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetInputEnabled(bool enabled)
		{
			if (_view != null)
			{
				_view.Enabled = enabled;
			}
		}

		/// <summary>
		/// Going from demo/offline to online: a recording of the demo data ends.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LeaveOfflineMode()
		{
			if (_model.MonitorState == MonitorState.running || _model.MonitorState == MonitorState.paused)
			{
				_model.MonitorState = MonitorState.stopped;
				StopDataReading();
			}
		}

		/// <summary>
		/// True while the data reading thread still runs.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool IsUpdateThreadRunning()
		{
			return _model.DataReadingThread != null && _model.DataReadingThread.IsAlive;
		}

		/// <summary>
		/// Closes the monitor: the reading ends and the temporary files are deleted.
		/// </summary>
		/// <param name="showWaitDialog">true = delete in a thread behind the wait dialog</param>
		/// <param name="isOperationFromUI">true = the folder in use is deleted too</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CloseMonitor(bool showWaitDialog, bool isOperationFromUI)
		{
			StopDataReading();
			RemoveTemporaryFiles(showWaitDialog, isOperationFromUI);
		}

		private string GetTemporaryRootDirectory() => DumpDirectoryPath;

		/// <summary>
		/// The progress (0 - 100) of writing a monitor file, shown by the wait dialog.
		/// </summary>
		private void OnConvertFileChanged(int progress) => WaitDialog.Progress = progress;

		/// <summary>
		/// The buffer files are named after the start time of the recording: digits only.
		/// </summary>
		private string FileNameDate => _model.StartTime.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);

		/// <summary>
		/// A folder that CreateTemporaryFilePath made: its name has digits only.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool IsTemporaryDirectory(string path)
		{
			string name = Path.GetFileName(path.TrimEnd('\\', '/'));
			return name.Length > 0 && name.All(char.IsDigit);
		}

		/// <summary>
		/// Reads the header of a monitor file (identifier, number of samples, as LoadSignals does)
		/// and returns the number of buffer files its samples fill; 0 if it cannot be read.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private int GetFileCount(string fileName, out int sampleCount)
		{
			sampleCount = 0;
			try
			{
				using (var reader = new BinaryReader(File.Open(fileName, FileMode.Open, FileAccess.Read)))
				{
					reader.ReadString();
					sampleCount = reader.ReadInt32();
				}
			}
			catch (Exception ex)
			{
				_logger.Error(fileName + Strings.LogExceptionOccurred + ex.Message);
				return 0;
			}

			return (sampleCount + DataBufferLength - 1) / DataBufferLength;
		}

		private static bool IsValidFileCount(int fileCount) => fileCount > 0;

		private static bool IsValidSampleCount(int sampleCount) => sampleCount > 0;

		/// <summary>
		/// Writes the buffer as the next temporary file of each signal.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CreateTemporaryFile(double[] dataBuffer, int signalCount, bool overwrite)
		{
			for (int signal = 0; signal < signalCount; signal++)
			{
				string filePath = GenerateFilePath(_model.FileDirectory, _model.NumberOfFiles, signal);
				using (var writer = new BinaryWriter(File.Open(filePath, overwrite ? FileMode.Create : FileMode.CreateNew)))
				{
					for (int i = 0; i < dataBuffer.Length; i++)
					{
						writer.Write(dataBuffer[i]);
					}
				}
			}

			_model.NumberOfFiles += 1;
		}
	}
}

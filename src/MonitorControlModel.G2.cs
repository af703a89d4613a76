/*
 * Names that the presenter parts P.8-P.16 use for members of the model: each one stands for the
 * declared member it returns.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MonCtrlLib
{
	public partial interface IMonitorControlModel
	{
		string SaveFileName { get; set; }
		Exception ReadException { get; set; }
		Exception ConvertingException { get; set; }
		double LoadedNumberofSignals { get; set; }
		double DownsampledNumberofSignals { get; set; }
		Cursor HandCursor { get; set; }
		SolidBrush BackgroundBrush { get; set; }
		int MaxSignals { get; }
		IMonitorSetting Acquisition { get; }
		double[] MeasuredMin { get; }
		double[] MeasuredMax { get; }
		double[,] Buffer { get; }
		int DisplayTimeSpan { get; set; }
	}

	public partial class MonitorControlModel
	{
		/// <summary>Name of the monitor file being saved.</summary>
		public string SaveFileName { get => NameOfFileToSave; set => NameOfFileToSave = value; }

		/// <summary>Failure while reading a monitor file.</summary>
		public Exception ReadException { get => ReadingException; set => ReadingException = value; }

		/// <summary>Failure while converting a monitor file.</summary>
		public Exception ConvertingException { get => FileConvertingException; set => FileConvertingException = value; }

		/// <summary>Position of the left cursor in percent of the chart width.</summary>
		public double LoadedNumberofSignals { get => CursorLeftPercent; set => CursorLeftPercent = value; }

		/// <summary>Position of the right cursor in percent of the chart width.</summary>
		public double DownsampledNumberofSignals { get => CursorRightPercent; set => CursorRightPercent = value; }

		/// <summary>Cursor shown while the chart is moved.</summary>
		public Cursor HandCursor { get => PanCursor; set => PanCursor = value; }

		/// <summary>Brush of the monitor background.</summary>
		public SolidBrush BackgroundBrush { get => MonitorBackBrush; set => MonitorBackBrush = value; }

		public int MaxSignals => MaxNumberOfSignals;

		/// <summary>Settings of the acquisition (sample interval).</summary>
		public IMonitorSetting Acquisition => MonitorSettings;

		public double[] MeasuredMin => SignalMin;
		public double[] MeasuredMax => SignalMax;

		/// <summary>Values shown on the chart, per signal and sample.</summary>
		public double[,] Buffer => DisplayBuffer;

		/// <summary>Length of the time axis in seconds.</summary>
		public int DisplayTimeSpan { get => XAxisLength; set => XAxisLength = value; }
	}
}

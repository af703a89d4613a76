/*
 * Group G1: names that the presenter parts MonitorControlPresenter.cs, .2 - .7 use for members
 * the model already has; each stands for the member named on its right.
 */
using System;

namespace MonCtrlLib
{
	public partial interface IMonitorControlModel
	{
		MonitorState CurrentState { get; set; }
		MonitorState TraceState { get; set; }
		bool IsDemoOrOffline { get; set; }
		string TemporaryFilePath { get; set; }
		string TemporaryDirectory { get; set; }
		string TemporaryDataDirectory { get; set; }
		double[,] TraceValues { get; set; }
		double[,] MeasurementBuffer { get; set; }
		double[][] SaveBuffers { get; set; }
		double[][] DataBuffers { get; set; }
		double[][] _buffer { get; set; }
		int FileSerialNumber { get; set; }
		int TemporaryFileCount { get; set; }
		int Files { get; set; }
		bool LoggingStopRequested { get; set; }
		int BufferPointer { get; set; }
		int BufferPosition { get; set; }
		int IndexBeginWithZero { get; set; }
		int DataAccessIndex { get; set; }
		Exception EnlargingException { get; set; }
		string SignalConfigFile { get; set; }
		int SkipMeasurementEnd { get; set; }
	}

	public partial class MonitorControlModel
	{
		public MonitorState CurrentState { get => MonitorState; set => MonitorState = value; }
		public MonitorState TraceState { get => MonitorState; set => MonitorState = value; }
		public bool IsDemoOrOffline { get => IsDemoOrOffLine; set => IsDemoOrOffLine = value; }

		// the folder of the temporary files of the running recording
		public string TemporaryFilePath { get => FileDirectory; set => FileDirectory = value; }
		public string TemporaryDirectory { get => FileDirectory; set => FileDirectory = value; }
		public string TemporaryDataDirectory { get => FileDirectory; set => FileDirectory = value; }

		public double[,] TraceValues { get => DisplayBuffer; set => DisplayBuffer = value; }
		public double[,] MeasurementBuffer { get => DisplayBuffer; set => DisplayBuffer = value; }
		public double[][] SaveBuffers { get => DataBuffer; set => DataBuffer = value; }
		public double[][] DataBuffers { get => DataBuffer; set => DataBuffer = value; }
		public double[][] _buffer { get => DataBuffer; set => DataBuffer = value; }

		// the number of temporary files written so far
		public int FileSerialNumber { get => NumberOfFiles; set => NumberOfFiles = value; }
		public int TemporaryFileCount { get => NumberOfFiles; set => NumberOfFiles = value; }

		// the buffer files the data on the monitor fills, the data buffer counted as the last one
		// (as GetFileCount counts them for a monitor file)
		public int Files { get => NumberOfFiles + 1; set => NumberOfFiles = value - 1; }

		public bool LoggingStopRequested { get => IfApplicationIsShuttingDown; set => IfApplicationIsShuttingDown = value; }
		public int BufferPointer { get => DataBufferFillIndex; set => DataBufferFillIndex = value; }
		public int BufferPosition { get => DataBufferFillIndex; set => DataBufferFillIndex = value; }
		public int IndexBeginWithZero { get => DisplayBufferFillIndex; set => DisplayBufferFillIndex = value; }
		public int DataAccessIndex { get => DisplayBufferFillIndex; set => DisplayBufferFillIndex = value; }
		public Exception EnlargingException { get => DataEnlargingException; set => DataEnlargingException = value; }
		public string SignalConfigFile { get => NameOfFileToAdd; set => NameOfFileToAdd = value; }
		public int SkipMeasurementEnd { get => AlignmentCount; set => AlignmentCount = value; }
	}
}

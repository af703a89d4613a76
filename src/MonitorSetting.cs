/*
 * Holds the settings of a monitoring run (sampling, start and stop triggers and conditions,
 * temp-file folder, minimum free disk space) and reports the free space on the temp-file drive in
 * MB. The parameterless constructor fills in defaults and creates the temp-file folder, while the
 * copy constructor copies every property from another IMonitorSetting. Equals and GetHashCode use
 * the same twelve properties, and both leave out MeasurementDurationInSeconds and StartTime. The
 * TypeConverter attribute lets a property grid show the object as expandable.
 */
using System;
using System.ComponentModel;
using System.IO;
using Core.Lib.Utils;

namespace MonCtrlLib {
	[TypeConverter(typeof(ExpandableObjectConverter))]
	class MonitorSetting : IMonitorSetting {
		private int minimumFreeDiskSpace;

		public static long GetFreeDiskSpaceMB(string sPath) {
			// The native call returns the free cluster count and the cluster geometry for the
			// volume of sPath.
			NativeMethods.GetDiskFreeSpace(sPath, out var SectorsPerCluster,
				out var BytesPerSector, out var NumberOfFreeClusters, out var TotalNumberOfClusters);

			// The cast to long comes before the multiplications, so the byte count is computed in
			// 64 bits; for example, 262144 clusters × 8 sectors × 512 bytes = 1073741824 bytes,
			// which gives 1024 MB.
			return((long)NumberOfFreeClusters * SectorsPerCluster * BytesPerSector  / 1024 / 1024);
		}
		
		public long GetFreeDiskSpaceForTemporaryFilesMB() {
			return GetFreeDiskSpaceMB(PathOfTemporaryFiles);
		}

		internal MonitorSetting() {
			PathOfTemporaryFiles = Path.Combine(ApplicationFoldersProvider.Instance.ComposerDocuments, "SFTempFiles");
			SampleInterval = 50 * 1000;
			TriggerLevelStart = 0;
			TriggerSignalStop = 0;

			UseAutoInterval = true;
			MinimumFreeDiskSpace = 1000;
			TriggerDirectionToStart = TriggerDirection.FromLowToHigh;
			TriggerDirectionToStop = TriggerDirection.FromLowToHigh;
			TriggerSignalStart = 0;
			TriggerLevelStop = 0;
			TriggerSignalStop = 0;
			StartCondition = StartStopCondition.byHand;
			StopCondition = StartStopCondition.byHand;

			// Only this constructor creates the folder; the copy constructor takes the path as it
			// is.
			if( !Directory.Exists( PathOfTemporaryFiles)) {
				Directory.CreateDirectory( PathOfTemporaryFiles);
			}
		}

		/// <summary>
		/// This constructor sets each property in turn, so MinimumFreeDiskSpace goes through its
		/// clamping setter.
		/// </summary>
		internal MonitorSetting( IMonitorSetting copyFrom) {
			UseAutoInterval = copyFrom.UseAutoInterval;
			MinimumFreeDiskSpace = copyFrom.MinimumFreeDiskSpace;
			TriggerDirectionToStart = copyFrom.TriggerDirectionToStart;
			TriggerDirectionToStop = copyFrom.TriggerDirectionToStop;
			TriggerSignalStart = copyFrom.TriggerSignalStart;
			TriggerLevelStart = copyFrom.TriggerLevelStart;
			TriggerLevelStop = copyFrom.TriggerLevelStop;
			TriggerSignalStop = copyFrom.TriggerSignalStop;
			MeasurementDurationInSeconds = copyFrom.MeasurementDurationInSeconds;
			SampleInterval = copyFrom.SampleInterval;
			StartCondition = copyFrom.StartCondition;
			StopCondition = copyFrom.StopCondition;
			StartTime = copyFrom.StartTime;
			PathOfTemporaryFiles = copyFrom.PathOfTemporaryFiles;
		}

		public int MeasurementDurationInSeconds { get; set; }
		/// <summary>
		/// The setter raises any value below 10 to 10, so the backing field stays below 10 only
		/// while it is never set and still 0. In that case the getter stores and returns 1000; for
		/// example, setting 5 reads back as 10.
		/// </summary>
		public int MinimumFreeDiskSpace {
			get {
				if( minimumFreeDiskSpace < 10) {
					minimumFreeDiskSpace = 1000;
				}
				return minimumFreeDiskSpace;
			}
			set {
				if( value < 10) { minimumFreeDiskSpace = 10; }
				else { minimumFreeDiskSpace = value; }
			}
		}
		public string PathOfTemporaryFiles { get; set; }
		public int SampleInterval { get; set; }
		public StartStopCondition StartCondition { get; set; }
		public DateTime StartTime { get; set; }
		public StartStopCondition StopCondition { get; set; }
		public TriggerDirection TriggerDirectionToStart { get; set; }
		public TriggerDirection TriggerDirectionToStop { get; set; }
		public double TriggerLevelStart { get; set; }
		public double TriggerLevelStop { get; set; }
		public int TriggerSignalStart { get; set; }
		public int TriggerSignalStop { get; set; }
		public bool UseAutoInterval { get; set; }

		public override bool Equals( object value) {
			var op = value as MonitorSetting;
			if( op == null) { return false; }
			if( !TriggerDirectionToStart.Equals( op.TriggerDirectionToStart)) { return false; }
			if( !TriggerDirectionToStop.Equals( op.TriggerDirectionToStop)) { return false; }
			if( !TriggerLevelStart.Equals( op.TriggerLevelStart)) { return false; }
			if( !TriggerLevelStop.Equals( op.TriggerLevelStop)) { return false; }
			if( !TriggerSignalStart.Equals( op.TriggerSignalStart)) { return false; }
			if( !TriggerSignalStop.Equals( op.TriggerSignalStop)) { return false; }
			if( !MinimumFreeDiskSpace.Equals( op.MinimumFreeDiskSpace)) { return false; }
			if( !op.PathOfTemporaryFiles.Equals( PathOfTemporaryFiles)) { return false; }
			if( !SampleInterval.Equals( op.SampleInterval)) { return false; }
			if( !UseAutoInterval.Equals( op.UseAutoInterval)) { return false; }
			if( !StartCondition.Equals( op.StartCondition)) { return false; }
			if( !StopCondition.Equals( op.StopCondition)) { return false; }

			return true;
		}

		public override int GetHashCode() {
			// The hash XORs the same twelve properties that Equals compares, so any two settings
			// that Equals treats as equal get the same hash.
			return TriggerDirectionToStart.GetHashCode()
				^ TriggerDirectionToStop.GetHashCode()
				^ TriggerLevelStart.GetHashCode()
				^ TriggerLevelStop.GetHashCode()
				^ TriggerSignalStart.GetHashCode()
				^ TriggerSignalStop.GetHashCode()
				^ MinimumFreeDiskSpace.GetHashCode()
				^ PathOfTemporaryFiles.GetHashCode()
				^ SampleInterval.GetHashCode()
				^ UseAutoInterval.GetHashCode()
				^ StartCondition.GetHashCode()
				^ StopCondition.GetHashCode();
		}
	}
}

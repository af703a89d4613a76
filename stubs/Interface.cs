// Stand-in for the in-house library's device and logging interfaces (Core.Lib.Interface);
// only the members this project calls. Written from the callers in src/ only.
using System.Collections.Generic;
using Core.Lib.BaseClass;

namespace Core.Lib.Interface
{
	/// <summary>Lets the host pick parameters: gets the current selection, returns the new one.</summary>
	public delegate List<ParameterBaseDTO> LaunchSelectionDialog(List<ParameterBaseDTO> currentSelection);

	public interface ICustomLogger
	{
		void Log(string message);
		void Debug(string message);
		void Info(string message);
		void Warn(string message);
		void Error(string message);
	}

	/// <summary>A device server (drive / OPC server) that delivers parameters and monitoring samples.</summary>
	public interface IServer
	{
		IList<IDeviceDrive> GetDrives();

		/// <summary>The drive on that channel and node, or null.</summary>
		IDeviceDrive GetDrive(int channel, int driveNode);

		/// <summary>The parameter if the drive has it, otherwise null.</summary>
		ParameterBaseDTO TestParameter(int channel, int driveNode, int group, int index);

		/// <summary>The parameter of the drive with that drive number, otherwise null.</summary>
		ParameterBaseDTO GetParameter(int channel, int driveNumber, int group, int index);

		/// <summary>
		/// Starts monitoring the items (their order is the order of each sample set);
		/// cycleTime is the sampling period in milliseconds, 0 keeps the current one.
		/// On failure returns false and describes the reason in errorText.
		/// </summary>
		bool StartMonitoring(string[] itemNames, uint cycleTime, ref string errorText);

		/// <summary>Removes the items from monitoring (null: all); monitoring stops when none is left.</summary>
		bool StopMonitoring(string[] itemNames);

		/// <summary>Appends items to the monitored list; false if an item is unknown.</summary>
		bool AddItemsToMonitoring(string[] itemNames);

		bool ClearItemsFromMonitoring();

		/// <summary>Stops polling the items' values (not the monitoring samples) until ResumePollingItems.</summary>
		void StopPollingItems();

		void ResumePollingItems();

		/// <summary>Asks the server to refresh the monitored values.</summary>
		void Refresh();

		/// <summary>Sets up monitoring buffers for that many data loggers; returns success.</summary>
		bool InitMonitoringBuffers(uint numberOfDataloggers);

		/// <summary>
		/// Moves the samples taken since the last call into the list (one container per sampling
		/// instant, one sample per monitored item); returns the number of containers added.
		/// </summary>
		int GetMonitoringSamples(ref MonitorSampleList samples);

		/// <summary>
		/// Reads count raw values of PLC variables (area, number, 16 bit addresses) into values;
		/// returns 0 on success, non-zero on failure.
		/// </summary>
		int ReadVariables(uint area, uint number, int count, ushort[] addresses, uint[] values);
	}

	/// <summary>A server that checks availability and user rights (a separate interface from IServer).</summary>
	public interface IAuthenticatedServer
	{
		bool IsAvailable(int driveNode, int index);

		bool IsUserAuthenticated(int node, int level);
	}

	public interface IDeviceDrive
	{
		string Name { get; }
		int Channel { get; }
		int DriveNode { get; }
		int DriveNumber { get; }
		DriveProperties Properties { get; }
		IDriveParameterSource GetParameterSource();
		DataLogger GetDataLogger();
	}

	public interface IDriveParameterSource
	{
		/// <summary>The view model of parameter group.index, or null.</summary>
		ParameterViewModel GetParameterViewModel(int group, int index);

		/// <summary>Names of the bits of a bit field parameter (empty list if none).</summary>
		List<string> GetParameterBitNames(int group, int index);
	}

	/// <summary>Description of a drive parameter.</summary>
	public interface IDriveParameter
	{
		DriveParameterType Type { get; }
		ParDataType NativeDataType { get; }
		int DisplayDecimals { get; }
		double Min { get; }
		double Max { get; }
		string Unit { get; }
	}
}

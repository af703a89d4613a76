// Stand-in for a device server of the in-house library (IServer, IAuthenticatedServer): simulates
// a server with two drives whose monitoring samples are computed from the time. Own code for this
// project's tests and example host; the members follow what src/ calls on IServer.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Core.Lib.BaseClass;
using Core.Lib.Interface;

namespace Core.Lib.Simulation
{
	/// <summary>
	/// Two drives ("Drive1", node 1 and "Drive2", node 2, both on channel 0) with six parameters each,
	/// and two PLC variables. Monitored items are named by <see cref="GetItemName"/>:
	/// "channel.node.group.index" for a drive parameter (or "DriveName.ParameterName"), the OPC address
	/// for a PLC variable. GetMonitoringSamples delivers one container per sampling instant since the
	/// last call; instants lie on multiples of the cycle time, each value is computed from its instant.
	/// </summary>
	public class SimulatedServer : IServer, IAuthenticatedServer
	{
		private readonly object sync = new object();
		private readonly List<SimulatedDrive> drives = new List<SimulatedDrive>();
		private readonly List<AppParameterDTO> appVariables = new List<AppParameterDTO>();
		private readonly Dictionary<string, SimulatedParameter> appValues = new Dictionary<string, SimulatedParameter>(StringComparer.OrdinalIgnoreCase);
		private readonly List<string> items = new List<string>();
		private readonly List<SimulatedParameter> itemSources = new List<SimulatedParameter>();
		private bool monitoring;
		private bool pollingStopped;
		private DateTime nextSample;
		private uint cycleTime = 50;

		public SimulatedServer()
		{
			drives.Add(new SimulatedDrive("Drive1", 0, 1, CreateParameters(1.0, 0.0)));
			drives.Add(new SimulatedDrive("Drive2", 0, 2, CreateParameters(0.6, Math.PI / 3)));

			AddAppVariable(new AppParameterDTO { Channel = 0, Node = 0, OpcAddress = "PLC.Counter", FaceName = "PLC counter", Area = 1, Offset = 0 },
				new SimulatedParameter { Name = "Counter", NativeDataType = ParDataType.U32, Max = 1000, Waveform = Waveform.Ramp, Frequency = 0.1, Amplitude = 1000 });
			AddAppVariable(new AppParameterDTO { Channel = 0, Node = 0, OpcAddress = "PLC.Level", FaceName = "PLC level", Area = 1, Offset = 2 },
				new SimulatedParameter { Name = "Level", NativeDataType = ParDataType.U32, Max = 1000, Waveform = Waveform.Sine, Frequency = 0.05, Amplitude = 400, Offset = 500 });
		}

		/// <summary>Source of the current time (settable for tests).</summary>
		public Func<DateTime> Clock { get; set; } = () => DateTime.Now;

		/// <summary>Sampling period in milliseconds (StartMonitoring may change it).</summary>
		public uint CycleTime
		{
			get { lock (sync) { return cycleTime; } }
			set { lock (sync) { cycleTime = value == 0 ? 1 : value; } }
		}

		/// <summary>At most this many containers per GetMonitoringSamples; older instants are skipped.</summary>
		public int MaxContainersPerCall { get; set; } = 2000;

		/// <summary>IsUserAuthenticated grants levels up to this one.</summary>
		public int UserLevel { get; set; } = int.MaxValue;

		/// <summary>Number of data loggers given to the last InitMonitoringBuffers.</summary>
		public uint MonitoringBuffers { get; private set; }

		public bool IsMonitoring { get { lock (sync) { return monitoring; } } }

		/// <summary>False between StopPollingItems and ResumePollingItems (monitoring samples go on).</summary>
		public bool IsPolling { get { lock (sync) { return !pollingStopped; } } }

		/// <summary>The monitored items in sample set order.</summary>
		public IReadOnlyList<string> MonitoredItems { get { lock (sync) { return items.ToList(); } } }

		public IReadOnlyList<SimulatedDrive> Drives => drives;

		public IReadOnlyList<AppParameterDTO> AppVariables => appVariables;

		/// <summary>The item name to monitor for a parameter DTO.</summary>
		public static string GetItemName(ParameterBaseDTO parameter)
		{
			switch (parameter)
			{
				case AppParameterDTO app:
					return app.OpcAddress;
				case ParameterDTO drive:
					return string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}.{3}", drive.Channel, drive.Node, drive.Group, drive.Index);
				default:
					return null;
			}
		}

		#region IServer: drives and parameters

		public IList<IDeviceDrive> GetDrives() => drives.Cast<IDeviceDrive>().ToList();

		/// <summary>Takes the drive of that name off the server, as when it is disconnected; false if there is none.</summary>
		public bool RemoveDrive(string name)
		{
			return drives.RemoveAll(d => d.Name == name) > 0;
		}

		public IDeviceDrive GetDrive(int channel, int driveNode)
		{
			return drives.Find(d => d.Channel == channel && d.DriveNode == driveNode);
		}

		public ParameterBaseDTO TestParameter(int channel, int driveNode, int group, int index)
		{
			return CreateDto(drives.Find(d => d.Channel == channel && d.DriveNode == driveNode), group, index);
		}

		public ParameterBaseDTO GetParameter(int channel, int driveNumber, int group, int index)
		{
			return CreateDto(drives.Find(d => d.Channel == channel && d.DriveNumber == driveNumber), group, index);
		}

		private static ParameterDTO CreateDto(SimulatedDrive drive, int group, int index)
		{
			SimulatedParameter parameter = drive?.FindParameter(group, index);
			return parameter == null ? null : drive.CreateParameterDto(parameter);
		}

		#endregion

		#region IServer: monitoring

		public bool StartMonitoring(string[] itemNames, uint cycleTime, ref string errorText)
		{
			if (itemNames == null || itemNames.Length == 0)
			{
				errorText = "No items to monitor.";
				return false;
			}

			if (!TryResolve(itemNames, out List<SimulatedParameter> sources, out string unknown))
			{
				errorText = "Unknown item(s): " + unknown;
				return false;
			}

			lock (sync)
			{
				if (cycleTime > 0)
				{
					this.cycleTime = cycleTime;
				}
				items.Clear();
				itemSources.Clear();
				items.AddRange(itemNames);
				itemSources.AddRange(sources);
				monitoring = true;
				pollingStopped = false;
				nextSample = FirstInstantFrom(Clock());
			}

			errorText = string.Empty;
			return true;
		}

		public bool StopMonitoring(string[] itemNames)
		{
			lock (sync)
			{
				bool allFound = true;
				if (itemNames == null)
				{
					items.Clear();
					itemSources.Clear();
				}
				else
				{
					foreach (string name in itemNames)
					{
						int i = items.FindIndex(n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
						if (i < 0)
						{
							allFound = false;
							continue;
						}
						items.RemoveAt(i);
						itemSources.RemoveAt(i);
					}
				}

				if (items.Count == 0)
				{
					monitoring = false;
				}
				return allFound;
			}
		}

		public bool AddItemsToMonitoring(string[] itemNames)
		{
			if (itemNames == null || !TryResolve(itemNames, out List<SimulatedParameter> sources, out _))
			{
				return false;
			}

			lock (sync)
			{
				items.AddRange(itemNames);
				itemSources.AddRange(sources);
			}
			return true;
		}

		public bool ClearItemsFromMonitoring()
		{
			lock (sync)
			{
				items.Clear();
				itemSources.Clear();
				monitoring = false;
			}
			return true;
		}

		public void StopPollingItems()
		{
			lock (sync)
			{
				pollingStopped = true;
			}
		}

		public void ResumePollingItems()
		{
			lock (sync)
			{
				pollingStopped = false;
			}
		}

		/// <summary>Drops the samples not fetched yet; sampling goes on from now.</summary>
		public void Refresh()
		{
			lock (sync)
			{
				nextSample = FirstInstantFrom(Clock());
			}
		}

		public bool InitMonitoringBuffers(uint numberOfDataloggers)
		{
			lock (sync)
			{
				MonitoringBuffers = numberOfDataloggers;
				nextSample = FirstInstantFrom(Clock());
			}
			return true;
		}

		public int GetMonitoringSamples(ref MonitorSampleList samples)
		{
			if (samples == null)
			{
				samples = new MonitorSampleList();
			}

			lock (sync)
			{
				if (!monitoring || itemSources.Count == 0)
				{
					return 0;
				}

				long step = cycleTime * TimeSpan.TicksPerMillisecond;
				long now = Clock().Ticks;
				long max = Math.Max(1, MaxContainersPerCall);
				long due = (now - nextSample.Ticks) / step + 1;
				if (due > max)
				{
					nextSample = new DateTime(nextSample.Ticks + (due - max) * step);
				}

				int added = 0;
				while (nextSample.Ticks <= now)
				{
					var container = new MonitoringSamplesContainer(itemSources.Count) { IsValid = true };
					for (int i = 0; i < itemSources.Count; i++)
					{
						MonitorSample sample = container.SampleSet[i];
						sample.Sample = itemSources[i].ValueAt(nextSample);
						sample.TimeStamps = nextSample.Ticks;
						sample.NoData = false;
					}
					samples.Items.Add(container);
					nextSample = nextSample.AddTicks(step);
					added++;
				}
				return added;
			}
		}

		/// <summary>
		/// Raw values of PLC variables: area and the 16 bit addresses select the variables by
		/// AppParameterDTO.Area and Offset (number is not used). Returns 0, -1 for bad arguments,
		/// 2 if an address has no variable (its value is then 0).
		/// </summary>
		public int ReadVariables(uint area, uint number, int count, ushort[] addresses, uint[] values)
		{
			if (count < 0 || addresses == null || values == null || count > addresses.Length || count > values.Length)
			{
				return -1;
			}

			DateTime now = Clock();
			int result = 0;
			for (int i = 0; i < count; i++)
			{
				AppParameterDTO variable = appVariables.Find(v => v.Area == area && v.Offset == addresses[i]);
				if (variable == null)
				{
					values[i] = 0;
					result = 2;
					continue;
				}
				values[i] = appValues[variable.OpcAddress].RawValueAt(now);
			}
			return result;
		}

		#endregion

		#region IAuthenticatedServer

		/// <summary>True if a drive with that node has a parameter with that index (any group).</summary>
		public bool IsAvailable(int driveNode, int index)
		{
			return drives.Exists(d => d.DriveNode == driveNode && d.Parameters.Any(p => p.Index == index));
		}

		/// <summary>True for a known node (a drive node, or 0 for the PLC) and a level up to UserLevel.</summary>
		public bool IsUserAuthenticated(int node, int level)
		{
			return (node == 0 || drives.Exists(d => d.DriveNode == node)) && level <= UserLevel;
		}

		#endregion

		private DateTime FirstInstantFrom(DateTime time)
		{
			long step = cycleTime * TimeSpan.TicksPerMillisecond;
			long ticks = (time.Ticks + step - 1) / step * step;
			return new DateTime(ticks);
		}

		private void AddAppVariable(AppParameterDTO dto, SimulatedParameter value)
		{
			appVariables.Add(dto);
			appValues[dto.OpcAddress] = value;
		}

		/// <summary>Finds the source of an item name; null if unknown.</summary>
		private SimulatedParameter Resolve(string name)
		{
			if (string.IsNullOrWhiteSpace(name))
			{
				return null;
			}

			if (appValues.TryGetValue(name, out SimulatedParameter app))
			{
				return app;
			}

			string[] parts = name.Split('.');
			if (parts.Length == 4
			    && int.TryParse(parts[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out int channel)
			    && int.TryParse(parts[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out int node)
			    && int.TryParse(parts[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out int group)
			    && int.TryParse(parts[3], NumberStyles.Integer, CultureInfo.InvariantCulture, out int index))
			{
				return drives.Find(d => d.Channel == channel && d.DriveNode == node)?.FindParameter(group, index);
			}

			int dot = name.IndexOf('.');
			if (dot > 0)
			{
				string driveName = name.Substring(0, dot);
				string parameterName = name.Substring(dot + 1);
				SimulatedDrive drive = drives.Find(d => string.Equals(d.Name, driveName, StringComparison.OrdinalIgnoreCase));
				return drive?.Parameters.FirstOrDefault(p => string.Equals(p.Name, parameterName, StringComparison.OrdinalIgnoreCase));
			}

			return null;
		}

		private bool TryResolve(string[] itemNames, out List<SimulatedParameter> sources, out string unknown)
		{
			sources = new List<SimulatedParameter>();
			var missing = new List<string>();
			foreach (string name in itemNames)
			{
				SimulatedParameter source = Resolve(name);
				if (source == null)
				{
					missing.Add(name ?? "(null)");
				}
				sources.Add(source);
			}
			unknown = string.Join(", ", missing);
			return missing.Count == 0;
		}

		/// <summary>The parameters of one drive; speed scales the frequencies, phase shifts the waves.</summary>
		private static IEnumerable<SimulatedParameter> CreateParameters(double speed, double phase)
		{
			yield return new SimulatedParameter
			{
				Group = 1, Index = 10, Name = "SpeedActual", FaceName = "Speed actual", Unit = "rpm",
				NativeDataType = ParDataType.I32, DisplayDecimals = 1, Min = -3000, Max = 3000,
				Waveform = Waveform.Sine, Frequency = 0.5 * speed, Amplitude = 1500, Phase = phase
			};
			yield return new SimulatedParameter
			{
				Group = 1, Index = 11, Name = "MotorCurrent", FaceName = "Motor current", Unit = "A",
				Type = DriveParameterType.NUM_TYPE_IQ15, NativeDataType = ParDataType.I32, DisplayDecimals = 3, Min = -20, Max = 20,
				Waveform = Waveform.Sine, Frequency = 1.3 * speed, Amplitude = 12, Phase = phase + Math.PI / 2
			};
			yield return new SimulatedParameter
			{
				Group = 2, Index = 1, Name = "Position", FaceName = "Position", Unit = "deg",
				NativeDataType = ParDataType.U32, DisplayDecimals = 0, Min = 0, Max = 360,
				Waveform = Waveform.Ramp, Frequency = 0.25 * speed, Amplitude = 360, Phase = phase
			};
			yield return new SimulatedParameter
			{
				Group = 2, Index = 7, Name = "DcBusVoltage", FaceName = "DC bus voltage", Unit = "V",
				NativeDataType = ParDataType.U16, DisplayDecimals = 1, Min = 0, Max = 800,
				Waveform = Waveform.Triangle, Frequency = 0.1 * speed, Amplitude = 20, Offset = 540, Phase = phase
			};
			yield return new SimulatedParameter
			{
				Group = 3, Index = 5, Name = "StatusWord", FaceName = "Status word", Unit = "",
				NativeDataType = ParDataType.U16, DisplayDecimals = 0, Min = 0, Max = 255,
				Waveform = Waveform.BitCounter, Frequency = 4 * speed, Bits = 8,
				BitNames = new List<string> { "Ready", "Enabled", "Running", "Brake open", "At speed", "Limit", "Warning", "Fault" }
			};
			yield return new SimulatedParameter
			{
				Group = 3, Index = 6, Name = "DigitalInput1", FaceName = "Digital input 1", Unit = "",
				NativeDataType = ParDataType.U16, DisplayDecimals = 0, Min = 0, Max = 1,
				Waveform = Waveform.Square, Frequency = 0.2 * speed, Amplitude = 0.5, Offset = 0.5, Phase = phase
			};
		}
	}
}

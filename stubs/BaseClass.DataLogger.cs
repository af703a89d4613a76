// Stand-in for the in-house library's drive data logger types (Core.Lib.BaseClass);
// only the members this project calls. Written from the callers in src/ only.
using System.Collections.Generic;
using Core.Lib.Interface;

namespace Core.Lib.BaseClass
{
	public enum DataloggerCommand
	{
		End,
		ReadyToStart
	}

	/// <summary>The data logger of a drive. This stand-in only records the commands it gets.</summary>
	public class DataLogger
	{
		private readonly List<KeyValuePair<ushort, DataloggerCommand>> commands = new List<KeyValuePair<ushort, DataloggerCommand>>();

		/// <summary>Commands written so far (node, command).</summary>
		public IReadOnlyList<KeyValuePair<ushort, DataloggerCommand>> Commands => commands;

		/// <summary>Writes a command to the data logger of that node; returns 0 on success.</summary>
		public int WriteDataLoggerCommand(ushort node, DataloggerCommand command)
		{
			commands.Add(new KeyValuePair<ushort, DataloggerCommand>(node, command));
			return 0;
		}

		/// <summary>Reads the properties of the data logger of that node; -1 on failure.</summary>
		public int ReadDataLoggerProperties(ushort node, ref DataloggerProperties properties)
		{
			return -1;
		}

		/// <summary>Writes the configuration to the data logger of that node; -1 on failure.</summary>
		public int WriteDataLoggerConfiguration(ushort node, ref DataloggerConfiguration configuration)
		{
			return -1;
		}
	}

	/// <summary>What a data logger offers: its number of signals and its time levels.</summary>
	public class DataloggerProperties
	{
		public uint NumberOfSignals { get; set; }
		public List<uint> TimeLevels { get; set; } = new List<uint>();
	}

	/// <summary>One recorded signal of a data logger configuration.</summary>
	public class DataLoggerSignal
	{
		public ushort Type { get; set; }
		public uint Id { get; set; }
		public ushort DataFormat { get; set; }
	}

	public class DataloggerConfiguration
	{
		public uint TimeLevel { get; set; }
		public ushort Multiplier { get; set; }
		public ushort Mode { get; set; }
		public uint PreTriggerSamples { get; set; }
		public List<DataLoggerSignal> SignalTable { get; set; } = new List<DataLoggerSignal>();

		/// <summary>The parameters recorded, in the order of the sample sets.</summary>
		public List<ParameterDTO> SignalDTOTable { get; set; } = new List<ParameterDTO>();

		/// <summary>Where the recorded parameters are described.</summary>
		public IDriveParameterSource ParameterSource { get; set; }
	}

	/// <summary>Samples read from a data logger: one set per recorded signal.</summary>
	public class DataloggerSampleSets
	{
		public DataloggerSampleSet[] SampleSet { get; set; } = new DataloggerSampleSet[0];
	}

	public class DataloggerSampleSet
	{
		public double[] Samples { get; set; }
	}
}

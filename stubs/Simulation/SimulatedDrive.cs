// Stand-in for a drive of the in-house library's device servers (IDeviceDrive and its parameter
// source); own code for this project's tests and example host.
using System.Collections.Generic;
using Core.Lib.BaseClass;
using Core.Lib.Interface;

namespace Core.Lib.Simulation
{
	/// <summary>A simulated drive: a list of simulated parameters and one data logger.</summary>
	public class SimulatedDrive : IDeviceDrive, IDriveParameterSource
	{
		private readonly List<SimulatedParameter> parameters;
		private readonly DataLogger dataLogger = new DataLogger();

		public SimulatedDrive(string name, int channel, int driveNode, IEnumerable<SimulatedParameter> parameters)
		{
			Name = name;
			Channel = channel;
			DriveNode = driveNode;
			this.parameters = new List<SimulatedParameter>(parameters);
		}

		public string Name { get; }
		public int Channel { get; }
		public int DriveNode { get; }

		/// <summary>Same as DriveNode in this simulation.</summary>
		public int DriveNumber => DriveNode;

		public DriveProperties Properties { get; } = new DriveProperties { NumberOfDataloggers = 1 };

		public IReadOnlyList<SimulatedParameter> Parameters => parameters;

		public IDriveParameterSource GetParameterSource() => this;

		public DataLogger GetDataLogger() => dataLogger;

		public SimulatedParameter FindParameter(int group, int index)
		{
			return parameters.Find(p => p.Group == group && p.Index == index);
		}

		public ParameterViewModel GetParameterViewModel(int group, int index)
		{
			SimulatedParameter parameter = FindParameter(group, index);
			return parameter == null ? null : new ParameterViewModel(parameter);
		}

		public List<string> GetParameterBitNames(int group, int index)
		{
			SimulatedParameter parameter = FindParameter(group, index);
			if (parameter?.BitNames == null || parameter.BitNames.Count == 0)
			{
				return new List<string>();
			}

			// one name per bit of the 32 bit mask; bits without a name have an empty one
			List<string> bitNames = new List<string>(parameter.BitNames);
			while (bitNames.Count < 32)
			{
				bitNames.Add(string.Empty);
			}
			return bitNames;
		}

		/// <summary>The DTO a host hands to the monitor for that parameter.</summary>
		public ParameterDTO CreateParameterDto(SimulatedParameter parameter)
		{
			return new ParameterDTO
			{
				Channel = Channel,
				Node = DriveNode,
				Group = parameter.Group,
				Index = parameter.Index,
				Name = parameter.Name,
				FaceName = parameter.FaceName,
				SourceName = Name
			};
		}

		/// <summary>DTOs of all parameters of the drive.</summary>
		public List<ParameterDTO> GetParameterDtos()
		{
			return parameters.ConvertAll(CreateParameterDto);
		}

		public override string ToString() => Name;
	}
}

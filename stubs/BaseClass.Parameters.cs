// Stand-in for the in-house library's parameter DTOs and parameter type enums (Core.Lib.BaseClass);
// only the members this project calls. Written from the callers in src/ only.
using Core.Lib.Interface;

namespace Core.Lib.BaseClass
{
	/// <summary>Type of a drive parameter as the drive describes it.</summary>
	public enum DriveParameterType
	{
		/// <summary>Plain number shown with IDriveParameter.DisplayDecimals (stand-in value for the simulation).</summary>
		NUM_TYPE_INT = 0,
		BIPOLAR,
		UNIPOLAR,
		BIPOLAR_PERCENT,
		UNIPOLAR_PERCENT,
		BIPOLAR_20000,
		UNIPOLAR_20000,
		BIPOLAR_16384,
		UNIPOLAR_16384,
		P_Enum,
		P_BOOL,
		S,
		P_Array,
		P_Struct,
		Float32Vector,
		Float64Vector,

		// Fixed point IQn numbers; the values equal ParDataType.I32Q1..I32Q31 (Signal casts one to the other).
		NUM_TYPE_IQ1 = 101, NUM_TYPE_IQ2, NUM_TYPE_IQ3, NUM_TYPE_IQ4, NUM_TYPE_IQ5, NUM_TYPE_IQ6,
		NUM_TYPE_IQ7, NUM_TYPE_IQ8, NUM_TYPE_IQ9, NUM_TYPE_IQ10, NUM_TYPE_IQ11, NUM_TYPE_IQ12,
		NUM_TYPE_IQ13, NUM_TYPE_IQ14, NUM_TYPE_IQ15, NUM_TYPE_IQ16, NUM_TYPE_IQ17, NUM_TYPE_IQ18,
		NUM_TYPE_IQ19, NUM_TYPE_IQ20, NUM_TYPE_IQ21, NUM_TYPE_IQ22, NUM_TYPE_IQ23, NUM_TYPE_IQ24,
		NUM_TYPE_IQ25, NUM_TYPE_IQ26, NUM_TYPE_IQ27, NUM_TYPE_IQ28, NUM_TYPE_IQ29, NUM_TYPE_IQ30,
		NUM_TYPE_IQ31
	}

	/// <summary>Data type of the raw value of a parameter.</summary>
	public enum ParDataType
	{
		I16 = 0,
		U16,
		I32,
		U32,
		Float,

		// 32 bit fixed point with n fraction bits; the values equal DriveParameterType.NUM_TYPE_IQ1..IQ31.
		I32Q1 = 101, I32Q2, I32Q3, I32Q4, I32Q5, I32Q6, I32Q7, I32Q8, I32Q9, I32Q10,
		I32Q11, I32Q12, I32Q13, I32Q14, I32Q15, I32Q16, I32Q17, I32Q18, I32Q19, I32Q20,
		I32Q21, I32Q22, I32Q23, I32Q24, I32Q25, I32Q26, I32Q27, I32Q28, I32Q29, I32Q30,
		I32Q31
	}

	/// <summary>Common base of the parameters a host hands to the monitor.</summary>
	public abstract class ParameterBaseDTO
	{
		public int Channel { get; set; }
		public int Node { get; set; }
		public string FaceName { get; set; }

		public override string ToString() => FaceName ?? base.ToString();
	}

	/// <summary>A drive parameter: channel and node of the drive, group and index of the parameter.</summary>
	public class ParameterDTO : ParameterBaseDTO
	{
		public int Group { get; set; }
		public int Index { get; set; }
		public string Name { get; set; }

		/// <summary>Name of the source (drive) the parameter belongs to.</summary>
		public string SourceName { get; set; }
	}

	/// <summary>An application (PLC) variable addressed by area and offset or by its OPC address.</summary>
	public class AppParameterDTO : ParameterBaseDTO
	{
		public string OpcAddress { get; set; }
		public uint Area { get; set; }
		public uint Offset { get; set; }
	}

	/// <summary>What a parameter source gives for one parameter.</summary>
	public class ParameterViewModel
	{
		public ParameterViewModel(IDriveParameter parameter)
		{
			Parameter = parameter;
		}

		public IDriveParameter Parameter { get; }

		public DriveParameterType Type => Parameter.Type;
	}

	/// <summary>Properties of a drive.</summary>
	public class DriveProperties
	{
		public uint NumberOfDataloggers { get; set; }
	}
}

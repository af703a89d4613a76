/*
 * Describes one monitored value for display, built from a drive parameter, an application
 * parameter, or a plain name with a range. Each constructor derives the raw data type, display
 * format, value range, alarm limits and bit mask. ConvertRawValueToReal uses the data type and
 * decimal count to turn a 32-bit raw sample into a double. GetValueAsString and GetStringAsValue
 * pass the same format settings to SignalValueConverter. Channel, Node and FaceName read from
 * ParameterDto first, then AppParameterDto, then local values.
 */
#region using

using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Core.Lib.BaseClass;
using Core.Lib.Extensions;
using Core.Lib.Interface;
using Core.Lib.Utils;
using Core.Lib.UserControls.MessageWindowServices;

#endregion

namespace MonCtrlLib
{
	#region ----- Classes -----

	/// <summary>
	/// Holds all parameter data needed for the display
	/// </summary>
	internal partial class Signal : ISignal
	{
		#region ----- Fields -----

		/// <summary>
		/// Backing field for Unit; a null here is read out as an empty string.
		/// </summary>
		private string      unit;
		/// <summary>
		/// Only reached by FaceName when neither ParameterDto nor AppParameterDto is set.
		/// </summary>
		private string      faceName;
		/// <summary>
		/// Constructors write this field directly, so the 16-bit mask narrowing in the ParDataType
		/// setter is not applied there.
		/// </summary>
		private ParDataType parDataType;

		#endregion

		#region ----- Constructor ------

		internal Signal(ParameterDTO parameterDto, IDriveParameter dataItem, bool monitorLoggerInUse,
		                List<string> bitNames, IMessageWindowService messageWindowService)
		{
			ParameterDto     = parameterDto;
			SignalPen        = new ChartPen(messageWindowService);
			BitNames         = bitNames;
			parDataType      = (ParDataType)dataItem.NativeDataType;

			// For IQ parameter types the numeric value of dataItem.Type is reused as the
			// ParDataType, replacing the native type.
			if (dataItem.Type >= DriveParameterType.NUM_TYPE_IQ1 &&
			    dataItem.Type <= DriveParameterType.NUM_TYPE_IQ31)
			{
				parDataType = (ParDataType)dataItem.Type;
			}

			// floating point values are not supported, assume an integer
			if (monitorLoggerInUse && parDataType == ParDataType.Float)
			{
				parDataType = ParDataType.I32;
			}

			if (dataItem.Type >= DriveParameterType.NUM_TYPE_IQ1 &&
			    dataItem.Type <= DriveParameterType.NUM_TYPE_IQ31)
			{
				// Maps the IQ fraction bit count to decimal places in bands, e.g. IQ10 through
				// IQ13 all give INT4.
				switch (dataItem.Type)
				{
					case DriveParameterType.NUM_TYPE_IQ1:
					case DriveParameterType.NUM_TYPE_IQ2:
					case DriveParameterType.NUM_TYPE_IQ3:
						DisplayFormat = DisplayFormat.INT1;
						break;
					case DriveParameterType.NUM_TYPE_IQ4:
					case DriveParameterType.NUM_TYPE_IQ5:
					case DriveParameterType.NUM_TYPE_IQ6:
						DisplayFormat = DisplayFormat.INT2;
						break;
					case DriveParameterType.NUM_TYPE_IQ7:
					case DriveParameterType.NUM_TYPE_IQ8:
					case DriveParameterType.NUM_TYPE_IQ9:
						DisplayFormat = DisplayFormat.INT3;
						break;
					case DriveParameterType.NUM_TYPE_IQ10:
					case DriveParameterType.NUM_TYPE_IQ11:
					case DriveParameterType.NUM_TYPE_IQ12:
					case DriveParameterType.NUM_TYPE_IQ13:
						DisplayFormat = DisplayFormat.INT4;
						break;
					case DriveParameterType.NUM_TYPE_IQ14:
					case DriveParameterType.NUM_TYPE_IQ15:
					case DriveParameterType.NUM_TYPE_IQ16:
						DisplayFormat = DisplayFormat.INT5;
						break;
					case DriveParameterType.NUM_TYPE_IQ17:
					case DriveParameterType.NUM_TYPE_IQ18:
					case DriveParameterType.NUM_TYPE_IQ19:
						DisplayFormat = DisplayFormat.INT6;
						break;
					case DriveParameterType.NUM_TYPE_IQ20:
					case DriveParameterType.NUM_TYPE_IQ21:
					case DriveParameterType.NUM_TYPE_IQ22:
					case DriveParameterType.NUM_TYPE_IQ23:
						DisplayFormat = DisplayFormat.INT7;
						break;
					case DriveParameterType.NUM_TYPE_IQ24:
					case DriveParameterType.NUM_TYPE_IQ25:
					case DriveParameterType.NUM_TYPE_IQ26:
						DisplayFormat = DisplayFormat.INT8;
						break;
					case DriveParameterType.NUM_TYPE_IQ27:
					case DriveParameterType.NUM_TYPE_IQ28:
					case DriveParameterType.NUM_TYPE_IQ29:
						DisplayFormat = DisplayFormat.INT9;
						break;
					case DriveParameterType.NUM_TYPE_IQ30:
					case DriveParameterType.NUM_TYPE_IQ31:
						DisplayFormat = DisplayFormat.INT10;
						break;
				}
			}
			else
			{
				// -1 marks "no fixed format for this type", so the parameter's own DisplayDecimals
				// is used instead.
				int numDecimals = -1;
				switch (dataItem.Type)
				{
					case DriveParameterType.BIPOLAR:
						numDecimals = (int)DisplayFormat.BIPOLAR;
						break;
					case DriveParameterType.UNIPOLAR:
						numDecimals = (int)DisplayFormat.UNIPOLAR;
						break;
					case DriveParameterType.BIPOLAR_PERCENT:
						numDecimals = (int)DisplayFormat.BIPOLAR_PERCENT;
						break;
					case DriveParameterType.UNIPOLAR_PERCENT:
						numDecimals = (int)DisplayFormat.UNIPOLAR_PERCENT;
						break;
					case DriveParameterType.BIPOLAR_20000:
						numDecimals = (int)DisplayFormat.BIPOLAR_20000;
						break;
					case DriveParameterType.UNIPOLAR_20000:
						numDecimals = (int)DisplayFormat.UNIPOLAR_20000;
						break;
					case DriveParameterType.BIPOLAR_16384:
						numDecimals = (int)DisplayFormat.BIPOLAR_16384;
						break;
					case DriveParameterType.UNIPOLAR_16384:
						numDecimals = (int)DisplayFormat.UNIPOLAR_16384;
						break;
					default:
						numDecimals = -1;
						break;
				}

				if (numDecimals < 0)
				{
					numDecimals = dataItem.DisplayDecimals;
				}

				// The switch values above are themselves DisplayFormat codes, so this cast
				// restores them unchanged.
				DisplayFormat = (DisplayFormat)numDecimals;
			}

			try
			{
				// If Min cannot be parsed, the range starts at 0.
				MinValue = dataItem.Min.ToString().ConvertToDouble();
			}
			catch
			{
				MinValue = 0;
			}

			try
			{
				MaxValue = dataItem.Max.ToString().ConvertToDouble();
			}
			catch
			{
				// If Max cannot be parsed, a span of 2 above MinValue is assumed.
				MaxValue = MinValue + 2;
			}

			// Compares the string forms to keep a non-empty range, e.g. Min 5 and Max 5 become
			// 5..6.
			if (MinValue.ToString() == MaxValue.ToString())
			{
				MaxValue = MinValue + 1;
			}
			DriveNode       = parameterDto.Node;
			Group           = parameterDto.Group;
			Index           = parameterDto.Index;
			Name            = parameterDto.Name;
			Unit            = dataItem.Unit;
			// Alarm limits start at the full value range.
			AlarmLimitLow   = MinValue;
			AlarmLimitHigh  = MaxValue;
			Mask            = 0xFFFFFFFF;
		}

		/// <summary>
		/// Application parameters are always treated as unsigned 32-bit values with no decimals,
		/// covering the full uint range 0..4294967295. The OPC address serves as the name.
		/// </summary>
		internal Signal(AppParameterDTO AppParameterDto, bool monitorLoggerInUse, IMessageWindowService messageWindowService)
		{
			SignalPen             = new ChartPen(messageWindowService);
			parDataType           = ParDataType.U32;
			DisplayFormat         = DisplayFormat.INT0;
			this.AppParameterDto = AppParameterDto;
			DriveNode             = AppParameterDto.Node;
			Name                  = AppParameterDto.OpcAddress;
			MinValue              = 0;
			MaxValue              = 4294967295;
			AlarmLimitLow         = MinValue;
			AlarmLimitHigh        = MaxValue;
			BitNames              = null;
			Mask                  = 0xFFFFFFFF;
		}

		/// <summary>
		/// With no DTO attached, Channel and Node return 0, and FaceName uses the set face name or
		/// the Group.Index.Name fallback.
		/// </summary>
		internal Signal(string name, double minValue, double maxValue, List<string> bitNames, IMessageWindowService messageWindowService)
		{
			SignalPen      = new ChartPen(messageWindowService);
			BitNames       = bitNames;
			Name           = name;
			MinValue       = minValue;
			MaxValue       = maxValue;
			// The local maxValue is updated too, so AlarmLimitHigh below matches the widened
			// range.
			if (minValue == maxValue) { maxValue = minValue + 1; MaxValue = maxValue; }

			AlarmLimitLow  = minValue;
			AlarmLimitHigh = maxValue;
			Mask           = 0xFFFFFFFF;
		}

		#endregion



		#region ----- Properties -----

		public double AlarmLimitHigh { get; set; }

		public double AlarmLimitLow { get; set; }

		public AppParameterDTO AppParameterDto { get; set; }

		public List<string> BitNames { get; set; }

		public int Channel
		{
			get
			{
				if (ParameterDto != null)
				{
					return ParameterDto.Channel;
				}
				else if (AppParameterDto != null)
				{
					return AppParameterDto.Channel;
				}
				else
				{
					return 0;
				}
			}
		}

		public DisplayFormat DisplayFormat { get; set; }

		public int DriveNode { get; set; }

		/// <summary>
		/// The unit is appended in brackets, e.g. Unit "rpm" gives "Speed [rpm]". Without any DTO
		/// or set face name, Group 3, Index 12, Name "n" gives "3.12.n".
		/// </summary>
		public string FaceName
		{
			get
			{
				if (ParameterDto != null)
				{
					return ParameterDto.FaceName + (Unit.Length > 0 ? " [" + Unit + "]" : "");
				}
				else if (AppParameterDto != null)
				{
					return AppParameterDto.FaceName;
				}
				else if (faceName != null)
				{
					return faceName;
				}
				else
				{
					string name = Group + "." + Index + "." + Name;
					if (Unit.Length > 0)
					{
						name += " [" + Unit + "]";
					}

					return name;
				}
			}
			// Assigning has no visible effect while either DTO is set, because those branches are
			// checked first.
			set => faceName = value;
		}

		public int Group { get; set; }

		public int Index { get; set; }

		public uint Mask { get; set; }

		public double MaxValue { get; set; }

		public double MinValue { get; set; }

		public string Name { get; set; }

		public int Node
		{
			get
			{
				if (ParameterDto != null)
				{
					return ParameterDto.Node;
				}
				else if (AppParameterDto != null)
				{
					return AppParameterDto.Node;
				}
				else
				{
					return 0;
				}
			}
		}

		/// <summary>
		/// Format codes outside 0..9 count as 0 decimals, so those formats get no decimal scaling
		/// in ConvertRawValueToReal.
		/// </summary>
		public int NumberOfDecimals
		{
			get
			{
				int numDecimals = (int)this.DisplayFormat;
				if (numDecimals < 0 || numDecimals > 9)
				{
					numDecimals = 0;
				}

				return numDecimals;
			}
		}

		public ParameterDTO ParameterDto { get; set; }

		public ParDataType ParDataType
		{
			get => parDataType;
			// Switching to a 16-bit type keeps only the low 16 bits of Mask; switching back to a
			// 32-bit type does not widen it again.
			set
			{
				parDataType = value;
				if (parDataType == ParDataType.I16 || parDataType == ParDataType.U16)
				{
					Mask &= 0xFFFF;
				}
			}
		}

		public IChartPen SignalPen { get; set; }

		/// <summary>
		/// Never returns null; FaceName relies on this when it reads Unit.Length.
		/// </summary>
		public string Unit
		{
			get
			{
				if (unit == null)
				{
					unit = string.Empty;
				}

				return unit;
			}
			set => unit = value;
		}

		public UserDisplayFormat UserDisplayFormat { get; set; }
		#endregion



		#region ----- Operators -----

		public static bool operator !=(Signal s1, Signal s2)
		{
			return !(s1 == s2);
		}

		/// <summary>
		/// The object casts compare references without calling this operator recursively. When both
		/// signals carry a ParameterDto, SourceName and Channel must also match; otherwise only
		/// Group, Name and Index decide.
		/// </summary>
		public static bool operator ==(Signal s1, Signal s2)
		{
			if ((object)s1 == (object)s2)
			{
				return true;
			}

			if ((object)s1 == null || (object)s2 == null)
			{
				return false;
			}

			if (s1.ParameterDto != null && s2.ParameterDto != null)
			{
				if (s1.ParameterDto.SourceName != s2.ParameterDto.SourceName)
				{
					return false;
				}

				if (s1.ParameterDto.Channel != s2.ParameterDto.Channel)
				{
					return false;
				}
			}

			if (s1.Group != s2.Group)
			{
				return false;
			}

			if (s1.Name != s2.Name)
			{
				return false;
			}

			return s1.Index == s2.Index;
		}
		#endregion



		#region ----- Methods -----

		/// <summary>
		///     Convert the raw value with manipulation for specific parameter type
		/// </summary>
		/// <param name="rawData">Raw data to be converted</param>
		/// <returns>The manipulated value</returns>
		public double ConvertRawValueToReal(uint rawData)
		{
			// The Q count is the offset from I32Q1 plus one, e.g. I32Q1 gives 1 and I32Q15 gives
			// 15. The raw bits are loaded into an IQNumber and parsed back through its string
			// form. A parse failure returns 0.
			if (ParDataType >= ParDataType.I32Q1 && ParDataType <= ParDataType.I32Q31)
			{
				IQNumber iqTemp = new IQNumber(1u + (uint)ParDataType - (uint)ParDataType.I32Q1);
				iqTemp.SetRawValue(rawData);
				double dValue = 0;
				try
				{
					dValue = iqTemp.ToString().ConvertToDouble();
				}
				catch
				{
				}

				return dValue;
			}

			if (ParDataType == ParDataType.Float)
			{
				// Reinterprets the 32 raw bits as an IEEE single-precision value, with no decimal
				// scaling.
				byte[] conversionBuff = BitConverter.GetBytes(rawData);
				return BitConverter.ToSingle(conversionBuff, 0);
			}

			double value;
			switch (ParDataType)
			{
				case ParDataType.I16:
				case ParDataType.I32:
					// Signed types reinterpret the bits as a 32-bit int, e.g. 0xFFFFFFFF becomes
					// -1.
					value = (int)rawData;
					break;
				default:
					value = rawData;
					break;
			}

			// Shifts the decimal point once per decimal place, e.g. raw 1234 with 2 decimals
			// becomes 12.34.
			int i = 0;
			while (i < NumberOfDecimals)
			{
				value /= 10;
				i++;
			}

			return value;
		}

		/// <summary>
		///     Compare the parameter of the drive and the pc function
		/// </summary>
		/// <param name="obj">Object</param>
		/// <returns>true for equal otherwise false</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool Equals(object obj)
		{
			// Unlike ==, this requires both or neither signal to carry a ParameterDto and does not
			// compare SourceName.
			Signal item = obj as Signal;

			if (item == null)
			{
				return false;
			}

			// Uses the overloaded operator. If it returns false only because SourceName differs,
			// the checks below can still return true.
			if (this == item)
			{
				return true;
			}

			if (ParameterDto == null && item.ParameterDto != null)
			{
				return false;
			}
			else if (ParameterDto != null && item.ParameterDto == null)
			{
				return false;
			}
			else if (ParameterDto != null && ParameterDto.Channel != item.ParameterDto.Channel)
			{
				return false;
			}

			if (Group != item.Group)
			{
				return false;
			}

			if (Name != item.Name)
			{
				return false;
			}

			return Index == item.Index;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int GetHashCode()
		{
			// Name is left out of the hash; channel, group and index are packed by shifting, e.g.
			// channel 1, group 2, index 3 give 65536 + 512 + 3 = 66051.
			if (ParameterDto != null)
			{
				return (ParameterDto.Channel << 16) +
				       (Group << 8) +
				       Index;
			}
			else
			{
				return (Group << 8) +
				       Index;
			}
		}

		/// <summary>
		/// The converter's status code is returned, and the parsed number goes out through value,
		/// using the same format and decimal count as GetValueAsString.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int GetStringAsValue(string s, out double value)
		{
			(int, double) result = SignalValueConverter.TryConvertToDouble(s, DisplayFormat, UserDisplayFormat, NumberOfDecimals);
			value = result.Item2;
			return result.Item1;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string GetValueAsString(double value)
		{
			return SignalValueConverter.ConvertToString(value, DisplayFormat, UserDisplayFormat, NumberOfDecimals);
		}
		#endregion
	}

	#endregion
}

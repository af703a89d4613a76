// Stand-in for a device of the in-house library: one simulated drive parameter (or PLC variable)
// whose value is computed from the time. Own code for this project's tests and example host.
using System;
using System.Collections.Generic;
using Core.Lib.BaseClass;
using Core.Lib.Interface;

namespace Core.Lib.Simulation
{
	/// <summary>Shape of a simulated signal.</summary>
	public enum Waveform
	{
		/// <summary>Offset + Amplitude * sin(2 pi f t + Phase).</summary>
		Sine,
		/// <summary>Sawtooth from Offset up to Offset + Amplitude, Frequency times per second.</summary>
		Ramp,
		/// <summary>Triangle between Offset - Amplitude and Offset + Amplitude.</summary>
		Triangle,
		/// <summary>Offset + Amplitude in the first half period, Offset - Amplitude in the second.</summary>
		Square,
		/// <summary>Binary counter counting Frequency steps per second, wrapping at 2^Bits: bit k is a square wave.</summary>
		BitCounter
	}

	/// <summary>A parameter of a simulated drive; its samples are computed from the time.</summary>
	public class SimulatedParameter : IDriveParameter
	{
		/// <summary>Time zero of all waveforms, so a value depends only on the sample's time.</summary>
		public static readonly DateTime Epoch = new DateTime(2000, 1, 1);

		public int Group { get; set; }
		public int Index { get; set; }
		public string Name { get; set; }
		public string FaceName { get; set; }

		public DriveParameterType Type { get; set; } = DriveParameterType.NUM_TYPE_INT;
		public ParDataType NativeDataType { get; set; } = ParDataType.I32;
		public int DisplayDecimals { get; set; }
		public double Min { get; set; }
		public double Max { get; set; }
		public string Unit { get; set; } = string.Empty;

		public Waveform Waveform { get; set; }
		public double Frequency { get; set; } = 1;
		public double Amplitude { get; set; } = 1;
		public double Offset { get; set; }

		/// <summary>Phase in radians (a fraction of the period for Ramp, Triangle and Square: Phase / 2 pi).</summary>
		public double Phase { get; set; }

		/// <summary>Width of a BitCounter (default 8).</summary>
		public int Bits { get; set; } = 8;

		public List<string> BitNames { get; set; } = new List<string>();

		/// <summary>The value in engineering units at that time.</summary>
		public double ValueAt(DateTime time)
		{
			double t = (time.Ticks - Epoch.Ticks) / (double)TimeSpan.TicksPerSecond;
			double cycles = Frequency * t + Phase / (2 * Math.PI);
			double fraction = cycles - Math.Floor(cycles);

			switch (Waveform)
			{
				case Waveform.Ramp:
					return Offset + Amplitude * fraction;
				case Waveform.Triangle:
					return Offset + Amplitude * (1 - 4 * Math.Abs(fraction - 0.5));
				case Waveform.Square:
					return Offset + (fraction < 0.5 ? Amplitude : -Amplitude);
				case Waveform.BitCounter:
					long steps = (long)Math.Floor(Frequency * t);
					long modulus = 1L << Math.Max(1, Math.Min(Bits, 32));
					return ((steps % modulus) + modulus) % modulus;
				default:
					return Offset + Amplitude * Math.Sin(2 * Math.PI * cycles);
			}
		}

		/// <summary>
		/// The raw 32 bit value at that time, as a drive would send it: IEEE single for Float,
		/// value * 2^n for IQn types, otherwise value * 10^DisplayDecimals (two's complement).
		/// </summary>
		public uint RawValueAt(DateTime time)
		{
			double value = ValueAt(time);

			if (NativeDataType == ParDataType.Float)
			{
				return BitConverter.ToUInt32(BitConverter.GetBytes((float)value), 0);
			}

			double scale;
			if (Type >= DriveParameterType.NUM_TYPE_IQ1 && Type <= DriveParameterType.NUM_TYPE_IQ31)
			{
				scale = Math.Pow(2, Type - DriveParameterType.NUM_TYPE_IQ1 + 1);
			}
			else
			{
				scale = Math.Pow(10, Math.Max(0, DisplayDecimals));
			}

			double scaled = Math.Round(value * scale);
			if (scaled > uint.MaxValue)
			{
				scaled = uint.MaxValue;
			}
			if (scaled < int.MinValue)
			{
				scaled = int.MinValue;
			}
			return scaled < 0 ? unchecked((uint)(int)scaled) : (uint)scaled;
		}
	}
}

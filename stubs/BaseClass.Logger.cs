// Stand-in for the in-house library's logger (Core.Lib.BaseClass.Logger, used as Logger.Instance);
// also serves as the plain ICustomLogger a host can construct. Written from the callers in src/ only.
using System;
using System.IO;
using Core.Lib.Interface;

namespace Core.Lib.BaseClass
{
	/// <summary>Writes one line per message ("LEVEL message") to <see cref="Output"/> (Console.Out by default).</summary>
	public class Logger : ICustomLogger
	{
		private static readonly Lazy<Logger> instance = new Lazy<Logger>(() => new Logger());
		private readonly object sync = new object();

		public static Logger Instance => instance.Value;

		/// <summary>Where the lines go; null discards them.</summary>
		public TextWriter Output { get; set; } = Console.Out;

		/// <summary>Number of lines written per call, all levels together.</summary>
		public int Count { get; private set; }

		public void Log(string message) => Write("LOG", message);
		public void Debug(string message) => Write("DEBUG", message);
		public void Info(string message) => Write("INFO", message);
		public void Warn(string message) => Write("WARN", message);
		public void Error(string message) => Write("ERROR", message);

		private void Write(string level, string message)
		{
			lock (sync)
			{
				Count++;
				Output?.WriteLine(level + " " + message);
			}
		}
	}
}

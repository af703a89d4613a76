using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace MonCtrlLib
{
	/// <summary>
	/// The system calls the monitor makes (timer, events, disk space, thread yield). The Windows
	/// DLLs that offer them do not exist under Mono, so each has a managed body with the same
	/// meaning: Stopwatch for the performance counter, EventWaitHandle for events, DriveInfo for the
	/// free disk space.
	/// </summary>
	internal static class NativeMethods
	{
		[StructLayout(LayoutKind.Sequential)]
		internal struct TimeCaps
		{
			public uint wPeriodMin;
			public uint wPeriodMax;
		}

		internal static bool QueryPerformanceCounter(out long count)
		{
			count = Stopwatch.GetTimestamp();
			return true;
		}

		internal static bool QueryPerformanceFrequency(out long frequency)
		{
			frequency = Stopwatch.Frequency;
			return true;
		}

		/// <summary>
		/// Reports the free space of the drive that holds the path as clusters of one sector of
		/// 512 bytes.
		/// </summary>
		internal static bool GetDiskFreeSpace(string path, out uint sectorsPerCluster, out uint bytesPerSector,
			out uint numberOfFreeClusters, out uint totalNumberOfClusters)
		{
			sectorsPerCluster = 1;
			bytesPerSector = 512;
			numberOfFreeClusters = totalNumberOfClusters = 0;
			try
			{
				DriveInfo drive = new DriveInfo(Path.GetPathRoot(Path.GetFullPath(path)));
				numberOfFreeClusters = (uint)Math.Min(uint.MaxValue, drive.AvailableFreeSpace / 512);
				totalNumberOfClusters = (uint)Math.Min(uint.MaxValue, drive.TotalSize / 512);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		internal static bool SwitchToThread()
		{
			return Thread.Yield();
		}

		internal static uint timeGetDevCaps(ref TimeCaps timeCaps, uint sizeTimeCaps)
		{
			timeCaps.wPeriodMin = 1;
			timeCaps.wPeriodMax = 1000000;
			return 0;
		}

		internal static uint timeBeginPeriod(uint period)
		{
			return 0;
		}

		internal static uint timeEndPeriod(uint period)
		{
			return 0;
		}

		private static readonly System.Collections.Generic.Dictionary<IntPtr, EventWaitHandle> events =
			new System.Collections.Generic.Dictionary<IntPtr, EventWaitHandle>();

		/// <summary>
		/// Creates an event and returns a handle to it that WaitForSingleObject accepts.
		/// </summary>
		internal static IntPtr CreateEvent(IntPtr eventAttributes, bool manualReset, bool initialState, string name)
		{
			EventWaitHandle waitHandle = new EventWaitHandle(initialState,
				manualReset ? EventResetMode.ManualReset : EventResetMode.AutoReset);
			lock (events)
			{
				events[waitHandle.SafeWaitHandle.DangerousGetHandle()] = waitHandle;
			}

			return waitHandle.SafeWaitHandle.DangerousGetHandle();
		}

		/// <summary>
		/// Waits for the event at most the given milliseconds: 0 when it was set, 0x102 on time-out.
		/// </summary>
		internal static uint WaitForSingleObject(IntPtr handle, uint milliseconds)
		{
			EventWaitHandle waitHandle;
			lock (events)
			{
				events.TryGetValue(handle, out waitHandle);
			}

			if (waitHandle == null)
			{
				Thread.Sleep((int)milliseconds);
				return 0x102;
			}

			return waitHandle.WaitOne((int)milliseconds) ? 0u : 0x102u;
		}

		/// <summary>
		/// Closes a handle that CreateEvent returned.
		/// </summary>
		internal static bool CloseHandle(IntPtr handle)
		{
			EventWaitHandle waitHandle;
			lock (events)
			{
				if (!events.TryGetValue(handle, out waitHandle))
				{
					return false;
				}
				events.Remove(handle);
			}

			waitHandle.Dispose();
			return true;
		}
	}
}

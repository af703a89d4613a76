/*
 * Group G1: names that the presenter parts MonitorControlPresenter.cs, .2 - .7 use for members
 * the model already has; each stands for the member named on its right.
 */
using System;

namespace MonCtrlLib
{
	public partial interface IMonitorControlModel
	{
		int Files { get; set; }
	}

	public partial class MonitorControlModel
	{

		// the folder of the temporary files of the running recording

		// the number of temporary files written so far

		// the buffer files the data on the monitor fills, the data buffer counted as the last one
		// (as GetFileCount counts them for a monitor file)
		public int Files { get => NumberOfFiles + 1; set => NumberOfFiles = value - 1; }
	}
}

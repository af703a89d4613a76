using System;
using System.Collections.Generic;

namespace MonCtrlLib;

/// <summary>
/// Provides the updated monitor state.
/// </summary>
public class MonitorUpdatedEventArgs : EventArgs
{
    /// <summary>
    /// The file names that have been changed, added
    /// or deleted. This can be empty.
    /// </summary>
    public List<string> FileNames { get; set; }

    /// <summary>
    /// The mode in which the file system event
    /// was observed.
    /// </summary>
    public MonitorMode Mode { get; set; }
}

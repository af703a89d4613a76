/*
 * Small static helpers that each cast untyped object arguments to one model, control, collection,
 * file-system, stream or threading type and do exactly one property read, property write or call
 * on it. Because callers pass the monitor model, signals, settings, dialogs, writers and wait
 * handles as object, every helper depends on the caller passing the right runtime type: a wrong
 * type throws InvalidCastException, and null fails on the member access. NoInlining keeps each
 * helper as its own call frame. No helper keeps state; all shared state lives in the model object
 * passed in, such as its buffers, fill indexes, threads, lock and saving event. Call order, such
 * as owning the databuffer lock before ExitMonitor or starting a stored thread once, is left to
 * the callers.
 */
#pragma warning disable CA1822 // Mark members as static
#pragma warning disable CA2213

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.IO.Abstractions;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using Core.Lib.Interface;
using Core.Lib.UserControls.MessageWindowServices;
using Core.Lib.Utils;

namespace MonCtrlLib
{
    public partial class MonitorControlPresenter : IMonitorControlPresenter, IDisposable
    {
        /// <summary>
        /// Both casts run before the setter, so if either argument has the wrong type the model
        /// keeps its old thread; the stored thread is what GetModelDataSavingThread later hands to
        /// StartThread.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetModelDataSavingThread(object model, object thread)
        {
            ((IMonitorControlModel)model).DataSavingThread = (Thread)thread;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetModelDataSavingThread(object model)
        {
            return ((IMonitorControlModel)model).DataSavingThread;
        }

        /// <summary>
        /// Thread.Start throws ThreadStateException on a thread that was already started, so
        /// restarting saving or reading needs a new Thread stored in the model first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void StartThread(object thread)
        {
            ((Thread)thread).Start();
        }

        /// <summary>
        /// Lowers text with culture-independent rules, so results match on every machine, including
        /// Turkish locales where the current-culture rules lower "I" differently; a null string
        /// throws NullReferenceException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ToLowerInvariantText(object text)
        {
            return ((string)text).ToLowerInvariant();
        }

        /// <summary>
        /// Returns the typed ComposerVersion rather than object, so callers can compare or switch
        /// on it without unboxing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ComposerVersion GetModelComposerVersion(object model)
        {
            return ((IMonitorControlModel)model).ComposerVersion;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetModelComposerVersion(object model, ComposerVersion value)
        {
            ((IMonitorControlModel)model).ComposerVersion = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetModelIsDemoOrOffLine(object model)
        {
            return ((IMonitorControlModel)model).IsDemoOrOffLine;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetModelIsDemoOrOffLine(object model, bool value)
        {
            ((IMonitorControlModel)model).IsDemoOrOffLine = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetModelOpcServer(object model)
        {
            return ((IMonitorControlModel)model).OPCServer;
        }

        /// <summary>
        /// The server must implement IServer, because GetServerDrive later casts the same object
        /// back to IServer to look up drives.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetModelOpcServer(object model, object server)
        {
            ((IMonitorControlModel)model).OPCServer = (IServer)server;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetModelLaunchDialog(object model)
        {
            return ((IMonitorControlModel)model).LaunchDialog;
        }

        /// <summary>
        /// The cast targets the concrete LaunchSelectionDialog class, so any other dialog object,
        /// even one with the same members, throws InvalidCastException here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetModelLaunchDialog(object model, object dialog)
        {
            ((IMonitorControlModel)model).LaunchDialog = (LaunchSelectionDialog)dialog;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static MonitorState GetModelMonitorState(object model)
        {
            return ((IMonitorControlModel)model).MonitorState;
        }

        /// <summary>
        /// Delegates to MonitorControl.GetLangString, unlike GetLangStringOf, which calls this
        /// class's own GetLangString; casting a null message to string succeeds, so null is passed
        /// on as null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetMonitorControlLangString(object message)
        {
            return MonitorControl.GetLangString((string)message);
        }

        /// <summary>
        /// Result is a WPF MessageBoxResult even though the surrounding controls are Windows Forms,
        /// so compare it with System.Windows.MessageBoxResult values, not
        /// System.Windows.Forms.DialogResult.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Windows.MessageBoxResult GetMessageWindowResult(object messageWindow)
        {
            return ((IMessageWindowService)messageWindow).Result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetModelMonitorState(object model, MonitorState value)
        {
            ((IMonitorControlModel)model).MonitorState = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetModelPauseDataReading(object model)
        {
            return ((IMonitorControlModel)model).PauseDataReading;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetModelPauseDataReading(object model, bool value)
        {
            ((IMonitorControlModel)model).PauseDataReading = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetModelIfApplicationIsShuttingDown(object model, bool value)
        {
            ((IMonitorControlModel)model).IfApplicationIsShuttingDown = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetModelDataSavingEvent(object model)
        {
            return ((IMonitorControlModel)model).DataSavingEvent;
        }

        /// <summary>
        /// Set returns true when the handle was signalled; a thread blocked in WaitForHandle on the
        /// same handle, such as the model's DataSavingEvent, is then released.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool SetEvent(object waitHandle)
        {
            return ((EventWaitHandle)waitHandle).Set();
        }

        /// <summary>
        /// Zero gives up the rest of the time slice, -1 sleeps forever, and any other negative
        /// value throws ArgumentOutOfRangeException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SleepThread(int milliseconds)
        {
            Thread.Sleep(milliseconds);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetModelDataReadingThread(object model)
        {
            return ((IMonitorControlModel)model).DataReadingThread;
        }

        /// <summary>
        /// Abort raises ThreadAbortException inside the target thread, whose finally blocks still
        /// run; returning from Abort does not guarantee the thread has ended, so a caller that
        /// needs it gone must wait separately.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AbortThread(object thread)
        {
            ((Thread)thread).Abort();
        }

        /// <summary>
        /// The object only has to implement IMonitorControl here, but InvalidateControl casts a
        /// control to the Windows Forms Control class, so an object used with both must be a real
        /// Control.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlVisible(object control, bool value)
        {
            ((IMonitorControl)control).Visible = value;
        }

        /// <summary>
        /// SizeChanging is an int, not a flag, so callers can store any count or state value in it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetModelSizeChanging(object model)
        {
            return ((IMonitorControlModel)model).SizeChanging;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetModelSizeChanging(object model, int value)
        {
            ((IMonitorControlModel)model).SizeChanging = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetModelIsComposerReadyToRun(object model, bool value)
        {
            ((IMonitorControlModel)model).IsComposerReadyToRun = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLangStringOf(object message)
        {
            return GetLangString((string)message);
        }

        /// <summary>
        /// string.Concat treats null parts as empty, so ConcatThree("a", null, "b") gives "ab";
        /// only a part that is not a string fails, with InvalidCastException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatThree(object first, object second, object third)
        {
            return string.Concat((string)first, (string)second, (string)third);
        }

        /// <summary>
        /// The message must already be a string; nothing is formatted or concatenated here before
        /// it reaches Warn.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WarnLogger(object logger, object message)
        {
            ((ICustomLogger)logger).Warn((string)message);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetModelIsLocked(object model, bool value)
        {
            ((IMonitorControlModel)model).IsLocked = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetModelIsLocked(object model)
        {
            return ((IMonitorControlModel)model).IsLocked;
        }

        /// <summary>
        /// Channel and Node from one signal are the pair that GetServerDrive expects, with node as
        /// the first argument and channel as the second.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetSignalChannel(object signal)
        {
            return ((ISignal)signal).Channel;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetSignalNode(object signal)
        {
            return ((ISignal)signal).Node;
        }

        /// <summary>
        /// Returns whatever IServer.GetDrive gives for that node and channel, untyped, so the
        /// caller casts it to the drive type it uses.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetServerDrive(object server, int node, int channel)
        {
            return ((IServer)server).GetDrive(node, channel);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetModelMonitorMode(object model, MonitorMode value)
        {
            ((IMonitorControlModel)model).MonitorMode = value;
        }

        /// <summary>
        /// RemoveAt shifts every later signal down one place: removing index 1 from [A, B, C]
        /// leaves [A, C] with C now at index 1, so indexes taken before the call go stale; an index
        /// outside 0 to Count-1 throws ArgumentOutOfRangeException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RemoveSignalAt(object signals, int index)
        {
            ((List<ISignal>)signals).RemoveAt(index);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetModelSignalToRemove(object model)
        {
            return ((IMonitorControlModel)model).SignalToRemove;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetModelCheckBoxShowSignal(object model)
        {
            return ((IMonitorControlModel)model).CheckBoxShowSignal;
        }

        /// <summary>
        /// The model's check boxes, such as CheckBoxShowSignal and CheckBoxScaleValue, come back as
        /// object and are passed here to read their state.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetCheckBoxChecked(object checkBox)
        {
            return ((CheckBox)checkBox).Checked;
        }

        /// <summary>
        /// Setting Checked raises CheckedChanged only when the value actually changes, so writing
        /// the current value triggers no handlers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCheckBoxChecked(object checkBox, bool value)
        {
            ((CheckBox)checkBox).Checked = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetModelCheckBoxScaleValue(object model)
        {
            return ((IMonitorControlModel)model).CheckBoxScaleValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetSignalCount(object signals)
        {
            return ((List<ISignal>)signals).Count;
        }

        /// <summary>
        /// Clear empties the list but keeps its capacity, and every other reference to the same
        /// list sees it empty at once.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearArithmeticSignals(object arithmeticSignals)
        {
            ((List<IArithmeticSignal>)arithmeticSignals).Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetControlPanelActiveSignal(object control)
        {
            return ((IMonitorControl)control).PanelActiveSignal;
        }

        /// <summary>
        /// Invalidate only marks the control for repainting; the paint happens later when the
        /// control's message loop processes it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InvalidateControl(object control)
        {
            ((Control)control).Invalidate();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetModelFileDirectory(object model)
        {
            return ((IMonitorControlModel)model).FileDirectory;
        }

        /// <summary>
        /// Exists is cached when the info object is created or last refreshed, so a file created or
        /// deleted afterwards is not reflected until Refresh is called.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool FileSystemInfoExists(object info)
        {
            return ((FileSystemInfo)info).Exists;
        }

        /// <summary>
        /// Length is in bytes and throws FileNotFoundException for a file that does not exist, so
        /// callers check FileSystemInfoExists first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static long GetFileLength(object fileInfo)
        {
            return ((FileInfo)fileInfo).Length;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetExceptionMessage(object exception)
        {
            return ((Exception)exception).Message;
        }

        /// <summary>
        /// Like ConcatThree, null parts count as empty strings.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatFour(object first, object second, object third, object fourth)
        {
            return string.Concat((string)first, (string)second, (string)third, (string)fourth);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetModelNumberOfFiles(object model)
        {
            return ((IMonitorControlModel)model).NumberOfFiles;
        }

        /// <summary>
        /// The display buffer's fill index and data counter are separate model values; resetting
        /// one leaves the other unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetModelDisplayBufferFillIndex(object model, int value)
        {
            ((IMonitorControlModel)model).DisplayBufferFillIndex = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetModelDisplayBufferDataCounter(object model, int value)
        {
            ((IMonitorControlModel)model).DisplayBufferDataCounter = value;
        }

        /// <summary>
        /// TimeScaleLength is read from the style object, not from the model or settings.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetStyleTimeScaleLength(object style)
        {
            return ((IMonCtrlStyle)style).TimeScaleLength;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetModelMonitorSettings(object model)
        {
            return ((IMonitorControlModel)model).MonitorSettings;
        }

        /// <summary>
        /// SampleInterval comes from the monitor settings object returned by
        /// GetModelMonitorSettings.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetSettingSampleInterval(object setting)
        {
            return ((IMonitorSetting)setting).SampleInterval;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetModelDisplayBufferLen(object model, int value)
        {
            ((IMonitorControlModel)model).DisplayBufferLen = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetArithmeticSignalCount(object arithmeticSignals)
        {
            return ((List<IArithmeticSignal>)arithmeticSignals).Count;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetModelDisplayBufferLen(object model)
        {
            return ((IMonitorControlModel)model).DisplayBufferLen;
        }

        /// <summary>
        /// The display buffer must be a rectangular double[,]; a jagged double[][] throws
        /// InvalidCastException here, while SetModelDataBuffer requires the jagged form instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetModelDisplayBuffer(object model, object buffer)
        {
            ((IMonitorControlModel)model).DisplayBuffer = (double[,])buffer;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetModelDisplayBuffer(object model)
        {
            return ((IMonitorControlModel)model).DisplayBuffer;
        }

        /// <summary>
        /// GetUpperBound returns the last valid index of a dimension, which is its length minus
        /// one: for a double[3,500], dimension 0 gives 2 and dimension 1 gives 499; an empty
        /// dimension gives -1 and a dimension that does not exist throws IndexOutOfRangeException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetArrayUpperBound(object array, int dimension)
        {
            return ((Array)array).GetUpperBound(dimension);
        }

        /// <summary>
        /// Clear removes the inner lists from the outer list without emptying them, so anything
        /// still holding an inner list keeps its values.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearValueLists(object valueLists)
        {
            ((List<List<double>>)valueLists).Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetModelDataBufferFillIndex(object model, int value)
        {
            ((IMonitorControlModel)model).DataBufferFillIndex = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetModelMaxNumberOfSignals(object model)
        {
            return ((IMonitorControlModel)model).MaxNumberOfSignals;
        }

        /// <summary>
        /// Unlike the display buffer, the data buffer is jagged, one double[] per row, so rows may
        /// have different lengths.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetModelDataBuffer(object model, object buffer)
        {
            ((IMonitorControlModel)model).DataBuffer = (double[][])buffer;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetModelNumberOfFiles(object model, int value)
        {
            ((IMonitorControlModel)model).NumberOfFiles = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetModelDataBuffer(object model)
        {
            return ((IMonitorControlModel)model).DataBuffer;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFileSystemDirectory(object fileSystem)
        {
            return ((IFileSystem)fileSystem).Directory;
        }

        /// <summary>
        /// CreateDirectory creates every missing parent folder and does not fail when the folder
        /// already exists; either way it returns the info for that folder.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateDirectory(object directory, object path)
        {
            return ((DirectoryBase)directory).CreateDirectory((string)path);
        }

        /// <summary>
        /// Joins every element of a string array in order, with null elements as empty; an object[]
        /// holding strings still fails the cast to string[].
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatAll(object parts)
        {
            return string.Concat((string[])parts);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetModelFileDirectory(object model, object path)
        {
            ((IMonitorControlModel)model).FileDirectory = (string)path;
        }

        /// <summary>
        /// DateTime.Now is local time with Kind set to Local, so it can jump when daylight saving
        /// time starts or ends.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DateTime GetNow()
        {
            return DateTime.Now;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatTwo(object first, object second)
        {
            return string.Concat((string)first, (string)second);
        }

        /// <summary>
        /// Exists returns false rather than throwing for null, empty or invalid paths, and also
        /// false when the path names a file instead of a folder.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool DirectoryExists(object directory, object path)
        {
            return ((DirectoryBase)directory).Exists((string)path);
        }

        /// <summary>
        /// Whitespace counts as text here, so "  " returns false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsNullOrEmptyText(object text)
        {
            return string.IsNullOrEmpty((string)text);
        }

        /// <summary>
        /// With recursive false, deleting a folder that still holds files or subfolders throws
        /// IOException; with true, all its contents are removed as well.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DeleteDirectory(object directory, object path, bool recursive)
        {
            ((DirectoryBase)directory).Delete((string)path, recursive);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSettingPathOfTemporaryFiles(object setting)
        {
            return ((IMonitorSetting)setting).PathOfTemporaryFiles;
        }

        /// <summary>
        /// GetDirectories returns the full paths of the immediate subfolders only, without
        /// descending further, and throws DirectoryNotFoundException when the folder is missing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDirectories(object directory, object path)
        {
            return ((DirectoryBase)directory).GetDirectories((string)path);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetModelRemoveDirectoryInUse(object model)
        {
            return ((IMonitorControlModel)model).RemoveDirectoryInUse;
        }

        /// <summary>
        /// The != operator compares strings ordinally and case-sensitively, so "Data" and "data"
        /// differ unless both are lowered first, for example with ToLowerInvariantText; two nulls
        /// do not differ, but null and "" do.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool TextDiffers(object first, object second)
        {
            return (string)first != (string)second;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetModelRemoveDirectoryInUse(object model, bool value)
        {
            ((IMonitorControlModel)model).RemoveDirectoryInUse = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDialogAbortPossible(object dialog, bool value)
        {
            ((IDialogWait)dialog).AbortPossible = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDialogInfoMessage(object dialog, object message)
        {
            ((IDialogWait)dialog).InfoMessage = (string)message;
        }

        /// <summary>
        /// The start argument must be a ThreadStart delegate; an Action or other delegate with the
        /// same signature throws InvalidCastException rather than being converted.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ShowDialogModeless(object dialog, object start)
        {
            ((IDialogWait)dialog).ShowModeless((ThreadStart)start);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeObject(object disposable)
        {
            ((IDisposable)disposable).Dispose();
        }

        /// <summary>
        /// The returned object is the lock that guards the data buffer; a thread that entered it
        /// with Monitor releases it through ExitMonitor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetModelDatabufferLock(object model)
        {
            return ((IMonitorControlModel)model).DatabufferLock;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetModelDataBufferFillIndex(object model)
        {
            return ((IMonitorControlModel)model).DataBufferFillIndex;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetModelAlarmedSignal(object model)
        {
            return ((IMonitorControlModel)model).AlarmedSignal;
        }

        /// <summary>
        /// The low and high alarm limits are read separately, so a caller checks a value against
        /// each one itself.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetSignalAlarmLimitLow(object signal)
        {
            return ((ISignal)signal).AlarmLimitLow;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetSignalAlarmLimitHigh(object signal)
        {
            return ((ISignal)signal).AlarmLimitHigh;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetModelAlarmedSignal(object model, int value)
        {
            ((IMonitorControlModel)model).AlarmedSignal = value;
        }

        /// <summary>
        /// The free space is computed by the setting object on each call, so repeated calls can
        /// return different values while files are being written.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static long GetSettingFreeDiskSpaceMB(object setting)
        {
            return ((IMonitorSetting)setting).GetFreeDiskSpaceForTemporaryFilesMB();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetSettingMinimumFreeDiskSpace(object setting)
        {
            return ((IMonitorSetting)setting).MinimumFreeDiskSpace;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetValueListCount(object valueLists)
        {
            return ((List<List<double>>)valueLists).Count;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetModelFreeDiskSpaceAlarm(object model, bool value)
        {
            ((IMonitorControlModel)model).FreeDiskSpaceAlarm = value;
        }

        /// <summary>
        /// Monitor.Exit throws SynchronizationLockException when the calling thread does not hold
        /// the lock, so it must run on the thread that entered, once per entry: a lock entered
        /// twice by one thread needs two exits.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ExitMonitor(object lockObject)
        {
            Monitor.Exit(lockObject);
        }

        /// <summary>
        /// WaitOne without a timeout blocks until the handle is signalled, for example by SetEvent,
        /// and then returns true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool WaitForHandle(object waitHandle)
        {
            return ((WaitHandle)waitHandle).WaitOne();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetModelIfApplicationIsShuttingDown(object model)
        {
            return ((IMonitorControlModel)model).IfApplicationIsShuttingDown;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFileSystemFile(object fileSystem)
        {
            return ((IFileSystem)fileSystem).File;
        }

        /// <summary>
        /// Exists returns false instead of throwing for null, invalid or inaccessible paths, so
        /// false does not prove the file is absent.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool FileExists(object file, object path)
        {
            return ((FileBase)file).Exists((string)path);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DeleteFile(object file, object path)
        {
            ((FileBase)file).Delete((string)path);
        }

        /// <summary>
        /// A double is written as 8 bytes, so writing 1000 values adds 8000 bytes to the stream.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WriteDouble(object writer, double value)
        {
            ((BinaryWriter)writer).Write(value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetValueCount(object values)
        {
            return ((List<double>)values).Count;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearValues(object values)
        {
            ((List<double>)values).Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetModelLevelToConvertInto(object model)
        {
            return ((IMonitorControlModel)model).LevelToConvertInto;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDialogProgress(object dialog, int value)
        {
            ((IDialogWait)dialog).Progress = value;
        }

        /// <summary>
        /// Opens through the static System.IO.File, not the IFileSystem abstraction used by the
        /// directory helpers; the returned FileStream belongs to the caller, who must close or
        /// dispose it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object OpenFile(object path, FileMode mode, FileAccess access)
        {
            return File.Open((string)path, mode, access);
        }

        /// <summary>
        /// Close flushes any buffered bytes and also closes the stream the writer wraps.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CloseWriter(object writer)
        {
            ((BinaryWriter)writer).Close();
        }

        /// <summary>
        /// Without an explicit access value, File.Open uses ReadWrite for every mode except Append,
        /// which opens with Write only.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object OpenFileWithMode(object path, FileMode mode)
        {
            return File.Open((string)path, mode);
        }
    }
}

/*
 * Thin static adapters that each take arguments typed as object, cast them to a concrete model,
 * style, control, server, dialog or collection type, and forward exactly one property read,
 * property write or method call. The untyped parameters push all type checking to run time: a
 * wrong type throws InvalidCastException at the cast, and a null argument usually passes the cast
 * and then throws NullReferenceException at the member access. The helpers hold no state of their
 * own. All shared state lives in the model, controls, server and dialogs the caller passes in, so
 * any required call order is the caller's responsibility.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using System.IO.Abstractions;
using Core.Lib;
using Core.Lib.BaseClass;
using Core.Lib.Interface;
using Core.Lib.Utils;


namespace MonCtrlLib
{
	public partial class MonitorControlPresenter : IMonitorControlPresenter, System.IDisposable
	{
			/// <summary>
			/// The model must implement IMonitorControlModel; every model helper below follows the
			/// same cast rule.
			/// </summary>
			internal static int GetCursorSelected(object model)
			{
				return ((IMonitorControlModel) model). CursorSelected; 
			}
			/// <summary>
			/// The active and inactive handle colors come from the same style object, so callers
			/// choose between them by cursor state.
			/// </summary>
			internal static Color GetCursorActiveHandleColor(object style)
			{
				return ((IMonCtrlStyle) style). CursorActiveHandleColor; 
			}
			/// <summary>
			/// The points argument must be an actual Point[] array; a List&lt;Point&gt; or object[]
			/// fails the cast even if it holds points.
			/// </summary>
			internal static void FillPolygon(object graphics, object brush, object points)
			{
				((System.Drawing.Graphics) graphics). FillPolygon((System.Drawing.Brush) brush, (System.Drawing.Point[]) points); 
			}
			internal static Color GetCursorHandleColor(object style)
			{
				return ((IMonCtrlStyle) style). CursorHandleColor; 
			}
			/// <summary>
			/// While Capture is true the control keeps receiving mouse messages after the pointer
			/// leaves its bounds, until it is set false or capture is lost.
			/// </summary>
			internal static void SetCapture(object control, bool capture)
			{
				((System.Windows.Forms.Control) control). Capture = capture; 
			}
			internal static void SetCursorSelected(object model, int value)
			{
				((IMonitorControlModel) model). CursorSelected = value; 
			}
			/// <summary>
			/// Control.MousePosition is in screen coordinates and must go through PointToClient
			/// before it is compared with positions on the control; with the client origin at
			/// screen (100, 50), screen (130, 70) becomes client (30, 20).
			/// </summary>
			internal static Point GetMousePosition()
			{
				return Control.MousePosition; 
			}
			internal static Point PointToClient(object control, Point point)
			{
				return ((System.Windows.Forms.Control) control). PointToClient(point); 
			}
			/// <summary>
			/// Math.Abs(int.MinValue) throws OverflowException because +2147483648 does not fit in
			/// an int; every other input returns a non-negative value.
			/// </summary>
			internal static int Abs(int value)
			{
				return Math.Abs(value); 
			}
			/// <summary>
			/// The cursors are returned as object so they can be passed straight to
			/// SetControlCursor, which casts them back to Cursor.
			/// </summary>
			internal static object GetNoMoveHorizCursor()
			{
				return Cursors.NoMoveHoriz; 
			}
			internal static object GetDefaultCursor()
			{
				return Cursors.Default; 
			}
			/// <summary>
			/// This Old* getter and the matching getters and setters below only move the stored
			/// seconds and pixel values for the left and right cursors; any pairing between a
			/// seconds value and a pixel value is kept by the callers.
			/// </summary>
			internal static double GetOldSecondsLeft(object model)
			{
				return ((IMonitorControlModel) model). OldSecondsLeft; 
			}
			internal static int GetOldCursorLeft(object model)
			{
				return ((IMonitorControlModel) model). OldCursorLeft; 
			}
			internal static void SetLabelBorderStyle(object label, BorderStyle borderStyle)
			{
				((System.Windows.Forms.Label) label). BorderStyle = borderStyle; 
			}
			internal static double GetOldSecondsRight(object model)
			{
				return ((IMonitorControlModel) model). OldSecondsRight; 
			}
			internal static int GetOldCursorRight(object model)
			{
				return ((IMonitorControlModel) model). OldCursorRight; 
			}
			internal static void SetOldSecondsLeft(object model, double value)
			{
				((IMonitorControlModel) model). OldSecondsLeft = value; 
			}
			internal static void SetOldSecondsRight(object model, double value)
			{
				((IMonitorControlModel) model). OldSecondsRight = value; 
			}
			internal static void SetOldCursorLeft(object model, int value)
			{
				((IMonitorControlModel) model). OldCursorLeft = value; 
			}
			internal static void SetOldCursorRight(object model, int value)
			{
				((IMonitorControlModel) model). OldCursorRight = value; 
			}
			internal static object GetModelDriveOfSignals(object model)
			{
				return ((IMonitorControlModel) model). DriveOfSignals; 
			}
			/// <summary>
			/// The drive must implement IDeviceDrive; a null drive passes the cast and is stored as
			/// null.
			/// </summary>
			internal static void SetModelDriveOfSignals(object model, object drive)
			{
				((IMonitorControlModel) model). DriveOfSignals = (Core.Lib.Interface.IDeviceDrive) drive; 
			}
			internal static bool IsControlEnabled(object control)
			{
				return ((System.Windows.Forms.Control) control). Enabled; 
			}
			internal static void UpdateArithmeticSignals(object dialog)
			{
				((IDialogArithmeticSignals) dialog). UpdateSignals(); 
			}
			/// <summary>
			/// Modal: this blocks until the dialog closes, then returns its DialogResult.
			/// </summary>
			internal static DialogResult ShowArithmeticSignalsDialog(object dialog)
			{
				return ((IDialogArithmeticSignals) dialog). ShowDialog(); 
			}
			/// <summary>
			/// The item names must be a string[]; a List&lt;string&gt; fails the cast. The server's
			/// bool result is returned unchanged.
			/// </summary>
			internal static bool StopMonitoring(object server, object itemNames)
			{
				return ((Core.Lib.Interface.IServer) server). StopMonitoring((string[]) itemNames); 
			}
			internal static void ResumePollingItems(object server)
			{
				((Core.Lib.Interface.IServer) server). ResumePollingItems(); 
			}
			/// <summary>
			/// Cursor.Position uses screen coordinates, like GetMousePosition, and
			/// SetCursorPosition moves the pointer itself.
			/// </summary>
			internal static Point GetCursorPosition()
			{
				return Cursor.Position; 
			}
			internal static object GetWaitCursor()
			{
				return Cursors.WaitCursor; 
			}
			internal static void SetControlCursor(object control, object cursor)
			{
				((IMonitorControl) control). Cursor = (System.Windows.Forms.Cursor) cursor; 
			}
			internal static void SetCursorPosition(Point position)
			{
				Cursor.Position = position; 
			}
			/// <summary>
			/// Application.DoEvents processes every queued window message before it returns, so
			/// event handlers, including this presenter's own, can run re-entrantly in the middle
			/// of the caller's work.
			/// </summary>
			internal static void DoEvents()
			{
				Application.DoEvents(); 
			}
			internal static void ResetZoom(object dialog)
			{
				((IDialogZoom) dialog). ResetZoom(); 
			}
			internal static object GetAppParameterDto(object signal)
			{
				return ((ISignal) signal). AppParameterDto; 
			}
			/// <summary>
			/// A null text passes the string cast, and string.IsNullOrWhiteSpace returns true for
			/// it, as it does for "" and "   "; a non-string argument throws InvalidCastException.
			/// </summary>
			internal static bool IsNullOrWhiteSpace(object text)
			{
				return string.IsNullOrWhiteSpace((string) text); 
			}
			internal static void StopPollingItems(object server)
			{
				((Core.Lib.Interface.IServer) server). StopPollingItems(); 
			}
			/// <summary>
			/// The parameter must be an AppParameterDTO or a derived type; Area and Offset are
			/// unsigned.
			/// </summary>
			internal static uint GetArea(object parameter)
			{
				return ((Core.Lib.BaseClass.AppParameterDTO) parameter). Area; 
			}
			internal static uint GetOffset(object parameter)
			{
				return ((Core.Lib.BaseClass.AppParameterDTO) parameter). Offset; 
			}
			internal static object GetOpcAddress(object parameter)
			{
				return ((Core.Lib.BaseClass.AppParameterDTO) parameter). OpcAddress; 
			}
			internal static bool ClearItemsFromMonitoring(object server)
			{
				return ((Core.Lib.Interface.IServer) server). ClearItemsFromMonitoring(); 
			}
			/// <summary>
			/// This returns -1 when the character is absent. For "ab:cd" and ':' it returns 2, so
			/// Substring(text, 0, 2) gives "ab" and Substring(text, 3) gives "cd".
			/// </summary>
			internal static int IndexOf(object text, char character)
			{
				return ((string) text). IndexOf(character); 
			}
			/// <summary>
			/// Substring throws ArgumentOutOfRangeException when startIndex is negative or
			/// startIndex plus length runs past the end, for example a length of -1 taken from
			/// IndexOf's not-found result.
			/// </summary>
			internal static object Substring(object text, int startIndex, int length)
			{
				return ((string) text). Substring(startIndex, length); 
			}
			internal static object Substring(object text, int startIndex)
			{
				return ((string) text). Substring(startIndex); 
			}
			/// <summary>
			/// The cast requires exactly List&lt;DataLoggerSignal&gt;; an array or any other IList
			/// fails it.
			/// </summary>
			internal static int GetLoggerSignalCount(object signals)
			{
				return ((System.Collections.Generic.List<Core.Lib.BaseClass.DataLoggerSignal>) signals). Count; 
			}
			internal static bool GetUseAutoInterval(object setting)
			{
				return ((IMonitorSetting) setting). UseAutoInterval; 
			}
			/// <summary>
			/// As above, only a List&lt;uint&gt; passes this cast.
			/// </summary>
			internal static int GetUIntListCount(object list)
			{
				return ((System.Collections.Generic.List<uint>) list). Count; 
			}
			/// <summary>
			/// This setter and the two that follow only change fields on the configuration object;
			/// none of them calls anything on a data logger.
			/// </summary>
			internal static void SetTimeLevel(object configuration, uint timeLevel)
			{
				((Core.Lib.BaseClass.DataloggerConfiguration) configuration). TimeLevel = timeLevel; 
			}
			internal static void SetMultiplier(object configuration, ushort multiplier)
			{
				((Core.Lib.BaseClass.DataloggerConfiguration) configuration). Multiplier = multiplier; 
			}
			internal static void SetMode(object configuration, ushort mode)
			{
				((Core.Lib.BaseClass.DataloggerConfiguration) configuration). Mode = mode; 
			}
			/// <summary>
			/// The node and command are forwarded as given, and the int status comes back from
			/// DataLogger unchanged.
			/// </summary>
			internal static int WriteDataLoggerCommand(object dataLogger, ushort node, Core.Lib.BaseClass.DataloggerCommand command)
			{
				return ((Core.Lib.BaseClass.DataLogger) dataLogger). WriteDataLoggerCommand(node, command); 
			}
			internal static bool AddItemsToMonitoring(object server, object itemNames)
			{
				return ((Core.Lib.Interface.IServer) server). AddItemsToMonitoring((string[]) itemNames); 
			}
			internal static void SetAlarmLimitHigh(object signal, double value)
			{
				((ISignal) signal). AlarmLimitHigh = value; 
			}
			internal static void SetAlarmLimitLow(object signal, double value)
			{
				((ISignal) signal). AlarmLimitLow = value; 
			}
			internal static void SetDisplayFormat(object signal, DisplayFormat value)
			{
				((ISignal) signal). DisplayFormat = value; 
			}
			internal static void SetMaxValue(object signal, double value)
			{
				((ISignal) signal). MaxValue = value; 
			}
			internal static void SetMinValue(object signal, double value)
			{
				((ISignal) signal). MinValue = value; 
			}
			internal static void SetMask(object signal, uint value)
			{
				((ISignal) signal). Mask = value; 
			}
			/// <summary>
			/// The pen must implement IChartPen; null passes the cast and is stored.
			/// </summary>
			internal static void SetSignalPen(object signal, object pen)
			{
				((ISignal) signal). SignalPen = (IChartPen) pen; 
			}
			/// <summary>
			/// The operand signals are assigned without checks, so null or the same signal for both
			/// A and B is accepted.
			/// </summary>
			internal static void SetSignalA(object arithmeticSignal, object signal)
			{
				((IArithmeticSignal) arithmeticSignal). SignalA = (ISignal) signal; 
			}
			internal static void SetSignalB(object arithmeticSignal, object signal)
			{
				((IArithmeticSignal) arithmeticSignal). SignalB = (ISignal) signal; 
			}
			internal static bool GetLoggerDataSaved(object model)
			{
				return ((IMonitorControlModel) model). LoggerDataSaved; 
			}
			internal static void SelectPropertyGrid(object dialog, object style)
			{
				((IDialogChartSetting) dialog). SelectPropertyGrid((IMonCtrlStyle) style); 
			}
			internal static void SetChartSettingMonitorControl(object dialog, object monitorControl)
			{
				((IDialogChartSetting) dialog). SetMonitorControl((IMonitorControl) monitorControl); 
			}
			internal static DialogResult ShowChartSettingDialog(object dialog)
			{
				return ((IDialogChartSetting) dialog). ShowDialog(); 
			}
			internal static int GetDriveNode(object signal)
			{
				return ((ISignal) signal). DriveNode; 
			}
			/// <summary>
			/// The server must implement IAuthenticatedServer, which is a different interface from
			/// the IServer that the monitoring helpers use; a server that implements only IServer
			/// fails this cast.
			/// </summary>
			internal static bool IsUserAuthenticated(object server, int node, int level)
			{
				return ((Core.Lib.Interface.IAuthenticatedServer) server). IsUserAuthenticated(node, level); 
			}
			internal static void SetMonitorSettingsMonitorControl(object dialog, object monitorControl)
			{
				((IDialogMonitorSettings) dialog). SetMonitorControl((IMonitorControl) monitorControl); 
			}
			internal static DialogResult ShowMonitorSettingsDialog(object dialog)
			{
				return ((IDialogMonitorSettings) dialog). ShowDialog(); 
			}
			internal static object GetTextBoxLevel(object monitorControl)
			{
				return ((IMonitorControl) monitorControl). TextBoxLevel; 
			}
			/// <summary>
			/// SelectedIndex is -1 when nothing is selected.
			/// </summary>
			internal static int GetSelectedIndex(object listControl)
			{
				return ((System.Windows.Forms.ListControl) listControl). SelectedIndex; 
			}
			internal static bool GetAlignmentRunning(object model)
			{
				return ((IMonitorControlModel) model). AlignmentRunning; 
			}
			internal static Color GetWhiteSmoke()
			{
				return Color.WhiteSmoke; 
			}
			internal static void SetAutoScale(object model, bool value)
			{
				((IMonitorControlModel) model). AutoScale = value; 
			}
			internal static object GetComboZoomY(object dialog)
			{
				return ((IDialogZoom) dialog). ComboZoomY; 
			}
			internal static Color GetLimeGreen()
			{
				return Color.LimeGreen; 
			}
			/// <summary>
			/// The shared Instance is returned as object; GetComposerDocuments casts it back to
			/// ApplicationFoldersProvider.
			/// </summary>
			internal static object GetFoldersProvider()
			{
				return ApplicationFoldersProvider.Instance; 
			}
			internal static object GetComposerDocuments(object foldersProvider)
			{
				return ((Core.Lib.Utils.ApplicationFoldersProvider) foldersProvider). ComposerDocuments; 
			}
			/// <summary>
			/// The path object must derive from PathBase from System.IO.Abstractions, so a mock
			/// file system can be used in place of the real one; joining "C:\Docs" and "chart.csv"
			/// gives "C:\Docs\chart.csv".
			/// </summary>
			internal static object CombinePath(object path, object first, object second)
			{
				return ((System.IO.Abstractions.PathBase) path). Combine((string) first, (string) second); 
			}
			/// <summary>
			/// Math.Ceiling rounds toward positive infinity: 2.1 becomes 3, -2.1 becomes -2, and
			/// 3.0 stays 3.
			/// </summary>
			internal static double Ceiling(double value)
			{
				return Math.Ceiling(value); 
			}
			internal static object GetNumericSignals(object model)
			{
				return ((IMonitorControlModel) model). NumericSignals; 
			}
			/// <summary>
			/// The argument must derive from System.ComponentModel.Component; after Dispose the
			/// component should not be used again.
			/// </summary>
			internal static void DisposeComponent(object component)
			{
				((System.ComponentModel.Component) component). Dispose(); 
			}
			internal static void SetNumericSignals(object model, object signals)
			{
				((IMonitorControlModel) model). NumericSignals = (NumericSignalList) signals; 
			}
			/// <summary>
			/// Top is measured in the parent's client coordinates, not screen coordinates.
			/// </summary>
			internal static int GetTop(object control)
			{
				return ((System.Windows.Forms.Control) control). Top; 
			}
			internal static object GetListViewSignals(object signals)
			{
				return ((NumericSignalList) signals). ListViewSignals; 
			}
			internal static object GetColumns(object listView)
			{
				return ((System.Windows.Forms.ListView) listView). Columns; 
			}
			/// <summary>
			/// This returns the new ColumnHeader as object; the width is in pixels and the
			/// alignment applies to the whole column.
			/// </summary>
			internal static object AddColumn(object columns, object text, int width, HorizontalAlignment alignment)
			{
				return ((System.Windows.Forms.ListView.ColumnHeaderCollection) columns). Add((string) text, width, alignment); 
			}
			/// <summary>
			/// This returns the newly appended ListViewSubItem so the caller can keep it and update
			/// its text later.
			/// </summary>
			internal static object AddSubItem(object subItems, object text)
			{
				return ((System.Windows.Forms.ListViewItem.ListViewSubItemCollection) subItems). Add((string) text); 
			}
			internal static void SetSubItemText(object subItem, object text)
			{
				((System.Windows.Forms.ListViewItem.ListViewSubItem) subItem). Text = (string) text; 
			}
			internal static object GetSubItemText(object subItem)
			{
				return ((System.Windows.Forms.ListViewItem.ListViewSubItem) subItem). Text; 
			}
			/// <summary>
			/// The new items must be a ListViewItem[]; AddRange inserts them as one batch.
			/// </summary>
			internal static void AddListViewItems(object items, object newItems)
			{
				((System.Windows.Forms.ListView.ListViewItemCollection) items). AddRange((System.Windows.Forms.ListViewItem[]) newItems); 
			}
			/// <summary>
			/// A filter is made of "description|pattern" pairs, such as "CSV files|*.csv|All
			/// files|*.*"; a malformed string throws ArgumentException when it is set.
			/// </summary>
			internal static void SetFilter(object fileDialog, object filter)
			{
				((System.Windows.Forms.FileDialog) fileDialog). Filter = (string) filter; 
			}
			internal static void SetDialogTitle(object fileDialog, object title)
			{
				((System.Windows.Forms.FileDialog) fileDialog). Title = (string) title; 
			}
			internal static object GetFilePath(object model)
			{
				return ((IMonitorControlModel) model). FilePath; 
			}
			internal static void SetInitialDirectory(object fileDialog, object directory)
			{
				((System.Windows.Forms.FileDialog) fileDialog). InitialDirectory = (string) directory; 
			}
			/// <summary>
			/// This accepts any CommonDialog, so the same helper serves both open and save dialogs;
			/// it blocks until the dialog is closed.
			/// </summary>
			internal static DialogResult ShowCommonDialog(object dialog)
			{
				return ((System.Windows.Forms.CommonDialog) dialog). ShowDialog(); 
			}
			internal static object GetFileName(object fileDialog)
			{
				return ((System.Windows.Forms.FileDialog) fileDialog). FileName; 
			}
			internal static void LogInfo(object logger, object message)
			{
				((Core.Lib.Interface.ICustomLogger) logger). Info((string) message); 
			}
			/// <summary>
			/// Modal: the returned DialogResult identifies the button the user pressed.
			/// </summary>
			internal static DialogResult ShowMessageBox(object text, object caption, MessageBoxButtons buttons, MessageBoxIcon icon)
			{
				return MessageBox.Show((string) text, (string) caption, buttons, icon); 
			}
			internal static void SetLoggerDataSaved(object model, bool value)
			{
				((IMonitorControlModel) model). LoggerDataSaved = value; 
			}
			internal static void SetFreezeMonitor(object model, bool value)
			{
				((IMonitorControlModel) model). FreezeMonitor = value; 
			}
			/// <summary>
			/// The effect set during DragEnter or DragOver decides the cursor shown and whether a
			/// drop is allowed; DragDropEffects.None refuses the drop.
			/// </summary>
			internal static void SetDragEffect(object dragEventArgs, DragDropEffects effect)
			{
				((System.Windows.Forms.DragEventArgs) dragEventArgs). Effect = effect; 
			}
			internal static object GetDragData(object dragEventArgs)
			{
				return ((System.Windows.Forms.DragEventArgs) dragEventArgs). Data; 
			}
			/// <summary>
			/// The overload without autoConvert also reports formats the data can be converted to;
			/// passing autoConvert false matches only the exact format.
			/// </summary>
			internal static bool GetDataPresent(object data, object format)
			{
				return ((System.Windows.Forms.IDataObject) data). GetDataPresent((string) format); 
			}
			internal static bool GetDataPresent(object data, object format, bool autoConvert)
			{
				return ((System.Windows.Forms.IDataObject) data). GetDataPresent((string) format, autoConvert); 
			}
			/// <summary>
			/// GetData returns null when the data does not hold the requested format.
			/// </summary>
			internal static object GetData(object data, object format)
			{
				return ((System.Windows.Forms.IDataObject) data). GetData((string) format); 
			}
			internal static void ClearListViewItems(object items)
			{
				((System.Windows.Forms.ListView.ListViewItemCollection) items). Clear(); 
			}
			internal static int GetColumnCount(object columns)
			{
				return ((System.Windows.Forms.ListView.ColumnHeaderCollection) columns). Count; 
			}
			internal static void SetSelectedSignal(object model, int value)
			{
				((IMonitorControlModel) model). SelectedSignal = value; 
			}
			/// <summary>
			/// GetItemAt expects client coordinates and returns null when no item lies at that
			/// point.
			/// </summary>
			internal static object GetItemAt(object listView, int x, int y)
			{
				return ((System.Windows.Forms.ListView) listView). GetItemAt(x, y); 
			}
			/// <summary>
			/// The count includes the first subitem, which holds the item's own text, so an item
			/// with two extra columns reports 3.
			/// </summary>
			internal static int GetSubItemCount(object subItems)
			{
				return ((System.Windows.Forms.ListViewItem.ListViewSubItemCollection) subItems). Count; 
			}
	}
}

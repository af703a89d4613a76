/*
 * Static accessor helpers for the presenter, each reaching one member of a view, model, style,
 * dialog, Windows Forms control, file-system path, thread, mutex or device object passed in
 * untyped. Every helper casts its object argument to the one type it expects, then does exactly
 * one property read or write, event subscription or method call. No helper keeps state: all values
 * live in the objects passed in, so any order of calls is the caller's to keep. A target of the
 * wrong type throws InvalidCastException at the cast, and a null target throws
 * NullReferenceException when the member is reached. NoInlining keeps each helper a separate call
 * that the JIT will not fold into its caller.
 */
using Core.Lib.BaseClass;
using Core.Lib.Interface;
using MonCtrlLib.Properties;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO.Abstractions;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using ThisLabel = MonCtrlLib.Properties.Resources;

namespace MonCtrlLib
{
	/// <summary>
	/// Class IMonitorControlPresenter
	/// </summary>
	#pragma warning disable CS0618 // Typ oder Element ist veraltet
	public partial class MonitorControlPresenter : IMonitorControlPresenter, IDisposable
	{
		/// <summary>
		/// Writes the model's X axis length. The value is passed straight through, so any range
		/// check belongs to the model's setter.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetModelXAxisLength(object model, int value)
		{
			((IMonitorControlModel)model).XAxisLength = value;
		}

		/// <summary>
		/// Reads the X axis length back as a plain int from the model.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetModelXAxisLength(object model)
		{
			return ((IMonitorControlModel)model).XAxisLength;
		}

		/// <summary>
		/// Targets the style object, not the model, so the time scale length and the model's X axis
		/// length are separate values that callers must keep in step themselves.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetStyleTimeScaleLength(object style, int value)
		{
			((IMonCtrlStyle)style).TimeScaleLength = value;
		}

		/// <summary>
		/// Returns the view's scale text box as object, so callers must cast it again, for example
		/// before passing it to SetControlText.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetTextBoxScaleX(object view)
		{
			return ((IMonitorControl)view).TextBoxScaleX;
		}

		/// <summary>
		/// The value must be a string or null; any other type throws at the cast before Text is
		/// touched.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetControlText(object control, object value)
		{
			((Control)control).Text = (string)value;
		}

		/// <summary>
		/// ScrollBar.Value throws ArgumentOutOfRangeException when the value lies outside Minimum
		/// to Maximum, so callers must clamp first.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetScrollBarValue(object scrollBar, int value)
		{
			((ScrollBar)scrollBar).Value = value;
		}

		/// <summary>
		/// Sets the horizontal zoom factor on the dialog; the vertical factor is set separately
		/// below.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetZoomFactorX(object dialog, double value)
		{
			((IDialogZoom)dialog).ZoomFactorX = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetZoomFactorY(object dialog, double value)
		{
			((IDialogZoom)dialog).ZoomFactorY = value;
		}

		/// <summary>
		/// Writes the measurement count into the model; this helper checks nothing about it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetNumberOfMeasurements(object model, int value)
		{
			((IMonitorControlModel)model).NumberOfMeasurements = value;
		}

		/// <summary>
		/// Clears in place, so every holder of this list sees it empty. Only a List&lt;string&gt;
		/// passes the cast; a list of another element type throws.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ClearStringList(object list)
		{
			((List<string>)list).Clear();
		}

		/// <summary>
		/// Returns the source file name as object; it is a string on the model and must be cast
		/// back.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetNameOfFileToConvert(object model)
		{
			return ((IMonitorControlModel)model).NameOfFileToConvert;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetNameOfConvertedFile(object model)
		{
			return ((IMonitorControlModel)model).NameOfConvertedFile;
		}

		/// <summary>
		/// Stores a conversion failure on the model; passing null clears a previously stored
		/// exception.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetFileConvertingException(object model, object value)
		{
			((IMonitorControlModel)model).FileConvertingException = (Exception)value;
		}

		/// <summary>
		/// Casts to PathBase from System.IO.Abstractions, so the path service comes from that
		/// library's file-system abstraction rather than System.IO.Path directly. Path validation
		/// and its exceptions come from that implementation.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetFullPath(object path, object fileName)
		{
			return ((PathBase)path).GetFullPath((string)fileName);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetNameOfFileToConvert(object model, object value)
		{
			((IMonitorControlModel)model).NameOfFileToConvert = (string)value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetNameOfConvertedFile(object model, object value)
		{
			((IMonitorControlModel)model).NameOfConvertedFile = (string)value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetFileConvertingException(object model)
		{
			return ((IMonitorControlModel)model).FileConvertingException;
		}

		/// <summary>
		/// The cursor positions are kept as percentages, not pixels, so they stay meaningful when
		/// the chart width changes.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static double GetCursorLeftPercent(object model)
		{
			return ((IMonitorControlModel)model).CursorLeftPercent;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetChartCtrl(object view)
		{
			return ((IMonitorControl)view).ChartCtrl;
		}

		/// <summary>
		/// Control width in pixels, the usual base for turning a cursor percentage into a pixel
		/// position.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetControlWidth(object control)
		{
			return ((Control)control).Width;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetCursorLeftPercent(object model, double value)
		{
			((IMonitorControlModel)model).CursorLeftPercent = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static double GetCursorRightPercent(object model)
		{
			return ((IMonitorControlModel)model).CursorRightPercent;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetCursorRightPercent(object model, double value)
		{
			((IMonitorControlModel)model).CursorRightPercent = value;
		}

		/// <summary>
		/// Returns only the name part of the path, without directories, through the same
		/// abstraction as GetFullPath.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetFileName(object path, object fileName)
		{
			return ((PathBase)path).GetFileName((string)fileName);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetLabelTitle(object view)
		{
			return ((IMonitorControl)view).LabelTitle;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetControlText(object control)
		{
			return ((Control)control).Text;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetModelMonCtrlStyle(object model)
		{
			return ((IMonitorControlModel)model).MonCtrlStyle;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetModelMonitorSettings(object model, object value)
		{
			((IMonitorControlModel)model).MonitorSettings = (IMonitorSetting)value;
		}

		/// <summary>
		/// Reads the model flag the data reading thread is asked to stop by; writing it is done by
		/// SetStopDataReadingThread.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool GetStopDataReadingThread(object model)
		{
			return ((IMonitorControlModel)model).StopDataReadingThread;
		}

		/// <summary>
		/// Mutex.ReleaseMutex throws ApplicationException when the calling thread does not own the
		/// mutex, so each release must follow a successful wait on the same thread.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ReleaseMutex(object mutex)
		{
			((Mutex)mutex).ReleaseMutex();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetStopDataReadingThread(object model, bool value)
		{
			((IMonitorControlModel)model).StopDataReadingThread = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetPanCursor(object model)
		{
			return ((IMonitorControlModel)model).PanCursor;
		}

		/// <summary>
		/// Both sides are cast to Cursor first so that Cursor's own equality operator is used
		/// instead of plain object reference comparison.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool CursorEquals(object left, object right)
		{
			return (Cursor)left == (Cursor)right;
		}

		/// <summary>
		/// Returns the pan cursor from the project resources, for storing with SetPanCursor or
		/// comparing with CursorEquals.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetPanCursorResource()
		{
			return Resources.cursor_pan;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetPanCursor(object model, object value)
		{
			((IMonitorControlModel)model).PanCursor = (Cursor)value;
		}

		/// <summary>
		/// Reads the model's initialization flag, which SetIsInitialized writes.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool GetIsInitialized(object model)
		{
			return ((IMonitorControlModel)model).IsInitialized;
		}

		/// <summary>
		/// Replaces the model's sample list; the value must be a MonitorSampleList or null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetSamples(object model, object value)
		{
			((IMonitorControlModel)model).Samples = (MonitorSampleList)value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetFilePath(object model, object value)
		{
			((IMonitorControlModel)model).FilePath = (string)value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetPointNoZooming(object model, Point value)
		{
			((IMonitorControlModel)model).PointNoZooming = value;
		}

		/// <summary>
		/// Point is a struct, so the caller gets a copy and changing it does not change the model
		/// until it is written back with SetPointNoZooming.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Point GetPointNoZooming(object model)
		{
			return ((IMonitorControlModel)model).PointNoZooming;
		}

		/// <summary>
		/// The zoom start, current and end points are three separate model fields; each is written
		/// by its own helper and nothing here ties them together.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetPointZoomStart(object model, Point value)
		{
			((IMonitorControlModel)model).PointZoomStart = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetPointZooming(object model, Point value)
		{
			((IMonitorControlModel)model).PointZooming = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetPointZoomEnd(object model, Point value)
		{
			((IMonitorControlModel)model).PointZoomEnd = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetPointNoMoving(object model, Point value)
		{
			((IMonitorControlModel)model).PointNoMoving = value;
		}

		/// <summary>
		/// Returns a copy of the point, as with GetPointNoZooming.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Point GetPointNoMoving(object model)
		{
			return ((IMonitorControlModel)model).PointNoMoving;
		}

		/// <summary>
		/// Start and end of a pan drag are stored separately, like the zoom points.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetPointMovingStart(object model, Point value)
		{
			((IMonitorControlModel)model).PointMovingStart = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetPointMovingEnd(object model, Point value)
		{
			((IMonitorControlModel)model).PointMovingEnd = value;
		}

		/// <summary>
		/// Forwards whatever ControlStyles flags are given; despite the parameter name it is not
		/// limited to UserPaint.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetControlStyle(object view, ControlStyles userPaint, bool value)
		{
			((IMonitorControl)view).SetStyle(userPaint, value);
		}

		/// <summary>
		/// Sets the border style on a PictureBox; other controls fail the cast.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetPictureBoxBorderStyle(object pictureBox, BorderStyle value)
		{
			((PictureBox)pictureBox).BorderStyle = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetHorzScale(object view)
		{
			return ((IMonitorControl)view).HorzScale;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetVertScaleLeft(object view)
		{
			return ((IMonitorControl)view).VertScaleLeft;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetVertScaleRight(object view)
		{
			return ((IMonitorControl)view).VertScaleRight;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetVScrollBar(object view)
		{
			return ((IMonitorControl)view).VScrollBar;
		}

		/// <summary>
		/// Array casts here accept arrays of the exact element type or a derived element type and
		/// throw for any other array.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetCheckBoxShowSignal(object model, object value)
		{
			((IMonitorControlModel)model).CheckBoxShowSignal = (CheckBox[])value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetCheckBoxScaleValue(object model, object value)
		{
			((IMonitorControlModel)model).CheckBoxScaleValue = (CheckBox[])value;
		}

		/// <summary>
		/// Assigns one of the per-signal label arrays; each label group has its own setter and
		/// matching getter.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetLabelY1(object model, object value)
		{
			((IMonitorControlModel)model).LabelY1 = (Label[])value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetLabelY2(object model, object value)
		{
			((IMonitorControlModel)model).LabelY2 = (Label[])value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetLabelY2Y1(object model, object value)
		{
			((IMonitorControlModel)model).LabelY2Y1 = (Label[])value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetLabelX2X1(object model, object value)
		{
			((IMonitorControlModel)model).LabelX2X1 = (Label[])value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetLabelMin(object model, object value)
		{
			((IMonitorControlModel)model).LabelMin = (Label[])value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetLabelMax(object model, object value)
		{
			((IMonitorControlModel)model).LabelMax = (Label[])value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetLabelAvg(object model, object value)
		{
			((IMonitorControlModel)model).LabelAvg = (Label[])value;
		}

		/// <summary>
		/// The minimum and maximum arrays must be double[]; array covariance does not cover value
		/// types, so an int[] or float[] throws.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetModelActualMin(object model, object value)
		{
			((IMonitorControlModel)model).ActualMin = (double[])value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetModelActualMax(object model, object value)
		{
			((IMonitorControlModel)model).ActualMax = (double[])value;
		}

		/// <summary>
		/// Signal limits are stored apart from the ActualMin and ActualMax arrays above.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetSignalMin(object model, object value)
		{
			((IMonitorControlModel)model).SignalMin = (double[])value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetSignalMax(object model, object value)
		{
			((IMonitorControlModel)model).SignalMax = (double[])value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetControlName(object control, object value)
		{
			((Control)control).Name = (string)value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetControlTop(object control, int value)
		{
			((Control)control).Top = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetControlHeight(object control, int value)
		{
			((Control)control).Height = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetControlWidth(object control, int value)
		{
			((Control)control).Width = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetListViewLegend(object view)
		{
			return ((IMonitorControl)view).ListViewLegend;
		}

		/// <summary>
		/// Setting Parent moves the control into the parent's Controls collection; null detaches
		/// it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetControlParent(object control, object parent)
		{
			((Control)control).Parent = (Control)parent;
		}

		/// <summary>
		/// Subscribes with +=, so calling this twice for the same handler makes it run twice on
		/// every change. The handler must be an EventHandler delegate.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AddCheckedChangedHandler(object checkBox, object handler)
		{
			((CheckBox)checkBox).CheckedChanged += (EventHandler)handler;
		}

		/// <summary>
		/// Disabling a control also disables its child controls in Windows Forms.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetControlEnabled(object control, bool value)
		{
			((Control)control).Enabled = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetLabelY1(object model)
		{
			return ((IMonitorControlModel)model).LabelY1;
		}

		/// <summary>
		/// The target must be a Label; the alignment comes from the ContentAlignment value passed.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetLabelTextAlign(object label, ContentAlignment value)
		{
			((Label)label).TextAlign = value;
		}

		/// <summary>
		/// Also additive; the handler must be a MouseEventHandler, not a plain EventHandler.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AddMouseClickHandler(object control, object handler)
		{
			((Control)control).MouseClick += (MouseEventHandler)handler;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetLabelY2(object model)
		{
			return ((IMonitorControlModel)model).LabelY2;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetLabelY2Y1(object model)
		{
			return ((IMonitorControlModel)model).LabelY2Y1;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetLabelX2X1(object model)
		{
			return ((IMonitorControlModel)model).LabelX2X1;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetLabelMin(object model)
		{
			return ((IMonitorControlModel)model).LabelMin;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetLabelMax(object model)
		{
			return ((IMonitorControlModel)model).LabelMax;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetLabelAvg(object model)
		{
			return ((IMonitorControlModel)model).LabelAvg;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetModelActualMin(object model)
		{
			return ((IMonitorControlModel)model).ActualMin;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetModelActualMax(object model)
		{
			return ((IMonitorControlModel)model).ActualMax;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetSignalMin(object model)
		{
			return ((IMonitorControlModel)model).SignalMin;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetSignalMax(object model)
		{
			return ((IMonitorControlModel)model).SignalMax;
		}

		/// <summary>
		/// Returns the view's signal visibility check box as object for further untyped calls.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetCheckBoxSignalVisible(object view)
		{
			return ((IMonitorControl)view).CheckBoxSignalVisible;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetMessageLabel(object model)
		{
			return ((IMonitorControlModel)model).MessageLabel;
		}

		/// <summary>
		/// Returns Color.White for use with SetControlBackColor.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Color GetColorWhite()
		{
			return Color.White;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetControlBackColor(object control, Color value)
		{
			((Control)control).BackColor = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetControlFont(object control, object value)
		{
			((Control)control).Font = (Font)value;
		}

		/// <summary>
		/// Hide only sets Visible to false; the control stays in its parent and keeps its state.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void HideControl(object control)
		{
			((Control)control).Hide();
		}

		/// <summary>
		/// Thread.Priority throws ThreadStateException when the thread has already ended.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetThreadPriority(object thread, ThreadPriority value)
		{
			((Thread)thread).Priority = value;
		}

		/// <summary>
		/// Stores the reading thread on the model so that later calls can reach it through the
		/// model.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetDataReadingThread(object model, object value)
		{
			((IMonitorControlModel)model).DataReadingThread = (Thread)value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetLabelScaleXUnit(object view)
		{
			return ((IMonitorControl)view).LabelScaleXUnit;
		}

		/// <summary>
		/// Writes the model flag named UseMonitorLogger as a plain bool.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetUseMonitorLogger(object model, bool value)
		{
			((IMonitorControlModel)model).UseMonitorLogger = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetToolboxAlignSignals(object view)
		{
			return ((IMonitorControl)view).ToolboxAlignSignals;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetIsInitialized(object model, bool value)
		{
			((IMonitorControlModel)model).IsInitialized = value;
		}

		/// <summary>
		/// Links the zoom dialog to the monitor view it works on; the view must implement
		/// IMonitorControl.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetZoomMonitorCtrl(object dialog, object view)
		{
			((IDialogZoom)dialog).MonitorCtrl = (IMonitorControl)view;
		}

		/// <summary>
		/// Show and Hide are forwarded to the dialog interface, so visibility follows that dialog's
		/// implementation.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ShowZoomDialog(object dialog)
		{
			((IDialogZoom)dialog).Show();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void HideZoomDialog(object dialog)
		{
			((IDialogZoom)dialog).Hide();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetPaintTimer(object view)
		{
			return ((IMonitorControl)view).PaintTimer;
		}

		/// <summary>
		/// Fully qualified because System.Threading, also imported, has its own Timer type; only a
		/// Windows Forms timer passes the cast.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetTimerEnabled(object timer, bool value)
		{
			((System.Windows.Forms.Timer)timer).Enabled = value;
		}

		/// <summary>
		/// The drives must be an ICollection&lt;IDeviceDrive&gt;; a bare enumerable of drives has
		/// no Count and fails the cast.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetDriveCount(object drives)
		{
			return ((ICollection<IDeviceDrive>)drives).Count;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetDriveProperties(object drive)
		{
			return ((IDeviceDrive)drive).Properties;
		}

		/// <summary>
		/// The data logger count is a uint, the same type InitMonitoringBuffers takes.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static uint GetNumberOfDataloggers(object properties)
		{
			return ((DriveProperties)properties).NumberOfDataloggers;
		}

		/// <summary>
		/// Works with any non-generic IEnumerator, which generic enumerators also implement;
		/// returns false once the sequence is exhausted.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool MoveNext(object enumerator)
		{
			return ((IEnumerator)enumerator).MoveNext();
		}

		/// <summary>
		/// Returns the drive's data logger as object; store it on the model with SetDataLogger.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetDriveDataLogger(object drive)
		{
			return ((IDeviceDrive)drive).GetDataLogger();
		}

		/// <summary>
		/// The value must be the concrete DataLogger class or null, not merely some logger object.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetDataLogger(object model, object value)
		{
			((IMonitorControlModel)model).DataLogger = (DataLogger)value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetDataLogger(object model)
		{
			return ((IMonitorControlModel)model).DataLogger;
		}

		/// <summary>
		/// Asks the server to set up monitoring buffers for the given number of data loggers and
		/// returns its success flag unchanged.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool InitMonitoringBuffers(object server, uint numberOfDataloggers)
		{
			return ((IServer)server).InitMonitoringBuffers(numberOfDataloggers);
		}
	}
}

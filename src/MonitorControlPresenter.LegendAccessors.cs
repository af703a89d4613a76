/*
 * Provides one-line static accessors that take their target as an untyped object, cast it to the
 * expected form, dialog, event-args, menu, drawing, model, style, signal or configuration type,
 * and then read a property, set one or make a single call. Grouping them gives the presenter's
 * logic one place to reach controls, dialogs, the model, the style and the configuration provider.
 * No accessor keeps state, so they can be called in any order. A mismatched argument throws
 * InvalidCastException at the cast, and a null target throws NullReferenceException when the
 * member is reached.
 */
namespace MonCtrlLib;

using Core.Lib.Extensions;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;

public partial class MonitorControlPresenter : IMonitorControlPresenter, IDisposable
{
    /// <summary>
    /// MouseEventArgs coordinates are in the client area of the control that raised the event, not
    /// in screen coordinates.
    /// </summary>
    internal static int GetMouseX(object c) => ((MouseEventArgs)c).X;

    internal static int GetMouseY(object c) => ((MouseEventArgs)c).Y;

    /// <summary>
    /// A form's Location only takes effect when StartPosition is Manual, so set the start position
    /// before the location and before the dialog is shown.
    /// </summary>
    internal static void SetSignalMaskStartPosition(object c, FormStartPosition value) => ((IDialogSignalMask)c).StartPosition = value;

    /// <summary>
    /// Turns a point in the monitor control's client area into a screen point, which suits placing
    /// a top-level dialog next to the control.
    /// </summary>
    internal static Point ControlPointToScreen(object c, Point point) => ((IMonitorControl)c).PointToScreen(point);

    internal static void SetSignalMaskLocation(object c, Point value) => ((IDialogSignalMask)c).Location = value;

    /// <summary>
    /// Shows the dialog modally and returns only after it is closed, passing back how the user
    /// dismissed it.
    /// </summary>
    internal static DialogResult ShowSignalMaskDialog(object c) => ((IDialogSignalMask)c).ShowDialog();

    internal static int GetSelectedSignal(object c) => ((IMonitorControlModel)c).SelectedSignal;

    /// <summary>
    /// The four text-box getters return plain objects, so callers cast them before reading or
    /// writing text.
    /// </summary>
    internal static object GetTextBoxMinValue(object c) => ((IMonitorControl)c).TextBoxMinValue;

    internal static object GetTextBoxMaxValue(object c) => ((IMonitorControl)c).TextBoxMaxValue;

    internal static object GetTextBoxAlarmLow(object c) => ((IMonitorControl)c).TextBoxAlarmLow;

    internal static object GetTextBoxAlarmHigh(object c) => ((IMonitorControl)c).TextBoxAlarmHigh;

    internal static void SetMenuSignal(object c, int value) => ((IMonitorControlModel)c).MenuSignalIndex = value;

    internal static object GetMenuItems(object c) => ((Menu)c).MenuItems;

    /// <summary>
    /// The name is cast to string and the handler to EventHandler, and the returned object is the
    /// MenuItem that was added, so a caller can later set its Checked state.
    /// </summary>
    internal static object AddMenuItem(object c, object e, object o) => ((Menu.MenuItemCollection)c).Add((string)e, (EventHandler)o);

    internal static UserDisplayFormat GetUserDisplayFormat(object c) => ((ISignal)c).UserDisplayFormat;

    internal static object GetMenuItemAt(object c, int e) => ((Menu.MenuItemCollection)c)[e];

    internal static void SetMenuItemChecked(object c, bool e) => ((MenuItem)c).Checked = e;

    /// <summary>
    /// The point is relative to the given control, not to the screen.
    /// </summary>
    internal static void ShowContextMenu(object c, object e, Point o) => ((ContextMenu)c).Show((Control)e, o);

    internal static int GetMenuSignal(object c) => ((IMonitorControlModel)c).MenuSignalIndex;

    internal static void SetUserDisplayFormat(object c, UserDisplayFormat value) => ((ISignal)c).UserDisplayFormat = value;

    internal static bool GetSplitCtrlActive(object c) => ((IMonitorControlModel)c).SplitCtrlActive;

    internal static object GetLegendTextFont(object c) => ((IMonCtrlStyle)c).LegendTextFont;

    /// <summary>
    /// The sub-item accessors serve owner drawing of the legend list; bounds, header, column index,
    /// row index and graphics all come from the same draw event.
    /// </summary>
    internal static Rectangle GetSubItemBounds(object c) => ((DrawListViewSubItemEventArgs)c).Bounds;

    internal static object GetSubItemHeader(object c) => ((DrawListViewSubItemEventArgs)c).Header;

    internal static int GetColumnHeaderIndex(object c) => ((ColumnHeader)c).Index;

    internal static void SetStringAlignment(object c, StringAlignment e) => ((StringFormat)c).Alignment = e;

    internal static int GetSubItemColumnIndex(object c) => ((DrawListViewSubItemEventArgs)c).ColumnIndex;

    internal static object GetSubItemGraphics(object c) => ((DrawListViewSubItemEventArgs)c).Graphics;

    internal static int GetSubItemItemIndex(object c) => ((DrawListViewSubItemEventArgs)c).ItemIndex;

    /// <summary>
    /// The legend colour and font getters read the active style, so a restored style changes
    /// drawing the next time the list repaints.
    /// </summary>
    internal static Color GetLegendBackGroundColor(object c) => ((IMonCtrlStyle)c).LegendBackGroundColor;

    internal static object GetSubItem(object c) => ((DrawListViewSubItemEventArgs)c).SubItem;

    internal static Color GetLegendTextColor(object c) => ((IMonCtrlStyle)c).LegendTextColor;

    internal static void SetSubItemForeColor(object c, Color e) => ((ListViewItem.ListViewSubItem)c).ForeColor = e;

    internal static void SetListViewGridLines(object c, bool e) => ((ListView)c).GridLines = e;

    internal static Color GetLegendGridColor(object c) => ((IMonCtrlStyle)c).LegendGridColor;

    /// <summary>
    /// Draws only the outline of the rectangle with the given pen and does not fill it.
    /// </summary>
    internal static void DrawRectangle(object c, object e, Rectangle o) => ((Graphics)c).DrawRectangle((Pen)e, o);

    /// <summary>
    /// The flags decide how the sub-item's text is aligned and clipped inside its own bounds.
    /// </summary>
    internal static void DrawSubItemText(object c, TextFormatFlags e) => ((DrawListViewSubItemEventArgs)c).DrawText(e);

    internal static object GetColumnHeader(object c) => ((DrawListViewColumnHeaderEventArgs)c).Header;

    /// <summary>
    /// Fills the header with the default background, so drawing custom header text afterwards keeps
    /// that background visible.
    /// </summary>
    internal static void DrawColumnHeaderBackground(object c) => ((DrawListViewColumnHeaderEventArgs)c).DrawBackground();

    internal static Rectangle GetColumnHeaderBounds(object c) => ((DrawListViewColumnHeaderEventArgs)c).Bounds;

    internal static object GetColumnHeaderGraphics(object c) => ((DrawListViewColumnHeaderEventArgs)c).Graphics;

    internal static object GetColumnHeaderText(object c) => ((ColumnHeader)c).Text;

    internal static object GetLegendTitleFont(object c) => ((IMonCtrlStyle)c).LegendTitleFont;

    /// <summary>
    /// Brushes.Black is a shared brush that the framework owns, so callers do not dispose it.
    /// </summary>
    internal static object GetBlackBrush() => Brushes.Black;

    /// <summary>
    /// Relies on the implicit Rectangle to RectangleF conversion, so Rectangle(10, 20, 30, 40)
    /// becomes RectangleF(10, 20, 30, 40) and DrawString can wrap text inside it.
    /// </summary>
    internal static RectangleF ToRectangleF(Rectangle c) => c;

    /// <summary>
    /// The text is laid out inside the rectangle, with the StringFormat controlling alignment and
    /// wrapping, and is cut off at its edges.
    /// </summary>
    internal static void DrawString(object c, object e, object o, object s, RectangleF x, object y) => ((Graphics)c).DrawString((string)e, (Font)o, (Brush)s, x, (StringFormat)y);

    internal static object GetSelectionChangedItem(object c) => ((ListViewItemSelectionChangedEventArgs)c).Item;

    internal static int GetListViewItemIndex(object c) => ((ListViewItem)c).Index;

    internal static Rectangle GetListViewItemBounds(object c) => ((ListViewItem)c).Bounds;

    internal static Rectangle GetListViewRect(object c) => ((IMonitorControlModel)c).ListViewRect;

    /// <summary>
    /// Uses value equality, so the result is true only when X, Y, Width and Height all match.
    /// </summary>
    internal static bool RectanglesEqual(Rectangle c, Rectangle e) => c == e;

    /// <summary>
    /// The list-view getters and setters below read and write the row count, size, rectangle and
    /// previously selected signal that the model stores.
    /// </summary>
    internal static int GetNumberOfListViewRows(object c) => ((IMonitorControlModel)c).NumberOfListViewRows;

    internal static int GetListViewHeight(object c) => ((IMonitorControlModel)c).ListViewHeight;

    internal static int GetListViewWidth(object c) => ((IMonitorControlModel)c).ListViewWidth;

    internal static int GetOldSelectedSignal(object c) => ((IMonitorControlModel)c).OldSelectedSignal;

    internal static void SetOldSelectedSignal(object c, int value) => ((IMonitorControlModel)c).OldSelectedSignal = value;

    internal static void SetListViewHeight(object c, int value) => ((IMonitorControlModel)c).ListViewHeight = value;

    internal static void SetListViewWidth(object c, int value) => ((IMonitorControlModel)c).ListViewWidth = value;

    internal static void SetListViewRect(object c, Rectangle value) => ((IMonitorControlModel)c).ListViewRect = value;

    internal static void SetNumberOfListViewRows(object c, int value) => ((IMonitorControlModel)c).NumberOfListViewRows = value;

    internal static void BringControlToFront(object c) => ((Control)c).BringToFront();

    internal static char GetKeyChar(object c) => ((KeyPressEventArgs)c).KeyChar;

    /// <summary>
    /// The four limit setters write straight to the arithmetic signal; the alarm limits and the
    /// scale minimum and maximum are set independently.
    /// </summary>
    internal static void SetAlarmLow(object c, double value) => ((IArithmeticSignal)c).AlarmLow = value;

    internal static void SetAlarmHigh(object c, double value) => ((IArithmeticSignal)c).AlarmHigh = value;



    /// <summary>
    /// AbortSearching and SearchingInProgress are separate flags on the model, so setting one
    /// leaves the other unchanged.
    /// </summary>
    internal static bool GetModelAbortSearching(object c) => ((IMonitorControlModel)c).AbortSearching;

    internal static void SetModelAbortSearching(object c, bool value) => ((IMonitorControlModel)c).AbortSearching = value;

    internal static void SetSearchingInProgress(object c, bool value) => ((IMonitorControlModel)c).SearchingInProgress = value;

    internal static int GetOldCursorPosition(object c) => ((IMonitorControlModel)c).OldCursorPosition;

    internal static void SetOldCursorPosition(object c, int value) => ((IMonitorControlModel)c).OldCursorPosition = value;

    internal static void HideSearchDataDialog(object c) => ((IDialogSearchData)c).Hide();

    /// <summary>
    /// Shows the search dialog without blocking, unlike the modal signal-mask dialog; the paired
    /// Hide keeps the dialog alive for reuse.
    /// </summary>
    internal static void ShowSearchDataDialog(object c) => ((IDialogSearchData)c).Show();

    /// <summary>
    /// The argument must be a string; the parsing rules are those of the library extension.
    /// </summary>
    internal static double ConvertToDouble(object c) => StringExtensions.ConvertToDouble((string)c);

    /// <summary>
    /// Returns a new Graphics drawing onto the image, which the caller owns and should dispose.
    /// </summary>
    internal static object GraphicsFromImage(object c) => System.Drawing.Graphics.FromImage((Image)c);

    /// <summary>
    /// Copies a block of the given size from the screen point e into the image at point o.
    /// </summary>
    internal static void CopyFromScreen(object c, Point e, Point o, Size s) => ((Graphics)c).CopyFromScreen(e, o, s);

    /// <summary>
    /// Clipboard access requires the calling thread to run in a single-threaded apartment,
    /// otherwise it throws ThreadStateException.
    /// </summary>
    internal static void SetClipboardDataObject(object c) => Clipboard.SetDataObject(c);

    /// <summary>
    /// Forwards the path, model and flag unchanged and returns whatever success value the provider
    /// reports.
    /// </summary>
    internal static bool SaveConfiguration(object c, object e, object o, bool saveWhenNoSignals) => ((IMonitorControlConfigurationProvider)c).SaveConfiguration((string)e, (IMonitorControlModel)o, saveWhenNoSignals);

    internal static void ShowWaitDialog(object c) => ((IDialogWait)c).Show();

    internal static object ProcessConfiguration(object c, object e, object o) => ((IMonitorControlConfigurationProvider)c).ProcessConfiguration((string)e, (IMonitorControlModel)o);

    /// <summary>
    /// Closing a form releases it, unlike hiding, so a closed wait dialog is not shown again.
    /// </summary>
    internal static void CloseWaitDialog(object c) => ((IDialogWait)c).Close();

    /// <summary>
    /// The result is returned as an object and is read through the configuration getters below.
    /// </summary>
    internal static object ReadConfiguration(object c, object e, bool reportErrorToUser, object o) => ((IMonitorControlConfigurationProvider)c).ReadConfiguration((string)e, reportErrorToUser, (IMonitorControlModel)o);

    internal static object GetConfigurationMonitorSettings(object c) => ((IMonitorConfiguration)c).MonitorSettings;

    internal static object GetConfigurationMonCtrlStyle(object c) => ((IMonitorConfiguration)c).MonCtrlStyle;

    /// <summary>
    /// The style to restore from is passed as the second argument; the first style is the one the
    /// call is made on.
    /// </summary>
    internal static object RestoreStyle(object c, object e) => ((IMonCtrlStyle)c).Restore((IMonCtrlStyle)e);

    internal static DateTime GetConfigurationStartTime(object c) => ((IMonitorConfiguration)c).StartTime;

    internal static object GetCheckBoxShowSignal(object c) => ((IMonitorConfiguration)c).CheckBoxShowSignal;

    internal static object GetControlName(object c) => ((Control)c).Name;

    internal static object GetControlParent(object c) => ((Control)c).Parent;

    internal static object GetCheckBoxScaleValue(object c) => ((IMonitorConfiguration)c).CheckBoxScaleValue;

    internal static object GetSplitCtrl(object c) => ((IMonitorControl)c).SplitCtrl;

    internal static object GetNoMoveVertCursor() => Cursors.NoMoveVert;

    /// <summary>
    /// ClientSize excludes borders and scroll bars, so it is the area available for drawing.
    /// </summary>
    internal static Size GetClientSize(object c) => ((Control)c).ClientSize;

    /// <summary>
    /// Bottom equals Top plus Height in the parent's coordinates, so Top 100 and Height 20 give
    /// 120.
    /// </summary>
    internal static int GetControlBottom(object c) => ((Control)c).Bottom;

    internal static Color GetLightBlue() => Color.LightBlue;

    /// <summary>
    /// The parameters named o and s are the upper-left corner of the bounding box and those named x
    /// and y are its width and height, so (10, 5, 8, 8) draws an 8 by 8 circle starting at (10, 5).
    /// </summary>
    internal static void DrawEllipse(object c, object e, int o, int s, int x, int y) => ((Graphics)c).DrawEllipse((Pen)e, o, s, x, y);

    internal static void SetSplitCtrlActive(object c, bool value) => ((IMonitorControlModel)c).SplitCtrlActive = value;

    internal static object GetPanelMiniToolbox(object c) => ((IMonitorControl)c).PanelMiniToolbox;

    /// <summary>
    /// Right equals Left plus Width in the parent's coordinates, so Left 40 and Width 60 give 100.
    /// </summary>
    internal static int GetControlRight(object c) => ((Control)c).Right;

    internal static object GetPanelScaleX(object c) => ((IMonitorControl)c).PanelScaleX;

    internal static int GetMonitorControlRight(object c) => ((IMonitorControl)c).Right;

    /// <summary>
    /// The two width setters store the space on either side in the model, so layout code reads
    /// these values instead of measuring again.
    /// </summary>
    internal static void SetCurWidthOnLeft(object c, int value) => ((IMonitorControlModel)c).CurWidthOnLeft = value;

    internal static void SetCurWidthOnRight(object c, int value) => ((IMonitorControlModel)c).CurWidthOnRight = value;

    internal static object GetToolboxButtonShowControls(object c) => ((IMonitorControl)c).ToolboxButtonShowControls;

    internal static object GetToolboxButtonHideControls(object c) => ((IMonitorControl)c).ToolboxButtonHideControls;

    internal static int GetMonitorControlLeft(object c) => ((IMonitorControl)c).Left;

    internal static object GetLabelSignalMin(object c) => ((IMonitorControl)c).LabelSignalMin;

    internal static object GetLabelSignalMax(object c) => ((IMonitorControl)c).LabelSignalMax;

    internal static object GetLabelSignalAlarmLow(object c) => ((IMonitorControl)c).LabelSignalAlarmLow;

    internal static object GetLabelSignalAlarmHigh(object c) => ((IMonitorControl)c).LabelSignalAlarmHigh;
}

/*
 * Gives the control's setup and event code static one-step helpers: each takes an untyped object,
 * casts it to the Windows Forms type that owns the member, and then sets one property, reads one
 * value, runs one layout call or subscribes one handler. Other helpers hand back shared values,
 * namely images from the project's resource class, system colours and the default cursor. No state
 * is kept here, and each call acts only on its arguments. Because every argument is cast, the
 * wrong kind of object throws InvalidCastException and a null target throws NullReferenceException
 * inside the helper. NoInlining keeps each helper a separate call.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using MonCtrlLib.Properties;

namespace MonCtrlLib {
    public partial class MonitorControl : UserControl, IMonitorControl {
        /// <summary>
        /// The Image cast accepts null, which clears the background image. For a non-null image,
        /// the layout set through SetBackgroundImageLayout decides whether it is tiled, stretched
        /// or centred.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetBackgroundImage(object control, object image) {
            ((Control)control).BackgroundImage = (Image)image;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetBackgroundImageLayout(object control, ImageLayout layout) {
            ((Control)control).BackgroundImageLayout = layout;
        }

        /// <summary>
        /// The cast is to ButtonBase, so this works for Button, CheckBox and RadioButton alike.
        /// True makes the visual style paint the background instead of BackColor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetUseVisualStyleBackColor(object button, bool value) {
            ((ButtonBase)button).UseVisualStyleBackColor = value;
        }

        /// <summary>
        /// Returns the bitmap typed as object, so the caller casts it or passes it to
        /// SetBackgroundImage, which casts it back to Image.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetChangeDriveImage() {
            return Resources.ChangeDrive_16x16;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetAlignImage() {
            return Resources.Align2;
        }

        /// <summary>
        /// A null text reaches the Text setter unchanged, while a non-string argument throws at the
        /// cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetText(object control, object text) {
            ((Control)control).Text = (string)text;
        }

        /// <summary>
        /// Looks up the named entry in the given ResourceManager for the current UI culture. A
        /// missing name yields null, so callers must check for null before casting the result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetResourceObject(object resourceManager, object name) {
            return ((ResourceManager)resourceManager).GetObject((string)name);
        }

        /// <summary>
        /// BorderStyle is the Windows Forms enum shared by Panel and Label. Labels go through
        /// SetLabelBorderStyle because the cast there is to Label.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPanelBorderStyle(object panel, BorderStyle style) {
            ((Panel)panel).BorderStyle = style;
        }

        /// <summary>
        /// Has the same effect as AddControlPaintHandler, since both add to Control.Paint. Wiring
        /// one handler through both makes it run twice per paint.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddPaintHandler(object control, object handler) {
            ((Control)control).Paint += (PaintEventHandler)handler;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFormattingEnabled(object listControl, bool value) {
            ((ListControl)listControl).FormattingEnabled = value;
        }

        /// <summary>
        /// DropDownWidth throws ArgumentOutOfRangeException for values below one. It widens only
        /// the dropped list, not the box itself.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDropDownWidth(object comboBox, int width) {
            ((ComboBox)comboBox).DropDownWidth = width;
        }

        /// <summary>
        /// SelectedIndexChanged also fires when SelectedIndex is set in code, so setting the index
        /// during setup runs the handler.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddSelectedIndexChangedHandler(object comboBox, object handler) {
            ((ComboBox)comboBox).SelectedIndexChanged += (EventHandler)handler;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAutoSize(object control, bool value) {
            ((Control)control).AutoSize = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color GetWhiteSmoke() {
            return Color.WhiteSmoke;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetAutoImage() {
            return Resources.auto;
        }

        /// <summary>
        /// Returns the shared arrow cursor that Cursors keeps, typed as object for SetCursor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDefaultCursor() {
            return Cursors.Default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCursor(object control, object cursor) {
            ((Control)control).Cursor = (Cursor)cursor;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetForeColor(object control, Color color) {
            ((Control)control).ForeColor = color;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetLabelBorderStyle(object label, BorderStyle style) {
            ((Label)label).BorderStyle = style;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetLabelTextAlign(object label, ContentAlignment alignment) {
            ((Label)label).TextAlign = alignment;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddTextChangedHandler(object control, object handler) {
            ((Control)control).TextChanged += (EventHandler)handler;
        }

        /// <summary>
        /// A transparent colour shows the parent's background, and only controls that support
        /// transparent back colours accept it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color GetTransparent() {
            return Color.Transparent;
        }

        /// <summary>
        /// DrawItem, which AddDrawItemHandler wires, is raised only when the mode is OwnerDrawFixed
        /// or OwnerDrawVariable. With Normal, that handler never runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDrawMode(object comboBox, DrawMode mode) {
            ((ComboBox)comboBox).DrawMode = mode;
        }

        /// <summary>
        /// With DropDownList the user can only pick from the list and cannot type text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDropDownStyle(object comboBox, ComboBoxStyle style) {
            ((ComboBox)comboBox).DropDownStyle = style;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddDrawItemHandler(object comboBox, object handler) {
            ((ComboBox)comboBox).DrawItem += (DrawItemEventHandler)handler;
        }

        /// <summary>
        /// CheckedChanged also fires when Checked is set in code, not only when the user clicks.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddCheckedChangedHandler(object checkBox, object handler) {
            ((CheckBox)checkBox).CheckedChanged += (EventHandler)handler;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color GetDimGray() {
            return Color.DimGray;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddKeyDownHandler(object control, object handler) {
            ((Control)control).KeyDown += (KeyEventHandler)handler;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPictureBoxTabIndex(object pictureBox, int index) {
            ((PictureBox)pictureBox).TabIndex = index;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPictureBoxTabStop(object pictureBox, bool value) {
            ((PictureBox)pictureBox).TabStop = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddMouseEnterHandler(object control, object handler) {
            ((Control)control).MouseEnter += (EventHandler)handler;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddMouseLeaveHandler(object control, object handler) {
            ((Control)control).MouseLeave += (EventHandler)handler;
        }

        /// <summary>
        /// MouseMove fires repeatedly while the pointer moves across the control, so its handler
        /// runs many times per gesture.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddMouseMoveHandler(object control, object handler) {
            ((Control)control).MouseMove += (MouseEventHandler)handler;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddMouseUpHandler(object control, object handler) {
            ((Control)control).MouseUp += (MouseEventHandler)handler;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color GetDarkGray() {
            return Color.DarkGray;
        }

        /// <summary>
        /// If the control's current size is smaller than the new minimum, setting MinimumSize also
        /// enlarges Size at once.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMinimumSize(object control, Size size) {
            ((Control)control).MinimumSize = size;
        }

        /// <summary>
        /// SizeChanged and Resize, which AddResizeHandler wires, both fire on one size change, so a
        /// handler on each runs once per change.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddSizeChangedHandler(object control, object handler) {
            ((Control)control).SizeChanged += (EventHandler)handler;
        }

        /// <summary>
        /// AllowDrop must be true before DragEnter and DragDrop, wired below, are raised for this
        /// control.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAllowDrop(object control, bool value) {
            ((Control)control).AllowDrop = value;
        }

        /// <summary>
        /// Records the font or DPI the layout was designed at. Together with AutoScaleMode, it sets
        /// the factor by which children are scaled when the current value differs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAutoScaleDimensions(object container, SizeF dimensions) {
            ((ContainerControl)container).AutoScaleDimensions = dimensions;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAutoScaleMode(object container, AutoScaleMode mode) {
            ((ContainerControl)container).AutoScaleMode = mode;
        }

        /// <summary>
        /// Returns the live child collection, so adding or removing items through it changes the
        /// control's children immediately.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetControls(object control) {
            return ((Control)control).Controls;
        }

        /// <summary>
        /// The cast is to MonitorControl, not Control, because DoubleBuffered is protected and this
        /// class can reach it only through a MonitorControl instance. Passing any other control
        /// throws InvalidCastException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDoubleBuffered(object control, bool value) {
            ((MonitorControl)control).DoubleBuffered = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMargin(object control, Padding margin) {
            ((Control)control).Margin = margin;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetName(object control, object name) {
            ((Control)control).Name = (string)name;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSize(object control, Size size) {
            ((Control)control).Size = size;
        }

        /// <summary>
        /// Load is raised before the user control first becomes visible.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddLoadHandler(object userControl, object handler) {
            ((UserControl)userControl).Load += (EventHandler)handler;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddDragDropHandler(object control, object handler) {
            ((Control)control).DragDrop += (DragEventHandler)handler;
        }

        /// <summary>
        /// DragDrop is raised only if the DragEnter handler sets an Effect other than None.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddDragEnterHandler(object control, object handler) {
            ((Control)control).DragEnter += (DragEventHandler)handler;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddControlPaintHandler(object control, object handler) {
            ((Control)control).Paint += (PaintEventHandler)handler;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddMouseDownHandler(object control, object handler) {
            ((Control)control).MouseDown += (MouseEventHandler)handler;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddResizeHandler(object control, object handler) {
            ((Control)control).Resize += (EventHandler)handler;
        }

        /// <summary>
        /// Ends an earlier SuspendLayout. Passing false defers the layout pass, so a following
        /// PerformLayoutOf runs it once.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ResumeLayoutOf(object control, bool performLayout) {
            ((Control)control).ResumeLayout(performLayout);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PerformLayoutOf(object control) {
            ((Control)control).PerformLayout();
        }

        /// <summary>
        /// Ends a BeginInit on an ISupportInitialize component such as a PictureBox, so the
        /// property values set during setup take effect together.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void EndInit(object component) {
            ((ISupportInitialize)component).EndInit();
        }

        /// <summary>
        /// Has the same effect as ResumeLayoutOf, and PerformControlLayout below matches
        /// PerformLayoutOf.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ResumeControlLayout(object control, bool performLayout) {
            ((Control)control).ResumeLayout(performLayout);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PerformControlLayout(object control) {
            ((Control)control).PerformLayout();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetHeight(object control) {
            return ((Control)control).Height;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetWidth(object control) {
            return ((Control)control).Width;
        }

        /// <summary>
        /// Reads false whenever a parent is disabled, even after SetEnabled(true) on this control.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetEnabled(object control) {
            return ((Control)control).Enabled;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetEnabled(object control, bool value) {
            ((Control)control).Enabled = value;
        }

        /// <summary>
        /// Reads false while any parent is hidden, even after SetVisible(true) on this control.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetVisible(object control) {
            return ((Control)control).Visible;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetVisible(object control, bool value) {
            ((Control)control).Visible = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetLeft(object control) {
            return ((Control)control).Left;
        }

        /// <summary>
        /// Right is Left plus Width in the parent's client coordinates. For example, Left 10 and
        /// Width 120 give 130.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetRight(object control) {
            return ((Control)control).Right;
        }

        /// <summary>
        /// Converts a point from this control's client coordinates to screen coordinates. For
        /// example, (0, 0) gives the screen position of the top-left corner of the client area.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Point PointToScreenOf(object control, Point point) {
            return ((Control)control).PointToScreen(point);
        }

        /// <summary>
        /// Passing true also invalidates child controls. Repainting happens when the next paint
        /// message is handled, not during this call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InvalidateControl(object control, bool invalidateChildren) {
            ((Control)control).Invalidate(invalidateChildren);
        }
    }
}

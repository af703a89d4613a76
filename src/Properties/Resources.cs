using System.Drawing;
using System.Windows.Forms;

namespace MonCtrlLib.Properties
{
	/// <summary>
	/// The resources that the code names. The images of the original are not part of this
	/// project: each image is a blank placeholder of its size, and the pan cursor is the system's
	/// hand cursor. Texts are shown through the translation table.
	/// </summary>
	internal static class Resources
	{
		internal static Bitmap Zoom_reset_XY_16x16 => new Bitmap(16, 16);
		internal static Bitmap ChangeDrive_16x16 => new Bitmap(16, 16);
		internal static Bitmap Align2 => new Bitmap(16, 16);
		internal static Bitmap auto => new Bitmap(16, 16);
		internal static Bitmap AutoScaleDisabled => new Bitmap(24, 24);
		internal static Bitmap AutoScaleOn => new Bitmap(24, 24);
		internal static Bitmap AutoScaleOff => new Bitmap(24, 24);
		internal static Cursor cursor_pan => Cursors.Hand;

		internal static string Comment => MonitorControl.GetLangString("Comment");
		internal static string AcquisitionPeriod => MonitorControl.GetLangString("AcquisitionPeriod");
		internal static string Time => MonitorControl.GetLangString("Time");
		internal static string ExportError => MonitorControl.GetLangString("ExportError");
		internal static string IoException => MonitorControl.GetLangString("IoException");
		internal static string FileNotLocked => MonitorControl.GetLangString("FileNotLocked");
		internal static string MonitorControlPresenter_textBoxMinValue_Leave_Invalid_value_ =>
			MonitorControl.GetLangString("MonitorControlPresenter_textBoxMinValue_Leave_Invalid_value_");
		internal static string MonitorControlPresenter_textBoxMinValue_Leave_Value_less_than_min_ =>
			MonitorControl.GetLangString("MonitorControlPresenter_textBoxMinValue_Leave_Value_less_than_min_");
	}
}

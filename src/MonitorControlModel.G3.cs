/*
 * Other names for model members, as the presenter parts P.12 (MonitorControl_Load) and P.18
 * (scroll bars, chart mouse down/move) write them. Each one reads and writes the declared member.
 */
using System.Drawing;
using System.Windows.Forms;

namespace MonCtrlLib
{
	public partial interface IMonitorControlModel
	{
		// P.18: busy = locked; zoom selection and pan drag points; fractions of a scroll step
		bool IsBusy { get; }
		Point SelectionStart { get; set; }
		Point SelectionEnd { get; set; }
		Point LastSelectionEnd { get; set; }
		Point NoSelectionPoint { get; }
		Point DragStart { get; set; }
		Point DragCurrent { get; set; }
		Point NoDragPoint { get; }
		double DragOffsetX { get; set; }
		double DragOffsetY { get; set; }
		double FineScrollX { get; set; }
		int LastChartHeight { get; set; }

		// P.12: the per-signal controls and values of the legend rows
		int CURRENT_CHANNEL_NUMBER { get; }
		CheckBox[] PC_list_checkBox { get; set; }
		CheckBox[] PC_list_selectBox { get; set; }
		Label[] PC_list_channelNumber { get; set; }
		Label[] PC_list_signalName { get; set; }
		Label[] PC_list_value { get; set; }
		Label[] PC_list_unit { get; set; }
		Label[] PC_list_format { get; set; }
		Label[] PC_list_maxValue { get; set; }
		Label[] PC_list_minValue { get; set; }
		double[] PC_list_height { get; set; }
		double[] PC_list_change { get; set; }
		double[] PC_list_rate { get; set; }
		double[] PC_list_average { get; set; }
		Label TitleLabel { get; set; }
	}

	public partial class MonitorControlModel
	{
		public bool IsBusy => IsLocked;
		public Point SelectionStart { get => PointZoomStart; set => PointZoomStart = value; }
		public Point SelectionEnd { get => PointZooming; set => PointZooming = value; }
		public Point LastSelectionEnd { get => PointZoomEnd; set => PointZoomEnd = value; }
		public Point NoSelectionPoint => PointNoZooming;
		public Point DragStart { get => PointMovingStart; set => PointMovingStart = value; }
		public Point DragCurrent { get => PointMovingEnd; set => PointMovingEnd = value; }
		public Point NoDragPoint => PointNoMoving;
		public double DragOffsetX { get => MovePositionX; set => MovePositionX = value; }
		public double DragOffsetY { get => MovePositionY; set => MovePositionY = value; }
		public double FineScrollX { get => MouseDragX; set => MouseDragX = value; }
		public int LastChartHeight { get => OldHeight; set => OldHeight = value; }

		public int CURRENT_CHANNEL_NUMBER => MaxNumberOfSignals;
		public CheckBox[] PC_list_checkBox { get => CheckBoxShowSignal; set => CheckBoxShowSignal = value; }
		public CheckBox[] PC_list_selectBox { get => CheckBoxScaleValue; set => CheckBoxScaleValue = value; }
		public Label[] PC_list_channelNumber { get => LabelY1; set => LabelY1 = value; }
		public Label[] PC_list_signalName { get => LabelY2; set => LabelY2 = value; }
		public Label[] PC_list_value { get => LabelY2Y1; set => LabelY2Y1 = value; }
		public Label[] PC_list_unit { get => LabelX2X1; set => LabelX2X1 = value; }
		public Label[] PC_list_format { get => LabelAvg; set => LabelAvg = value; }
		public Label[] PC_list_maxValue { get => LabelMax; set => LabelMax = value; }
		public Label[] PC_list_minValue { get => LabelMin; set => LabelMin = value; }
		public double[] PC_list_height { get => ActualMin; set => ActualMin = value; }
		public double[] PC_list_change { get => ActualMax; set => ActualMax = value; }
		public double[] PC_list_rate { get => SignalMin; set => SignalMin = value; }
		public double[] PC_list_average { get => SignalMax; set => SignalMax = value; }
		public Label TitleLabel { get => MessageLabel; set => MessageLabel = value; }
	}
}

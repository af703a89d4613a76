/*
 * Handles mouse presses on the legend list view. A left click on a value cell shows one inline
 * textbox (min, max, alarm low or alarm high), seeded with that cell's text. A right click on the
 * first column opens a menu that changes a signal's display format or deletes the signal. The
 * mouse-down handler records the clicked row in SelectedSignal and MenuSignalIndex, and the menu
 * handlers read those later, so they only make sense after a right click. Every handler returns
 * early once disposed or while the model is locked.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using SWF = System.Windows.Forms;
using Point = System.Drawing.Point;
using MonCtrlLib;
using Core.Lib.UserControls.MessageWindowServices;

namespace MonCtrlLib
{
    public partial class MonitorControlPresenter : IMonitorControlPresenter, IDisposable
    {
        /// <summary>
        /// Finds the clicked row and column, stores the row as the selection, then branches on the
        /// mouse button. Left clicks on columns 5, 6, 11 and 12 show exactly one matching textbox.
        /// Left clicks on any other column hide all four textboxes.
        /// </summary>
        public void listViewLegend_MouseDown(object sender, MouseEventArgs e)
        {
            int sIndex;
            int sColumn;
            int sMenuItemIndex;

            ContextMenu contextMenu;

            // The guards run before anything is changed, so a click on a disposed or locked
            // presenter leaves the selection untouched.
            if (monitorControl == null)
            {
                return;
            }

            if (_disposed)
            {
                return;
            }

            if (_model.IsLocked)
            {
                return;
            }

            if (e == null)
            {
                return;
            }

            // Ref arguments must be assigned before the call, and zero is what remains if
            // GetLegendItemClicked does not overwrite them.
            sIndex = 0;
            sColumn = 0;

            GetLegendItemClicked(new Point(e.X, e.Y), ref sIndex, ref sColumn);

            // This is set for every button before branching, and DeleteSignal later removes the
            // signal at this index.
            _model.SelectedSignal = sIndex;

            if (e.Button == MouseButtons.Left)
            {
                // For example, a left click on row 2, column 5 shows only TextBoxMinValue, holding
                // the text of Items[2].SubItems[5].
                if (sColumn == 5)
                {
                    monitorControl.TextBoxMinValue.Show();
                    monitorControl.TextBoxMaxValue.Hide();
                    monitorControl.TextBoxAlarmLow.Hide();
                    monitorControl.TextBoxAlarmHigh.Hide();
                    monitorControl.TextBoxMinValue.Text = monitorControl.ListViewLegend.Items[sIndex].SubItems[sColumn].Text;
                    // Redraws the list so that it repaints alongside the textbox that was just
                    // shown.
                    monitorControl.ListViewLegend.Refresh();
                    return;
                }
                else if (sColumn == 6)
                {
                    monitorControl.TextBoxMinValue.Hide();
                    monitorControl.TextBoxMaxValue.Show();
                    monitorControl.TextBoxAlarmLow.Hide();
                    monitorControl.TextBoxAlarmHigh.Hide();
                    monitorControl.TextBoxMaxValue.Text = monitorControl.ListViewLegend.Items[sIndex].SubItems[sColumn].Text;
                    monitorControl.ListViewLegend.Refresh();
                    return;
                }
                else if (sColumn == 11)
                {
                    // The alarm columns check that the row maps to an entry in Signals, and return
                    // without touching any textbox when it does not.
                    if (sIndex >= _model.Signals.Count)
                    {
                        return;
                    }

                    monitorControl.TextBoxMinValue.Hide();
                    monitorControl.TextBoxMaxValue.Hide();
                    monitorControl.TextBoxAlarmLow.Show();
                    monitorControl.TextBoxAlarmHigh.Hide();
                    monitorControl.TextBoxAlarmLow.Text = monitorControl.ListViewLegend.Items[sIndex].SubItems[sColumn].Text;
                    monitorControl.ListViewLegend.Refresh();
                    return;
                }
                else if (sColumn == 12)
                {
                    if (sIndex >= _model.Signals.Count)
                    {
                        return;
                    }

                    monitorControl.TextBoxMinValue.Hide();
                    monitorControl.TextBoxMaxValue.Hide();
                    monitorControl.TextBoxAlarmLow.Hide();
                    monitorControl.TextBoxAlarmHigh.Show();
                    monitorControl.TextBoxAlarmHigh.Text = monitorControl.ListViewLegend.Items[sIndex].SubItems[sColumn].Text;
                    monitorControl.ListViewLegend.Refresh();
                    return;
                }
                else
                {
                    monitorControl.TextBoxMinValue.Hide();
                    monitorControl.TextBoxMaxValue.Hide();
                    monitorControl.TextBoxAlarmLow.Hide();
                    monitorControl.TextBoxAlarmHigh.Hide();
                    return;
                }
            }
            else if (e.Button == MouseButtons.Right)
            {
                // Right clicks outside the first column change only the selection and open no
                // menu.
                if (sColumn != 0)
                {
                    return;
                }

                // Rows at or beyond Signals.Count get no menu.
                if (sIndex < _model.Signals.Count)
                {
                    // Kept separate from SelectedSignal so the format handlers, which run after
                    // the menu closes, act on the signal the menu was opened for.
                    _model.MenuSignalIndex = sIndex;

                    contextMenu = new ContextMenu();

                    // Menu positions are Default 0, Hexadecimal 1, Binary 2, Float 3, separator 4
                    // and Delete signal 5. The switch below checks items by these offsets, so
                    // reordering the Add calls must be mirrored there.
                    sMenuItemIndex = 0;

                    contextMenu.MenuItems.Add("Default", new EventHandler(DefaultFormat));
                    contextMenu.MenuItems.Add("Hexadecimal", new EventHandler(HexaFormat));
                    contextMenu.MenuItems.Add("Binary", new EventHandler(BinaryFormat));
                    contextMenu.MenuItems.Add("Float", new EventHandler(FloatFormat));
                    contextMenu.MenuItems.Add("-");
                    contextMenu.MenuItems.Add("Delete signal", new EventHandler(DeleteSignal));

                    UserDisplayFormat dispFormat = _model.Signals[sIndex].UserDisplayFormat;

                    switch (dispFormat)
                    {
                        case UserDisplayFormat.hexa_format:
                            contextMenu.MenuItems[sMenuItemIndex + 1].Checked = true;
                            break;
                        case UserDisplayFormat.binary_format:
                            contextMenu.MenuItems[sMenuItemIndex + 2].Checked = true;
                            break;
                        case UserDisplayFormat.float_format:
                            contextMenu.MenuItems[sMenuItemIndex + 3].Checked = true;
                            break;
                        // default_format, and any value not listed above, marks Default as
                        // checked.
                        default:
                            contextMenu.MenuItems[sMenuItemIndex].Checked = true;
                            break;
                    }

                    // The point is the click position in the list view's own coordinates, so the
                    // menu opens under the cursor.
                    contextMenu.Show(monitorControl.ListViewLegend, new Point(e.X, e.Y));
                }
            }
        }

        /// <summary>
        /// This and the three handlers below share the same pattern. Each sets the display format
        /// of the signal at MenuSignalIndex, then calls SetSignalColor.
        /// </summary>
        void BinaryFormat(object sender, EventArgs e)
        {
            if (_disposed) return;

            if (_model.IsLocked) return;

            _model.Signals[_model.MenuSignalIndex].UserDisplayFormat = UserDisplayFormat.binary_format;

            SetSignalColor();
        }

        void FloatFormat(object sender, EventArgs e)
        {
            if (_disposed) return;

            if (_model.IsLocked) return;

            _model.Signals[_model.MenuSignalIndex].UserDisplayFormat = UserDisplayFormat.float_format;

            SetSignalColor();
        }

        void DefaultFormat(object sender, EventArgs e)
        {
            if (_disposed) return;

            if (_model.IsLocked) return;

            _model.Signals[_model.MenuSignalIndex].UserDisplayFormat = UserDisplayFormat.default_format;

            SetSignalColor();
        }

        void HexaFormat(object sender, EventArgs e)
        {
            if (_disposed) return;

            if (_model.IsLocked) return;

            _model.Signals[_model.MenuSignalIndex].UserDisplayFormat = UserDisplayFormat.hexa_format;

            SetSignalColor();
        }


        // ------------------------------------------------------------------------
        //  DeleteSignal
        //

        void DeleteSignal(object sender, EventArgs e)
        {
            // Deletes the selected signal after an optional save prompt and a Yes/No confirmation.
            // It then rebuilds the chart, the trace buffers, the legend, the colours and the saved
            // configuration.
            int i;

            if (monitorControl == null)
                return;

            if (_disposed)
                return;

            if (_model.IsLocked)
                return;

            // Cancel aborts before any state changes, and any other answer continues.
            if (AskToSaveMonitorData(true) == MessageBoxResult.Cancel)
                return;

            // The monitor goes idle before the range check, so it stays idle even when the
            // selection is out of range and nothing is deleted.
            _model.MonitorState = MonitorState.idle;

            if (_model.SelectedSignal >= _model.Signals.Count)
                return;

            // The dialog shows the signal's name above the question, and only a Yes result lets
            // the deletion go ahead.
            _messageWindowService.ShowDialog(
                                DialogType.YesNo,
                                new DialogConfiguration(_model.Signals[_model.SelectedSignal].Name +
                                    Environment.NewLine +
                            "Are you sure you want to delete the current signal?",
                    "Delete current signal",
                    new Guid("6B72E1CD-E076-4ADF-AB00-0A195C593CB2"),
                    MessageBoxButton.YesNo,
                    null,
                    null,
                    ContentDisplayMethod.Default,
                    null,
                    null),
                    null,
                    null);

            if (_messageWindowService.Result != MessageBoxResult.Yes)
                return;


            // Later signals shift down by one, so SelectedSignal now refers to the signal that
            // followed the removed one.
            _model.Signals.RemoveAt(_model.SelectedSignal);

            AdjustFont();

            // Arithmetic signals are dropped entirely rather than adjusted for the removed index.
            _model.ArithmeticSignals.Clear();

            monitorControl.ChartCtrl.Refresh();

            // The following steps rebuild display and legend state from the shortened Signals
            // list, then persist the configuration.
            ResetTraceBuffers();

            ReadyForDisplay();

            InitLegend();

            OpenLegend(true);

            SetSignalColor();

            SaveDefaultConfiguration(true);

            // This shifts the checkbox states down to match the signals. For example, with signals
            // A, B and C and B at index 1 deleted, Count becomes 2, and the loop runs once with i
            // = 1, copying slot 2's show and scale flags into slot 1 so that they stay with C.
            for (i = _model.SelectedSignal; i < _model.Signals.Count; i++) {
                _model.CheckBoxShowSignal[i].Checked = _model.CheckBoxShowSignal[i + 1].Checked;
                _model.CheckBoxScaleValue[i].Checked = _model.CheckBoxScaleValue[i + 1].Checked;
            }
        }
    }
}

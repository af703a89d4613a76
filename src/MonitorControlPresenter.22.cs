using System;
using System.Drawing;
using System.Windows.Forms;

namespace MonCtrlLib
{
    public partial class MonitorControlPresenter : IMonitorControlPresenter, IDisposable
    {
        public void vertScaleRight_MouseDown(object sender, MouseEventArgs e)
        {
            if (VnowwtT27x == null)
            {
                return;
            }

            if (hG8wK8s3FD)
            {
                return;
            }

            if (M5kwR2JPqD.IsInvertedColours())
            {
                return;
            }

            VnowwtT27x.VertScaleRight.Focus();
        }

        public void cursorCtrl_Paint(object sender, PaintEventArgs e)
        {
            if (VnowwtT27x == null)
            {
                return;
            }

            if (hG8wK8s3FD)
            {
                return;
            }

            if (M5kwR2JPqD.IsInvertedColours())
            {
                return;
            }

            if (e == null)
            {
                return;
            }

            VnowwtT27x.CursorCtrl.Width = VnowwtT27x.SceneCtrl.Width + M5kwR2JPqD.GetLeftMargin() + M5kwR2JPqD.GetRightMargin();
            VnowwtT27x.CursorCtrl.Left = VnowwtT27x.SceneCtrl.Left - M5kwR2JPqD.GetLeftMargin();

            if (VnowwtT27x.CursorCtrl.Height != 3 + VnowwtT27x.labelLeftCursor.Height + VnowwtT27x.labelLeftCursor2.Height)
            {
                VnowwtT27x.CursorCtrl.Height = 3 + VnowwtT27x.labelLeftCursor.Height + VnowwtT27x.labelLeftCursor2.Height;
            }

            // Change the background colour
            VnowwtT27x.CursorCtrl.BackColor = this.MonCtrlStyle.CursorControlBackgroundColor;

            Pen borderPen = new Pen(this.MonCtrlStyle.CursorControlRectColor);
            e.Graphics.DrawRectangle(borderPen, 0, 0, VnowwtT27x.CursorCtrl.Width - 1, VnowwtT27x.CursorCtrl.Height - 1);
            borderPen.Dispose();

            Point[] arrow = new Point[3];
            Pen pen = new Pen(Color.Black);

            // Draw the cursor itself
            arrow[0] = new Point(M5kwR2JPqD.GetLeftMargin() + DcVOSxvlrZ(), VnowwtT27x.CursorCtrl.Height);
            arrow[1] = new Point(M5kwR2JPqD.GetLeftMargin() + DcVOSxvlrZ() - 5, VnowwtT27x.CursorCtrl.Height - 12);
            arrow[2] = new Point(M5kwR2JPqD.GetLeftMargin() + DcVOSxvlrZ() + 5, VnowwtT27x.CursorCtrl.Height - 12);
            e.Graphics.DrawPolygon(pen, arrow);
            if (M5kwR2JPqD.GetMouseOnCursorCtrl() == 1)
            {
                Brush highlightBrush = new SolidBrush(this.MonCtrlStyle.CursorActiveHandleColor);
                e.Graphics.FillPolygon(highlightBrush, arrow);
                highlightBrush.Dispose();
            }
            else
            {
                Brush brush = new SolidBrush(this.MonCtrlStyle.CursorHandleColor);
                e.Graphics.FillPolygon(brush, arrow);
                brush.Dispose();
            }

            arrow[0] = new Point(M5kwR2JPqD.GetLeftMargin() + OtUOTtSWiZ(), VnowwtT27x.CursorCtrl.Height);
            arrow[1] = new Point(M5kwR2JPqD.GetLeftMargin() + OtUOTtSWiZ() - 5, VnowwtT27x.CursorCtrl.Height - 12);
            arrow[2] = new Point(M5kwR2JPqD.GetLeftMargin() + OtUOTtSWiZ() + 5, VnowwtT27x.CursorCtrl.Height - 12);
            e.Graphics.DrawPolygon(pen, arrow);
            pen.Dispose();
            if (M5kwR2JPqD.GetMouseOnCursorCtrl() == 2)
            {
                Brush highlightBrush = new SolidBrush(this.MonCtrlStyle.CursorActiveHandleColor);
                e.Graphics.FillPolygon(highlightBrush, arrow);
                highlightBrush.Dispose();
                return;
            }

            Brush brush2 = new SolidBrush(this.MonCtrlStyle.CursorHandleColor);
            e.Graphics.FillPolygon(brush2, arrow);
            brush2.Dispose();
        }

        public void cursorCtrl_MouseDown(object sender, MouseEventArgs e)
        {
            if (VnowwtT27x == null)
            {
                return;
            }

            if (hG8wK8s3FD)
            {
                return;
            }

            if (M5kwR2JPqD.IsInvertedColours())
            {
                return;
            }

            if (M5kwR2JPqD.GetMouseOnCursorCtrl() > 0)
            {
                VnowwtT27x.CursorCtrl.Capture = true;
            }

            VnowwtT27x.CursorCtrl.Invalidate();
        }

        public void cursorCtrl_MouseLeave(object sender, EventArgs e)
        {
            if (VnowwtT27x == null)
            {
                return;
            }

            if (hG8wK8s3FD)
            {
                return;
            }

            if (M5kwR2JPqD.IsInvertedColours())
            {
                return;
            }

            M5kwR2JPqD.SetMouseOnCursorCtrl(0);
            VnowwtT27x.CursorCtrl.Invalidate();
        }

        public void cursorCtrl_MouseMove(object sender, MouseEventArgs e)
        {
            if (VnowwtT27x == null)
            {
                return;
            }

            if (hG8wK8s3FD)
            {
                return;
            }

            if (M5kwR2JPqD.IsInvertedColours())
            {
                return;
            }

            if (e == null)
            {
                return;
            }

            Point mousePosition = VnowwtT27x.SceneCtrl.PointToClient(VnowwtT27x.CursorCtrl.PointToScreen(e.Location));

            if (e.Button != MouseButtons.Left)
            {
                if (Math.Abs(mousePosition.X - OtUOTtSWiZ()) < 6)
                {
                    M5kwR2JPqD.SetMouseOnCursorCtrl(2);
                    VnowwtT27x.CursorCtrl.Cursor = Cursors.SizeWE;
                }
                else if (Math.Abs(mousePosition.X - DcVOSxvlrZ()) < 6)
                {
                    M5kwR2JPqD.SetMouseOnCursorCtrl(1);
                    VnowwtT27x.CursorCtrl.Cursor = Cursors.SizeWE;
                }
                else
                {
                    M5kwR2JPqD.SetMouseOnCursorCtrl(0);
                    VnowwtT27x.CursorCtrl.Cursor = Cursors.Arrow;
                }
            }

            if (e.Button == MouseButtons.Left && M5kwR2JPqD.GetMouseOnCursorCtrl() != 0)
            {
                if (M5kwR2JPqD.GetMouseOnCursorCtrl() == 1)
                {
                    CeGO3o0y2M(mousePosition.X);
                    if (DcVOSxvlrZ() < 0 || DcVOSxvlrZ() >= VnowwtT27x.SceneCtrl.Width)
                    {
                        CeGO3o0y2M(-1);
                    }

                    if (DcVOSxvlrZ() > OtUOTtSWiZ())
                    {
                        CeGO3o0y2M(OtUOTtSWiZ() - 1);
                    }
                }

                if (M5kwR2JPqD.GetMouseOnCursorCtrl() == 2)
                {
                    id9O9lqqFG(mousePosition.X);
                    if (OtUOTtSWiZ() < 0 || OtUOTtSWiZ() >= VnowwtT27x.SceneCtrl.Width)
                    {
                        id9O9lqqFG(VnowwtT27x.SceneCtrl.Width);
                    }

                    if (DcVOSxvlrZ() > OtUOTtSWiZ())
                    {
                        id9O9lqqFG(DcVOSxvlrZ() + 1);
                    }
                }

                UpdateCursorLabels();
            }

            if (M5kwR2JPqD.GetMouseOnCursorCtrl() == 0)
            {
                VnowwtT27x.CursorCtrl.Cursor = Cursors.Default;
            }

            VnowwtT27x.CursorCtrl.Invalidate();
            VnowwtT27x.SceneCtrl.Invalidate();
        }

        public void cursorCtrl_MouseUp(object sender, MouseEventArgs e)
        {
            if (VnowwtT27x == null)
            {
                return;
            }

            if (hG8wK8s3FD)
            {
                return;
            }

            if (M5kwR2JPqD.IsInvertedColours())
            {
                return;
            }

            VnowwtT27x.CursorCtrl.Cursor = Cursors.Default;
            VnowwtT27x.CursorCtrl.Capture = false;
            M5kwR2JPqD.SetMouseOnCursorCtrl(0);
            VnowwtT27x.CursorCtrl.Invalidate();
        }
    }
}

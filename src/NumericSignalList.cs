/*
 * A resizable window that shows one details-view ListView, exposed through ListViewSignals so
 * other code can add columns and rows. Because OwnerDraw is on, the two draw handlers wired in
 * InitializeComponent paint headers and cells. Headers are drawn with the first column
 * left-aligned and the rest centered. Cell backgrounds alternate in bands of four rows, white then
 * light gray.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MonCtrlLib
{
    public class NumericSignalList : Form
    {
        IContainer components;
        ListView listViewSignals;

        public NumericSignalList()
        {
            // Creates listViewSignals, so ListViewSignals returns a non-null control once
            // construction finishes.
            InitializeComponent();
        }

        /// <summary>
        /// Returns the ListView control in this window.
        /// </summary>
        public ListView ListViewSignals
        {
            get { return listViewSignals; }
        }

        void listViewSignals_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            StringFormat fmt = new StringFormat();
            try
            {
                if (e.Header.Index != 0)
                    fmt.Alignment = StringAlignment.Center;
                else
                    fmt.Alignment = StringAlignment.Near;
                // The background is painted before the text so the fill cannot cover the caption.
                e.DrawBackground();
                // Columns collapsed to zero width get a background but no caption.
                if (e.Bounds.Width > 0)
                {
                    Font font = new Font("MS Sans Serif", 10, FontStyle.Regular);
                    try
                    {
                        e.Graphics.DrawString(e.Header.Text, font, Brushes.Black, e.Bounds, fmt);
                    }
                    finally
                    {
                        font.Dispose();
                    }
                }
            }
            finally
            {
                fmt.Dispose();
            }
        }

        void listViewSignals_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
            TextFormatFlags flags = TextFormatFlags.Default;
            StringFormat fmt = new StringFormat();
            try
            {
                // Left keeps the defaults, which are near alignment and TextFormatFlags.Default;
                // only the flags are passed to DrawText.
                switch (e.Header.TextAlign)
                {
                    case HorizontalAlignment.Left:
                        break;
                    case HorizontalAlignment.Right:
                        fmt.Alignment = StringAlignment.Far;
                        flags = TextFormatFlags.Right;
                        break;
                    case HorizontalAlignment.Center:
                        fmt.Alignment = StringAlignment.Center;
                        flags = TextFormatFlags.HorizontalCenter;
                        break;
                }
                // Rows are banded in groups of four: for example, rows 0–3 give 0–3 and stay
                // white, row 5 gives 5 and turns gray, and row 13 gives 5 and turns gray.
                if (e.Item.Index % 8 < 4)
                {
                    using (SolidBrush br = new SolidBrush(Color.White))
                        e.Graphics.FillRectangle(br, e.Bounds);
                }
                else
                {
                    using (SolidBrush br = new SolidBrush(Color.LightGray))
                        e.Graphics.FillRectangle(br, e.Bounds);
                }
                // The text is drawn after the fill so it stays visible.
                e.DrawText(flags);
                // The line is drawn at Right - 1 so it stays inside the cell's bounds and acts as
                // a column separator.
                using (Pen vertLine = new Pen(Color.DarkGray))
                    e.Graphics.DrawLine(vertLine, new Point(e.Bounds.Right - 1, e.Bounds.Top), new Point(e.Bounds.Right - 1, e.Bounds.Bottom));
            }
            finally
            {
                fmt.Dispose();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            // Owned components are released first, then the base Form cleans up its own resources.
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        void InitializeComponent()
        {
            listViewSignals = new ListView();
            SuspendLayout();
            // 
            // listViewSignals
            //
            listViewSignals.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            listViewSignals.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            listViewSignals.Location = new Point(0, 0);
            listViewSignals.Name = "listViewSignals";
            listViewSignals.OwnerDraw = true;
            listViewSignals.Size = new Size(595, 374);
            listViewSignals.TabIndex = 0;
            listViewSignals.UseCompatibleStateImageBehavior = false;
            listViewSignals.View = View.Details;
            listViewSignals.DrawColumnHeader += new DrawListViewColumnHeaderEventHandler(listViewSignals_DrawColumnHeader);
            listViewSignals.DrawSubItem += new DrawListViewSubItemEventHandler(listViewSignals_DrawSubItem);
            // 
            // NumericSignalList
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(592, 373);
            Controls.Add(listViewSignals);
            Name = "NumericSignalList";
            ShowIcon = false;
            Text = "NumericSignalList";
            ResumeLayout(false);
        }
        #endregion
    }
}

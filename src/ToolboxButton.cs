/*
 * Draws a Windows Forms button entirely by hand, replacing the standard look with an owner-drawn
 * background, image and border. Mouse handlers wired in InitializeComponent record hover and press
 * state in two flags, and the Paint handler reads those flags to choose the image position and
 * border. When the control is disabled, a grayscale copy of BackgroundImage is drawn instead. That
 * copy is built on first paint and cached. OnBackgroundImageChanged discards it so the next paint
 * rebuilds it from the new image.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MonCtrlLib
{
     public class ToolboxButton : Button
     {
          /// <summary>
          /// Grayscale copy of BackgroundImage, created lazily in the Paint handler; null means it
          /// still has to be built.
          /// </summary>
          private Bitmap grayImage;
          private bool mouseOver;
          /// <summary>
          /// True between MouseDown and MouseUp; shifts the drawn image and forces the inner
          /// border.
          /// </summary>
          private bool mousePressed;
          private System.ComponentModel.IContainer components;

          public ToolboxButton()
          {
               this.InitializeComponent();
               this.mousePressed = false;
          }

          private void ToolboxButton_MouseDown(object c, MouseEventArgs e)
          {
               this.mousePressed = true;
          }

          private void ToolboxButton_MouseEnter(object c, System.EventArgs e)
          {
               this.mouseOver = true;
          }

          private void ToolboxButton_MouseLeave(object c, System.EventArgs e)
          {
               this.mouseOver = false;
          }

          private void ToolboxButton_MouseUp(object c, MouseEventArgs e)
          {
               this.mousePressed = false;
               // Repaints so the image returns to its resting position once the press ends.
               this.Invalidate();
          }

          private void ToolboxButton_Paint(object c, PaintEventArgs e)
          {
               SolidBrush B = default;
               Point upperLeft = default, upperRight = default, lowerLeft = default;
               Point[] destinationPoints = default;
               Pen p = default;
               int i = default, j = default;
               Color pixel = default;
               int gray = default;
               B = new SolidBrush(this.BackColor);
               e.Graphics.FillRectangle(B, 0, 0, this.Width, this.Height);
               B.Dispose();
               // Three points give upper-left, upper-right and lower-left corners, so DrawImage
               // maps the image into the rectangle they span, inset two pixels from each edge.
               upperLeft = new Point(2, 2);
               upperRight = new Point(this.Width - 2, 2);
               lowerLeft = new Point(2, this.Height - 2);

               if (this.mousePressed)
               {
                    // Pressed: for Width 24 the image spans x 3 to 23 instead of 2 to 22, moving
                    // it one pixel right, and its bottom extends one pixel lower.
                    upperLeft = new Point(3, 2);
                    upperRight = new Point(this.Width - 1, 2);
                    lowerLeft = new Point(3, this.Height - 1);
               }

               destinationPoints = new Point[]
               {
                   upperLeft,
                   upperRight,
                   lowerLeft
               };

               if (this.BackgroundImage != null)
               {
                    // Built once per image and reused on later paints until
                    // OnBackgroundImageChanged clears it.
                    if (this.grayImage == null)
                    {
                         this.grayImage = new Bitmap(this.BackgroundImage);
                         for (j = 0; j < this.grayImage.Width; j = j + 1)
                         {
                              for (i = 0; i < this.grayImage.Height; i = i + 1)
                              {
                                   pixel = this.grayImage.GetPixel(j, i);
                                   // The weights sum to 1, so gray stays within 0 to 255. For
                                   // example, (200,100,50) gives 60+59+5.5=124.5, which is
                                   // truncated to 124. Alpha is kept as it was.
                                   gray = (int)(pixel.R * 0.3 + pixel.G * 0.59 + pixel.B * 0.11);
                                   this.grayImage.SetPixel(j, i, Color.FromArgb(pixel.A, gray, gray, gray));
                              }
                         }
                    }

                    // Picks the colour image when enabled and the grayscale copy when disabled.
                    if (this.Enabled)
                    {
                         e.Graphics.DrawImage(this.BackgroundImage, destinationPoints);
                    }
                    else
                    {
                         e.Graphics.DrawImage(this.grayImage, destinationPoints);
                    }
               }

               p = null;
               if (this.mouseOver)
               {
                    p = new Pen(Color.SteelBlue);
               }
               else
               {
                    p = new Pen(Color.DarkGray);
               }

               // Each edge stops one pixel short of the corners, so the four corner pixels stay
               // unpainted and the outline looks rounded.
               e.Graphics.DrawLine(p, 1, 0, this.Width - 2, 0);
               e.Graphics.DrawLine(p, this.Width - 1, 1, this.Width - 1, this.Height - 2);
               e.Graphics.DrawLine(p, this.Width - 2, this.Height - 1, 1, this.Height - 1);
               e.Graphics.DrawLine(p, 0, this.Height - 2, 0, 1);

               // Hovering or pressing adds a second outline one pixel inside the first, in the
               // same pen colour.
               if (this.mouseOver || this.mousePressed)
               {
                    e.Graphics.DrawLine(p, 1, 1, this.Width - 2, 1);
                    e.Graphics.DrawLine(p, this.Width - 2, 1, this.Width - 2, this.Height - 2);
                    e.Graphics.DrawLine(p, this.Width - 2, this.Height - 2, 1, this.Height - 2);
                    e.Graphics.DrawLine(p, 1, this.Height - 2, 1, 1);
               }

               p.Dispose();
          }

          protected override void OnBackgroundImageChanged(EventArgs e)
          {
               // Frees the old grayscale copy and nulls the field so the Paint handler rebuilds it
               // from the new image.
               if (this.grayImage != null)
               {
                    this.grayImage.Dispose();
                    this.grayImage = null;
               }

               base.OnBackgroundImageChanged(e);
          }

          protected override void Dispose(bool disposing)
          {
               try
               {
                    if (disposing)
                    {
                         if (this.components != null)
                         {
                              this.components.Dispose();
                         }

                         // The cached bitmap is owned by this control, so it is released here
                         // together with the container.
                         if (this.grayImage != null)
                         {
                              this.grayImage.Dispose();
                         }
                    }
               }
               finally
               {
                    base.Dispose(disposing);
               }
          }

          private void InitializeComponent()
          {
               this.SuspendLayout();
               this.MouseEnter += new System.EventHandler(this.ToolboxButton_MouseEnter);
               this.Paint += new System.Windows.Forms.PaintEventHandler(this.ToolboxButton_Paint);
               this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ToolboxButton_MouseDown);
               this.MouseLeave += new System.EventHandler(this.ToolboxButton_MouseLeave);
               this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ToolboxButton_MouseUp);
               this.ResumeLayout(false);
          }
     }
}

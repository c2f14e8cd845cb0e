/*
 * Hosts a drawing canvas inside nested panels with its own vertical and horizontal scroll bars,
 * and paints axis graphics on it according to the axis kind given to the constructor. The
 * constructor builds the chain this panel → Holder → scroll bars and ForePanel → canvas, and wires
 * events both ways: dragging a bar moves the canvas, and moving the canvas updates the bars. Bar
 * values are percentages of the distance the canvas can travel inside ForePanel, and ReceiveMove
 * clamps drag deltas to that same travel range. The canvas Paint handler picks a Draw method by
 * AxisKind, and each method flips the Y axis so drawing runs upward from the bottom edge. Mouse
 * handlers share press state and context menus through AppConstants, and the canvas is published
 * in AppState.Canvas.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace Rectangles
{
    /// <summary>
    /// A Panel whose child controls are all created as fields and assembled once by SndwchDsgn;
    /// callers reach the pieces through the public fields.
    /// </summary>
    public class DesignCanvasHolder : Panel
    {
        public VScrollBar VScrBar = new VScrollBar();
        public HScrollBar HScrBar = new HScrollBar();
        public Panel Holder = new Panel();
        /// <summary>
        /// The painted surface; scrolling and ReceiveMove move it inside ForePanel but do not
        /// resize it.
        /// </summary>
        public DesignCanvas ClntDrwerer = new DesignCanvas("D2");
        public Panel ForePanel = new Panel();
        public Panel MyScrollerAutomatic = new Panel();
        /// <summary>
        /// YDraw sets this to (30, 0), and XDraw and SpcDraw set it to (0, 0), before they use it.
        /// </summary>
        public Point OriginPoint = new Point();
        public Color BackdropColor = Color.FromArgb(32, 178, 170);
        /// <summary>
        /// Holds the RGB inverse of the last colour passed to MyClrInvrt; it becomes ForeColor,
        /// which the axis pens and labels use.
        /// </summary>
        public Color ClrInver;
        public Color DsgnFrColor;
        public Font myFont = new Font("Cambria", 14, FontStyle.Bold);
        /// <summary>
        /// Read by the canvas Paint handler on every paint: "Y", "X", "Crss", "Spc" or "Clnt"
        /// select a painter, and any other value paints nothing beyond the background.
        /// </summary>
        public string AxisKind = "";
        /// <summary>
        /// Starts at 100; ZoomAtPoint takes the old and new zoom as arguments and does not read or
        /// write this value.
        /// </summary>
        public int Zoom { get { return zoomSet; } set { zoomSet = value; } }
        private int zoomSet = 100;
        public bool FrLocked = false;

        /// <summary>
        /// Stores the axis kind, sets the teal backdrop, then builds the whole control tree.
        /// </summary>
        public DesignCanvasHolder(string axisKind)
        {
            AxisKind = axisKind;
            BackColor = BackdropColor;
            SndwchDsgn();
        }

        private void SndwchDsgn()
        {
            Holder.AutoScroll = false;
            Holder.Margin = new Padding(0);
            Holder.Padding = new Padding(0);
            Holder.Location = AppConstants.StartupScreen.WorkingArea.Location;
            Holder.Size = AppConstants.StartupScreen.WorkingArea.Size;
            // Attached after the initial sizing, so that assignment does not trigger it; later
            // Holder resizes snap this panel to AppConstants.ScreeLftOver and replace the teal
            // backdrop with Bisque.
            Holder.SizeChanged += (sender, e) =>
            {
                Location = AppConstants.ScreeLftOver.Location;
                Size = AppConstants.ScreeLftOver.Size;
                BackColor = Color.Bisque;
            };

            Controls.Add(Holder);

            // Sets ForeColor to the inverse of the backdrop: (32, 178, 170) gives (223, 77, 85).
            // DsgnFrColor then keeps that inverted colour.
            MyClrInvrt(BackdropColor);

            DsgnFrColor = ForeColor;

            VScrBar.Dock = DockStyle.Right;
            VScrBar.Maximum = 100;
            VScrBar.SmallChange = 1;
            VScrBar.LargeChange = 1;
            // Scroll is raised by user interaction with the bar, not by assigning Value in code,
            // so the Value writes in the canvas LocationChanged handler do not trigger another
            // move.
            VScrBar.Scroll += (bar, e) =>
            {
                ScrollVertical(e.NewValue);
            };
            // 100 describes the canvas at the bottom of its travel range, which is where it
            // starts; HScrBar starts at 0 to match Left 0.
            VScrBar.Value = 100;
            VScrBar.MouseHover += (sender, e) =>
            {
                ToolTip ToolTip1 = new ToolTip();
                ToolTip1.SetToolTip(VScrBar, VScrBar.Value.ToString());
            };
            Holder.Controls.Add(VScrBar);

            HScrBar.Dock = DockStyle.Bottom;
            HScrBar.Maximum = 100;
            HScrBar.SmallChange = 1;
            HScrBar.LargeChange = 1;
            HScrBar.Scroll += (bar, e) =>
            {
                ScrollHorizontal(e.NewValue);
            };
            HScrBar.Value = 0;
            HScrBar.MouseHover += (sender, e) =>
            {
                ToolTip ToolTip2 = new ToolTip();
                ToolTip2.SetToolTip(HScrBar, HScrBar.Value.ToString());
            };
            Holder.Controls.Add(HScrBar);

            // ForePanel takes the Holder's client area minus the two bars, and is recomputed
            // whenever that area changes.
            ForePanel.Size = new Size(Holder.ClientSize.Width - VScrBar.Width, Holder.ClientSize.Height - HScrBar.Height);
            Holder.ClientSizeChanged += (sender, e) =>
            {
                ForePanel.Size = new Size(Holder.ClientSize.Width - VScrBar.Width, Holder.ClientSize.Height - HScrBar.Height);
            };
            ForePanel.Location = new Point(0, 0);
            ForePanel.Margin = new Padding(0);
            ForePanel.Padding = new Padding(0);
            ForePanel.MouseHover += (sender, e) =>
            {
            };
            Holder.Controls.Add(ForePanel);

            ClntDrwerer.FrontPanel.Size = ForePanel.Size;
            // Puts the canvas on ForePanel's left and bottom edges, the position the starting bar
            // values 0 and 100 describe.
            ClntDrwerer.Location = new Point(ForePanel.Left, ForePanel.Height - ClntDrwerer.Height);
            ClntDrwerer.BackColor = Color.Black;
            ClntDrwerer.Margin = new Padding(20);
            ClntDrwerer.Padding = new Padding(20);

            ClntDrwerer.MouseDown += (sender, e) =>
            {
                // Reads the static Control.MouseButtons state rather than e.Button; with both
                // buttons held, the combined flag value matches neither case.
                switch (MouseButtons)
                {
                    case MouseButtons.Left:
                        {
                            // A left press stores the press point and sets the shared flag;
                            // MouseUp clears the flag for any button.
                            AppConstants.MouseDownLoc = e.Location;
                            AppConstants.MouseIsDown = true;
                        }
                        break;
                    case MouseButtons.Right:
                        {
                            Point pntLoc = new Point(e.Location.X, e.Location.Y);
                            // Disposes any earlier menus; an exception, such as when no menu
                            // exists yet, is swallowed so the new menu is still built.
                            try { AppConstants.justTwo.Dispose(); }
                            catch (Exception) { };
                            try { AppConstants.justOne.Dispose(); }
                            catch (Exception) { };

                            // The new menu is kept in AppConstants.justOne so the next right click
                            // can dispose it.
                            AppConstants.justOne = new CntxtMenu(pntLoc, ClntDrwerer);
                            AppConstants.justOne.BringToFront();
                        }
                        break;
                }
            };
            ClntDrwerer.MouseUp += (sender, e) =>
          {
              AppConstants.MouseIsDown = false;
          };
            ClntDrwerer.MouseWheel += (sender, e) =>
            {
            };
            ClntDrwerer.LocationChanged += (sender, e) =>
            {
                // When the canvas exactly fills ForePanel there is no range to map, so the bar is
                // hidden.
                if (ForePanel.Width == ClntDrwerer.Width)
                {
                    HScrBar.Hide();
                }
                else
                {
                    HScrBar.Show();
                    // The drag-range is ForePanel width minus canvas width, so 100 * Left / range
                    // maps Left 0 to 0 and Left equal to the range to 100; with a 500-wide panel
                    // and a 300-wide canvas at Left 100 this gives 100 * 100 / 200 = 50. A canvas
                    // exactly as wide as the panel takes the branch above instead.
                    int percentage = 100 * ClntDrwerer.Left / (ForePanel.Width - ClntDrwerer.Width);
                    // A canvas wider than the panel has a negative range and a Left at or below 0,
                    // so the ratio stays positive: with a 500-wide panel and an 800-wide canvas at
                    // Left -150, 100 * -150 / -300 = 50. The clamps catch positions outside the
                    // range.
                    if (percentage < 0) percentage = 0;
                    if (percentage > 100) percentage = 100;
                    HScrBar.Value = percentage;
                }

                if (ForePanel.Height == ClntDrwerer.Height)
                {
                    VScrBar.Hide();
                }
                else
                {
                    VScrBar.Show();
                    // Same mapping as the horizontal case; a canvas exactly as tall as ForePanel
                    // takes the branch above instead.
                    int percentage = 100 * ClntDrwerer.Top / (ForePanel.Height - ClntDrwerer.Height);
                    if (percentage < 0) percentage = 0;
                    if (percentage > 100) percentage = 100;
                    VScrBar.Value = percentage;
                }
            };
            ClntDrwerer.Paint += (sender, e) =>
            {
                switch (AxisKind)
                {
                    case "Y":
                        {
                            YDraw(e.Graphics);
                        }
                        break;
                    case "X":
                        {
                            XDraw(e.Graphics);
                        }
                        break;
                    case "Crss":
                        {
                            CrssDraw(e.Graphics);
                        }
                        break;
                    case "Spc":
                        {
                            SpcDraw(e.Graphics);
                        }
                        break;
                    case "Clnt":
                        {
                            ClntDraw(e.Graphics);
                        }
                        break;
                }
            };

            ClntDrwerer.MouseHover += (sender, e) =>
            {
            };
            ClntDrwerer.BringToFront();
            ForePanel.Controls.Add(ClntDrwerer);
            // Publishes the canvas in shared application state.
            AppState.Canvas = ClntDrwerer;
        }//SndwchDsgn

        /* --------------------------------------------------------------------------- */
        public void MyClrInvrt(Color cl)
        {
            // XOR with 0xffffff replaces each red, green and blue byte with 255 minus itself and
            // leaves alpha unchanged; red 32 becomes 223.
            ClrInver = Color.FromArgb(cl.ToArgb() ^ 0xffffff);
            ForeColor = ClrInver;
        }
        /* --------------------------------------------------------------------------- */
        public void CrssDraw(Graphics G)
        {
            // Draws a small X and Y arrow pair at (15, 15) from the bottom left; the outer
            // container keeps these transforms from affecting later painting.
            var Gstate = G.BeginContainer();

            int sX = 20;
            int sZ = 20;
            Pen pn = new Pen(ForeColor, 2);
            Point loc = new Point(15, 15);

            // With prepend order the translate applies first, so y maps to Height - y and y grows
            // upward from the bottom edge; Height is this panel's height, not the canvas's.
            G.ScaleTransform(1f, -1f);
            G.TranslateTransform(0, -Height);

            var GstateX = G.BeginContainer();
            G.DrawLine(pn, loc.X, loc.Y, loc.X + sX, loc.Y);
            // Both head strokes start at the tip (loc.X + sX, loc.Y) and spread above and below it
            // by half the shaft length divided by AppConstants.FltZ.
            G.DrawLine(pn, loc.X + sX, loc.Y, loc.X + sX + sX / 2 - ((sX * 2) / AppConstants.FltZ), loc.Y + (sX / 2) / AppConstants.FltZ);
            G.DrawLine(pn, loc.X + sX, loc.Y, loc.X + sX + sX / 2 - ((sX * 2) / AppConstants.FltZ), loc.Y - (sX / 2) / AppConstants.FltZ);
            var GstateXReversed = G.BeginContainer();
            // Repeating the flip inside the flipped space composes to the identity, so the X label
            // is placed in the control's ordinary top-down coordinates.
            G.ScaleTransform(1f, -1f);
            G.TranslateTransform(0, -Height);
            var tt = G.MeasureString("X", myFont);
            G.DrawString("X", myFont, new SolidBrush(ForeColor), loc.X + sX, loc.Y + tt.Height / 2);
            G.EndContainer(GstateXReversed);
            G.EndContainer(GstateX);

            var GstateY = G.BeginContainer();
            G.DrawLine(pn, loc.X, loc.Y, loc.X, loc.Y + sZ);

            var GstateYReversed = G.BeginContainer();
            // Moves the origin to the Y tip. Rotating 180 and then mirroring X together form a
            // vertical flip that cancels the outer one, so the label reads upright, centred on the
            // tip and above it.
            G.TranslateTransform(loc.X, loc.Y + sZ);
            G.RotateTransform(180);
            var ttY = G.MeasureString("Y", myFont);
            G.ScaleTransform(-1, 1);
            G.DrawString("Y", myFont, new SolidBrush(ForeColor), -ttY.Width / 2, -ttY.Height);
            G.EndContainer(GstateYReversed);

            // Both head strokes run from the Y tip to points at loc.Y + sX / FltZ, one on each
            // side of the shaft, offset sideways by half that amount.
            G.DrawLine(pn, loc.X, loc.Y + sZ, loc.X + ((sX / 2) / AppConstants.FltZ), loc.Y + (sX / AppConstants.FltZ));
            G.DrawLine(pn, loc.X, loc.Y + sZ, loc.X - ((sX / 2) / AppConstants.FltZ), loc.Y + (sX / AppConstants.FltZ));
            G.EndContainer(GstateY);

            G.EndContainer(Gstate);
        }
        public void YDraw(Graphics G)
        {
            // Draws a tall vertical axis with tick marks; its length comes from
            // AppConstants.ScreeLftOver rather than from the canvas.
            var Gstate = G.BeginContainer();

            int n = AppConstants.ScreeLftOver.Height - 30;
            Pen pn = new Pen(ForeColor, 2);
            OriginPoint = new Point(30, 0);

            G.ScaleTransform(1f, -1f);
            // On top of the flip, shifts right by 30, so with OriginPoint.X at 30 the axis line
            // sits at x = 60.
            G.TranslateTransform(30, 0 - Height);

            var GstateY = G.BeginContainer();
            // The line runs from 10 below the origin to n + 30 above it.
            G.DrawLine(pn, OriginPoint.X, OriginPoint.Y - 10, OriginPoint.X, OriginPoint.Y + n + 30);
            var GstateYReversed = G.BeginContainer();
            // Uses the same upright-label transforms as CrssDraw, anchored n - 90 up the axis; the
            // label offsets are measured in that rotated frame.
            G.TranslateTransform(OriginPoint.X, OriginPoint.Y + n - 90);
            G.RotateTransform(180);
            var tt = G.MeasureString("Y", myFont);
            G.ScaleTransform(-1, 1);
            G.DrawString("Y", myFont, new SolidBrush(ForeColor), OriginPoint.X - tt.Width * 4, OriginPoint.Y - 30 - tt.Height * 3);
            G.EndContainer(GstateYReversed);
            int oX;
            // Each pass draws a 5-unit tick to the left of the axis at y = 10 * i - 110, so i = 10
            // gives y = -10, i = 11 gives y = 0, and ticks follow every 10 units; the loop runs n
            // + 31 times.
            for (int i = 10; i <= n + 30 + 10; i += 1)
            {
                oX = OriginPoint.X - 5;
                G.DrawLine(pn, oX, OriginPoint.Y - 10 - 100 + (i) * 10, OriginPoint.X, OriginPoint.Y - 10 - 100 + (i) * 10);
            }
            G.EndContainer(GstateY);

            G.EndContainer(Gstate);
        }
        /* --------------------------------------------------------------------------- */
        public void XDraw(Graphics G)
        {
            var Gstate = G.BeginContainer();

            // The horizontal axis spans this panel's width.
            int n = Width;
            Pen pn = new Pen(ForeColor, 2);
            OriginPoint = new Point(0, 0);

            G.ScaleTransform(1f, -1f);
            // After the flip, y = 0 lands 3 units above the bottom edge.
            G.TranslateTransform(0, 3 - Height);

            var GstateX = G.BeginContainer();
            G.DrawLine(pn, OriginPoint.X, OriginPoint.Y, OriginPoint.X + n, OriginPoint.Y);
            var tt = G.MeasureString("X", myFont);
            // The text is measured with myFont but drawn with a new Verdana 14 font, placed 90
            // units plus that measured width in from the right end.
            G.DrawString("X", new Font("Verdana", 14),
                         new SolidBrush(ForeColor),
                         OriginPoint.X + n - 90 - tt.Width, OriginPoint.Y + tt.Height - 15);
            int oY;
            // Ticks rise 5 units at x = 10 * i - 100, which is every 10 units starting at x = 0;
            // the loop runs n + 31 times.
            for (int i = 10; i <= n + 10 + 30; i += 1)
            {
                oY = 5;
                G.DrawLine(pn, OriginPoint.X - 100 + i * 10, OriginPoint.Y, OriginPoint.X - 100 + i * 10, OriginPoint.Y + oY);

            }
            G.EndContainer(GstateX);

            G.EndContainer(Gstate);
        }
        /* --------------------------------------------------------------------------- */
        public void SpcDraw(Graphics G)
        {
            // Paints nothing visible, because the container is opened and closed with no drawing;
            // its only lasting effect is that OriginPoint is reset to (0, 0).
            var Gstate = G.BeginContainer();

            OriginPoint = new Point(0, 0);

            G.ScaleTransform(1f, -1f);
            G.TranslateTransform(0, 0 - Height);

            var GstateC = G.BeginContainer();
            G.EndContainer(GstateC);

            G.EndContainer(Gstate);
        }
        /* --------------------------------------------------------------------------- */
        public void ClntDraw(Graphics G)
        {
            var Gstate = G.BeginContainer();

            int sX = 55;
            int sZ = 55;
            // A new Random and a new colour are made on every paint, so the arrows change colour
            // each time the canvas repaints; Next excludes its upper bound, so no channel exceeds
            // 254.
            Random rnd = new Random();
            Color clr = Color.FromArgb(rnd.Next(50, 255), rnd.Next(0, 255), rnd.Next(25, 255));
            Pen pn = new Pen(clr, 2);
            // Same arrow layout as CrssDraw, with 55-unit shafts, placed at (30, 30).
            Point loc = new Point(30, 30);

            G.ScaleTransform(1f, -1f);
            G.TranslateTransform(0, -Height);

            var GstateX = G.BeginContainer();
            G.DrawLine(pn, loc.X, loc.Y, loc.X + sX, loc.Y);
            G.DrawLine(pn, loc.X + sX, loc.Y, loc.X + sX + sX / 2 - ((sX * 2) / AppConstants.FltZ), loc.Y + (sX / 2) / AppConstants.FltZ);
            G.DrawLine(pn, loc.X + sX, loc.Y, loc.X + sX + sX / 2 - ((sX * 2) / AppConstants.FltZ), loc.Y - (sX / 2) / AppConstants.FltZ);
            G.DrawString("X", new Font("Verdana", 14), new SolidBrush(clr), loc.X + sX, loc.Y);
            G.EndContainer(GstateX);

            var GstateY = G.BeginContainer();
            G.DrawLine(pn, loc.X, loc.Y, loc.X, loc.Y + sZ);

            var GstateYReversed = G.BeginContainer();
            G.TranslateTransform(loc.X, loc.Y + sZ);
            G.RotateTransform(180);
            var ttY = G.MeasureString("Y", myFont);
            G.DrawString("Y", myFont, new SolidBrush(clr), -ttY.Width / 2, -ttY.Height);
            G.EndContainer(GstateYReversed);

            G.DrawLine(pn, loc.X, loc.Y + sZ, loc.X + ((sX / 2) / AppConstants.FltZ), loc.Y + (sX / AppConstants.FltZ));
            G.DrawLine(pn, loc.X, loc.Y + sZ, loc.X - ((sX / 2) / AppConstants.FltZ), loc.Y + (sX / AppConstants.FltZ));
            G.EndContainer(GstateY);

            G.EndContainer(Gstate);
        }
        /* --------------------------------------------------------------------------- */
        public void ScrollHorizontal(int percentage)
        {
            // Maps 0..100 onto 0..(ForePanel.Width - canvas width): a 500-wide panel, a 300-wide
            // canvas and a value of 50 give Left = 200 * 50 / 100 = 100. For a wider canvas the
            // range is negative, so Left moves from 0 toward it.
            ClntDrwerer.Left = ((ForePanel.Width - ClntDrwerer.Width) * percentage) / 100;
        }
        /* --------------------------------------------------------------------------- */
        public void ScrollVertical(int percentage)
        {
            // The same mapping applied vertically; a value of 100 puts Top at the full range,
            // which is the bottom-aligned start.
            ClntDrwerer.Top = ((ForePanel.Height - ClntDrwerer.Height) * percentage) / 100;
        }

        /* --------------------------------------------------------------------------- */
        public void ReceiveMove(AppConstants.MoveEventArgs e)
        {
            // Applies the drag delta first, then clamps each axis.
            int newLocationX = ClntDrwerer.Left + e.DeltaX;
            int newLocationY = ClntDrwerer.Top + e.DeltaY;

            // A canvas wider than ForePanel moves only between ForePanel.Width - canvas width and
            // 0; with a 500-wide panel, an 800-wide canvas, Left -100 and DeltaX -250, the result
            // -350 clamps to -300. A narrower canvas stays between 0 and its positive range.
            if (ClntDrwerer.Width > ForePanel.Width)
            {
                if (newLocationX > 0) newLocationX = 0;
                if (newLocationX < ForePanel.Width - ClntDrwerer.Width) newLocationX = ForePanel.Width - ClntDrwerer.Width;
            }
            else
            {
                if (newLocationX < 0) newLocationX = 0;
                if (newLocationX > ForePanel.Width - ClntDrwerer.Width) newLocationX = ForePanel.Width - ClntDrwerer.Width;
            }

            if (ClntDrwerer.Height > ForePanel.Height)
            {
                if (newLocationY > 0) newLocationY = 0;
                if (newLocationY < ForePanel.Height - ClntDrwerer.Height) newLocationY = ForePanel.Height - ClntDrwerer.Height;
            }
            else
            {
                if (newLocationY < 0) newLocationY = 0;
                if (newLocationY > ForePanel.Height - ClntDrwerer.Height) newLocationY = ForePanel.Height - ClntDrwerer.Height;
            }

            // Setting Location raises LocationChanged, which updates the scroll bars to match.
            ClntDrwerer.Location = new Point(newLocationX, newLocationY);
        }
        /* --------------------------------------------------------------------------- */
        public void ZoomAtPoint(Point zoomSetPoint, int OldZoom, int NewZoom)
        {
            // Shifts this panel so the point at zoomSetPoint stays put as sizes scale by NewZoom /
            // OldZoom: with Left 0, X 200 and zoom going from 100 to 200, the new X is 0 + 200 -
            // 400 = -200.
            int newLocationX = Left + zoomSetPoint.X - zoomSetPoint.X * NewZoom / OldZoom;
            // Clamps as ReceiveMove does, but compares the canvas against this panel's own size.
            if (ClntDrwerer.Width > Width)
            {
                if (newLocationX > 0) newLocationX = 0;
                if (newLocationX < Width - ClntDrwerer.Width) newLocationX = Width - ClntDrwerer.Width;
            }
            else
            {
                if (newLocationX < 0) newLocationX = 0;
                if (newLocationX > Width - ClntDrwerer.Width) newLocationX = Width - ClntDrwerer.Width;
            }

            int newLocationY = Top + zoomSetPoint.Y - zoomSetPoint.Y * NewZoom / OldZoom;
            if (ClntDrwerer.Height > Height)
            {
                if (newLocationY > 0) newLocationY = 0;
                if (newLocationY < Height - ClntDrwerer.Height) newLocationY = Height - ClntDrwerer.Height;
            }
            else
            {
                if (newLocationY < 0) newLocationY = 0;
                if (newLocationY > Height - ClntDrwerer.Height) newLocationY = Height - ClntDrwerer.Height;
            }

            // Moves and resizes this panel itself; the canvas keeps its own position and size.
            Location = new Point(newLocationX, newLocationY);
            // Integer scaling: a 400 by 300 panel going from zoom 100 to 150 becomes 600 by 450.
            Size = new Size(Width * NewZoom / OldZoom, Height * NewZoom / OldZoom);
        }//ZoomAtPoint
    }
}

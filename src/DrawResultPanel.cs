using System;
using System.Drawing;
using System.Windows.Forms;

namespace Rectangles
{
    /// <summary>
    /// A panel that shows one 2D result (overlap, union or piece) with its Text. It keeps the place
    /// and size it was made with for the menu's Reset; an unlocked panel can be dragged. The callers
    /// add it to their Controls and lists.
    /// </summary>
    public class DrawResultPanel : Panel
    {
        private Point mouseDownLoc;
        private bool frameMoving = false;

        public Point OriLoca;
        public Size OriginSize;
        public bool FrLocked = false;

        public DrawResultPanel(Point location, Size size)
        {
            DoubleBuffered = true;
            Location = OriLoca = location;
            Size = OriginSize = size;
            MouseDown += (sender, e) =>
            {
                mouseDownLoc = e.Location;
                // A locked panel does not move.
                if (e.Button == MouseButtons.Left && !FrLocked) { frameMoving = true; }
            };
            MouseMove += (sender, e) =>
            {
                if (frameMoving)
                {
                    int x = Left + (e.X - mouseDownLoc.X);
                    int y = Top + (e.Y - mouseDownLoc.Y);
                    if (y < 0) { y = 0; }
                    if (x < 0) { x = 0; }
                    Top = y;
                    Left = x;
                }
            };
            MouseUp += (sender, e) =>
            {
                frameMoving = false;
                // Only a left drag moves the panel, so a right release always opens the menu.
                if (e.Button == MouseButtons.Right)
                {
                    try { AppConstants.justTwo.Dispose(); }
                    catch (Exception) { }
                    try { AppConstants.justOne.Dispose(); }
                    catch (Exception) { }
                    AppConstants.justOne = new CntxtMenu(new Point(0, 0), this);
                    AppConstants.justOne.BringToFront();
                    // The panel takes the menu's size; the menu's items give back OriginSize.
                    Size = AppConstants.justOne.Size;
                }
            };
        }

        public void MyClrInvrt(Color cl)
        {
            // XOR with 0xffffff flips R, G and B and keeps alpha, so the text contrasts with cl.
            ForeColor = Color.FromArgb(cl.ToArgb() ^ 0xffffff);
        }

        /// <summary>
        /// A result is shown over the rectangles it comes from, as its callers' BringToFront asks.
        /// </summary>
        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            BringToFront();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.DrawString(Text, Font, new SolidBrush(ForeColor), ClientRectangle);
        }
    }
}

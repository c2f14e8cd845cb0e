using System;
using System.Drawing;
using System.Windows.Forms;

namespace Rectangles
{
    /// <summary>
    /// A label used as a header button or caption. A left click switches FncActive, which the
    /// operation toggles read; an unlocked label can be dragged; a right click opens its menu.
    /// </summary>
    public class LblMove : Label
    {
        private Point mdFrameLoc;
        private Point mouseDownLoc;
        private bool frameMoving;

        public bool FncActive = false;
        /// <summary>
        /// Labels start locked, as the input panels do.
        /// </summary>
        public bool FrLocked = true;
        public Size OriginSize;
        public BorderStyle Brdr
        {
            get { return BorderStyle; }
            set { BorderStyle = value; }
        }

        public LblMove(Point location, Size size, string text, Color back, Color fore, Font font)
        {
            Location = location;
            Size = OriginSize = size;
            Text = text;
            BackColor = back;
            ForeColor = fore;
            Font = font;
            TextAlign = ContentAlignment.MiddleCenter;
            MouseDown += (sender, e) =>
            {
                mdFrameLoc = Location;
                mouseDownLoc = e.Location;
                if (e.Button == MouseButtons.Left && !FrLocked)
                    frameMoving = true;
            };
            MouseMove += (sender, e) =>
            {
                if (frameMoving)
                {
                    int x = Left + (e.X - mouseDownLoc.X);
                    int y = Top + (e.Y - mouseDownLoc.Y);
                    if (y < 0) y = 0;
                    if (x < 0) x = 0;
                    Top = y;
                    Left = x;
                }
            };
            // Added first, so the label has switched before the handlers of its users read it.
            MouseUp += (sender, e) =>
            {
                frameMoving = false;
                switch (e.Button)
                {
                    case MouseButtons.Left:
                        FncActive = !FncActive;
                        break;
                    case MouseButtons.Right:
                        // A right-drag does not open the menu.
                        if (Location == mdFrameLoc)
                        {
                            try { AppConstants.justTwo.Dispose(); }
                            catch (Exception) { }
                            try { AppConstants.justOne.Dispose(); }
                            catch (Exception) { }
                            AppConstants.justOne = new CntxtMenu(new Point(0, 0), this);
                            AppConstants.justOne.BringToFront();
                            // The label takes the menu's size until the menu goes (Rst).
                            Size = AppConstants.justOne.Size;
                        }
                        break;
                }
            };
        }

        /// <summary>
        /// Back to the size the label was made with.
        /// </summary>
        public void Rst()
        {
            Size = OriginSize;
        }
    }
}

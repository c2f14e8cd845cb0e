using System;
using System.Drawing;
using System.Windows.Forms;

namespace Rectangles
{
    /// <summary>
    /// A label used as a header button or caption. A left click switches FncActive, which the
    /// operation toggles read; a right click opens its menu.
    /// </summary>
    public class LblMove : Label
    {
        public bool FncActive = false;
        public bool FrLocked = false;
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
            // Added first, so the label has switched before the handlers of its users read it.
            MouseUp += (sender, e) =>
            {
                switch (e.Button)
                {
                    case MouseButtons.Left:
                        FncActive = !FncActive;
                        break;
                    case MouseButtons.Right:
                        try { AppConstants.justTwo.Dispose(); }
                        catch (Exception) { }
                        try { AppConstants.justOne.Dispose(); }
                        catch (Exception) { }
                        AppConstants.justOne = new CntxtMenu(new Point(0, 0), this);
                        AppConstants.justOne.BringToFront();
                        // The label takes the menu's size until the menu goes (Rst).
                        Size = AppConstants.justOne.Size;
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

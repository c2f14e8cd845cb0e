using System.Drawing;
using System.Windows.Forms;

namespace Rectangles
{
    /// <summary>
    /// Panel that the results window's frames build on: OriLoca and OriginSize are its place and
    /// size at 100 percent. A locked frame does not move.
    /// </summary>
    public class FramedControl : Panel
    {
        public Point OriLoca;
        public Size OriginSize;
        public bool FrLocked = false;
        public Point X1, X2, Y1, Y2;
        public int YXmySpace;
        public BorderStyle MyBorderStyle
        {
            get { return BorderStyle; }
            set { BorderStyle = value; }
        }
    }
}

using System.Drawing;
using System.Windows.Forms;

namespace Rectangles
{
    /// <summary>
    /// Picture box that the zoom and the menus' Reset scale from: OriLoca and OriginSize are its
    /// place and size at 100 percent. A locked box does not move.
    /// </summary>
    public class HookZoom : PictureBox
    {
        public Point OriLoca;
        public Size OriginSize;
        public bool FrLocked = false;
        public Point X1, X2, Y1, Y2;
        public int YXmySpace;

        /// <summary>
        /// Raises this box's own mouse events for a child that covers it, such as its value label.
        /// </summary>
        public void PassMouseDown(MouseEventArgs e) { OnMouseDown(e); }
        public void PassMouseMove(MouseEventArgs e) { OnMouseMove(e); }
        public void PassMouseUp(MouseEventArgs e) { OnMouseUp(e); }
    }
}

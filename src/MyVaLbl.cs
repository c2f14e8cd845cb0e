using System.Drawing;
using System.Windows.Forms;

namespace Rectangles
{
    /// <summary>
    /// The value label of a rectangle. It lies over its owner, so it hands the mouse on to it and
    /// the owner can still be dragged and right-clicked through it.
    /// </summary>
    public class MyVaLbl : Label
    {
        public MyVaLbl(PcBResizable owner)
        {
            Location = new Point(0, 0);
            BackColor = Color.Transparent;
            // The label sits at the owner's origin, so its mouse positions are the owner's too.
            MouseDown += (sender, e) => owner.PassMouseDown(e);
            MouseMove += (sender, e) => owner.PassMouseMove(e);
            MouseUp += (sender, e) => owner.PassMouseUp(e);
        }
    }
}

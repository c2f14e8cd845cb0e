using System.Drawing;
using System.Windows.Forms;

namespace Rectangles
{
    /// <summary>
    /// Base panel of the pop-up menus. Every item is W x H; the subclasses stack their own items
    /// and add themselves to their parent.
    /// </summary>
    public class MenuesContext : Panel
    {
        public int W = 230;
        public int H = 30;
        public Font myFont = new Font("Cambria", 15, FontStyle.Bold);
    }
}

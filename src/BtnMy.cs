using System.Drawing;
using System.Windows.Forms;

namespace Rectangles
{
    /// <summary>
    /// A button of the header's selector list, linked to one prism or cuboid. ShadeOwer lies over
    /// it and takes the mouse; its colour shows the hover and the selection.
    /// </summary>
    public class BtnMy : LblMove
    {
        public Panel ShadeOwer = new Panel();
        public Prism Lnk;
        public Kvadr LnkKvdr;
        public bool Lnkadded = false;
        public BorderStyle BrdrStyle
        {
            get { return BorderStyle; }
            set { BorderStyle = value; }
        }

        public BtnMy(Point location, Size size, string text, Color back, Color fore, Font font)
            : base(location, size, text, back, fore, font)
        {
            ShadeOwer.Location = new Point(0, 0);
            ShadeOwer.Size = size;
            ShadeOwer.BackColor = Color.Transparent;
            Controls.Add(ShadeOwer);
        }

        public void LinkPrsm(Prism lnk)
        {
            Lnk = lnk;
            Lnkadded = true;
        }

        public void LinkKvdr(Kvadr lnk)
        {
            LnkKvdr = lnk;
            Lnkadded = true;
        }
    }
}

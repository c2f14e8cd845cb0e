using System.Drawing;
using System.Windows.Forms;

namespace Rectangles
{
    /// <summary>
    /// A button of the header's selector list, linked to one prism or cuboid. ShadeOwer lies over
    /// it and takes the mouse; its colour shows the hover and the selection.
    /// </summary>
    public class BtnMy : Label
    {
        private Size orgSize;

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
        {
            Location = location;
            Size = orgSize = size;
            Text = text;
            BackColor = back;
            ForeColor = fore;
            Font = font;
            TextAlign = ContentAlignment.MiddleCenter;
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

        /// <summary>
        /// Back to the size the button was made with.
        /// </summary>
        public void Rst()
        {
            Size = orgSize;
        }
    }
}

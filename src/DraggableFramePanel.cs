/*
 * A panel placed on a ShwTime form that shows its own size, origin, corner points and area in a
 * label. Pressing the left button on that label and moving drags the panel. A right-button release
 * opens a CntxtMenu, but only when the panel is not locked (FrLocked) and has not moved since the
 * press. The constructor records the original location and size, computes the corners and area
 * once, adds the label, and registers the panel with its parent form and with
 * AppConstants.AllFrZoom. Each size change rebuilds the label text, and the exact size 200x155
 * gets a larger font inside a scrolling panel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
namespace Rectangles
{
    public class DraggableFramePanel:FramedControl
    {
        public ShwTime myParent;
        public Label MyValuesLbl = new Label();
        Point mouseDownLoc;
        Point mdFrameLoc;
        bool frameMoving = false;
        public bool ClckdBefore = false;
        public bool TimeShown = false;
        public Color ClrInver;
        public DraggableFramePanel(Point p, Size sz, ShwTime parent):base()
        {
            // Runs while BackColor still has its default value, so ForeColor becomes the inverse
            // of that default and not of the DarkViolet set below.
            MyClrInvrt(this.BackColor);
            myParent = parent;

            this.DoubleBuffered = true;
            this.Location = p;
            this.OriLoca = p;
            this.Size = sz;
            this.OriginSize = sz;
            if (!ClckdBefore)
            {
                ToolTip myTip = new ToolTip();
                myTip.SetToolTip(this, "Right M. Button");
            }
            this.MyBorderStyle = BorderStyle.None;
            this.BackColor = Color.DarkViolet;
            MyValuesLbl.MouseDown += (object sender, MouseEventArgs e) =>
            {
                // A locked panel records nothing here, so neither a drag nor the menu check in
                // MouseUp can start from this press.
                if(FrLocked){return; }
                // Stored for every button so MouseUp can tell whether the panel moved between
                // press and release.
                mdFrameLoc = this.Location;
                mouseDownLoc = e.Location;
                if (e.Button == MouseButtons.Left) { frameMoving = true; }
            };
            MyValuesLbl.MouseMove += (object sender, MouseEventArgs e) =>
            {
                if (frameMoving)
                {
                    // The mouse position is relative to the label, which moves with the panel, so
                    // the offset from the press point is added to the current position. Pressed at
                    // (10,10) and now at (15,12), the panel moves by (5,2).
                    int x = this.Left + (e.X - mouseDownLoc.X);
                    int y = this.Top + (e.Y - mouseDownLoc.Y);

                    // Clamps only the left and top edges at 0; nothing limits the right or bottom.
                    if(y < 0){ y = 0; }
                    if(x < 0){ x = 0; }
                    this.Top = y;
                    this.Left = x;
                }
            };
            MyValuesLbl.MouseUp += (object sender, MouseEventArgs e) =>
            {
                frameMoving = false;
                switch (e.Button)
                {
                    case MouseButtons.Left: { break; }
                    case MouseButtons.Middle: { break; }
                    case MouseButtons.Right:
                        {
                            // A right button release opens the menu only if the panel is not locked
                            // and did not move since the press.
                            if (!FrLocked && this.Location == mdFrameLoc)
                            {
                                Point p = new Point(0, 0);
                                try
                                {
                                    // Disposes any open menus before a new one is made; a field
                                    // still null throws, and the empty catch ignores that.
                                    AppConstants.justTwo.Dispose();
                                }
                                catch (Exception) { }
                                try
                                {
                                    AppConstants.justOne.Dispose();
                                }
                                catch (Exception) { }

                                AppConstants.justOne = new CntxtMenu(p, this);
                                AppConstants.justOne.BringToFront();
                                // Taking the menu's size raises SizeChanged, which rebuilds the
                                // label.
                                this.Size = AppConstants.justOne.Size;
                            }
                        }
                        break;
                }
            };
            this.SizeChanged += (object sender, EventArgs e) =>
            {
                if (!this.TimeShown)
                {
                    // A new panel is made on every size change; it is kept only in the 200x155
                    // branch and disposed otherwise.
                    Panel pL = new Panel();
                    // Only this exact size selects the large layout: 15-point font, parent
                    // ForeColor, scrolling host panel.
                    if (this.Size == new Size(200, 155))
                    {
                        pL.Size = this.Size;
                        pL.BackColor = Color.Transparent;
                        pL.ForeColor = this.myParent.ForeColor;
                        pL.Location = new Point(0, 0);
                        pL.AutoScroll = true;
                        this.Controls.Add(pL);
                        MyValuesLbl.Location = pL.Location;
                        MyValuesLbl.Text =
                            " OriginSize: " + OriginSize.ToString() + "OriLoca: " + OriLoca.ToString() + Environment.NewLine +
                            " X1: [" + this.X1.ToString() + "]" + " Y1: [" + this.Y1.ToString() + "]" + Environment.NewLine +
                            " X2: [" + this.X2.ToString() + "]" + " Y2: [" + this.Y2.ToString() + "]" + Environment.NewLine +
                            "Space: " + this.YXmySpace.ToString() + " px2";
                        MyValuesLbl.Font = new Font("Cambria", 15, FontStyle.Bold);
                        MyValuesLbl.ForeColor = parent.ForeColor;
                        MyValuesLbl.Invalidate();
                        pL.Controls.Add(MyValuesLbl);
                    }
                    else
                    {
                        // Built from the stored corner and area fields, which are set only in the
                        // constructor.
                        this.MyValuesLbl.Text =
                            " OriginSize: " + OriginSize.ToString() + "OriLoca: " + OriLoca.ToString() + Environment.NewLine +
                            " X1: [" + this.X1.ToString() + "]" + " Y1: [" + this.Y1.ToString() + "]" + Environment.NewLine +
                            " X2: [" + this.X2.ToString() + "]" + " Y2: [" + this.Y2.ToString() + "]" + Environment.NewLine +
                            "Space: " + this.YXmySpace.ToString() + " px2";
                        MyValuesLbl.Font = new Font("Cambria", 8, FontStyle.Bold);
                        // The small layout colours the text with the parent's BackColor, not its
                        // ForeColor.
                        MyValuesLbl.ForeColor = this.myParent.BackColor;
                        MyValuesLbl.Size = this.Size;
                        MyValuesLbl.Invalidate();
                        pL.Dispose();
                    }
                }
            };


            // Corners from the bounds after Location and Size are set. With location (10,20) and
            // size (100,50), X1=(10,20), Y1=(110,20), X2=(10,70), Y2=(110,70) and YXmySpace=5000.
            X1 = new Point(Left, Top);
            Y1 = new Point(Right, Top);
            X2 = new Point(Left, Bottom);
            Y2 = new Point(Right, Bottom);
            YXmySpace = Height * Width;
            
            MyValuesLbl.BackColor = Color.Transparent;
            MyValuesLbl.ForeColor = this.ForeColor;
            MyValuesLbl.Text =
                " OriginSize: " + OriginSize.ToString() + "OriLoca: " + OriLoca.ToString() + Environment.NewLine +
                " X1: [" + this.X1.ToString() + "]" + " Y1: [" + this.Y1.ToString() + "]" + Environment.NewLine +
                " X2: [" + this.X2.ToString() + "]" + " Y2: [" + this.Y2.ToString() + "]" + Environment.NewLine +
                "Space: " + this.YXmySpace.ToString() + " px2";
            MyValuesLbl.Font = new Font("Cambria", 8, FontStyle.Bold);
            MyValuesLbl.Size = this.Size;
            MyValuesLbl.Location = new Point(0, 0);
            this.Controls.Add(MyValuesLbl);
            // The panel adds itself to the parent form; a later Controls.Add elsewhere moves it,
            // because a control has one parent.
            myParent.Controls.Add(this);
            AppConstants.AllFrZoom.Add(this);
        }
        public void MyClrInvrt(Color cl)
        {
            // XOR with 0xffffff flips the red, green and blue bits and keeps alpha, so opaque
            // white becomes opaque black.
            ClrInver = Color.FromArgb(cl.ToArgb() ^ 0xffffff);
            this.ForeColor = ClrInver;
        }
    }
}

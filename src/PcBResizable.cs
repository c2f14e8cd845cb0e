using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Rectangles
{
    public class PcBResizable : HookZoom
    {
        #region Construction 
        public Point3D Vertex3DX1;
        public Point3D Vertex3DX2;
        public Point3D Vertex3DX3;
        public Point3D Vertex3DX4;

        public Point3D Vertex3DY1;
        public Point3D Vertex3DY2;
        public Point3D Vertex3DY3;
        public Point3D Vertex3DY4;

        public int OffsetX3D;
        public int OffsetY3D;
        public int OffsetZ3D;

        public Point3D OrgnLocaPoint;                                 //We must have a new point for this pbr
        public int[] Size3D;                                          //3D size
        public int[] Location3D;                                      //3D location

        public Form1 myParent;

        private Point mouseDownLoc;
        private bool frameMoving;

        public MyVaLbl myValue;
        public Color ClrForResault;
        public bool PcBResizable3D = false;
        public List<Rectangle> RcSplits = new List<Rectangle>();
        public bool Checked = false;

        public PcBResizable(Point p, Form1 parent)
        {
            myParent = parent;
            
            // The constructor adds this box to the parent form, to AppConstants.PcBR and to
            // AppConstants.AllFrZoom, and puts the value label inside it.
            DoubleBuffered = true;
            // The stored top is flipped from a bottom-up click: with a drawing area 400 high, a
            // 10-high box clicked at Y 30 gets Top 360. The 10 is the height set below.
            Location = OriLoca = new Point(p.X, parent.DsgVrt.DsgHrz.DsgCore.ClntDrwerer.Height - p.Y - 10);            //New point, new click, new displayed item, new original location
            Size = OriginSize = new Size(10, 10);
            SizeMode = PictureBoxSizeMode.StretchImage;
            BorderStyle = BorderStyle.None;
            BackColor = Color.Gray;
            // X1 and Y1 are the top corners and X2 and Y2 are the bottom corners, so the X/Y
            // letters do not mean axes.
            X1 = new Point(Left, Top);
            Y1 = new Point(Right, Top);
            X2 = new Point(Left, Bottom);
            Y2 = new Point(Right, Bottom);
            // The area is Height * Width in square pixels, so a 10 by 10 box gives 100.
            YXmySpace = Height * Width;
            // This local label is the one that the MouseUp handler captures and writes to. The
            // field myValue refers to the same object.
            MyVaLbl MyValue = new MyVaLbl(this);
            MyValue.Text = " OriginSize: " + OriginSize.ToString()+
            "OriLoca: "+ OriLoca.ToString() + Environment.NewLine + 
            " X1: [" + X1.ToString() + "] Y1: [" + Y1.ToString() + "]"+Environment.NewLine+
            " X2: [" + X2.ToString() + "] Y2: [" + Y2.ToString() + "]"+Environment.NewLine+
            "Space: "+YXmySpace.ToString()+ " px2";
            MyValue.Size = Size;
            myValue = MyValue;
            MouseDown += (sender, e) =>
            {
                // A locked box ignores the press, so no drag starts and no corners are
                // recalculated.
                if (FrLocked)
                {
                }
                else
                {
                    mouseDownLoc = e.Location;
                    if (e.Button == MouseButtons.Left)
                        frameMoving = true;

                    X1 = new Point(Left, Top);
                    Y1 = new Point(Right, Top);
                    X2 = new Point(Left, Bottom);
                    Y2 = new Point(Right, Bottom);
                    YXmySpace = Height * Width;
                    RefreshLabel();

                    // While dragging, entries in My2DRcsColl that sit at the box's start location
                    // are taken out. MouseUp then adds entries at the drop location.
                    if (frameMoving)
                    {
                        if (AppConstants.My2DRcsColl.Count > 0)
                        {
                            // ToArray takes a snapshot, so Remove can change the list during the
                            // loop without breaking the enumeration.
                            foreach (Rectangle item in AppConstants.My2DRcsColl.ToArray())
                            {
                                if (item.Location == this.Location)
                                {
                                    AppConstants.My2DRcsColl.Remove(item);
                                }
                            }
                        }
                    }
                }
            };

            MouseMove += (sender, e) =>
            {
                if (frameMoving)
                {
                    int x = Left + (e.X - mouseDownLoc.X);
                    int y = Top + (e.Y - mouseDownLoc.Y);
                    // The new position is kept at zero or above on each axis, so the box cannot be
                    // dragged past the top or left edge.
                    if (y < 0) y = 0;
                    if (x < 0) x = 0;
                    Top = y;
                    Left = x;
                    X1 = new Point(Left, Top);
                    Y1 = new Point(Right, Top);
                    X2 = new Point(Left, Bottom);
                    Y2 = new Point(Right, Bottom);
                    YXmySpace = Height * Width;
                    RefreshLabel();
                }
            };

            MouseUp += (sender, e) =>
            {
                if (frameMoving)
                {
                    if (AppConstants.My2DRcsColl.Count > 0)
                    {
                        // Once a stored entry lies at another location, one entry with this box's
                        // location and size is added for the drop.
                        foreach (var item in AppConstants.My2DRcsColl.ToArray())
                        {
                            if(item.Location != this.Location)
                            {
                                Rectangle r = new Rectangle(this.Location.X, this.Location.Y, this.Width, this.Height);
                                AppConstants.My2DRcsColl.Add(r);
                                break;
                            }
                        }
                    }
                }
                // The drag flag is cleared before the button check, so any button release ends a
                // drag.
                frameMoving = false;
                // The position and size are scaled back to 100 percent zoom. At 200 percent, a
                // Left of 300 stores 150.
                OriLoca = new Point((Left*100)/AppConstants.Source.ZoomPerc,(Top*100)/AppConstants.Source.ZoomPerc);           //So i can resize the display buddy but have the same shape and location... Just the last one way OriLoca must be always the original.
                OriginSize = new Size((Width*100)/AppConstants.Source.ZoomPerc, (Height*100)/AppConstants.Source.ZoomPerc);

                X1 = new Point(Left, Top);
                Y1 = new Point(Right, Top);
                X2 = new Point(Left, Bottom);
                Y2 = new Point(Right, Bottom);
                YXmySpace = Height * Width;
                MyValue.Text = "OriLoca: " + OriLoca.ToString() + " OriginSize: " + OriginSize.ToString() + " X1: " + X1.ToString() + " Y1: " + Y1.ToString() + " X2: " + X2.ToString() + " Y2: " + Y2.ToString();
                MyValue.Size = Size;

                switch (e.Button)
                {
                    case MouseButtons.Left:
                        X1 = new Point(Left, Top);
                        Y1 = new Point(Right, Top);
                        X2 = new Point(Left, Bottom);
                        Y2 = new Point(Right, Bottom);
                        YXmySpace = Height * Width;
                            RefreshLabel();
                        break;
                    case MouseButtons.Middle:
                        break;
                    case MouseButtons.Right:
                        try { AppConstants.justTwo.Dispose(); } catch (Exception) { }
                        try { AppConstants.justOne.Dispose(); } catch (Exception) { }
                        AppConstants.justOne = new CntxtMenu(e.Location, this);
                        AppConstants.justOne.BringToFront();
                        // The box takes the menu's size, as the other framed controls do, and
                        // keeps OriginSize for the menu's items to give back.
                        Size org = OriginSize; Size = AppConstants.justOne.Size; OriginSize = org;
                    break;
                }
            };

            this.SizeChanged += (sender, e) =>
            {
                // Every resize, including a zoom resize, sets OriginSize to the current size at
                // 100 percent zoom, so zooms do not compound.
                OriginSize = new Size((Width*100)/AppConstants.Source.ZoomPerc, (Height*100)/AppConstants.Source.ZoomPerc);
                X1 = new Point(Left, Top);
                Y1 = new Point(Right, Top);
                X2 = new Point(Left, Bottom);
                Y2 = new Point(Right, Bottom);
                YXmySpace = Height * Width;
                RefreshLabel();
            };

            Visible = true;

            // PcBResizable3D is always false at this point because the constructor never sets it,
            // so the box is always added to the parent and sent to the back.
            if (!PcBResizable3D)
            {
                parent.Controls.Add(this);
            }
            
            #region Display, color, memorize and zoomize by HookZoom
            RndClr();                                                               //Color game
            RefreshLabel();
            // RndClr runs before this Add, so the first box in PcBResizable falls to the
            // fixed-colour branch. That branch reads Parent, which exists only because the box was
            // added to the parent above.
            AppConstants.PcBR.Add(this);
            AppConstants.AllFrZoom.Add(this);
            #endregion

            Controls.Add(MyValue);
            MyValue.BringToFront();

            if (!PcBResizable3D)
            {
                SendToBack();
            }
        }
        #endregion

        public void RndClr()
        {
            if (AppConstants.PcBR.Count > 0)
            {
                // A new Random is created on every call. Calls made very close together can
                // therefore get the same seed and the same colour.
                Random rn = new Random();
                BackColor = Color.FromArgb(rn.Next(50, 255), rn.Next(0, 255), rn.Next(25, 255));
                
            }
            else
            {
                // Only the first box gets this fixed colour, and only that box stores its colour
                // in ClrForResault.
                BackColor = Color.FromArgb(80+15, 50+5, 70+25);
                ClrForResault = this.BackColor;
                ForeColor = Parent.ForeColor;
            }
        }
        public void RefreshLabel()
        {
            myValue.Text = "Location: " + Location.X + "; " + Location.Y + " Size: " + Size.ToString() + " X1: " + X1.ToString() + " Y1: " + Y1.ToString() + " X2: " + X2.ToString() + " Y2: " + Y2.ToString();
            myValue.Size = Size;
        }

        /// <summary>
        /// Give me a rctngl, with khole into it.
        /// I will give you back some smaller RactnglS, 
        /// that build up the muzzy one!
        /// </summary>
        /// <param name="subtractions"></param>
        /// <returns></returns>
        public Rectangle[] Subtract(Rectangle[] subtractions)
        {   
            //From this origin the region separates through rectangles 
            //that build up the holed area...
            Region region = new Region(this.Bounds);
            // Excluding each cut-out removes its overlap from the region. Area of the cut-out
            // outside the region is not added. (Xor-ing a copy and intersecting means the same,
            // but Mono's libgdiplus drops a band of the result when the cut-out shares two edges.)
            foreach (Rectangle c in subtractions)
            {   
                region.Exclude(c);
            }
            // Region scans come back as RectangleF values. Ceiling rounds each one up to whole
            // pixels, so neighbouring pieces can overlap by one pixel.
            IEnumerable<Rectangle> regionScans =
                from rF in region.GetRegionScans(new Matrix())
                select Rectangle.Ceiling(rF);
            return regionScans.ToArray();
        }
    }
}

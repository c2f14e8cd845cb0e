/*
 * Shows a window that paints a wireframe box, the shapes held in AppConstants and a small axis
 * symbol, and opens a context menu on right click. The constructor calls Init, which takes size
 * and place from AppConstants.Source and hooks the mouse handler; AppDesign sets the tooltip and
 * the child controls' colours. Each paint runs Drawr first, which clears the client area and draws
 * the test box, and then Draw, which draws over it. Drawr and Draw's frames for ReDrw both shift
 * down so the design canvas's bottom edge lies on this form's bottom edge.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Rectangles {
    public class IsometricView : Form {
        public static RichTextBox GthData = new RichTextBox();
        public static Label X1Label = new Label(), X2Label = new Label(), Y1Label = new Label(), Y2Label = new Label();
        public static TextBox Input = new TextBox();
        public Font myFont = new Font("Cambria", 15.0f, FontStyle.Bold);
        public Timer Ticker = new Timer();
        /// <summary>
        /// Overwritten in every Draw: first with Usr3DRect1's location for each entry of PcBR, then
        /// with the axis symbol's corner, so after a paint it holds the symbol's origin.
        /// </summary>
        public Point Origin = new Point();
        /// <summary>
        /// Box whose BackLines, MiddleLines and FrontLines Drawr walks in that order on every
        /// paint, so front lines are drawn last and lie over the others.
        /// </summary>
        Kvadr test = new Kvadr(0, 0, 0, 10, 10, 10);
        /// <summary>
        /// Read only by AppDesign, where it picks the tooltip text: the start hint while false, the
        /// short hint once true.
        /// </summary>
        public bool ClckdBefore = false;

        private static SolidBrush BackBrush = new SolidBrush(Color.Black);       // back ground or background color
        private static SolidBrush ForeBrush = new SolidBrush(Color.White);       // fore ground or chosen color
        /// <summary>
        /// Solid and dashed pens share the fore colour; Drawr uses the dashed one for lines whose
        /// Invisible flag is true, so hidden edges show as dashes.
        /// </summary>
        private static Pen ForePen = new Pen(ForeBrush, 1);
        private static Pen DashedForePen = new Pen(ForeBrush, 1) { DashStyle = DashStyle.Dash };

        public IsometricView() {

            Text = "Rectangles - J.Dvorak - zadani druhe";
            AutoScroll = true;
            // Init sets Size and Location, so the window takes the source form's client size and
            // place.
            Init();
        }
        /// <summary>
        /// AppDesign one of many inits
        /// </summary>
        public void Init() 
        {
            Size = AppConstants.Source.ClientSize;
            Location = AppConstants.Source.Location;

            this.BackColor = Color.Black;
            this.ForeColor = Color.Yellow;
            BringToFront();
            // Each call to Init adds one more handler, so Init must run once per form; a second
            // call would answer every click twice.
            MouseClick += (sender, e) => 
            {
                switch (e.Button) {
                    case MouseButtons.Left: {
                            MessageBox.Show("IsoMtrcs leftClick ative right now");
                        }
                    break;
//..............................................|CONTEXTUAL MENU|.........................................................................
                    case MouseButtons.Right: 
                        {
                        Point LocatorVar = new Point(e.Location.X, e.Location.Y);
                        try{

                            // Any earlier menu is disposed before a new one is made, so only one
                            // stays open; a failing Dispose, such as on a field still null before
                            // the first menu, is swallowed.
                            AppConstants.justTwo.Dispose();
                        }catch(Exception) {}
                        try{

                            AppConstants.justOne.Dispose();
                        }catch(Exception){}

                        // The menu gets the click point in this form's client coordinates and this
                        // form itself.
                        AppConstants.justOne = new CntxtMenu(LocatorVar,this);
                        AppConstants.justOne.BringToFront();
                        }
                    break;
                    default: break;
                }
            };
        }
        public void AppDesign() 
        {
            if (!ClckdBefore) {

                ToolTip tltp = new ToolTip();
                tltp.SetToolTip(this, "For start use Right Mouse Button");
            } else {
                ToolTip tltp = new ToolTip();
                tltp.SetToolTip(this, "Right M. Button");
            }
            // Only direct children are recoloured; controls nested inside them keep their colours.
            foreach (Control ctrl in this.Controls) {
                ctrl.BackColor = Color.Black;
                ctrl.ForeColor = Color.Yellow;
            }
        }

        protected override void OnPaint(PaintEventArgs e) {
            // Drawr fills the whole client area, so it must run before Draw or it would paint over
            // Draw's shapes.
            Drawr(e.Graphics);
            Draw(e.Graphics);
        }
        public void Drawr(Graphics G) {
            G.FillRectangle(BackBrush, ClientRectangle);

            // The container keeps the moved transform inside this block; EndContainer restores
            // the caller's transform for anything drawn afterwards.
            GraphicsContainer ctnr = G.BeginContainer();
            // Point3d.To2d already turns y upward from the bottom of the canvas, so the points are
            // only moved by the difference of the two heights to stand on this form's bottom edge.
            G.TranslateTransform(0.0F, ClientSize.Height - AppState.Canvas.Height);
            // A line marked Invisible gets the dashed pen and any other the solid one; both ends
            // go through To2d before drawing.
            foreach (Cara ctrl in test.BackLines)
                if (ctrl.Invisible == true) {
                    G.DrawLine(DashedForePen, ctrl.Start.To2d, ctrl.End.To2d);
                } else {
                   G.DrawLine(ForePen, ctrl.Start.To2d, ctrl.End.To2d);
                }
            foreach (Cara ctrl in test.MiddleLines)
                if (ctrl.Invisible == true) {
                    G.DrawLine(DashedForePen, ctrl.Start.To2d, ctrl.End.To2d);
                } else {
                    G.DrawLine(ForePen, ctrl.Start.To2d, ctrl.End.To2d);
                }
            foreach (Cara ctrl in test.FrontLines)
                if (ctrl.Invisible == true) {
                    G.DrawLine(DashedForePen, ctrl.Start.To2d, ctrl.End.To2d);
                } else {
                    G.DrawLine(ForePen, ctrl.Start.To2d, ctrl.End.To2d);
                }            
            G.EndContainer(ctnr);
        }

        public void Draw(Graphics G) {
            int Mx, My;
            Color ClColor;
            Pen pen;
            Point SeOcPo;
            SolidBrush br;
            // Each entry of PcBR draws the same two rectangles, Usr3DRect1 and Usr3DRect2, in that
            // entry's BackColor, so the last entry's colour is the one left visible; an empty PcBR
            // draws nothing here.
            foreach (PcBResizable ctrl in AppConstants.PcBR) {

                Mx = AppConstants.Usr3DRect1.Width;
                My = AppConstants.Usr3DRect1.Height;
                ClColor = ctrl.BackColor;
                pen = new Pen(ClColor, 2);
                try {
                    Origin = AppConstants.Usr3DRect1.Location;
                    G.DrawRectangle(pen, AppConstants.Usr3DRect1);
                    // Usr3DRect1 keeps a solid outline; the pen turns dashed for the second
                    // rectangle, which is also filled, and for the four edges joining matching
                    // corners.
                    pen.DashStyle = DashStyle.Dash;
                    SeOcPo = AppConstants.Usr3DRect2.Location;
                    G.DrawRectangle(pen, AppConstants.Usr3DRect2);
                    br = new SolidBrush(ClColor);
                    G.FillRectangle(br, AppConstants.Usr3DRect2);
                    // Corners of both rectangles are found with Usr3DRect1's width and height,
                    // e.g. Rect1 at (10,10) sized 40x30 and Rect2 at (30,0) give a lower-right
                    // edge from (50,40) to (70,30).
                    G.DrawLine(pen, Origin.X, Origin.Y, SeOcPo.X, SeOcPo.Y);
                    G.DrawLine(pen, Origin.X, Origin.Y + My, SeOcPo.X, SeOcPo.Y + My);
                    G.DrawLine(pen, Origin.X + Mx, Origin.Y + My, SeOcPo.X + Mx, SeOcPo.Y + My);
                    G.DrawLine(pen, Origin.X + Mx, Origin.Y, SeOcPo.X + Mx, SeOcPo.Y);

                } catch (Exception) { throw; }
                pen.Dispose();
            }
            int H, ShftX, Wd;
            Point LocatorPoint;
            Pen py;
            Rectangle rect;
            // The frames stand at the design canvas's coordinates, so they are moved as Drawr moves
            // its box: the canvas's bottom on this form's bottom edge.
            GraphicsContainer ctnr = G.BeginContainer();
            G.TranslateTransform(0.0F, ClientSize.Height - AppState.Canvas.Height);
            // Each control in ReDrw gets a 5 px frame at its bounds plus slanted back edges, e.g.
            // a 50x30 control at (100,200) gives lines (100,200)-(120,180), (120,180)-(170,180)
            // and (170,180)-(170,210).
            foreach (Control ctrl in AppConstants.ReDrw) {
                H = ctrl.Height;
                // The slant depth is a fixed 20 px, both right and up.
                ShftX = 20;  //  UsrValue
                Wd = ctrl.Width;
                LocatorPoint = ctrl.Location;
                py = new Pen(ctrl.BackColor, 5);
                rect = new Rectangle(LocatorPoint.X, LocatorPoint.Y, Wd, H);
                G.DrawRectangle(py, rect);
                G.DrawLine(py, LocatorPoint.X, LocatorPoint.Y, LocatorPoint.X +
                    ShftX, LocatorPoint.Y - ShftX);
                G.DrawLine(py, LocatorPoint.X + ShftX, LocatorPoint.Y - ShftX, LocatorPoint.X +
                    Wd + ShftX, LocatorPoint.Y - ShftX);
                 G.DrawLine(py, LocatorPoint.X + Wd + ShftX, LocatorPoint.Y - ShftX,LocatorPoint.X + 
                     Wd + ShftX, LocatorPoint.Y + H - ShftX);

        // The last line does not return to the front lower-right corner: with ShftX 20, integer
        // ShftX/10 is 2, so it ends at (X+Wd-2, Y+H+2).
        G.DrawLine(py, LocatorPoint.X + Wd + ShftX, LocatorPoint.Y + H - ShftX,
      LocatorPoint.X + Wd - ShftX/10, LocatorPoint.Y + H + ShftX/10);

                py.Dispose();
            }
            G.EndContainer(ctnr);
                                    //////////////////////SYMBOLIZATION//////////////////////////////////////////

      int Ldg = 55, Shrt = 55,
                                Lng = 55;
          // A new Random on each paint gives the symbol a fresh colour every repaint; Next's upper
          // bound is exclusive, so each channel stays below 255.
          Random rdo  = new Random();

            Color clr = Color.FromArgb(rdo.Next(50, 255), rdo.Next(0, 255), rdo.Next(25, 255));
            Pen prr = new Pen(clr, 2);
            // Drawn after EndContainer, the symbol uses untranslated form coordinates: one eighth
            // of the width in, 50 px above the bottom edge.
            Origin = new Point(ClientSize.Width / 8, ClientSize.Height - 50);

            // With Ldg, Shrt and Lng all 55, the x arm runs 55 px right and the y arm 55 px up;
            // each arm ends in two short head lines.
            G.DrawLine(prr, Origin.X, Origin.Y,                                   //x
                 Origin.X + Shrt, Origin.Y);
            G.DrawLine(prr, Origin.X + Shrt, Origin.Y,                            //head x
                Origin.X + Shrt + Shrt/2 - (Lng*2)/AppConstants.FltZ, Origin.Y + Lng/2/AppConstants.FltZ);
            G.DrawLine(prr, Origin.X + Shrt, Origin.Y, 
                Origin.X + Shrt + Shrt/2  - (Lng*2)/AppConstants.FltZ, Origin.Y - (Lng/2/AppConstants.FltZ));

            G.DrawLine(prr, Origin.X, Origin.Y,                                   //y
                Origin.X, Origin.Y - Ldg);
            G.DrawLine(prr, Origin.X, Origin.Y - Ldg,                             //head y
                Origin.X + Lng / 2/AppConstants.FltZ, Origin.Y - Ldg - Ldg/4 + Lng/AppConstants.FltZ);
            G.DrawLine(prr, Origin.X, Origin.Y - Ldg,                             //head y
                Origin.X - Lng / 2 / AppConstants.FltZ, Origin.Y - Ldg - Ldg / 4 + Lng / AppConstants.FltZ);
            // The z arm runs right and up by Lng/FltZ on each axis, so it points diagonally
            // between x and y.
            G.DrawLine(prr, Origin.X, Origin.Y,                                  //z
                Origin.X + Lng / AppConstants.FltZ, Origin.Y - Lng / AppConstants.FltZ);

            G.DrawLine(prr, Origin.X + Lng / AppConstants.FltZ, Origin.Y - Lng / AppConstants.FltZ, //head z
                Origin.X + Lng / AppConstants.FltZ, Origin.Y + Ldg / 3/2 - (Lng / AppConstants.FltZ));
            G.DrawLine(prr, Origin.X + Lng / AppConstants.FltZ, Origin.Y - (Lng / AppConstants.FltZ), //head z
                Origin.X + Lng / AppConstants.FltZ -Shrt/3/2, Origin.Y  - (Lng / AppConstants.FltZ));

        }
    }
}

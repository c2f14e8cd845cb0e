using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Rectangles
{
    /// <summary>
    /// The shared data pool: the main form, the open menus, the summary boxes, the scratch lists
    /// of the prism faces and the lists of the 2D and 3D items and results.
    /// </summary>
    public static class AppConstants
    {
        public static Form1 Source;
        public static Screen StartupScreen = Screen.PrimaryScreen;
        public static Form LstForm;
        public static Size WnOrigArea;
        // A field, not a property, so that its Height and Location can be set in place.
        public static Rectangle ScreeLftOver;

        // Only one menu of each kind is open at a time.
        public static CntxtMenu justOne, jstTry;
        public static BtnCntxtMenu justTwo;

        // Scratch lists of the six faces of the prism being built (Prism.CreateMe).
        public static List<Point> LftPolygonP = new List<Point>(), RghtPolygonP = new List<Point>(), TopPolygonP = new List<Point>(),
            BttmPolygonP = new List<Point>(), BckPolygonP = new List<Point>(), FrntPolygonP = new List<Point>();

        // Divisor of the depth in the oblique projection; it must not be 0.
        public static int FltZ = 2;

        // The 3D and the 2D summary boxes of the header; Cller is the box the results window copies.
        public static RichTextBox VluesIso = new RichTextBox(), Vlues2D = new RichTextBox();
        public static Control Cller = Vlues2D;

        public static List<Prism> MPrisms = new List<Prism>(), PrismsToDraw = new List<Prism>(), PrsmsIntroscreen = new List<Prism>(),
            RctSubs = new List<Prism>(), Intrsc3D = new List<Prism>(), Intrsc3DOfIntrsct = new List<Prism>(), CmbnPrsms3D = new List<Prism>(),
            DifrPrsms3D = new List<Prism>(), DifrPrsms3DSubs = new List<Prism>(), DifrPrsms3DToSustraction = new List<Prism>(),
            InsidePrsms3DToSubstract = new List<Prism>(), DffNtrsc3D = new List<Prism>(), SbsToDraw = new List<Prism>(), Sbs = new List<Prism>(),
            PrsmsToHide = new List<Prism>(), Diffr3DToDraw = new List<Prism>();
        public static List<Kvadr> CmbnKvadrs3D = new List<Kvadr>();

        public static List<Rectangle> RcIntersect = new List<Rectangle>(), My2DRcsColl = new List<Rectangle>(), My3DRcsColl = new List<Rectangle>(),
            MyRecs = new List<Rectangle>(), MyRsltRecs = new List<Rectangle>();
        public static Rectangle Usr2DRect, Usr3DRect1, Usr3DRect2;

        public static List<PcBResizable> PcBR = new List<PcBResizable>(), DsgPcFinded = new List<PcBResizable>();
        public static PcBResizable Pc;
        public static List<DrawResultPanel> RslOnly = new List<DrawResultPanel>(), DrRsl = new List<DrawResultPanel>();
        public static List<Control> AllFrZoom = new List<Control>(), Slctd = new List<Control>(), TmpProperties = new List<Control>(), ReDrw = new List<Control>();
        public static List<int> UsrValues = new List<int>();

        // The program starts in the 3D view, as DesignCanvas.PrismDrawing does.
        public static bool To2D = false, To3D = true;
        public static bool MouseIsDown = false;
        public static Point MouseDownLoc;

        public static int UsePanCoun = 0, ItemCoun = 0;
        public static Timer Ticker = new Timer();

        /// <summary>
        /// Registers the main form, from which the later screens take their size.
        /// </summary>
        public static void RegInstance(Form1 form)
        {
            Source = form;
        }

        /// <summary>
        /// A 2D offset, set only by the constructor, as Move3d without Z.
        /// </summary>
        public struct MoveEventArgs
        {
            private int deltaX;
            private int deltaY;

            public int DeltaX
            {
                get { return deltaX; }
            }
            public int DeltaY
            {
                get { return deltaY; }
            }

            public MoveEventArgs(int deltaX, int deltaY)
            {
                this.deltaX = deltaX;
                this.deltaY = deltaY;
            }
        }
    }
}

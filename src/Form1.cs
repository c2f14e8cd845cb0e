/*
 * Shows an intro screen, lays out a nested drawing surface, and computes intersections, unions and
 * differences among the resizable boxes listed in AppConstants.PcBR, drawing each result as a
 * labelled panel. The constructor calls InitMensFillIt, which wires key and mouse handlers, sizes
 * the form and starts IntrScr. IntrScr builds prisms through PrsmCreator, saves and shows a
 * snapshot of them, and a 2.5 s timer then hides it and runs Frm1Design. The three calculation
 * methods share the corner fields, the area fields, the four static labels and AppConstants lists,
 * and RstImpLists empties those lists after a run. The mouse overrides treat a release within 10
 * px of the press as a click, and anything else as the end of a drag selection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Rectangles
{
    /// <summary>
    /// Main form. All subsidiary forms and the drawing and calculation master in one.
    /// It has all works, methods or stand-alone methods and a lot of lambda expressions used.
    /// </summary>
    public partial class Form1 : Form
    {
        // defining variables and objects
        #region
        public static RichTextBox GthData = new RichTextBox();

        // Interact Labels
        public static Label LblX1 = new Label();
        /// <summary>
        /// These labels, with LblX1, are single static instances. Every result loop below gives the
        /// same four controls new text and a new position, so after a run they show the corners of
        /// the last rectangle processed.
        /// </summary>
        public static Label LblX2 = new Label();
        public static Label LblY1 = new Label();
        public static Label LblY2 = new Label();

        // Third party
        public static TextBox Input = new TextBox();
        public static Label Solve = new Label();

        // To drawing rectangle
        public Point X1;
        /// <summary>
        /// The calculation methods write the corners of the rectangle being shown here: X1
        /// top-left, Y1 top-right, X2 bottom-left and Y2 bottom-right.
        /// </summary>
        public Point X2;
        public Point Y1;
        public Point Y2;
        /// <summary>
        /// SqrSz is a square whose side is the shorter side of the current result panel, and SqrLoc
        /// is the top-left corner of that square.
        /// </summary>
        public Size SqrSz;
        public Point SqrLoc;
        private Graphics g;
        public Rectangle RgnMouseClic;
        public Region OnlMouseClic;

        // The layout
        public static Panel myScrollPan = new Panel();
        /// <summary>
        /// Side form that DrCDesign and rlctDrC place at this form's right edge, filling the
        /// leftover screen width.
        /// </summary>
        public FrontForm DrCntForm = new FrontForm();
        /// <summary>
        /// Root of the nested layout panels. Frm1Design positions and sizes its children at startup
        /// and again on every SizeChanged.
        /// </summary>
        public DsgnInsVrtc DsgVrt = new DsgnInsVrtc();

        // Set up rules for drawing rectangles and to store some value
        public static bool DrwRec = false;
        /// <summary>
        /// Area in square pixels of the last rectangle processed. For example, a 50 x 40
        /// intersection stores 2000 here, with 50 and 40 in the width and height fields below.
        /// </summary>
        public int YXmySpace = 0;
        public int YXmyWidht = 0;
        public int YXmyHeight = 0;
        public List<int> OneRcValuesXYWH = new List<int>();
        /// <summary>
        /// Anchor for the click-versus-drag test in OnMouseUp. OnMouseDown updates it only for the
        /// right button, and the MouseDown lambda also writes it.
        /// </summary>
        Point mouseDownLoc;
        /// <summary>
        /// Six integers handed to the Prism constructor in PrsmCreator: fixed values for the first
        /// two prisms, random values after that.
        /// </summary>
        public int[] Inpt;
        /// <summary>
        /// Last colour produced by MyClrInvrt, which also becomes the form's ForeColor.
        /// </summary>
        public Color ClrInver;
        public Color DsgnFrColor;

        // Movable and offset
        public Point SpwLc = new Point();
        public static bool FrmMoving = false;
        public int ZoomPerc = 100;

        // Also to store some values
        public int FntSize = 10;
        /// <summary>
        /// Font used to measure and draw the "+" markers at the prism vertices on the intro screen.
        /// </summary>
        public Font myFont = new Font("Cambria", 15, FontStyle.Bold);
        /// <summary>
        /// Intro timer. Its Tick handler stops it, so it fires once per Start.
        /// </summary>
        public System.Windows.Forms.Timer Ticker = new System.Windows.Forms.Timer();
        public string Mss = "";
        /// <summary>
        /// Set on a left press or a left click. Frm1Design adds its start-up tooltip only while
        /// this is false.
        /// </summary>
        public bool ClckdBefore = false;

        // PcB drawing after MouseUp (data form AppConstants data pool called by instance)
        public PcBResizable[] myPcbRs = new PcBResizable[0];
        /// <summary>
        /// Client coordinates where the drag began and where it currently is. SetSelectionRect
        /// normalises them into the selection rectangle.
        /// </summary>
        Point selectionStart, selectionEnd;                             //Variables to store starting and ending points of the selection
        Rectangle selection;
        /// <summary>
        /// True from a left press until a release outside the click tolerance. OnMouseMove and
        /// OnPaint do nothing while it is false.
        /// </summary>
        bool mouseDown;

        /// <summary>
        /// Inicializates the introscreen with prism
        /// </summary>
		public Panel scIntrBackground = new Panel();
        /// <summary>
        /// Colour passed to MyClrInvrt in Frm1Design. For black, the XOR inversion gives white as
        /// the form's foreground colour.
        /// </summary>
        public Color ClrdBck = Color.Black;
        #endregion

        /// <summary>
        /// Constructor.
        /// It start the timer which show intro-screen and there after start the main part of the programme
        /// </summary>
        #region
        public Form1()
        {
            InitializeComponent();
            this.Text = "Rectangles - J.Novak - zadani druhe";
            // Obtains a Graphics object for this form's surface once, in the constructor, and
            // keeps it in a field.
            g = this.CreateGraphics();
            // Hands this form instance to AppConstants before any handler or layout code runs.
            AppConstants.RegInstance(this);

            // Wires the handlers and starts the intro. The rest of the set-up runs later from the
            // intro timer's Tick handler.
            InitMensFillIt();
        }

        /// <summary>
        /// Sets up MouseDown, MouseUp and KeyUp
        /// </summary>
        private void InitMensFillIt()
        {
            //  Because I have problem with some mouse movement catching so I used this
            this.MouseDown += (object sender, MouseEventArgs e) =>
            {
                mouseDownLoc = e.Location;
            };
            this.MouseUp += (object sender, MouseEventArgs e) =>
            {
            };
            //  Actually not used to any operation
            this.MouseWheel += (object sender , MouseEventArgs e) =>
            {
            };

            //  Keys activity
            //  ENTER Call the Context Menu
            this.KeyUp += (object sender, KeyEventArgs e) =>
            {
                // Enter reopens the context menu at the form's origin (0,0). Both existing menus
                // are disposed first, each inside its own try, so a failure disposing one (for
                // example, when it is null) does not stop the other from being disposed or the new
                // menu from being created.
                if (e.KeyData == Keys.Enter)
                {
                    Point loc = new Point(0, 0);
                    try
                    {
                        AppConstants.justTwo.Dispose();
                    }
                    catch (Exception)
                    {
                    }
                    try
                    {
                        AppConstants.justOne.Dispose();
                    }
                    catch (Exception)
                    {
                    }
                    // The new menu is stored in AppConstants.justOne, so the next right click,
                    // Enter or middle click can dispose this instance before another is made.
                    AppConstants.justOne = new CntxtMenu(loc, this);   //  Creating new instance
                    AppConstants.justOne.BringToFront();               //  Bring it to FRONT
                }
            };
            // ScSize runs before IntrScr because the intro panels take their size from ClientSize,
            // which depends on the new form size.
            ScSize();
            IntrScr();
        }

        /// <summary>
        /// Calculate the Screen size and location - very first sta
        /// </summary>
        private void ScSize()
        {
            // Works in the primary screen's working area, which excludes areas such as the
            // taskbar.
            Rectangle wHandArea = Screen.PrimaryScreen.WorkingArea;
            // A form at least as wide as the working area is clamped to it. A narrower form gets
            // the average of the two widths. For example, working width 1920 and form width 300
            // give (1920 + 300) / 2 = 1110.
            int frmWidth = this.Width >= wHandArea.Width ? wHandArea.Width : (wHandArea.Width + this.Width) / 2;
            int frmHeight = this.Height >= wHandArea.Height ? wHandArea.Height : (wHandArea.Height + this.Height) / 2;

            // Centres the form: with the numbers above, x = (1920 - 1110) / 2 = 405. The offsets
            // are computed from the working area's size only, not from its Location.
            this.Location = new Point((wHandArea.Width - frmWidth) / 2, (wHandArea.Height - frmHeight) / 2);
            this.Size = new Size(frmWidth, frmHeight);
        }

        /// <summary>
        /// Intro Screen
        /// </summary>
        private void IntrScr()
        {
            // Any exception during intro set-up is caught and ignored here. In that case the timer
            // may never be started, and Frm1Design would not run.
            try
            {
                // A black panel covering the whole client area serves as the canvas for the
                // prisms.
                scIntrBackground.Location = new Point(0, 0);
                scIntrBackground.BackColor = Color.Black;
                scIntrBackground.Size = new Size(ClientSize.Width, ClientSize.Height);
                scIntrBackground.BringToFront();
                this.Controls.Add(scIntrBackground);

                // ---- ---- ---- ||  PRISM CREATOR - Intro Screen  || ---- ---- ---- //
                PrsmCreator();
                // The transform applied inside this first container is undone by EndContainer
                // straight away. Each prism below applies its own flip inside its own container,
                // so no transform carries over from one prism to the next.
                scIntrBackground.Paint += (object sender, PaintEventArgs e) =>
                {
                    GraphicsContainer gs = e.Graphics.BeginContainer();
                    SpwLc = new Point(0, 0);
                    //-Canvas
                    e.Graphics.ScaleTransform(1, -1);
                    e.Graphics.TranslateTransform(0, 0 - Height);
                    e.Graphics.EndContainer(gs);


                    // Draws every prism in AppConstants.PrsmsIntroscreen on each repaint. Visible
                    // sides are filled and marked first, then edges are outlined.
                    foreach (Prism k in AppConstants.PrsmsIntroscreen)
                    {
                        GraphicsContainer gss = e.Graphics.BeginContainer();
                        Pen drwrVsblp = new Pen(Color.Red, 2);
                        Pen drwrBkVsblp = new Pen(ForeColor, 3);
                        drwrBkVsblp.DashPattern = new float[] { 4, 2, 1, 3 };

                        //  Canvas Transformation
                        e.Graphics.ScaleTransform(1, -1);
                        e.Graphics.TranslateTransform(0, 0 - Height);
                        foreach (Point[] pts in k.VsblSides)
                        {
                            // Each visible face gets a semi-transparent fill (alpha 60) in the
                            // prism's colour, so overlapping faces stay visible.
                            e.Graphics.FillPolygon(new SolidBrush(Color.FromArgb(60, k.PrismColor)), pts);
                            foreach (Point ps in pts)
                            {
                                // Centres a "+" on each vertex by shifting it left by half the
                                // glyph width and up by half its height.
                                SizeF sz = e.Graphics.MeasureString("+", myFont);
                                e.Graphics.DrawString("+", myFont, new SolidBrush(k.PrismColor), ps.X - sz.Width / 2, ps.Y - sz.Height / 2);
                            }
                        }
                        // The pens take the prism colour only after the fills. Hidden edges are
                        // drawn dashed, 3 px wide and at alpha 70; visible edges are solid and 2
                        // px wide.
                        drwrVsblp.Color = k.PrismColor;
                        drwrBkVsblp.Color = Color.FromArgb(70, k.PrismColor);
                        foreach (Point[] pts in k.InvsblSides)
                        {
                            // Hidden edges are drawn before visible ones, so visible outlines end
                            // up on top where they cross.
                            e.Graphics.DrawPolygon(drwrBkVsblp, pts);
                        }
                        foreach (Point[] pts in k.VsblSides)
                        {
                            e.Graphics.DrawPolygon(drwrVsblp, pts);
                        }
                        e.Graphics.EndContainer(gss);
                    }
                };

                // ---- ---- ---- || INTRO SCREEN DRAWER || ---- ---- ---- //
                Bitmap bmp = new Bitmap(scIntrBackground.Width, scIntrBackground.Height);
                // Renders the panel, including its Paint handler output, into the bitmap. This is
                // what turns the live prisms into a picture.
                scIntrBackground.DrawToBitmap(bmp, new Rectangle(Point.Empty, bmp.Size));
                string dirIntro = Application.StartupPath;
                // The snapshot is written to "Intro Screen.jpg" in the application start-up
                // folder.
                dirIntro = Path.Combine(dirIntro, "Intro Screen.jpg");

                try
                {
                    // A failed save is ignored. The load below then either picks up an older file
                    // at that path or fails and shows the exception text in a message box.
                    bmp.Save(dirIntro, ImageFormat.Jpeg);
                }
                catch (Exception)
                {
                }

                // ---- ---- ---- || THE INTELLIGENT INTRO SCREEN || ---- ---- ---- //
                PictureBox scIntr = new PictureBox();
                scIntr.Location = new Point(0, 0);
                // The picture box is a square whose side is the shorter client dimension. On a
                // wide client it is centred horizontally. For example, a 1110 x 700 client gives a
                // 700 x 700 box at x = 205. On a tall client it stays at the top-left.
                if (ClientSize.Width > ClientSize.Height)
                {
                    scIntr.Size = new Size(ClientSize.Height, ClientSize.Height);
                    scIntr.Location = new Point((ClientSize.Width - scIntr.Width) / 2, 0);
                }
                else
                {
                    scIntr.Size = new Size(ClientSize.Width, ClientSize.Width);
                }
                scIntr.BackColor = Color.BlueViolet;
                // StretchImage scales the saved snapshot, which has the full client size, to fit
                // the square box.
                scIntr.SizeMode = PictureBoxSizeMode.StretchImage;
                string Dir_Intro = Application.StartupPath;
                Dir_Intro = Path.Combine(Dir_Intro, "Intro Screen.jpg");
                try
                {
                    scIntr.Image = Image.FromFile(Dir_Intro);
                }
                catch (Exception exep)
                {
                    MessageBox.Show(exep.ToString());
                }
                this.Controls.Add(scIntr);
                scIntr.BringToFront();
                
                // ---- ---- ---- || THE INTRO SCREEN AND HIS DESING || ---- ---- ---- //
                // ---- ---- ---- || INTRO SCREEN TIME || ---- ---- ---- //
                Ticker.Interval = 2500;
                Ticker.Start();
                Ticker.Tick += (sender, e) =>
                {
                    scIntr.Hide();
                    scIntrBackground.Hide();
                    // Stopping the timer inside its own handler makes the intro teardown and
                    // Frm1Design run once.
                    Ticker.Stop();
                    // ---- ---- ---- || --------INTRO SCREEN DELETED---------- || ---- ---- ---- //
                    foreach (Control c in this.Controls)
                    {
                        // Font, BackColor and ForeColor here belong to the form, not to c, so the
                        // loop has the same effect however many controls there are.
                        Font = new Font("Cambria", FntSize, FontStyle.Bold);
                        BackColor = Color.Black;
                        ForeColor = Color.Yellow;
                    }

                    // Design form1
                    Frm1Design();

                    // Create the Folder - store file directory
                    string DirMyData = Application.StartupPath;
                    // The save folder is "User save" under the start-up path. If it already
                    // exists, the handler returns, since nothing follows the folder step.
                    DirMyData += "\\User save";
                    try
                    {
                        // Determine whether the directory exists.
                        if (Directory.Exists(DirMyData))
                        {
                            return;
                        }
                        // Try to create the directory.
                        Directory.CreateDirectory(DirMyData);
                    }
                    catch (Exception e2)
                    {
                        // A failure to create the folder is reported in a message box and does not
                        // stop the application.
                        MessageBox.Show(string.Format("The process failed: {0}", e2.ToString()));
                    }
                    finally { }
                };
            }
            catch(Exception)
            {
                
            }
        }

        /// <summary>
        /// PRISM CREATOR
        /// </summary>
        public void PrsmCreator()
        {
            // One Random instance serves every draw in this method, including the loop bound.
            Random rdn = new Random();
            int scIntrPrsm = 0;
            // The bound is drawn anew on each test. Because Next(2, 8) returns 2 to 7, the tests
            // at 0 and 1 always pass, so at least 2 and at most 7 prisms are built.
            while (scIntrPrsm < rdn.Next(2, 8))
            {
                try
                {
                    // While the list holds fewer than two prisms, the fixed input below is used.
                    // From the third prism on, each of the six values is random in 50 to 254.
                    if (AppConstants.PrsmsIntroscreen.Count > 1)
                    {
                        Random rndm = rdn;
                        int[] np = { rndm.Next(50, 255), rndm.Next(50, 255), rndm.Next(50, 255),
                                     rndm.Next(50, 255), rndm.Next(50, 255), rndm.Next(50, 255)};
                        Inpt = np;
                    }
                    else
                    {
                        int[] np = { 33, 33, 33, 111, 111, 111 };
                        Inpt = np;
                    }

                    // All six shared polygon lists in AppConstants are emptied before each new
                    // Prism is built from Inpt.
                    AppConstants.LftPolygonP.Clear();
                    AppConstants.RghtPolygonP.Clear();
                    AppConstants.TopPolygonP.Clear();
                    AppConstants.BttmPolygonP.Clear();
                    AppConstants.BckPolygonP.Clear();
                    AppConstants.FrntPolygonP.Clear();

                    Prism p1 = new Prism(Inpt);
                    p1.AttachToParent(scIntrBackground);
                    // The teal set here is in place while CreateMe runs. After the Add, Count is
                    // at least 1, so the branch below always replaces it with a random colour: red
                    // 50–254, green 0–254, blue 25–254.
                    p1.PrismColor = Color.FromArgb(32, 178, 170);
                    p1.CreateMe();
                    AppConstants.PrsmsIntroscreen.Add(p1);
                    if (AppConstants.PrsmsIntroscreen.Count > 0)
                    {
                        Random rndm = rdn;
                        p1.PrismColor = Color.FromArgb(rndm.Next(50, 255), rndm.Next(0, 255), rndm.Next(25, 255));
                    }
                    else
                    {
                        p1.PrismColor = Color.FromArgb(32, 178, 170);
                    }

                    // Repaints the intro panel, which runs the Paint handler over every prism
                    // added so far.
                    scIntrBackground.Refresh();
                }
                catch (Exception)
                {
                }
                // The counter advances even after a caught exception, so a failing prism cannot
                // make the loop run forever.
                scIntrPrsm++;
            }
        }

        /// <summary>
        /// DRAWING FORM CONTROLS DESIGN
        /// </summary>
        private void DrCDesign()
        {
            // The side form stands at this form's right edge and top. The width is whatever
            // screen width is left to the right of this form.
            DrCntForm.Location = new Point(Right, Top);
            // The side form's width is whatever screen width is left right of this form. For
            // example, a 1920 working width and Right = 1515 give 405.
            DrCntForm.Size = new Size(Screen.PrimaryScreen.WorkingArea.Width - Right, Height);
            DrCntForm.BackColor = Color.Yellow;
            // Keeps the side form beside this form whenever the client size changes.
            this.ClientSizeChanged += (sender, e) =>
            {
                rlctDrC();
            };
            DrCntForm.Close();
        }
        /// <summary>
        /// Repeats the placement from DrCDesign, using the form's current Right, Top and Height.
        /// </summary>
        private void rlctDrC()
        {
            DrCntForm.Location = new Point(Right, Top);
            DrCntForm.Size = new Size(Screen.PrimaryScreen.WorkingArea.Width - Right, Height);
        }

        /// <summary>
        /// FORM1 DESIGN AND UNIT CREATION
        /// </summary>
        private void Frm1Design()
        {
            // -------------- Design -------------
            AutoScroll = false;
            // Re-runs the sizing from start-up, so the layout below starts from the centred form
            // size.
            ScSize();

            //  Save the Client Area Column and Wow to the Cunst public data pool
            AppConstants.WnOrigArea = new Size(ClientRectangle.Width, ClientRectangle.Height);

            // Drawing Form Controls
            DrCDesign();

            // Black ClrdBck inverts to white, which becomes the form's ForeColor and is then
            // copied into DsgnFrColor.
            MyClrInvrt(ClrdBck);
            DsgnFrColor = ForeColor;

            // -------------- TOP PANEL FOR BOTTOM SHELF---------------- //
            AppState.Header = new HeaderPanel(this);
            // The header sits at the client origin. The area below it becomes the first value of
            // AppConstants.ScreeLftOver.
            AppState.Header.Location = new Point(0, 0);
            // Svá velikost -- pro uživatele a aplikaci a srovnání podle obrazovka -- nebo okno
            AppConstants.ScreeLftOver = new Rectangle(AppState.Header.Left, AppState.Header.Bottom, ClientRectangle.Width, ClientRectangle.Height - AppState.Header.Height);


            // Drawing form sizechanging
            // ---------------- SIZEEEE ---------------------- //
            SizeChanged += (sender, e) =>
            {
                // Repeats the start-up layout sequence further down on every resize. A change to
                // one sequence usually needs the same change in the other. This handler also docks
                // the header to the top and sends AxxCrss3D to the back.
                AppState.Header.Dock = DockStyle.Top;
                AppState.Header.Invalidate();

                // The leftover area starts just under the header and spans the full client width.
                // For example, a 1094 x 661 client with a 40 px header gives y = 40 and height
                // 621.
                AppConstants.ScreeLftOver = new Rectangle(AppState.Header.Left, AppState.Header.Bottom, ClientRectangle.Width, ClientRectangle.Height - AppState.Header.Height);

                // DsgVrt takes the leftover size and is bottom-aligned, so its top is the client
                // height minus its own height.
                DsgVrt.Size = AppConstants.ScreeLftOver.Size;
                DsgVrt.Location = new Point(0, ClientRectangle.Height - DsgVrt.Height);
                DsgVrt.SendToBack();
                DsgVrt.AxxCrss2D.Location = new Point(0, 0);
                DsgVrt.AxxCrss2D.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                DsgVrt.AxxCrss3D.Location = new Point(0, 0);
                DsgVrt.AxxCrss3D.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                DsgVrt.AxxCrss3D.SendToBack();
                // The vertical axis is 63 px shorter than DsgVrt and starts just below the 2D
                // cross.
                DsgVrt.AxxY.Height = DsgVrt.Height - 63;
                DsgVrt.AxxY.Location = new Point(0, DsgVrt.AxxCrss2D.Bottom);

                // ScreeLftOver is reused as scratch space here. It first takes DsgVrt's height and
                // DsgVrt's width minus 63, then moves to the right/top of AxxCrss2D. The chained
                // assignment gives DsgHrz the same location.
                AppConstants.ScreeLftOver.Height = DsgVrt.Height;
                AppConstants.ScreeLftOver.Width = DsgVrt.Width - 63;
                AppConstants.ScreeLftOver.Location = DsgVrt.DsgHrz.Location = new Point(DsgVrt.AxxCrss2D.Right, DsgVrt.AxxCrss2D.Top);
                DsgVrt.DsgHrz.Size = AppConstants.ScreeLftOver.Size;

                DsgVrt.DsgHrz.AxxX.Height = DsgVrt.AxxCrss2D.Height;
                DsgVrt.DsgHrz.AxxX.Width = DsgVrt.DsgHrz.Width;
                DsgVrt.DsgHrz.AxxX.Location = new Point(DsgVrt.AxxCrss2D.Right, DsgVrt.AxxCrss2D.Top);
                // The core area loses the horizontal axis's height and moves to just below that
                // axis.
                AppConstants.ScreeLftOver.Height = DsgVrt.DsgHrz.Height - DsgVrt.DsgHrz.AxxX.Height;
                AppConstants.ScreeLftOver.Location = new Point(0, DsgVrt.DsgHrz.AxxX.Bottom);
                // DsgCore's location is assigned twice. The second assignment wins and places it
                // right of AxxY, level with AxxY's top.
                DsgVrt.DsgHrz.DsgCore.Location = AppConstants.ScreeLftOver.Location;
                DsgVrt.DsgHrz.DsgCore.Location = new Point(DsgVrt.AxxY.Right, DsgVrt.AxxY.Top);
                DsgVrt.DsgHrz.DsgCore.Size = AppConstants.ScreeLftOver.Size; ;
                DsgVrt.DsgHrz.DsgCore.Holder.Size = AppConstants.ScreeLftOver.Size;
                DsgVrt.DsgHrz.DsgCore.ClntDrwerer.FrontPanel.Size = AppConstants.ScreeLftOver.Size;
                // Bottom-aligns ClntDrwerer inside ForePanel: y = ForePanel.Height -
                // ClntDrwerer.Height.
                DsgVrt.DsgHrz.DsgCore.ClntDrwerer.Location = new Point(DsgVrt.DsgHrz.DsgCore.ForePanel.Left, DsgVrt.DsgHrz.DsgCore.ForePanel.Height - DsgVrt.DsgHrz.DsgCore.ClntDrwerer.Height);
            };
            // Start-up pass of the same layout the SizeChanged handler repeats, so the panels are
            // placed before the first resize.
            DsgVrt.Size = AppConstants.ScreeLftOver.Size;
            DsgVrt.Location = new Point(0, ClientRectangle.Height - DsgVrt.Height);
            DsgVrt.SendToBack();

            DsgVrt.Paint += (sender, e) =>
            {
            };
            DsgVrt.AxxCrss2D.Location = new Point(0, 0);
            DsgVrt.AxxCrss2D.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            DsgVrt.AxxY.Height = DsgVrt.Height - 63;
            DsgVrt.AxxY.Location = new Point(0, DsgVrt.AxxCrss2D.Bottom);

            AppConstants.ScreeLftOver.Height = DsgVrt.Height;
            AppConstants.ScreeLftOver.Width = DsgVrt.Width - 63;
            AppConstants.ScreeLftOver.Location = DsgVrt.DsgHrz.Location = new Point(DsgVrt.AxxCrss2D.Right, DsgVrt.AxxCrss2D.Top);
            DsgVrt.DsgHrz.Size = AppConstants.ScreeLftOver.Size;

            DsgVrt.DsgHrz.AxxX.Height = DsgVrt.AxxCrss2D.Height;
            DsgVrt.DsgHrz.AxxX.Width = DsgVrt.DsgHrz.Width;
            DsgVrt.DsgHrz.AxxX.Location = new Point(DsgVrt.AxxCrss2D.Right, DsgVrt.AxxCrss2D.Top);
            AppConstants.ScreeLftOver.Height = DsgVrt.DsgHrz.Height - DsgVrt.DsgHrz.AxxX.Height;
            AppConstants.ScreeLftOver.Location = new Point(0, DsgVrt.DsgHrz.AxxX.Bottom);
            DsgVrt.DsgHrz.DsgCore.Location = AppConstants.ScreeLftOver.Location;
            DsgVrt.DsgHrz.DsgCore.Location = new Point(DsgVrt.AxxY.Right, DsgVrt.AxxY.Top);
            DsgVrt.DsgHrz.DsgCore.Size = AppConstants.ScreeLftOver.Size; ;
            DsgVrt.DsgHrz.DsgCore.Holder.Size = AppConstants.ScreeLftOver.Size;
            DsgVrt.DsgHrz.DsgCore.ClntDrwerer.FrontPanel.Size = AppConstants.ScreeLftOver.Size;
            DsgVrt.DsgHrz.DsgCore.ClntDrwerer.Location = new Point(DsgVrt.DsgHrz.DsgCore.ForePanel.Left, DsgVrt.DsgHrz.DsgCore.ForePanel.Height - DsgVrt.DsgHrz.DsgCore.ClntDrwerer.Height);
            // DsgVrt is added only after its children are sized and positioned.
            Controls.Add(DsgVrt);

            // The hint tooltip is attached only if no left press or click has happened yet.
            if (ClckdBefore == false)
            {
                ToolTip tp = new ToolTip();
                tp.SetToolTip(this, "For start use Right Mouse Button");
            }

            // As in the Tick handler, the loop sets the form's own colours, not those of c.
            foreach (Control c in Controls)
            {
                BackColor = Color.Black;
                ForeColor = Color.Yellow;
            }

        }

        #endregion

        /// <summary>
        /// DRAWING METHODS
        /// </summary>
        #region

        /// <summary>
        /// CALCULATION: RcCalc - It is for showing the INTERSECTION destiny 
        /// between 2 rectangles
        /// </summary>
        public void RcCalc()
        {
            // newRects collects this run's intersections for the Subtract calls.
            // AppConstants.RcIntersect collects the same rectangles for the drawing loop.
            List<Rectangle> newRects = new List<Rectangle>();

            // Visits each unordered pair once (cl < xl). Three boxes give the pairs (0,1), (0,2)
            // and (1,2). With fewer than two boxes the loops do nothing.
            for (int cl = 0; cl < AppConstants.PcBR.Count - 1; cl++)
            {
                for (int xl = cl + 1; xl < AppConstants.PcBR.Count; xl++)
                {
                    Rectangle r1 = AppConstants.PcBR[cl].Bounds;
                    Rectangle r2 = AppConstants.PcBR[xl].Bounds;
                    if (r1.IntersectsWith(r2))
                    {
                        // For example, (0,0,100,60) and (50,20,100,60) intersect in (50,20,50,40).
                        // IntersectsWith is false for boxes that only touch at an edge, so no
                        // zero-area rectangle is added.
                        Rectangle intersect = Rectangle.Intersect(r1, r2);
                        newRects.Add(intersect);
                        AppConstants.RcIntersect.Add(intersect);
                    }
                }
            }
            for (int bb = 0; bb < AppConstants.PcBR.Count; bb++)
            {
                // The pieces returned by each box's Subtract are appended to its RcSplits. RcCalc
                // does not draw them, and RstImpLists clears them at the end.
                Rectangle[] splits = AppConstants.PcBR[bb].Subtract(newRects.ToArray());
                foreach (Rectangle rc in splits)
                {
                    AppConstants.PcBR[bb].RcSplits.Add(rc);
                }
            }


            DrwRec = true;
            if (DrwRec)
            {
                foreach (Rectangle a in AppConstants.RcIntersect)
                {


                    // With the example (50,20,50,40), the corners are X1 (50,20), Y1 (100,20), X2
                    // (50,60) and Y2 (100,60), and the area is 2000.
                    X1 = new Point(a.Left, a.Top);
                    Y1 = new Point(a.Right, a.Top);
                    X2 = new Point(a.Left, a.Bottom);
                    Y2 = new Point(a.Right, a.Bottom);
                    YXmySpace = a.Height * a.Width;
                    YXmyWidht = a.Width;
                    YXmyHeight = a.Height;

                    //  PAINTING 
                    DrawResultPanel pan = new DrawResultPanel(X1, a.Size);
                    // Intersection panels are OrangeRed. Their text lists size, location, the four
                    // corners and the area.
                    pan.BackColor = Color.OrangeRed;
                    pan.MyClrInvrt(pan.BackColor);
                    pan.MyClrInvrt(pan.BackColor);
                    pan.Text = " Velikost: šířka= " + pan.OriginSize.Width.ToString() + ", výška= " + pan.OriginSize.Height.ToString() + Environment.NewLine +
                                " Umístění: " + pan.OriLoca.ToString() + Environment.NewLine + " X1: [" + X1.ToString() +
                                "] Y1: [" + Y1.ToString() + "]" + Environment.NewLine + " X2: [" + X2.ToString() +
                                "] Y2: [" + Y2.ToString() + "]" + Environment.NewLine + "Obsah: " + YXmySpace.ToString() + " px2";
                    pan.Invalidate();
                    pan.BringToFront();

                    // Iteract items visible
                    LblX1.Text = X1.ToString();
                    LblX1.AutoSize = true;
                    LblX1.BringToFront();
                    // AutoSize is turned on before Width is read, so the label's right edge sits
                    // on the rectangle's left edge. Y1 is placed above the top-right corner, and
                    // the two bottom labels hang below their corners.
                    LblX1.Location = new Point(X1.X - LblX1.Width, a.Top);

                    LblX2.Text = X2.ToString();
                    LblX2.AutoSize = true;
                    LblX2.BringToFront();
                    LblX2.Location = new Point(X2.X - LblX2.Width, a.Bottom);

                    LblY1.Text = Y1.ToString();
                    LblY1.AutoSize = true;
                    LblY1.BringToFront();
                    LblY1.Location = new Point(a.Right, Y1.Y - LblY1.Height);

                    LblY2.Text = Y2.ToString();
                    LblY2.AutoSize = true;
                    LblY2.BringToFront();
                    LblY2.Location = new Point(a.Right, Y2.Y);

                    Controls.Add(pan);
                    Controls.Add(LblX1);
                    Controls.Add(LblX2);
                    Controls.Add(LblY1);
                    Controls.Add(LblY2);

                    // The labels and the panel are listed in AppConstants.AllFrZoom, which
                    // RstImpLists empties at the end of this run.
                    AppConstants.AllFrZoom.Add(LblX1);
                    AppConstants.AllFrZoom.Add(LblX2);
                    AppConstants.AllFrZoom.Add(LblY1);
                    AppConstants.AllFrZoom.Add(LblY2);
                    AppConstants.AllFrZoom.Add(pan);

                    // RslOnly is not cleared by RstImpLists, so result panels from earlier runs
                    // stay listed.
                    AppConstants.RslOnly.Add(pan);

                    // Overlays a square with the panel's shorter side. For a wide panel, it sits
                    // flush with the top-right corner: 80 x 30 at (10,5) gives a 30 x 30 square at
                    // (60,5). A tall or square panel gets a square at the top-left whose side is
                    // its width.
                    if (pan.Width > pan.Height)
                    {
                        SqrSz = new Size(pan.Height, pan.Height);
                        SqrLoc = new Point(Y1.X - pan.Height, Y1.Y);

                        /////////////////////////////////
                        DrawResultPanel pan2 = new DrawResultPanel(SqrLoc, SqrSz);
                        pan2.BackColor = Color.Azure;
                        pan2.MyClrInvrt(pan2.BackColor);
                        pan2.Text = "pan.Width > pan.Height Size: " + pan2.Size.ToString() + "Location: " + pan2.Location.ToString() + Environment.NewLine +
                            " X1: [" + pan2.Location.ToString() + "] Y1: [" + pan2.Right + "," + pan2.Top + "]" + Environment.NewLine + " X2: [" + pan2.Left + "," + pan2.Bottom + "] Y2: [" + pan2.Right + "," + pan2.Bottom + "]" + Environment.NewLine + "Space: " + YXmySpace.ToString() + " px2";

                        Controls.Add(pan2);
                        AppConstants.RslOnly.Add(pan2);
                        pan2.BringToFront();
                    }
                    else//vyska je velka
                    {
                        SqrSz = new Size(pan.Width, pan.Width);
                        SqrLoc = new Point(X1.X, X1.Y);

                        /////////////////////////////////
                        DrawResultPanel pan2 = new DrawResultPanel(SqrLoc, SqrSz);
                        pan2.BackColor = Color.SkyBlue;
                        pan2.MyClrInvrt(pan2.BackColor);
                        pan2.Text = "pan.Width < pan.Height Size: " + pan2.Size.ToString() + "Location: " + pan2.Location.ToString() + Environment.NewLine +
                            " X1: [" + pan2.Location.ToString() + "] Y1: [" + pan2.Right + "," + pan2.Top + "]" + Environment.NewLine + " X2: [" + pan2.Left + "," + pan2.Bottom + "] Y2: [" + pan2.Right + "," + pan2.Bottom + "]" + Environment.NewLine + "Space: " + YXmySpace.ToString() + " px2";

                        Controls.Add(pan2);
                        AppConstants.RslOnly.Add(pan2);
                        pan2.BringToFront();
                    }
                }

                // Empties the per-run lists and split pieces, so the next calculation starts from
                // the current boxes only.
                RstImpLists();
            }
            else
            {
                if (AppConstants.PcBR.Count == 1)
                {
                    MessageBox.Show("There is no other rectangle to interact with. Please, add one new Rectangle");
                }
            }
        }

        /// <summary>
        /// CALCULATION: RcCmn It is for showing the UNION destiny 
        /// between 2 rectangles
        /// </summary>
        public void RcCmbn()
        {
            // Same pair scan as RcCalc, but each overlapping pair contributes its union instead of
            // its intersection.
            List<Rectangle> newRects = new List<Rectangle>();

            //  Get available instances and save intersects to rect.s to the conson
            for (int r = 0; r < AppConstants.PcBR.Count - 1; r++)
            {
                for (int t = r + 1; t < AppConstants.PcBR.Count; t++)
                {
                    Rectangle r1 = AppConstants.PcBR[r].Bounds;
                    Rectangle r2 = AppConstants.PcBR[t].Bounds;
                    if (r1.IntersectsWith(r2))
                    {
                        // The union is the smallest rectangle covering both. For example,
                        // (0,0,100,60) and (50,20,100,60) give (0,0,150,80).
                        Rectangle unity = Rectangle.Union(r1, r2); ;
                        newRects.Add(unity);
                        AppConstants.RcIntersect.Add(unity);
                        DrwRec = true;
                    }
                }
            }
            for (int m = 0; m < AppConstants.PcBR.Count; m++)
            {
                // Each box is split against the unions. The pieces land in RcSplits and are drawn
                // in the second pass below.
                Rectangle[] splits = AppConstants.PcBR[m].Subtract(newRects.ToArray());
                foreach (Rectangle rc in splits)
                {
                    AppConstants.PcBR[m].RcSplits.Add(rc);
                }
            }

            // Runs when some pair overlapped in this call, or when DrwRec was left true by an
            // earlier call.
            if (DrwRec)
            {
                foreach (Rectangle a in AppConstants.RcIntersect)
                {

                    X1 = new Point(a.Left, a.Top);
                    Y1 = new Point(a.Right, a.Top);
                    X2 = new Point(a.Left, a.Bottom);
                    Y2 = new Point(a.Right, a.Bottom);
                    YXmySpace = a.Height * a.Width;
                    YXmyWidht = a.Width;
                    YXmyHeight = a.Height;

                    //  PAINTING 
                    DrawResultPanel pan1 = new DrawResultPanel(X1, a.Size);
                    pan1.BackColor = Color.OrangeRed;
                    pan1.MyClrInvrt(pan1.BackColor);
                    pan1.MyClrInvrt(pan1.BackColor);
                    pan1.Text = " Velikost: šířka= " + pan1.OriginSize.Width.ToString() + ", výška= " + pan1.OriginSize.Height.ToString() + Environment.NewLine +
                                " Umístění: " + pan1.OriLoca.ToString() + Environment.NewLine + " X1: [" + X1.ToString() +
                                "] Y1: [" + Y1.ToString() + "]" + Environment.NewLine + " X2: [" + X2.ToString() +
                                "] Y2: [" + Y2.ToString() + "]" + Environment.NewLine + "Obsah: " + YXmySpace.ToString() + " px2";
                    pan1.Invalidate();
                    pan1.BringToFront();

                    // Iteract items visible
                    LblX1.Text = X1.ToString();
                    LblX1.AutoSize = true;
                    LblX1.BringToFront();
                    LblX1.Location = new Point(X1.X - LblX1.Width, a.Top);

                    LblX2.Text = X2.ToString();
                    LblX2.AutoSize = true;
                    LblX2.BringToFront();
                    LblX2.Location = new Point(X2.X - LblX2.Width, a.Bottom);

                    LblY1.Text = Y1.ToString();
                    LblY1.AutoSize = true;
                    LblY1.BringToFront();
                    LblY1.Location = new Point(a.Right, Y1.Y - LblY1.Height);

                    LblY2.Text = Y2.ToString();
                    LblY2.AutoSize = true;
                    LblY2.BringToFront();
                    LblY2.Location = new Point(a.Right, Y2.Y);

                    Controls.Add(pan1);
                    Controls.Add(LblX1);
                    Controls.Add(LblX2);
                    Controls.Add(LblY1);
                    Controls.Add(LblY2);

                    // Only the labels go into AllFrZoom here. pan1 is listed in RslOnly.
                    AppConstants.AllFrZoom.Add(LblX1);
                    AppConstants.AllFrZoom.Add(LblX2);
                    AppConstants.AllFrZoom.Add(LblY1);
                    AppConstants.AllFrZoom.Add(LblY2);

                    AppConstants.RslOnly.Add(pan1);
                    if (pan1.Width > pan1.Height)
                    {
                        SqrSz = new Size(pan1.Height, pan1.Height);
                        SqrLoc = new Point(Y1.X - pan1.Height, Y1.Y);

                        /////////////////////////////////
                        DrawResultPanel pan2 = new DrawResultPanel(SqrLoc, SqrSz);
                        pan2.BackColor = Color.Azure;
                        pan2.MyClrInvrt(pan2.BackColor);
                        pan2.Text = "pan.Width > pan.Height Size: " + pan2.Size.ToString() + "Location: " + pan2.Location.ToString() + Environment.NewLine +
                            " X1: [" + pan2.Location.ToString() + "] Y1: [" + pan2.Right + "," + pan2.Top + "]" + Environment.NewLine + " X2: [" + pan2.Left + "," + pan2.Bottom + "] Y2: [" + pan2.Right + "," + pan2.Bottom + "]" + Environment.NewLine + "Space: " + YXmySpace.ToString() + " px2";

                        Controls.Add(pan2);
                        AppConstants.RslOnly.Add(pan2);
                        pan2.BringToFront();
                    }
                    else//vyska je velka
                    {
                        SqrSz = new Size(pan1.Width, pan1.Width);
                        SqrLoc = new Point(X1.X, X1.Y);

                        /////////////////////////////////
                        DrawResultPanel pan2 = new DrawResultPanel(SqrLoc, SqrSz);
                        pan2.BackColor = Color.SkyBlue;
                        pan2.MyClrInvrt(pan2.BackColor);
                        pan2.Text = "pan.Width < pan.Height Size: " + pan2.Size.ToString() + "Location: " + pan2.Location.ToString() + Environment.NewLine +
                            " X1: [" + pan2.Location.ToString() + "] Y1: [" + pan2.Right + "," + pan2.Top + "]" + Environment.NewLine + " X2: [" + pan2.Left + "," + pan2.Bottom + "] Y2: [" + pan2.Right + "," + pan2.Bottom + "]" + Environment.NewLine + "Space: " + YXmySpace.ToString() + " px2";

                        Controls.Add(pan2);
                        AppConstants.RslOnly.Add(pan2);
                        pan2.BringToFront();
                    }
                }
                // Second pass: every split piece of every box becomes a panel in its source box's
                // colour, with corner labels.
                for (int c = 0; c < AppConstants.PcBR.Count; c++)
                {
                    foreach (Rectangle ac in AppConstants.PcBR[c].RcSplits)
                    {
                        X1 = new Point(ac.Left, ac.Top);
                        Y1 = new Point(ac.Right, ac.Top);
                        X2 = new Point(ac.Left, ac.Bottom);
                        Y2 = new Point(ac.Right, ac.Bottom);
                        YXmySpace = ac.Height * ac.Width;
                        YXmyWidht = ac.Width;
                        YXmyHeight = ac.Height;

                        //  PAINTING 
                        DrawResultPanel pana = new DrawResultPanel(X1, ac.Size);
                        // Copying the box colour makes each piece read as part of the box it came
                        // from.
                        pana.BackColor = AppConstants.PcBR[c].BackColor;
                        pana.BringToFront();

                        // Iteract items visible
                        LblX1.Text = X1.ToString();
                        LblX1.AutoSize = true;
                        LblX1.BringToFront();
                        LblX1.Location = new Point(X1.X - LblX1.Width, ac.Top);

                        LblX2.Text = X2.ToString();
                        LblX2.AutoSize = true;
                        LblX2.BringToFront();
                        LblX2.Location = new Point(X2.X - LblX2.Width, ac.Bottom);

                        LblY1.Text = Y1.ToString();
                        LblY1.AutoSize = true;
                        LblY1.BringToFront();
                        LblY1.Location = new Point(ac.Right, Y1.Y - LblY1.Height);

                        LblY2.Text = Y2.ToString();
                        LblY2.AutoSize = true;
                        LblY2.BringToFront();
                        LblY2.Location = new Point(ac.Right, Y2.Y);

                        Controls.Add(pana);
                        Controls.Add(LblX1);
                        Controls.Add(LblX2);
                        Controls.Add(LblY1);
                        Controls.Add(LblY2);

                        AppConstants.AllFrZoom.Add(LblX1);
                        AppConstants.AllFrZoom.Add(LblX2);
                        AppConstants.AllFrZoom.Add(LblY1);
                        AppConstants.AllFrZoom.Add(LblY2);
                        AppConstants.AllFrZoom.Add(pana);
                        AppConstants.RslOnly.Add(pana);

                        //  By change the instance data behind click changing the content
                        foreach (PcBResizable p in AppConstants.PcBR)
                        {
                            p.SendToBack();
                        }
                    }

                }
                RstImpLists();
            }
            else
            {
                if (AppConstants.PcBR.Count == 1)
                {
                    MessageBox.Show("There is no other rectangle to interact with. Please, add one new Rectangle");
                }
            }
            // RstImpLists runs only in the drawing branch. These clears run either way, so
            // RcIntersect and MyRecs start empty next time.
            AppConstants.RcIntersect.Clear();
            
            AppConstants.MyRecs.Clear();
        }

        /// <summary>
        /// CALCULATION: RcDff. It is for showing the DIFFERENCE destiny 
        /// between 2 rectangles
        /// </summary>
        public void RcDiffr()
        {
            // Computes the same pairwise intersections and splits as RcCalc. It then also draws
            // every box's split pieces, so overlaps and their surroundings appear as separate
            // panels.
            List<Rectangle> newRects = new List<Rectangle>();

            for (int r = 0; r < AppConstants.PcBR.Count - 1; r++)
            {
                for (int t = r + 1; t < AppConstants.PcBR.Count; t++)
                {
                    Rectangle r1 = AppConstants.PcBR[r].Bounds;
                    Rectangle r2 = AppConstants.PcBR[t].Bounds;
                    if (r1.IntersectsWith(r2))
                    {
                        Rectangle intersect = Rectangle.Intersect(r1, r2);
                        newRects.Add(intersect);
                        // RcIntersect feeds the drawing loop below. newRects feeds the Subtract
                        // calls.
                        AppConstants.RcIntersect.Add(intersect);
                    }
                }
            }
            for (int rcsps = 0; rcsps < AppConstants.PcBR.Count; rcsps++)
            {
                Rectangle[] splits = AppConstants.PcBR[rcsps].Subtract(newRects.ToArray());
                foreach (Rectangle rc in splits)
                {
                    AppConstants.PcBR[rcsps].RcSplits.Add(rc);
                }
            }


            DrwRec = true;
            if (DrwRec)
            {
                foreach (Rectangle a in AppConstants.RcIntersect)
                {


                    X1 = new Point(a.Left, a.Top);
                    Y1 = new Point(a.Right, a.Top);
                    X2 = new Point(a.Left, a.Bottom);
                    Y2 = new Point(a.Right, a.Bottom);
                    YXmySpace = a.Height * a.Width;
                    YXmyWidht = a.Width;
                    YXmyHeight = a.Height;

                    //  PAINTING 
                    DrawResultPanel pan = new DrawResultPanel(X1, a.Size);
                    pan.BackColor = Color.OrangeRed;
                    pan.MyClrInvrt(pan.BackColor);
                    pan.Text = " Velikost: šířka= " + pan.OriginSize.Width.ToString() + ", výška= " + pan.OriginSize.Height.ToString() + Environment.NewLine +
                                " Umístění: " + pan.OriLoca.ToString() + Environment.NewLine + " X1: [" + X1.ToString() +
                                "] Y1: [" + Y1.ToString() + "]" + Environment.NewLine + " X2: [" + X2.ToString() +
                                "] Y2: [" + Y2.ToString() + "]" + Environment.NewLine + "Obsah: " + YXmySpace.ToString() + " px2";
                    pan.Invalidate();
                    pan.BringToFront();

                    // Iteract items visible
                    LblX1.Text = X1.ToString();
                    LblX1.AutoSize = true;
                    LblX1.BringToFront();
                    LblX1.Location = new Point(X1.X - LblX1.Width, a.Top);

                    LblX2.Text = X2.ToString();
                    LblX2.AutoSize = true;
                    LblX2.BringToFront();
                    LblX2.Location = new Point(X2.X - LblX2.Width, a.Bottom);

                    LblY1.Text = Y1.ToString();
                    LblY1.AutoSize = true;
                    LblY1.BringToFront();
                    LblY1.Location = new Point(a.Right, Y1.Y - LblY1.Height);

                    LblY2.Text = Y2.ToString();
                    LblY2.AutoSize = true;
                    LblY2.BringToFront();
                    LblY2.Location = new Point(a.Right, Y2.Y);

                    Controls.Add(pan);
                    Controls.Add(LblX1);
                    Controls.Add(LblX2);
                    Controls.Add(LblY1);
                    Controls.Add(LblY2);

                    AppConstants.AllFrZoom.Add(LblX1);
                    AppConstants.AllFrZoom.Add(LblX2);
                    AppConstants.AllFrZoom.Add(LblY1);
                    AppConstants.AllFrZoom.Add(LblY2);
                    AppConstants.AllFrZoom.Add(pan);

                    AppConstants.RslOnly.Add(pan);

                    if (pan.Width > pan.Height)
                    {
                        SqrSz = new Size(pan.Height, pan.Height);
                        SqrLoc = new Point(Y1.X - pan.Height, Y1.Y);

                        /////////////////////////////////
                        DrawResultPanel pan2 = new DrawResultPanel(SqrLoc, SqrSz);
                        pan2.BackColor = Color.Azure;
                        pan2.MyClrInvrt(pan2.BackColor);
                        pan2.Text = "pan.Width > pan.Height Size: " + pan2.Size.ToString() + "Location: " + pan2.Location.ToString() + Environment.NewLine +
                            " X1: [" + pan2.Location.ToString() + "] Y1: [" + pan2.Right + "," + pan2.Top + "]" + Environment.NewLine + " X2: [" + pan2.Left + "," + pan2.Bottom + "] Y2: [" + pan2.Right + "," + pan2.Bottom + "]" + Environment.NewLine + "Space: " + YXmySpace.ToString() + " px2";

                        Controls.Add(pan2);
                        AppConstants.RslOnly.Add(pan2);
                        pan2.BringToFront();
                    }
                    else//vyska je velka
                    {
                        SqrSz = new Size(pan.Width, pan.Width);
                        SqrLoc = new Point(X1.X, X1.Y);

                        /////////////////////////////////
                        DrawResultPanel pan2 = new DrawResultPanel(SqrLoc, SqrSz);
                        pan2.BackColor = Color.SkyBlue;
                        pan2.MyClrInvrt(pan2.BackColor);
                        pan2.Text = "pan.Width < pan.Height Size: " + pan2.Size.ToString() + "Location: " + pan2.Location.ToString() + Environment.NewLine +
                            " X1: [" + pan2.Location.ToString() + "] Y1: [" + pan2.Right + "," + pan2.Top + "]" + Environment.NewLine + " X2: [" + pan2.Left + "," + pan2.Bottom + "] Y2: [" + pan2.Right + "," + pan2.Bottom + "]" + Environment.NewLine + "Space: " + YXmySpace.ToString() + " px2";

                        Controls.Add(pan2);
                        AppConstants.RslOnly.Add(pan2);
                        pan2.BringToFront();
                    }
                }
                for (int c = 0; c < AppConstants.PcBR.Count; c++)
                {
                    foreach (Rectangle ass in AppConstants.PcBR[c].RcSplits)
                    {
                        X1 = new Point(ass.Left, ass.Top);
                        Y1 = new Point(ass.Right, ass.Top);
                        X2 = new Point(ass.Left, ass.Bottom);
                        Y2 = new Point(ass.Right, ass.Bottom);
                        YXmySpace = ass.Height * ass.Width;
                        YXmyWidht = ass.Width;
                        YXmyHeight = ass.Height;

                        //  PAINTING 
                        DrawResultPanel pana = new DrawResultPanel(X1, ass.Size);
                        pana.BackColor = AppConstants.PcBR[c].BackColor;
                        // Split pieces are disabled in this mode, unlike in RcCmbn, so they do not
                        // receive mouse input.
                        pana.Enabled = false;
                        pana.BringToFront();

                        // Iteract items visible
                        LblX1.Text = X1.ToString();
                        LblX1.AutoSize = true;
                        LblX1.BringToFront();
                        LblX1.Location = new Point(X1.X - LblX1.Width, ass.Top);

                        LblX2.Text = X2.ToString();
                        LblX2.AutoSize = true;
                        LblX2.BringToFront();
                        LblX2.Location = new Point(X2.X - LblX2.Width, ass.Bottom);

                        LblY1.Text = Y1.ToString();
                        LblY1.AutoSize = true;
                        LblY1.BringToFront();
                        LblY1.Location = new Point(ass.Right, Y1.Y - LblY1.Height);

                        LblY2.Text = Y2.ToString();
                        LblY2.AutoSize = true;
                        LblY2.BringToFront();
                        LblY2.Location = new Point(ass.Right, Y2.Y);

                        Controls.Add(pana);
                        Controls.Add(LblX1);
                        Controls.Add(LblX2);
                        Controls.Add(LblY1);
                        Controls.Add(LblY2);

                        AppConstants.AllFrZoom.Add(LblX1);
                        AppConstants.AllFrZoom.Add(LblX2);
                        AppConstants.AllFrZoom.Add(LblY1);
                        AppConstants.AllFrZoom.Add(LblY2);
                        AppConstants.AllFrZoom.Add(pana);
                        AppConstants.RslOnly.Add(pana);

                        //  By change the instance data behind click changing the content
                        foreach (PcBResizable p in AppConstants.PcBR)
                        {
                            // Keeps the original boxes behind the result panels, as in RcCmbn.
                            p.SendToBack();
                        }
                    }
                }
                RstImpLists();
            }
            else
            {
                if (AppConstants.PcBR.Count == 1)
                {
                    MessageBox.Show("There is no other rectangle to interact with. Please, add one new Rectangle");
                }
            }
        }
        #endregion

        #region
        /// <summary>
        /// Invertor pseudo-colours
        /// </summary>
        /// <param name="cl"></param>
        public void MyClrInvrt(Color cl)
        {
            // XOR with 0xffffff flips the red, green and blue bits and keeps alpha. For example,
            // OrangeRed (255,69,0) becomes (0,186,255), and black becomes white.
            ClrInver = Color.FromArgb(cl.ToArgb() ^ 0xffffff);   //  Barva invertovaná popředí
            ForeColor = ClrInver;
        }

        /// <summary>
        /// This function is for make empty lists to be repeated operate, without overload memory container
        /// </summary>
        public void RstImpLists()
        {
            // Clears each box's split pieces and three shared lists. PcBR and RslOnly are left
            // alone, so the boxes and drawn panels remain.
            foreach (PcBResizable pp in AppConstants.PcBR)
            {
                pp.RcSplits.Clear();
            }
            AppConstants.AllFrZoom.Clear();
            AppConstants.RcIntersect.Clear();
            AppConstants.MyRecs.Clear();
        }

        /// <summary>
        /// It click the button and opens the form with metrics
        /// </summary>
        public void ShrtCut()
        {
            // Hides this form, keeps it in AppConstants.LstForm and shows the isometric view. When
            // that view is disposed, the stored form is closed.
            IsometricView IsM = new IsometricView();
            this.Hide();
            AppConstants.LstForm = this;
            IsM.Show();
            IsM.Disposed += (sender, e) =>
            {
                AppConstants.LstForm.Close();
            };
        }

        /// <summary>
        /// This making the selection to the bit below that to popout the context menu by first right button click onto the form
        /// </summary>
        private void GtSelected()
        {
            // Hit-tests only this form's direct child controls. IntersectsWith counts partial
            // overlap, so a box that only partly lies inside the selection is included.
            List<PcBResizable> MyPcBRs = new List<PcBResizable>();
            foreach (Control c in Controls)
            {
                if (c is PcBResizable)
                {
                    if (selection.IntersectsWith(c.Bounds))
                    {
                        MyPcBRs.Add((PcBResizable)c);
                    }
                }
            }

            //  TEMP FOR CLICK EVENT
            List<DrawResultPanel> DrRslPans = new List<DrawResultPanel>();
            foreach (Control c in Controls)
            {
                if (c is DrawResultPanel)
                {
                    if (selection.IntersectsWith(c.Bounds))
                    {
                        DrRslPans.Add((DrawResultPanel)c);
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Mouse events and other events definitions
        /// </summary>
        //Kontextove menu selekce aplikace
        #region
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Left starts a drag selection, middle disposes both context menus, and right records
            // the anchor that OnMouseUp compares against.
            switch (e.Button)
            {
                case MouseButtons.Left:
                    ClckdBefore = true;
                    mouseDown = true;
                    // The start point comes from the cursor's screen position converted to client
                    // coordinates.
                    selectionStart = PointToClient(Control.MousePosition);
                    break;
                case MouseButtons.Middle:
                    try
                    {
                        AppConstants.justTwo.Dispose();
                    }
                    catch (Exception)
                    {
                    }
                    try
                    {
                        AppConstants.justOne.Dispose();
                    }
                    catch (Exception)
                    {
                    }
                    break;
                case MouseButtons.Right:
                    mouseDownLoc = e.Location;
                    break;
                default:
                    break;
            }
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {

            // A release within 10 px of mouseDownLoc on both axes counts as a click. For example,
            // a press at (100,100) and a release at (108,95) is a click, while a release at
            // (115,100) takes the drag branch.
            if (e.Location.X - 10 <= mouseDownLoc.X && e.Location.Y - 10 <= mouseDownLoc.Y && e.Location.X + 10 >= mouseDownLoc.X && e.Location.Y + 10 >= mouseDownLoc.Y)
            {
                // nasledujici kod.
                switch (e.Button)
                {
                    case MouseButtons.Left:
                        ClckdBefore = true;
                        break;
                    case MouseButtons.Middle:
                        try
                        {
                            AppConstants.justOne.Dispose();
                        }
                        catch (Exception)
                        {
                        }
                        try
                        {
                            AppConstants.justTwo.Dispose();
                        }
                        catch (Exception)
                        {
                        }
                        break;
                    case MouseButtons.Right:
                        // Right click opens the context menu at the cursor. Both old menus are
                        // disposed first, each in its own try, so only one menu instance is kept.
                        Point loc = new Point(e.Location.X, e.Location.Y);

                        // uvolneni vsech instanci mene
                        // pouziti pouze 1 menu a tak se nebude  naverstovat a nebude se natahovat i pamet
                        try
                        {
                            AppConstants.justTwo.Dispose();
                        }
                        catch (Exception)
                        {
                        }
                        try
                        {
                            AppConstants.justOne.Dispose();
                        }
                        catch (Exception)
                        {
                        }
                        AppConstants.justOne = new CntxtMenu(loc, this);
                        AppConstants.justOne.BringToFront();
                        break;
                    default:
                        break;
                }

            }
            else
            {
                // Ends the drag: the rectangle is finalised, and Invalidate repaints without the
                // dashed outline because OnPaint draws it only while mouseDown is true. Then the
                // boxes under it are collected.
                mouseDown = false;
                SetSelectionRect();
                Invalidate();
                GtSelected();
            }

        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Ignores movement unless a left drag is in progress.
            if (mouseDown == false) { return; }
            selectionEnd = PointToClient(Control.MousePosition);
            if (mouseDown) { SetSelectionRect(); }
            Invalidate();
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            if (mouseDown)
            {
                // Draws the selection as a dashed yellow outline while the drag lasts. The using
                // block disposes the pen after each paint.
                using (Pen p = new Pen(Color.Yellow, 1))
                {
                    p.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                    e.Graphics.DrawRectangle(p, selection);
                }
            }
        }
        private void SetSelectionRect()
        {
            // Normalises the drag so width and height are never negative. For example, start
            // (200,150) and end (120,180) give left 120, top 150, width 80 and height 30.
            int left = selectionStart.X > selectionEnd.X ? selectionEnd.X : selectionStart.X;
            int top = selectionStart.Y > selectionEnd.Y ? selectionEnd.Y : selectionStart.Y;

            int width = (selectionStart.X > selectionEnd.X) ? (selectionStart.X - selectionEnd.X) : (selectionEnd.X - selectionStart.X);
            int height = (selectionStart.Y > selectionEnd.Y) ? (selectionStart.Y - selectionEnd.Y) : (selectionEnd.Y - selectionStart.Y);


            selection = new Rectangle(left, top, width, height);
        }
        #endregion
    }
}

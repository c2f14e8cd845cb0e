/*
 * Builds and runs the top toolbar of the form. It has one layout for 2D rectangles and one for 3D
 * prisms or cuboids, and the AppConstants.To2D and To3D flags choose between them. HdrDsgn places
 * each control on a grid by moving SpawnPoint and CellSize from one control to the next. It wires
 * buttons that add shapes, run set operations on the canvas, clear everything, or switch modes; a
 * mode switch clears the controls and calls HdrDsgn again. Values typed into the Value boxes go to
 * PrsmCreator or MyKvadrCreator, which append to shared AppConstants and AppState.Canvas lists,
 * and RefreshHolder then rebuilds one selector button per shape. Those buttons set SelectedPrism
 * or SelectedCuboid, which MoveSelected3D reads, and MyClrInvrt keeps a contrast color in ClrInver
 * and in the panel's ForeColor, which many handlers read right after calling it.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;

namespace Rectangles
{
    // Здесь, наверху будут располагаться контролы, управляющие объектами в сцене.

    public class HeaderPanel : Panel
    {
        /// <summary>
        /// Typed move offsets for X, Y and Z. MoveSelected3D reads their UsrVal only in box mode.
        /// Only the 3D layout creates them, so they stay null until that layout has been built
        /// once.
        /// </summary>
        public PnTxt UsrMoveX;
        public PnTxt UsrMoveY;
        public PnTxt UsrMoveZ;

        /// <summary>
        /// Spin boxes for the move offsets used in prism mode. HdrDsgn limits each one to
        /// -3000..3000. The same instances are kept across rebuilds and added again to each new row
        /// panel.
        /// </summary>
        public NumericUpDown UpDownMoveX = new NumericUpDown();
        public NumericUpDown UpDownMoveY = new NumericUpDown();
        public NumericUpDown UpDownMoveZ = new NumericUpDown();

        /// <summary>
        /// Cuboid chosen by a left click on a selector button in box mode. RefreshHolder sets it
        /// back to null on every rebuild, and a right click clears it.
        /// </summary>
        public Kvadr SelectedCuboid = null;

        /// <summary>
        /// Prism chosen in prism mode. MoveSelected3D refuses to move anything while it is null,
        /// and every RefreshHolder call resets it together with each prism's IsSelected.
        /// </summary>
        public Prism SelectedPrism = null;

        public Point FirstXAnchor = new Point();
        public Point SecondXAnchor = new Point();
        public Point FirstYAnchor = new Point();
        public Point SecondYAnchor = new Point();
        public Point ThirdXAnchor = new Point();
        public Point FourthXAnchor = new Point();
        public Point ThirdYAnchor = new Point();
        public Point FourthYAnchor = new Point();
        /// <summary>
        /// Layout cursor. HdrDsgn and RefreshHolder put each new control at SpawnPoint and then
        /// move it to that control's right or bottom edge, so the next control lands beside or
        /// below it. The 2D add handler also reuses it.
        /// </summary>
        public Point SpawnPoint = new Point();

        /// <summary>
        /// Numeric entry boxes for shape values. The 2D layout creates only boxes 0, 1, 3 and 4,
        /// read as X, Y, width and height. The 3D layout creates all six, which the creators read
        /// in input-array order: three location values, then three sizes.
        /// </summary>
        public PnTxt Value0Box;
        public PnTxt Value1Box;
        public PnTxt Value2Box;
        public PnTxt Value3Box;
        public PnTxt Value4Box;
        public PnTxt Value5Box;
        /// <summary>
        /// Scrollable list of selector buttons that RefreshHolder fills. Each run of the 3D layout
        /// puts a new panel in this field in place of the previous one.
        /// </summary>
        public Panel HolderPanel = new Panel();
        /// <summary>
        /// Size of the next control placed at SpawnPoint. It starts as one grid cell, and each
        /// section of the layout then overwrites it.
        /// </summary>
        public Size CellSize;
        /// <summary>
        /// The last six-value input built by MyKvadrCreator or PrsmCreator. It is kept after the
        /// shape has been created.
        /// </summary>
        public int[] Inpt;
        /// <summary>
        /// Number of grid columns the header width is divided into. HdrDsgn sets it before
        /// computing CellSize, so it must not be zero at that point.
        /// </summary>
        public int ButtonsPerRow = 0;
        // Parenting form
        public Form1 MyParent;
        #region Color Variables
        /// <summary>
        /// Base color for the header and its buttons; the hover handlers swap it with DsgnFrColor.
        /// </summary>
        public Color BackgroundColor = Color.FromArgb(32, 178, 170);
        /// <summary>
        /// Last inverse color computed by MyClrInvrt. Code that needs contrasting text reads it
        /// right after making that call.
        /// </summary>
        public Color ClrInver;
        /// <summary>
        /// Foreground used on the buttons. The final color pass in HdrDsgn applies the same RGB
        /// values to every control.
        /// </summary>
        public Color DsgnFrColor;
        #endregion
        // The handlers put on the shared summary boxes and the ticker; a rebuild or a new move
        // takes the earlier one off before it adds its own.
        private EventHandler MoveTick, IsoHover, IsoLeave, Leave2D;
        private MouseEventHandler IsoUp;
        /// <summary>
        /// The layout is built before the panel is added to the form, so HdrDsgn sizes the header
        /// from the form's outer Width, not from a docked width.
        /// </summary>
        public HeaderPanel(Form1 parent)
        {
            MyParent = parent;
            HdrDsgn();
            MyParent.Controls.Add(this);
            // A form resize only repaints the header and its direct children through RposCntrols;
            // nothing is moved or resized. HdrDsgn adds more subscriptions of the same kind on
            // each build.
            MyParent.ClientSizeChanged += delegate
             {
                 RposCntrols();
             };
        }

        /// <summary>
        /// Repaints the panel and each direct child. Nested controls, such as the contents of the
        /// move rows, are not visited one by one, and no position or size is recomputed.
        /// </summary>
        public void RposCntrols()
        {
            this.Invalidate();
            foreach (Control X in this.Controls)
            {
                X.Invalidate();
            }
        }
        /// <summary>
        /// Builds the whole header into this.Controls: first the shared frame settings, then the 2D
        /// or 3D layout chosen by the flags, then the foreground color pass. Anyone who rebuilds
        /// must clear Controls first, as the mode-switch handlers do, or the new controls pile on
        /// top of the old ones.
        /// </summary>
        private void HdrDsgn()
        {
            // A height of 94 leaves two rows of (94 - 4) / 2 = 45 pixels each for the grid cells.
            this.Size = new Size(MyParent.Width, 94);
            this.Invalidate();
            this.BringToFront();
            this.Dock = DockStyle.Top;
            this.BorderStyle = BorderStyle.FixedSingle;
            this.BackColor = Color.Transparent;
            // Alpha 45 of 255 gives a faint tint of BackgroundColor instead of a solid fill.
            this.BackColor = Color.FromArgb(45, BackgroundColor);
            // Sets ClrInver and the panel's ForeColor to the inverse of BackgroundColor before any
            // control is created.
            MyClrInvrt(BackgroundColor);
            DsgnFrColor = Color.FromArgb(32, 78, 70);

            // The layout starts two pixels in from the top-left corner.
            SpawnPoint = new Point(2, 2);

            ButtonsPerRow = 17;

            // Example: a form 1700 pixels wide gives cells of 1700 / 17 = 100 by 45. Integer
            // division drops the remainder, so the last column can leave a strip of up to 16
            // pixels unused.
            CellSize = new Size(this.Width / ButtonsPerRow,
            (this.Height - 4) / 2);
            // Headings use a 21-point font; the value boxes and buttons below use smaller ones.
            int FntSzz = 21;
            Font LbFnt = new Font("Cambria", FntSzz, FontStyle.Bold);
            // The 2D and 3D branches are two separate ifs. Each mode-switch handler sets one flag
            // true and the other false, so only one branch builds after a switch.
            if (AppConstants.To2D)
            {
                try
                {
                    // Each line creates a heading and moves SpawnPoint to its right edge at the
                    // same top. With 100 by 45 cells starting at (2,2), the headings sit at x = 2,
                    // 102, 202 and 302.
                    LblMove xDe = new LblMove(SpawnPoint, CellSize, "X1:", BackgroundColor, DsgnFrColor, LbFnt); SpawnPoint = new Point(xDe.Right, xDe.Top);
                    LblMove yDe = new LblMove(SpawnPoint, CellSize, "Y1:", BackgroundColor, DsgnFrColor, LbFnt); SpawnPoint = new Point(yDe.Right, yDe.Top);
                    SpawnPoint = new Point(yDe.Right, yDe.Top);
                    LblMove x1 = new LblMove(SpawnPoint, CellSize, "X2:", BackgroundColor, DsgnFrColor, LbFnt); SpawnPoint = new Point(x1.Right, x1.Top);
                    LblMove y1 = new LblMove(SpawnPoint, CellSize, "Y2:", BackgroundColor, DsgnFrColor, LbFnt); SpawnPoint = new Point(y1.Right, y1.Top);

                    // The headings are disabled and only show text; the action buttons further on
                    // take the clicks.
                    xDe.Enabled = false; yDe.Enabled = false; x1.Enabled = false; y1.Enabled = false;
                    // The headings are added only after all four exist, because each one's
                    // position comes from the one before it.
                    this.Controls.Add(xDe); this.Controls.Add(yDe); this.Controls.Add(x1); this.Controls.Add(y1);

                    // The second row starts under the first heading at xDe.Bottom, so each value
                    // box sits directly below its heading; with 45-pixel rows that is y = 47.
                    FntSzz = 15; CellSize = new Size(this.Width / ButtonsPerRow, (this.Height - 4) / 2); SpawnPoint = new Point(xDe.Left, xDe.Bottom);
                    LbFnt = new Font("Cambria", FntSzz, FontStyle.Bold);
                    // There is no Value2Box or Value5Box in 2D. The add handler reads boxes 0, 1,
                    // 3 and 4 as X, Y, width and height.
                    Value0Box = new PnTxt(SpawnPoint, CellSize, BackgroundColor, LbFnt); SpawnPoint = new Point(Value0Box.Right, Value0Box.Top);
                    Value1Box = new PnTxt(SpawnPoint, CellSize, BackgroundColor, LbFnt); SpawnPoint = new Point(Value1Box.Right, Value1Box.Top);
                    Value3Box = new PnTxt(SpawnPoint, CellSize, BackgroundColor, LbFnt); SpawnPoint = new Point(Value3Box.Right, Value3Box.Top);
                    Value4Box = new PnTxt(SpawnPoint, CellSize, BackgroundColor, LbFnt); SpawnPoint = new Point(Value4Box.Right, Value4Box.Top);
                    // The boxes are added together once the last one has taken its position from
                    // the others.
                    this.Controls.Add(Value0Box); this.Controls.Add(Value1Box); this.Controls.Add(Value3Box); this.Controls.Add(Value4Box);

                    // The action buttons start to the right of the last heading. Each is two cells
                    // wide and one row high, for example 90 by 45 when the heading is 45 high.
                    FntSzz = 15; LbFnt = new Font("Cambria", FntSzz, FontStyle.Bold); SpawnPoint = new Point(y1.Right, y1.Top); CellSize = new Size(y1.Height * 2, y1.Height);
                    LblMove AddVrl = new LblMove(SpawnPoint, CellSize, "Přidat", BackgroundColor, DsgnFrColor, LbFnt);
                    // Adds a rectangle built from the four boxes to My2DRcsColl and puts a
                    // resizable control for it on the drawing surface. Any exception in the block
                    // is caught and dropped, so the steps done before it stay in effect.
                    AddVrl.MouseUp += delegate (Object sender, MouseEventArgs e)
                    {
                        if (e.Button == MouseButtons.Left)
                        {
                            try
                            {
                                // The boxes' UsrVal values become X, Y, width and height of the
                                // stored rectangle.
                                AppConstants.Usr2DRect = new Rectangle(Value0Box.UsrVal, Value1Box.UsrVal, Value3Box.UsrVal, Value4Box.UsrVal);
                                AppConstants.My2DRcsColl.Add(AppConstants.Usr2DRect);
                                SpawnPoint = new Point(Value0Box.UsrVal, MyParent.DsgVrt.DsgHrz.DsgCore.ClntDrwerer.Height - Value1Box.UsrVal);
                                // The control gets the rectangle's width and height as its size.
                                CellSize = new Size(Value3Box.UsrVal, Value4Box.UsrVal);
                                // Axis "Rslt" is set before Invalidate, so the next paint of the
                                // surface uses it.
                                MyParent.DsgVrt.DsgHrz.DsgCore.ClntDrwerer.Axis = "Rslt";
                                MyParent.DsgVrt.DsgHrz.DsgCore.ClntDrwerer.Invalidate();
                                // The surface's Y axis counts up from its bottom edge, so the
                                // control's top is Height - Y - H. Example: a 600-pixel surface
                                // with Y = 100 and H = 50 puts the top at 450 and the bottom edge
                                // at 500.
                                SpawnPoint = new Point(Value0Box.UsrVal, MyParent.DsgVrt.DsgHrz.DsgCore.ClntDrwerer.Height - Value1Box.UsrVal - Value4Box.UsrVal);
                                PcBResizable Pcd = new PcBResizable(SpawnPoint, MyParent);
                                Pcd.Size = CellSize;
                                // The new control is kept in AppConstants.Pc and added to the
                                // drawing surface's Controls; its location is set after the add.
                                AppConstants.Pc = Pcd;
                                MyParent.DsgVrt.DsgHrz.DsgCore.ClntDrwerer.Controls.Add(AppConstants.Pc);
                                AppConstants.Pc.Location = SpawnPoint;
                                // RefreshLabel runs before the summary box copies the control's
                                // myValue text on the next lines.
                                AppConstants.Pc.RefreshLabel();
                                AppConstants.Pc.Invalidate();
                                // The summary box copies the control's text and background color.
                                AppConstants.Vlues2D.Text = AppConstants.Pc.myValue.Text;
                                AppConstants.Vlues2D.BackColor = Pcd.BackColor;
                                // MyClrInvrt makes this.ForeColor the inverse of the copied
                                // background, and the next line uses it for the text.
                                MyClrInvrt(AppConstants.Vlues2D.BackColor);
                                AppConstants.Vlues2D.ForeColor = this.ForeColor;
                                AppConstants.Vlues2D.Invalidate();
                            }
                            catch (Exception)
                            {
                            }
                        }

                    };
                    // Hover swaps the two theme colors and leave puts them back. Every 2D action
                    // button below uses the same pair.
                    AddVrl.MouseHover += delegate (Object sendere, EventArgs z)
                    {
                        AddVrl.BackColor = DsgnFrColor; AddVrl.ForeColor = BackgroundColor;
                    };
                    AddVrl.MouseLeave += delegate (Object sendere, EventArgs z)
                    {
                        AddVrl.BackColor = BackgroundColor; AddVrl.ForeColor = DsgnFrColor;
                    };
                    this.Controls.Add(AddVrl);

                    // In this method, if rectangles intersect, we can combine them
                    SpawnPoint = new Point(AddVrl.Left, AddVrl.Bottom); CellSize = new Size(AddVrl.Width, AddVrl.Height);
                    // The buttons alternate between rows. This one sits below "Přidat", the next
                    // moves up a row and one width to the right, and so on, filling a two-row
                    // zigzag.
                    LblMove combineV2 = new LblMove(SpawnPoint, CellSize, "Součet", BackgroundColor, DsgnFrColor, LbFnt);
                    combineV2.MouseUp += delegate (Object sender, MouseEventArgs e)
                    {
                        if (e.Button == MouseButtons.Left)
                        {
                            // The surface's CombineRectangles does the combining; this handler
                            // only starts it and asks for a repaint.
                            MyParent.DsgVrt.DsgHrz.DsgCore.ClntDrwerer.CombineRectangles();
                            MyParent.DsgVrt.DsgHrz.DsgCore.ClntDrwerer.Invalidate();
                        }
                    };
                    combineV2.MouseHover += delegate (Object sendere, EventArgs z)
                    {
                        combineV2.BackColor = DsgnFrColor; combineV2.ForeColor = BackgroundColor;
                    };
                    combineV2.MouseLeave += delegate (Object sendere, EventArgs z)
                    {
                        combineV2.BackColor = BackgroundColor; combineV2.ForeColor = DsgnFrColor;
                    };
                    this.Controls.Add(combineV2);

                    // In this method, if rectangles intersect, we can create a smaller rectangle
                    SpawnPoint = new Point(combineV2.Right, combineV2.Top - combineV2.Height); CellSize = new Size(combineV2.Width, combineV2.Height);
                    // Placed at combineV2.Top - Height, back in the first row to the right of
                    // "Přidat".
                    LblMove intersectPure = new LblMove(SpawnPoint, CellSize, "Průnik", BackgroundColor, DsgnFrColor, LbFnt);
                    intersectPure.MouseUp += delegate (Object sender, MouseEventArgs e)
                    {
                        if (e.Button == MouseButtons.Left)
                        {
                            // As with the button before it, the surface's own method does the work
                            // and the header only requests the repaint.
                            MyParent.DsgVrt.DsgHrz.DsgCore.ClntDrwerer.RcIntrsctPure();
                            MyParent.DsgVrt.DsgHrz.DsgCore.ClntDrwerer.Invalidate();
                        }
                    };
                    intersectPure.MouseHover += delegate (Object sendere, EventArgs z)
                    {
                        intersectPure.BackColor = DsgnFrColor; intersectPure.ForeColor = BackgroundColor;
                    };
                    intersectPure.MouseLeave += delegate (Object sendere, EventArgs z)
                    {
                        intersectPure.BackColor = BackgroundColor; intersectPure.ForeColor = DsgnFrColor;
                    };
                    this.Controls.Add(intersectPure);

                    // In this method, if rectangles intersect, we can eliminate the intersection
                    // This creates a plane with a "hole" in it
                    SpawnPoint = new Point(intersectPure.Left, intersectPure.Bottom); CellSize = new Size(intersectPure.Width, intersectPure.Height);
                    // Second row, below "Průnik".
                    LblMove diffr = new LblMove(SpawnPoint, CellSize, "Rozdíl", BackgroundColor, DsgnFrColor, LbFnt);
                    diffr.MouseUp += delegate (Object sender, MouseEventArgs e)
                    {
                        if (e.Button == MouseButtons.Left)
                        {
                            // RcDiffr on the surface computes the result; the header only starts
                            // it.
                            MyParent.DsgVrt.DsgHrz.DsgCore.ClntDrwerer.RcDiffr();
                            MyParent.DsgVrt.DsgHrz.DsgCore.ClntDrwerer.Invalidate();
                        }
                    };
                    diffr.MouseHover += delegate (Object sendere, EventArgs z)
                    {
                        diffr.BackColor = DsgnFrColor; diffr.ForeColor = BackgroundColor;
                    };
                    diffr.MouseLeave += delegate (Object sendere, EventArgs z)
                    {
                        diffr.BackColor = BackgroundColor; diffr.ForeColor = DsgnFrColor;
                    };
                    this.Controls.Add(diffr);

                    SpawnPoint = new Point(diffr.Right, diffr.Top - diffr.Height); CellSize = new Size(diffr.Width, diffr.Height);
                    // Back in the first row, to the right of "Průnik".
                    LblMove Clr = new LblMove(SpawnPoint, CellSize, "Smaž", BackgroundColor, DsgnFrColor, LbFnt);
                    // Empties the 2D state. The controls held in DsgPcFinded and RslOnly are
                    // disposed before their lists are cleared, so none stays on screen with
                    // nothing in the lists pointing to it.
                    Clr.MouseUp += delegate (Object sender, MouseEventArgs e)
                    {
                        if (e.Button == MouseButtons.Left)
                        {
                            // PcBR is cleared here without disposing its entries. Every control
                            // still on the drawing surface is disposed a few steps later.
                            AppConstants.PcBR.Clear();
                            if (AppConstants.DsgPcFinded.Count > 0)
                            {
                                foreach (PcBResizable P in AppConstants.DsgPcFinded)
                                {
                                    P.Dispose();
                                }
                                AppConstants.DsgPcFinded.Clear();
                            }
                            AppConstants.My2DRcsColl.Clear(); foreach (DrawResultPanel plv in AppConstants.RslOnly) { plv.Dispose(); }
                            AppConstants.RslOnly.Clear();
                            // ToArray takes a snapshot first, because disposing a control removes
                            // it from its parent's Controls and would break an enumeration of the
                            // live collection.
                            foreach (Control nCt in MyParent.DsgVrt.DsgHrz.DsgCore.ClntDrwerer.Controls.OfType<Control>().ToArray()) { nCt.Dispose(); }
                            // The canvas's RstImpLists runs, then all of its child controls are
                            // removed.
                            AppState.Canvas.RstImpLists();
                            AppState.Canvas.Controls.Clear();
                            MyParent.DsgVrt.DsgHrz.DsgCore.ClntDrwerer.Invalidate();
                            // The summary box goes back to the base color, with inverse text and
                            // no content.
                            AppConstants.Vlues2D.BackColor = BackgroundColor;
                            MyClrInvrt(AppConstants.Vlues2D.BackColor);
                            AppConstants.Vlues2D.ForeColor = ClrInver;
                            AppConstants.Vlues2D.Text = "";
                        }
                    };
                    Clr.MouseHover += delegate (Object sendere, EventArgs z)
                    {
                        Clr.BackColor = DsgnFrColor; Clr.ForeColor = BackgroundColor;
                    };
                    Clr.MouseLeave += delegate (Object sendere, EventArgs z)
                    {
                        Clr.BackColor = BackgroundColor; Clr.ForeColor = DsgnFrColor;
                    };
                    this.Controls.Add(Clr);

                    CellSize = new Size(Clr.Width, Clr.Height); SpawnPoint = new Point(Clr.Left, Clr.Bottom);
                    // Second row, below "Smaž". The handler acts only when the label still reads
                    // "2D" and the header is in 2D mode.
                    LblMove swtch2D = new LblMove(SpawnPoint, CellSize, "2D", BackgroundColor, DsgnFrColor, LbFnt);
                    swtch2D.MouseUp += delegate (Object sender, MouseEventArgs e)
                    {
                        if (e.Button == MouseButtons.Left && swtch2D.Text == "2D" && AppConstants.To2D)
                        {
                            // Each Dispose is in its own try, so a null or failing object cannot
                            // stop the mode switch.
                            try { AppConstants.justTwo.Dispose(); } catch (Exception E) { }
                            try { AppConstants.justOne.Dispose(); } catch (Exception E) { }
                            // The flags are set before the rebuild because HdrDsgn reads To2D and
                            // To3D to choose its layout; PrismDrawing makes new shapes prisms.
                            AppConstants.To2D = false; AppConstants.To3D = true;
                            AppState.Canvas.PrismDrawing = true;
                            MyParent.DsgVrt.DsgHrz.DsgCore.ClntDrwerer.Axis = "D3";
                            MyParent.DsgVrt.DsgHrz.DsgCore.ClntDrwerer.Invalidate();
                            // The 3D axis cross is brought to the front and the 2D one sent back
                            // before the designer repaints.
                            MyParent.DsgVrt.AxxCrss3D.BringToFront(); MyParent.DsgVrt.AxxCrss2D.SendToBack();
                            MyParent.DsgVrt.Invalidate();
                            // Controls.Clear followed by HdrDsgn rebuilds the whole header from
                            // scratch. The shared AppConstants text controls are added again and
                            // their handlers take the place of the earlier ones.
                            this.Controls.Clear(); HdrDsgn();
                        }
                    };
                    swtch2D.MouseHover += delegate (Object sendere, EventArgs z)
                    {
                        swtch2D.BackColor = DsgnFrColor; swtch2D.ForeColor = BackgroundColor;
                    };
                    swtch2D.MouseLeave += delegate (Object sendere, EventArgs z)
                    {
                        swtch2D.BackColor = BackgroundColor; swtch2D.ForeColor = DsgnFrColor;
                    };
                    this.Controls.Add(swtch2D);
                    // The summary box takes everything from the last button's right edge to the
                    // header's right edge, across both rows. Example: a header 1700 wide with the
                    // button ending at 750 gives 950 by 90.
                    SpawnPoint = new Point(swtch2D.Right, swtch2D.Top - swtch2D.Height); CellSize = new Size(this.Width - swtch2D.Right, this.Height - 4);
                    // Vlues2D is a shared control held in AppConstants. Controls.Clear does not
                    // dispose it, so its text survives a rebuild; here only its look and position
                    // are reset.
                    AppConstants.Vlues2D.BackColor = BackgroundColor;
                    MyClrInvrt(AppConstants.Vlues2D.BackColor);
                    AppConstants.Vlues2D.ForeColor = ClrInver;
                    AppConstants.Vlues2D.Font = new Font("Cambria", 12, FontStyle.Bold);
                    AppConstants.Vlues2D.Size = CellSize; AppConstants.Vlues2D.Location = SpawnPoint;
                    AppConstants.Vlues2D.BorderStyle = BorderStyle.None;
                    // BringToFront is called before the box is added to this header; it is added
                    // at the end of the section.
                    AppConstants.Vlues2D.BringToFront();
                    AppConstants.Vlues2D.Click += delegate (Object sender, EventArgs e)
                    {

                    };

                    AppConstants.Vlues2D.MouseLeave -= Leave2D;
                    // While the box has text, each mouse leave inverts its background and paints
                    // the text in the old background color. Example: background (32,178,170)
                    // becomes (223,77,85) with text (32,178,170), and the next leave flips it
                    // back.
                    AppConstants.Vlues2D.MouseLeave += Leave2D = delegate (Object sendere, EventArgs z)
                    {
                        if (AppConstants.Vlues2D.Text != "")
                        {
                            // The first call is only for its side effect on this.ForeColor. The
                            // second call sets this.ForeColor to the old background, which then
                            // becomes the text color.
                            MyClrInvrt(AppConstants.Vlues2D.BackColor);
                            AppConstants.Vlues2D.BackColor = this.ForeColor;
                            MyClrInvrt(AppConstants.Vlues2D.BackColor);
                            AppConstants.Vlues2D.ForeColor = this.ForeColor;
                        }
                    };
                    AppConstants.Vlues2D.TextChanged += delegate (Object sender, EventArgs e)
                    {
                        // Text changes only trigger a repaint of the box.
                        AppConstants.Vlues2D.Invalidate();
                    };
                    this.Controls.Add(AppConstants.Vlues2D);
                    MyParent.ClientSizeChanged += delegate
                    {
                        RposCntrols();
                    };
                    SpawnPoint = new Point(swtch2D.Right, swtch2D.Top);
                }
                catch (Exception EXal)
                {
                    // A layout error is shown in a message box, and the rest of HdrDsgn, including
                    // the color pass, still runs.
                    MessageBox.Show(EXal.ToString());
                }
            }
            // The 3D layout: six headings, six value boxes, the action buttons, the selector list,
            // three move rows, a "Move" button and the summary box, arranged across the same two
            // rows.
            if (AppConstants.To3D)
            {
                try
                {
                    // The same left-to-right walk as in 2D, with six headings; with 100-pixel
                    // cells they span x = 2 to 602.
                    LblMove xDe = new LblMove(SpawnPoint, CellSize, "X1:", BackgroundColor, DsgnFrColor, LbFnt); SpawnPoint = new Point(xDe.Right, xDe.Top);
                    LblMove yDe = new LblMove(SpawnPoint, CellSize, "Y1:", BackgroundColor, DsgnFrColor, LbFnt); SpawnPoint = new Point(yDe.Right, yDe.Top);
                    LblMove zDe = new LblMove(SpawnPoint, CellSize, "Z:", BackgroundColor, DsgnFrColor, LbFnt); SpawnPoint = new Point(zDe.Right, zDe.Top);
                    // x1 is declared as Control because later lines reuse it for panels and labels
                    // whose edges anchor the next control.
                    Control x1 = new LblMove(SpawnPoint, CellSize, "X2:", BackgroundColor, DsgnFrColor, LbFnt); SpawnPoint = new Point(x1.Right, x1.Top);
                    LblMove y1 = new LblMove(SpawnPoint, CellSize, "Y2:", BackgroundColor, DsgnFrColor, LbFnt); SpawnPoint = new Point(y1.Right, y1.Top);
                    LblMove z1 = new LblMove(SpawnPoint, CellSize, "H:", BackgroundColor, DsgnFrColor, LbFnt); SpawnPoint = new Point(z1.Right, z1.Top);

                    // All six headings are disabled and only show text.
                    xDe.Enabled = false; yDe.Enabled = false; zDe.Enabled = false; x1.Enabled = false; y1.Enabled = false; z1.Enabled = false;
                    this.Controls.Add(xDe); this.Controls.Add(yDe); this.Controls.Add(zDe); this.Controls.Add(x1); this.Controls.Add(y1); this.Controls.Add(z1);

                    // The six value boxes under the headings use a smaller 10-point font.
                    FntSzz = 10; CellSize = new Size(this.Width / ButtonsPerRow, (this.Height - 4) / 2); SpawnPoint = new Point(xDe.Left, xDe.Bottom);
                    LbFnt = new Font("Cambria", FntSzz, FontStyle.Bold);
                    Value0Box = new PnTxt(SpawnPoint, CellSize, BackgroundColor, LbFnt); SpawnPoint = new Point(Value0Box.Right, Value0Box.Top);
                    // Pressing Enter in any value box creates a shape at once, and the mode flags
                    // choose which creator runs. The box-mode branch lists the new cuboid in the
                    // selector through RefreshHolder.
                    Value0Box.InputBox.KeyUp += delegate (Object sender, KeyEventArgs e)
                    {
                        if (e.KeyData == Keys.Enter)
                        {
                            if (AppState.Canvas.PrismDrawing)
                            {
                                // PrsmCreator reads all six boxes, so Enter in any one box uses
                                // the current contents of the others too.
                                PrsmCreator();
                                RefreshHolder();
                            }
                            if (AppState.Canvas.BoxDrawing)
                            {
                                MyKvadrCreator();
                                // Exactly one of the four operation switches is true before each
                                // IntersectBlocks call: Main after adding, Conjuction for
                                // "Součet", Intersect for "Průnik" and Sub for "Rozdíl".
                                AppState.Canvas.MainBlockSwitch = true;
                                AppState.Canvas.SubBlockSwitch = false;
                                AppState.Canvas.IntersectSwitch = false;
                                AppState.Canvas.ConjuctionSwitch = false;
                                AppState.Canvas.IntersectBlocks();
                                RefreshHolder();
                            }
                        }
                    };
                    // Each box moves SpawnPoint to its right edge, so the six boxes line up under
                    // the six headings.
                    Value1Box = new PnTxt(SpawnPoint, CellSize, BackgroundColor, LbFnt); SpawnPoint = new Point(Value1Box.Right, Value1Box.Top);

                    Value1Box.InputBox.KeyUp += delegate (Object sender, KeyEventArgs e)
                    {
                        if (e.KeyData == Keys.Enter)
                        {

                            // Which creator runs depends on the canvas mode. PrismDrawing builds a
                            // Prism and BoxDrawing builds a Kvadr; if both flags are set, both run.
                            if (AppState.Canvas.PrismDrawing)
                            {
                                PrsmCreator();
                                RefreshHolder();
                            }
                            if (AppState.Canvas.BoxDrawing)
                            {
                                MyKvadrCreator();
                                AppState.Canvas.MainBlockSwitch = true;
                                AppState.Canvas.SubBlockSwitch = false;
                                AppState.Canvas.IntersectSwitch = false;
                                AppState.Canvas.ConjuctionSwitch = false;
                                AppState.Canvas.IntersectBlocks();
                                RefreshHolder();
                            }


                            // HolderPanel is repainted after the selector list has been rebuilt.
                            HolderPanel.Invalidate();
                        }
                    };
                    Value2Box = new PnTxt(SpawnPoint, CellSize, BackgroundColor, LbFnt); SpawnPoint = new Point(Value2Box.Right, Value2Box.Top);
                    Value2Box.InputBox.KeyUp += delegate (Object sender, KeyEventArgs e)
                    {
                        if (e.KeyData == Keys.Enter)
                        {
                            if (AppState.Canvas.PrismDrawing)
                            {
                                PrsmCreator();
                                RefreshHolder();
                            }
                            if (AppState.Canvas.BoxDrawing)
                            {
                                MyKvadrCreator();
                                AppState.Canvas.MainBlockSwitch = true;
                                AppState.Canvas.SubBlockSwitch = false;
                                AppState.Canvas.IntersectSwitch = false;
                                AppState.Canvas.ConjuctionSwitch = false;
                                AppState.Canvas.IntersectBlocks();
                                RefreshHolder();
                            }



                            // The list is rebuilt once more after the mode-specific steps.
                            RefreshHolder();
                        }
                    };
                    Value3Box = new PnTxt(SpawnPoint, CellSize, BackgroundColor, LbFnt); SpawnPoint = new Point(Value3Box.Right, Value3Box.Top);
                    Value3Box.InputBox.KeyUp += delegate (Object sender, KeyEventArgs e)
                    {
                        if (e.KeyData == Keys.Enter)
                        {
                            if (AppState.Canvas.PrismDrawing)
                            {
                                if (AppState.Canvas.PrismDrawing)
                                {
                                    PrsmCreator();
                                    RefreshHolder();
                                }
                                if (AppState.Canvas.BoxDrawing)
                                {
                                    MyKvadrCreator();
                                    AppState.Canvas.MainBlockSwitch = true;
                                    AppState.Canvas.SubBlockSwitch = false;
                                    AppState.Canvas.IntersectSwitch = false;
                                    AppState.Canvas.ConjuctionSwitch = false;
                                    AppState.Canvas.IntersectBlocks();
                                    RefreshHolder();
                                }
                                RefreshHolder();
                            }
                            if (AppState.Canvas.BoxDrawing)
                            {
                                MyKvadrCreator();
                                AppState.Canvas.MainBlockSwitch = true;
                                AppState.Canvas.SubBlockSwitch = false;
                                AppState.Canvas.IntersectSwitch = false;
                                AppState.Canvas.ConjuctionSwitch = false;

                                AppState.Canvas.IntersectBlocks();

                                RefreshHolder();
                            }
                            RefreshHolder();
                        }
                    };
                    Value4Box = new PnTxt(SpawnPoint, CellSize, BackgroundColor, LbFnt); SpawnPoint = new Point(Value4Box.Right, Value4Box.Top);
                    Value4Box.InputBox.KeyUp += delegate (Object sender, KeyEventArgs e)
                    {
                        if (e.KeyData == Keys.Enter)
                        {
                            if (AppState.Canvas.PrismDrawing)
                            {
                                PrsmCreator();
                                RefreshHolder();
                            }
                            if (AppState.Canvas.BoxDrawing)
                            {
                                MyKvadrCreator();
                                AppState.Canvas.MainBlockSwitch = true;
                                AppState.Canvas.SubBlockSwitch = false;
                                AppState.Canvas.IntersectSwitch = false;
                                AppState.Canvas.ConjuctionSwitch = false;
                                AppState.Canvas.IntersectBlocks();
                                RefreshHolder();
                            }
                            RefreshHolder();
                        }
                    };
                    // Value5Box is the last of the six. SpawnPoint stays where it is, because the
                    // buttons are placed from z1 instead.
                    Value5Box = new PnTxt(SpawnPoint, CellSize, BackgroundColor, LbFnt);
                    Value5Box.InputBox.KeyUp += delegate (Object sender, KeyEventArgs e)
                    {
                        if (e.KeyData == Keys.Enter)
                        {
                            if (AppState.Canvas.PrismDrawing)
                            {
                                PrsmCreator();
                                RefreshHolder();
                            }
                            if (AppState.Canvas.BoxDrawing)
                            {
                                MyKvadrCreator();
                                AppState.Canvas.MainBlockSwitch = true;
                                AppState.Canvas.SubBlockSwitch = false;
                                AppState.Canvas.IntersectSwitch = false;
                                AppState.Canvas.ConjuctionSwitch = false;
                                AppState.Canvas.IntersectBlocks();
                                RefreshHolder();
                            }
                            RefreshHolder();
                        }
                    };

                    // All six boxes are added together once their handlers are attached.
                    this.Controls.Add(Value0Box); this.Controls.Add(Value1Box); this.Controls.Add(Value2Box); this.Controls.Add(Value3Box); this.Controls.Add(Value4Box); this.Controls.Add(Value5Box);

                    // The buttons start to the right of the "H:" heading and are two cells wide;
                    // the font goes back up to 15.
                    FntSzz = 15; LbFnt = new Font("Cambria", FntSzz, FontStyle.Bold); SpawnPoint = new Point(z1.Right, z1.Top); CellSize = new Size(z1.Height * 2,
                    z1.Height);
                    LblMove AddVrl = new LblMove(SpawnPoint, CellSize, "Přidat", BackgroundColor, DsgnFrColor, LbFnt);
                    // This add button reacts on MouseDown, while the other buttons use MouseUp. In
                    // box mode it sets the switches but does not call IntersectBlocks.
                    AddVrl.MouseDown += delegate (Object sender, MouseEventArgs e)
                    {
                        if (e.Button == MouseButtons.Left)
                        {
                            if (AppState.Canvas.PrismDrawing)
                            {
                                PrsmCreator();
                                HolderPanel.Invalidate();
                                RefreshHolder();
                            }
                            if (AppState.Canvas.BoxDrawing)
                            {
                                MyKvadrCreator();
                                AppState.Canvas.MainBlockSwitch = true;
                                AppState.Canvas.SubBlockSwitch = false;
                                AppState.Canvas.IntersectSwitch = false;
                                AppState.Canvas.ConjuctionSwitch = false;
                                RefreshHolder();
                            }
                        }
                    };
                    // Hover swaps the button's current colors instead of setting fixed ones; leave
                    // restores the theme pair.
                    AddVrl.MouseHover += delegate (Object sendere, EventArgs z)
                    {
                        Color InvClr = AddVrl.BackColor;
                        AddVrl.BackColor = AddVrl.ForeColor;
                        AddVrl.ForeColor = InvClr;
                    };
                    AddVrl.MouseLeave += delegate (Object sendere, EventArgs z)
                    {
                        AddVrl.BackColor = BackgroundColor; AddVrl.ForeColor = DsgnFrColor;
                    };
                    this.Controls.Add(AddVrl);
                    SpawnPoint = new Point(AddVrl.Left, AddVrl.Bottom); CellSize = new Size(AddVrl.Width, AddVrl.Height);
                    LblMove combine = new LblMove(SpawnPoint, CellSize, "Součet", BackgroundColor, DsgnFrColor, LbFnt);
                    // What happens depends on the button's own FncActive state. When true, the
                    // prisms are combined and shown; when false, the results in CmbnPrsms3D are
                    // dropped. Box mode instead runs IntersectBlocks with only ConjuctionSwitch
                    // on.
                    combine.MouseUp += delegate (Object sender, MouseEventArgs e)
                    {
                        if (e.Button == MouseButtons.Left)
                        {
                            if (AppState.Canvas.PrismDrawing)
                            {
                                if (combine.FncActive)
                                {
                                    // CombineFunction is set before CombinePrisms runs, so the
                                    // canvas knows the function is on when it computes and paints.
                                    AppState.Canvas.CombineFunction = true;
                                    AppState.Canvas.CombinePrisms();

                                }
                                else if (!combine.FncActive)
                                {
                                    AppState.Canvas.CombineFunction = false;
                                    AppConstants.CmbnPrsms3D.Clear();
                                    AppState.Canvas.Refresh();
                                }
                            }
                            if (AppState.Canvas.BoxDrawing)
                            {
                                AppState.Canvas.MainBlockSwitch = false;
                                AppState.Canvas.SubBlockSwitch = false;
                                AppState.Canvas.IntersectSwitch = false;
                                AppState.Canvas.ConjuctionSwitch = true;
                                AppState.Canvas.IntersectBlocks();
                            }
                            // In both modes the canvas then switches to the "Rslt3D" axis and
                            // repaints.
                            AppState.Canvas.Axis = "Rslt3D";
                            AppState.Canvas.Refresh();
                        }
                    };
                    this.Controls.Add(combine);
                    SpawnPoint = new Point(combine.Right, combine.Top - combine.Height); CellSize = new Size(combine.Width, combine.Height);
                    LblMove NtrsctPrsm = new LblMove(SpawnPoint, CellSize, "Průnik", BackgroundColor, DsgnFrColor, LbFnt);
                    // Works like the "Součet" handler, using FncIntersect, IntrsctPrsms and
                    // Intrsc3D.
                    NtrsctPrsm.MouseUp += delegate (Object sender, MouseEventArgs e)
                    {
                        if (e.Button == MouseButtons.Left)
                        {
                            if (AppState.Canvas.PrismDrawing)
                            {
                                if (NtrsctPrsm.FncActive)
                                {
                                    AppState.Canvas.FncIntersect = true;
                                    AppState.Canvas.IntrsctPrsms();

                                }
                                else if (!NtrsctPrsm.FncActive)
                                {
                                    AppState.Canvas.FncIntersect = false;
                                    // Turning the function off drops the stored intersections
                                    // before the repaint.
                                    AppConstants.Intrsc3D.Clear();
                                    AppState.Canvas.Refresh();
                                }
                            }
                            if (AppState.Canvas.BoxDrawing)
                            {
                                AppState.Canvas.MainBlockSwitch = false;
                                AppState.Canvas.SubBlockSwitch = false;
                                AppState.Canvas.IntersectSwitch = true;
                                AppState.Canvas.ConjuctionSwitch = false;
                                AppState.Canvas.IntersectBlocks();
                            }
                            AppState.Canvas.Axis = "Rslt3D";
                            AppState.Canvas.Refresh();
                        }
                    };
                    this.Controls.Add(NtrsctPrsm);
                    SpawnPoint = new Point(NtrsctPrsm.Left, NtrsctPrsm.Bottom); CellSize = new Size(NtrsctPrsm.Width, NtrsctPrsm.Height);
                    LblMove diffr = new LblMove(SpawnPoint, CellSize, "Rozdíl", BackgroundColor, DsgnFrColor, LbFnt);
                    // In prism mode with FncActive on, each prism becomes a Kvadr with the same
                    // six inputs and color, IntersectBlocks runs with SubBlockSwitch, and the
                    // prism lists are refilled from each cuboid's SubKvadry. With FncActive off,
                    // the cuboids are turned back into prisms and Kvadry is emptied.
                    diffr.MouseUp += delegate (Object sender, MouseEventArgs e)
                    {
                        if (e.Button == MouseButtons.Left)
                        {
                            if (AppState.Canvas.PrismDrawing)
                            {
                                if (diffr.FncActive)
                                {
                                    AppState.Canvas.FncDiffr = true;
                                    foreach (Prism po in AppConstants.MPrisms)
                                    {
                                        // The Kvadr constructor takes the same six values as
                                        // Prism.Input: location X, Y and Z, then the three sizes.
                                        Kvadr Kpo = new Kvadr(po.Input[0], po.Input[1], po.Input[2], po.Input[3], po.Input[4], po.Input[5]);
                                        Kpo.CuboidColor = po.PrismColor;
                                        AppState.Canvas.Kvadry.Add(Kpo);
                                    }
                                    AppState.Canvas.MainBlockSwitch = false;
                                    AppState.Canvas.SubBlockSwitch = true;
                                    AppState.Canvas.IntersectSwitch = false;
                                    AppState.Canvas.ConjuctionSwitch = false;
                                    AppState.Canvas.IntersectBlocks();
                                    // The prism lists must be emptied before they are refilled
                                    // from SubKvadry; otherwise originals and pieces would both be
                                    // listed.
                                    AppConstants.MPrisms.Clear(); AppConstants.PrismsToDraw.Clear();

                                    // Each piece in SubKvadry becomes a prism attached to the
                                    // canvas, so only the pieces are drawn afterwards.
                                    foreach (Kvadr Kvd in AppState.Canvas.Kvadry)
                                    {
                                        foreach (Kvadr KSv in Kvd.SubKvadry)
                                        {
                                            Prism Dif = new Prism(KSv.Input);
                                            // Each piece keeps the color of the cuboid it came
                                            // from.
                                            Dif.AttachToParent(AppState.Canvas); Dif.CreateMe(); Dif.PrismColor = Kvd.CuboidColor; AppConstants.MPrisms.Add(Dif); AppConstants.PrismsToDraw.Add(Dif);
                                        }
                                    }
                                    // The selector list is rebuilt so that it holds one button per
                                    // piece.
                                    AppState.Canvas.Axis = "Rslt3D";
                                    RefreshHolder();
                                    AppState.Canvas.Refresh();
                                }
                                else if (!diffr.FncActive)
                                {
                                    // Both prism lists are emptied before the cuboids are turned
                                    // back into prisms.
                                    AppState.Canvas.FncDiffr = false;
                                    AppConstants.MPrisms.Clear(); AppConstants.PrismsToDraw.Clear();
                                    foreach (Kvadr KO in AppState.Canvas.Kvadry)
                                    {
                                        // Rebuilds the six inputs from the corners: location A,
                                        // then B.X - A.X, D.Y - A.Y and E.Z - A.Z as sizes.
                                        // Example: A = (10,20,30), B.X = 60, D.Y = 70 and E.Z = 90
                                        // give {10,20,30,50,50,60}.
                                        int[] KvVl = new int[] { KO.A.X, KO.A.Y, KO.A.Z, KO.B.X - KO.A.X, KO.D.Y - KO.A.Y, KO.E.Z - KO.A.Z };
                                        Prism PO = new Prism(KvVl); PO.AttachToParent(AppState.Canvas); PO.CreateMe(); PO.PrismColor = KO.CuboidColor; AppConstants.MPrisms.Add(PO); AppConstants.PrismsToDraw.Add(PO);
                                    }
                                    // Kvadry is cleared only after the loop has read it, and every
                                    // operation switch ends false.
                                    AppState.Canvas.Axis = "Rslt3D"; AppState.Canvas.Kvadry.Clear(); AppState.Canvas.MainBlockSwitch = false; AppState.Canvas.SubBlockSwitch = false; AppState.Canvas.IntersectSwitch = false; AppState.Canvas.ConjuctionSwitch = false;
                                    RefreshHolder();
                                    AppState.Canvas.Refresh();
                                }
                            }
                            if (AppState.Canvas.BoxDrawing)
                            {
                                // In box mode the prisms are not involved: with FncActive on,
                                // IntersectBlocks runs with SubBlockSwitch only.
                                if (diffr.FncActive)
                                {
                                    AppState.Canvas.MainBlockSwitch = false;
                                    AppState.Canvas.SubBlockSwitch = true;
                                    AppState.Canvas.IntersectSwitch = false;
                                    AppState.Canvas.ConjuctionSwitch = false;
                                    AppState.Canvas.IntersectBlocks();
                                }
                                else if (!diffr.FncActive)
                                {
                                    AppState.Canvas.FncDiffr = false;
                                    // With FncActive off, every cuboid becomes a prism appended to
                                    // MPrisms and PrismsToDraw, Kvadry is emptied, and the canvas
                                    // moves to prism mode.
                                    foreach (Kvadr KO in AppState.Canvas.Kvadry)
                                    {
                                        int[] KvVl = new int[] { KO.A.X, KO.A.Y, KO.A.Z, KO.B.X - KO.A.X, KO.D.Y - KO.A.Y, KO.E.Z - KO.A.Z };
                                        Prism PO = new Prism(KvVl); PO.AttachToParent(AppState.Canvas); PO.CreateMe(); PO.PrismColor = KO.CuboidColor; AppConstants.MPrisms.Add(PO); AppConstants.PrismsToDraw.Add(PO);
                                    }
                                    AppState.Canvas.Kvadry.Clear();
                                    AppState.Canvas.MainBlockSwitch = false;
                                    AppState.Canvas.SubBlockSwitch = false;
                                    AppState.Canvas.IntersectSwitch = false;
                                    AppState.Canvas.ConjuctionSwitch = false;
                                    // From here on, Enter presses and "Přidat" clicks create
                                    // prisms instead of cuboids.
                                    AppState.Canvas.PrismDrawing = true; AppState.Canvas.BoxDrawing = false;
                                    RefreshHolder();
                                    AppState.Canvas.Refresh();
                                }
                            }
                            AppState.Canvas.Refresh();
                        }
                        // The side mouse button runs the block computation and sets ShowTestDrawing, without
                        // changing any operation switch.
                        if (e.Button == MouseButtons.XButton1)
                        {
                            MessageBox.Show("XButton1");
                            // The block computation runs with whatever switches are already set.
                            AppState.Canvas.IntersectBlocks();
                            AppState.Canvas.ShowTestDrawing = true;
                            AppState.Canvas.Refresh();

                        }
                    };
                    this.Controls.Add(diffr);
                    SpawnPoint = new Point(diffr.Right, diffr.Top - diffr.Height); CellSize = new Size(diffr.Width, diffr.Height);
                    LblMove clr = new LblMove(SpawnPoint, CellSize, "Smaž", BackgroundColor, DsgnFrColor, LbFnt);
                    // Resets all 3D state: the face polygon lists, the cuboids and their
                    // intersections, each prism's side lists, every result list, the selector
                    // buttons and the summary box. It then disposes the resizable controls, the
                    // result panels and every child of the drawing surface.
                    clr.MouseUp += delegate (Object sender, MouseEventArgs e)
                    {
                        if (e.Button == MouseButtons.Left)
                        {
                            AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear();
                            // Both test-drawing and render flags are turned off so the next paint
                            // shows nothing from the old scene.
                            MyParent.DsgVrt.DsgHrz.DsgCore.ClntDrwerer.ShowTestDrawing = false; MyParent.DsgVrt.DsgHrz.DsgCore.ClntDrwerer.RenderRequested = false;
                            AppState.Canvas.Kvadry.Clear();
                            AppState.Canvas.Pruniky.Clear();

                            foreach (Prism PA in AppConstants.MPrisms)
                            {
                                // The side lists are cleared and the prisms disposed while MPrisms
                                // still holds them; MPrisms itself is cleared further down.
                                PA.VsblSides.Clear();
                                PA.InvsblSides.Clear();
                            }
                            foreach (Prism Prs in AppConstants.MPrisms) { Prs.Dispose(); }
                            AppConstants.DifrPrsms3D.Clear();
                            AppConstants.DifrPrsms3DToSustraction.Clear();
                            AppConstants.SbsToDraw.Clear();
                            AppConstants.DffNtrsc3D.Clear();
                            AppConstants.MPrisms.Clear(); AppConstants.PrismsToDraw.Clear();
                            AppConstants.Intrsc3D.Clear();
                            AppConstants.Intrsc3DOfIntrsct.Clear();
                            AppConstants.CmbnPrsms3D.Clear();
                            // Controls.Clear takes the selector buttons off the list panel without
                            // disposing them.
                            HolderPanel.Controls.Clear();
                            AppConstants.My3DRcsColl.Clear();
                            // The summary box goes back to the base color with inverse text and no
                            // content.
                            AppConstants.VluesIso.BackColor = BackgroundColor;
                            MyClrInvrt(AppConstants.VluesIso.BackColor);
                            AppConstants.VluesIso.ForeColor = ClrInver;
                            AppConstants.VluesIso.Text = "";

                            foreach (PcBResizable P in AppConstants.PcBR)
                            {
                                P.Dispose();
                            }
                            AppConstants.PcBR.Clear();

                            foreach (DrawResultPanel plv in AppConstants.RslOnly) { plv.Dispose(); }
                            AppConstants.RslOnly.Clear();

                            // The same snapshot as in the 2D clear, needed because Dispose removes
                            // each control from the collection being walked.
                            foreach (Control nCt in MyParent.DsgVrt.DsgHrz.DsgCore.ClntDrwerer.Controls.OfType<Control>().ToArray()) { nCt.Dispose(); }

                            // Both the canvas and the drawing surface repaint so the emptied state
                            // shows at once.
                            AppState.Canvas.Refresh();
                            MyParent.DsgVrt.DsgHrz.DsgCore.ClntDrwerer.Invalidate();
                        }
                    };
                    clr.MouseHover += delegate (Object sendere, EventArgs z)
                    {
                        clr.BackColor = DsgnFrColor; clr.ForeColor = BackgroundColor;
                    };
                    clr.MouseLeave += delegate (Object sendere, EventArgs z)
                    {
                        clr.BackColor = BackgroundColor; clr.ForeColor = DsgnFrColor;
                    };
                    this.Controls.Add(clr);
                    CellSize = new Size(clr.Width, clr.Height);
                    SpawnPoint = new Point(clr.Left,
                        clr.Bottom);
                    // The 3D switch button keeps the variable name swtch2D but shows "Iso". It
                    // acts only in 3D mode and only while its text is still "Iso".
                    LblMove swtch2D = new LblMove(SpawnPoint, CellSize, "Iso", BackgroundColor, DsgnFrColor, LbFnt);
                    swtch2D.MouseUp += delegate (Object sender, MouseEventArgs e)
                    {
                        if (e.Button == MouseButtons.Left && swtch2D.Text == "Iso" && !AppConstants.To2D)
                        {
                            try { AppConstants.justTwo.Dispose(); } catch (Exception E) { }
                            try { AppConstants.justOne.Dispose(); } catch (Exception E) { }
                            // To2D is set and To3D and PrismDrawing are cleared before the
                            // rebuild, so HdrDsgn builds the 2D branch.
                            AppConstants.To2D = true;
                            AppState.Canvas.PrismDrawing = false;
                            AppConstants.To3D = false;
                            MyParent.DsgVrt.DsgHrz.DsgCore.ClntDrwerer.Axis = "D2";
                            MyParent.DsgVrt.DsgHrz.DsgCore.ClntDrwerer.Invalidate();
                            // The 2D axis cross comes to the front and the 3D one goes back.
                            MyParent.DsgVrt.AxxCrss2D.BringToFront();
                            MyParent.DsgVrt.AxxCrss3D.SendToBack();
                            MyParent.DsgVrt.Invalidate();
                            this.Controls.Clear();
                            HdrDsgn();
                        }
                    };
                    swtch2D.MouseHover += delegate (Object sendere, EventArgs z)
                    {
                        swtch2D.BackColor = DsgnFrColor; swtch2D.ForeColor = BackgroundColor;
                    };
                    swtch2D.MouseLeave += delegate (Object sendere, EventArgs z)
                    {
                        swtch2D.BackColor = BackgroundColor; swtch2D.ForeColor = DsgnFrColor;
                    };
                    this.Controls.Add(swtch2D);
                    // The list panel is a quarter of a button wide plus 22 pixels and spans both
                    // rows. Example: 90-wide buttons and a 94-high header give 90 / 4 + 22 = 44 by
                    // 90.
                    SpawnPoint = new Point(swtch2D.Right, swtch2D.Top - swtch2D.Height); CellSize = new Size(swtch2D.Width / 4 + 2 + 20, this.Height - 4);
                    Panel hldr = new Panel();
                    hldr.BackColor = BackgroundColor;
                    MyClrInvrt(hldr.BackColor);
                    hldr.ForeColor = ClrInver;
                    hldr.Font = new Font("Cambria", 11, FontStyle.Bold);
                    hldr.Size = CellSize; hldr.Location = SpawnPoint;
                    // AutoScroll lets the list scroll once the stacked selector buttons go past
                    // its bottom edge.
                    hldr.AutoScroll = true; hldr.BorderStyle = BorderStyle.None;
                    hldr.BringToFront();
                    // A right click on the list clears IsSelected on every prism and repaints the
                    // canvas.
                    hldr.MouseDown += delegate (Object sender, MouseEventArgs e)
                    {
                        if (e.Button == MouseButtons.Right)
                        {
                            foreach (Prism PPkslOs in AppConstants.MPrisms)
                            {
                                PPkslOs.IsSelected = false;
                            }
                            AppState.Canvas.Refresh();
                        }
                    };
                    // Hover swaps the list's colors to the button theme; leave sets them back.
                    hldr.MouseHover += delegate (Object sendere, EventArgs z)
                    {
                        hldr.BackColor = DsgnFrColor; hldr.ForeColor = BackgroundColor;
                    };
                    hldr.MouseLeave += delegate (Object sendere, EventArgs z)
                    {
                        hldr.BackColor = BackgroundColor; hldr.ForeColor = DsgnFrColor;
                    };
                    // HolderPanel now points to this new panel, and RefreshHolder fills whichever
                    // panel the field holds.
                    HolderPanel = hldr;
                    this.Controls.Add(HolderPanel);

                    // Each move row is eight selector-button widths wide and a third of the list's
                    // height. Example: a 44 by 90 list gives rows of (44 - 22) * 8 = 176 by 30.
                    LbFnt = new Font("Cambria", 13, FontStyle.Bold); SpawnPoint = new Point(HolderPanel.Right, HolderPanel.Top); CellSize = new Size((HolderPanel.Width - 22) * 8, HolderPanel.Height / 3);
                    Panel xMove = new Panel(); xMove.Size = CellSize; xMove.Location = SpawnPoint;
                    // Hovering a row gives its children 3D borders and a 14-point font; leaving
                    // sets them back to no border and 11 points.
                    xMove.MouseHover += delegate (Object sendere, EventArgs z)
                    {
                        foreach (Control cnt in xMove.Controls)
                        {
                            if (cnt is LblMove) { ((LblMove)cnt).Brdr = BorderStyle.Fixed3D; }
                            if (cnt is PnTxt) { ((PnTxt)cnt).BorderStyle = BorderStyle.Fixed3D; }
                            cnt.Font = new Font("Cambria", 14, FontStyle.Bold);
                            cnt.Invalidate();
                        }
                    };
                    xMove.MouseLeave += delegate (Object sendere, EventArgs z)
                    {
                        foreach (Control cnt in xMove.Controls)
                        {
                            if (cnt is LblMove) { ((LblMove)cnt).Brdr = BorderStyle.None; }
                            if (cnt is PnTxt) { ((PnTxt)cnt).BorderStyle = BorderStyle.None; }
                            cnt.Font = new Font("Cambria", 11, FontStyle.Bold);
                            cnt.Invalidate();
                        }
                    };
                    this.Controls.Add(xMove);

                    // Each row is split into three equal parts (heading, typed offset and spin
                    // box), e.g. 176 / 3 = 58 pixels each.
                    SpawnPoint = new Point(0, 0); CellSize = new Size(xMove.Width / 3, xMove.Height);
                    // x1 is reassigned again and again as the anchor whose edges place the next
                    // control.
                    LblMove XMv = new LblMove(SpawnPoint, CellSize, "X:", BackgroundColor, DsgnFrColor, LbFnt); XMv.Enabled = false; XMv.Brdr = BorderStyle.None; x1 = XMv;
                    xMove.Controls.Add(x1);
                    SpawnPoint = new Point(x1.Right, x1.Top); UsrMoveX = new PnTxt(SpawnPoint, CellSize, BackgroundColor, LbFnt);
                    UsrMoveX.BorderStyle = BorderStyle.FixedSingle;
                    // Enter in either input of any row calls MoveSelected3D.
                    UsrMoveX.InputBox.KeyUp += delegate (Object sender, KeyEventArgs e)
                    {
                        if (e.KeyData == Keys.Enter) { MoveSelected3D(); }
                    };
                    xMove.Controls.Add(UsrMoveX);

                    SpawnPoint = new Point(UsrMoveX.Right, UsrMoveX.Top);
                    UpDownMoveX.Location = SpawnPoint; UpDownMoveX.Size = CellSize; UpDownMoveX.BackColor = BackgroundColor; UpDownMoveX.Font = LbFnt;
                    // Offsets can range from -3000 to 3000.
                    UpDownMoveX.BorderStyle = BorderStyle.FixedSingle; UpDownMoveX.Minimum = -3000;
                    UpDownMoveX.Maximum = 3000;
                    UpDownMoveX.KeyUp += delegate (Object sender, KeyEventArgs e)
                     {
                         if (e.KeyData == Keys.Enter) { MoveSelected3D(); }
                     };
                    xMove.Controls.Add(UpDownMoveX);

                    // The next row goes directly below this one, at the same size.
                    x1 = xMove;
                    SpawnPoint = new Point(x1.Left, x1.Bottom); CellSize = x1.Size;
                    Panel yMove = new Panel(); yMove.Size = CellSize; yMove.Location = SpawnPoint;
                    yMove.MouseHover += delegate (Object sendere, EventArgs z)
                    {
                        foreach (Control cnt in yMove.Controls)
                        {
                            if (cnt is LblMove) { ((LblMove)cnt).Brdr = BorderStyle.Fixed3D; }
                            if (cnt is PnTxt) { ((PnTxt)cnt).BorderStyle = BorderStyle.Fixed3D; }
                            cnt.Font = new Font("Cambria", 14, FontStyle.Bold);
                            cnt.Invalidate();
                        }
                    };
                    yMove.MouseLeave += delegate (Object sendere, EventArgs z)
                    {
                        foreach (Control cnt in yMove.Controls)
                        {
                            if (cnt is LblMove) { ((LblMove)cnt).Brdr = BorderStyle.None; }
                            if (cnt is PnTxt) { ((PnTxt)cnt).BorderStyle = BorderStyle.None; }
                            cnt.Font = new Font("Cambria", 11, FontStyle.Bold);
                            cnt.Invalidate();
                        }
                    };
                    this.Controls.Add(yMove);
                    // The Y row reuses the X heading's size, so all three rows split the same way.
                    SpawnPoint = new Point(0, 0); CellSize = XMv.Size;
                    LblMove YMv = new LblMove(SpawnPoint, CellSize, "Y:", BackgroundColor, DsgnFrColor, LbFnt); YMv.Brdr = BorderStyle.None; x1 = YMv; x1.Enabled = false;
                    yMove.Controls.Add(x1);
                    SpawnPoint = new Point(x1.Right, x1.Top); UsrMoveY = new PnTxt(SpawnPoint, CellSize, BackgroundColor, LbFnt);
                    UsrMoveY.BorderStyle = BorderStyle.FixedSingle;
                    UsrMoveY.InputBox.KeyUp += delegate (Object sender, KeyEventArgs e)
                    {
                        if (e.KeyData == Keys.Enter) { MoveSelected3D(); }
                    };
                    yMove.Controls.Add(UsrMoveY);

                    SpawnPoint = new Point(UsrMoveY.Right, UsrMoveY.Top);
                    UpDownMoveY.Location = SpawnPoint; UpDownMoveY.Size = CellSize; UpDownMoveY.BackColor = BackgroundColor; UpDownMoveY.Font = LbFnt;
                    UpDownMoveY.BorderStyle = BorderStyle.FixedSingle; UpDownMoveY.Minimum = -3000; UpDownMoveY.Maximum = 3000;
                    UpDownMoveY.KeyUp += delegate (Object sender, KeyEventArgs e)
                    {
                        if (e.KeyData == Keys.Enter) { MoveSelected3D(); }
                    };
                    yMove.Controls.Add(UpDownMoveY);

                    // The Z row goes below the Y row, again at the same size.
                    x1 = yMove; SpawnPoint = new Point(x1.Left, x1.Bottom); CellSize = x1.Size;
                    Panel zMove = new Panel(); zMove.Size = CellSize; zMove.Location = SpawnPoint;
                    zMove.MouseHover += delegate (Object sendere, EventArgs z)
                    {
                        foreach (Control cnt in zMove.Controls)
                        {
                            if (cnt is LblMove) { ((LblMove)cnt).Brdr = BorderStyle.Fixed3D; }
                            if (cnt is PnTxt) { ((PnTxt)cnt).BorderStyle = BorderStyle.Fixed3D; }
                            cnt.Font = new Font("Cambria", 14, FontStyle.Bold);
                            cnt.Invalidate();
                        }
                    };
                    zMove.MouseLeave += delegate (Object sendere, EventArgs z)
                    {
                        foreach (Control cnt in zMove.Controls)
                        {
                            if (cnt is LblMove) { ((LblMove)cnt).Brdr = BorderStyle.None; }
                            if (cnt is PnTxt) { ((PnTxt)cnt).BorderStyle = BorderStyle.None; }
                            cnt.Font = new Font("Cambria", 11, FontStyle.Bold);
                            cnt.Invalidate();
                        }
                    };
                    this.Controls.Add(zMove);
                    SpawnPoint = new Point(0, 0); CellSize = YMv.Size;
                    LblMove ZMv = new LblMove(SpawnPoint, CellSize, "Z:", BackgroundColor, DsgnFrColor, LbFnt); ZMv.Brdr = BorderStyle.None; x1 = ZMv; x1.Enabled = false;
                    zMove.Controls.Add(x1);
                    SpawnPoint = new Point(x1.Right, x1.Top); UsrMoveZ =
                        new PnTxt(SpawnPoint, CellSize, BackgroundColor, LbFnt);
                    UsrMoveZ.BorderStyle = BorderStyle.FixedSingle;
                    UsrMoveZ.InputBox.KeyUp += delegate (Object sender, KeyEventArgs e)
                    {
                        if (e.KeyData == Keys.Enter) { MoveSelected3D(); }
                    };
                    zMove.Controls.Add(UsrMoveZ);

                    SpawnPoint = new Point(UsrMoveZ.Right, UsrMoveZ.Top);
                    UpDownMoveZ.Location = SpawnPoint; UpDownMoveZ.Size = CellSize; UpDownMoveZ.BackColor = BackgroundColor; UpDownMoveZ.Font = LbFnt;
                    UpDownMoveZ.BorderStyle = BorderStyle.FixedSingle; UpDownMoveZ.Minimum = -3000;
                    UpDownMoveZ.Maximum = 3000;
                    UpDownMoveZ.KeyUp += delegate (Object sender, KeyEventArgs e)
                    {
                        if (e.KeyData == Keys.Enter) { MoveSelected3D(); }
                    };
                    zMove.Controls.Add(UpDownMoveZ);


                    // "Move" sits to the right of the rows. It is half a row wide, three rows
                    // high, and takes its colors from the Z row panel.
                    x1 = zMove; SpawnPoint = new Point(x1.Right, HolderPanel.Top); CellSize = new Size(x1.Width / 2, x1.Height * 3);
                    LblMove Uzr = new LblMove(SpawnPoint, CellSize, "Move", x1.BackColor, x1.ForeColor, LbFnt);
                    Uzr.MouseHover += delegate (Object sendere, EventArgs z)
                    {
                        Uzr.Brdr = BorderStyle.FixedSingle;
                    };
                    Uzr.MouseLeave += delegate (Object sendere, EventArgs z)
                    {
                        Uzr.Brdr = BorderStyle.None;
                    };
                    // Reacts on MouseDown with the left button, while the row inputs react on
                    // Enter.
                    Uzr.MouseDown += delegate (Object sender, MouseEventArgs e)
                    {
                        if (e.Button == MouseButtons.Left) { MoveSelected3D(); }
                    };

                    x1 = Uzr; this.Controls.Add(x1);
                    // The summary box fills the remaining width, from "Move" to the header's right
                    // edge, across both rows.
                    SpawnPoint = new Point(x1.Right,
                    x1.Top); CellSize = new Size(this.Width - x1.Right, this.Height - 4);

                    // VluesIso is a shared AppConstants control. Only its look and position are
                    // reset here, so its text survives a rebuild.
                    AppConstants.VluesIso.BackColor = BackgroundColor;
                    MyClrInvrt(AppConstants.VluesIso.BackColor);
                    AppConstants.VluesIso.ForeColor = ClrInver;
                    AppConstants.VluesIso.Font = new Font("Cambria", 11, FontStyle.Bold);
                    AppConstants.VluesIso.Size = CellSize; AppConstants.VluesIso.Location = SpawnPoint;
                    AppConstants.VluesIso.BorderStyle = BorderStyle.None;
                    AppConstants.VluesIso.BringToFront();
                    AppConstants.VluesIso.MouseUp -= IsoUp;
                    // A right click opens the color dialog through FrClrChange.
                    AppConstants.VluesIso.MouseUp += IsoUp = delegate (Object sender, MouseEventArgs e)
                    {
                        if (e.Button == MouseButtons.Right)
                        {
                            FrClrChange();
                        }

                    };
                    AppConstants.VluesIso.MouseHover -= IsoHover;
                    // While the box has text, hover and leave each invert its background and set
                    // its text to the old background. A hover followed by a leave therefore
                    // returns the background to where it started, with the text inverted.
                    AppConstants.VluesIso.MouseHover += IsoHover = delegate (Object sendere, EventArgs z)
                    {
                        if (AppConstants.VluesIso.Text != "")
                        {
                            // As in the 2D leave handler, the first call only updates
                            // this.ForeColor; the second turns it into the old background for the
                            // text.
                            MyClrInvrt(AppConstants.VluesIso.BackColor);
                            AppConstants.VluesIso.BackColor = this.ForeColor;
                            MyClrInvrt(AppConstants.VluesIso.BackColor);
                            AppConstants.VluesIso.ForeColor = this.ForeColor;
                        }
                    };
                    AppConstants.VluesIso.MouseLeave -= IsoLeave;
                    AppConstants.VluesIso.MouseLeave += IsoLeave = delegate (Object sendere, EventArgs z)
                    {
                        if (AppConstants.VluesIso.Text != "")
                        {
                            MyClrInvrt(AppConstants.VluesIso.BackColor);
                            AppConstants.VluesIso.BackColor = this.ForeColor;
                            MyClrInvrt(AppConstants.VluesIso.BackColor);
                            AppConstants.VluesIso.ForeColor = this.ForeColor;
                        }
                    };
                    AppConstants.VluesIso.TextChanged += delegate (Object sender, EventArgs e)
                    {
                        AppConstants.VluesIso.Invalidate();
                    };
                    x1 = AppConstants.VluesIso;
                    this.Controls.Add(AppConstants.VluesIso);

                    // The canvas and the drawing surface both repaint so the new mode's axis shows
                    // at once.
                    AppState.Canvas.Refresh();
                    MyParent.DsgVrt.DsgHrz.DsgCore.ClntDrwerer.Invalidate();
                    MyParent.ClientSizeChanged += delegate
                    {
                        RposCntrols();
                    };
                    SpawnPoint = new Point(x1.Right, x1.Top);
                }
                catch (Exception EXal)
                {
                    MessageBox.Show(EXal.ToString());
                }
            }

            // Walks three levels down (the header's children, their children, and theirs) and sets
            // the same dark foreground on each; anything nested deeper keeps its own color.
            foreach (Control C in this.Controls)
            {
                C.ForeColor = Color.FromArgb(32, 78, 70);
                if (C.Controls.Count > 0)
                {
                    foreach (Control cc in C.Controls)
                    {
                        cc.ForeColor = Color.FromArgb(32, 78, 70);
                        if (cc.Controls.Count > 0)
                        {
                            foreach (Control ccc in cc.Controls)
                            {
                                ccc.ForeColor = Color.FromArgb(32, 78, 70);
                            }
                        }
                    }
                }
            }
            // One repaint of the header once every control and color is in place.
            this.Invalidate();
        }
        /// <summary>
        /// Opens a color dialog; only OK changes the summary box's text color. The next hover or
        /// leave on the box sets the color again.
        /// </summary>
        public void FrClrChange()
        {

            ColorDialog ClrInput = new ColorDialog();

            if (ClrInput.ShowDialog() == DialogResult.OK)
            {
                AppConstants.VluesIso.ForeColor = ClrInput.Color;

            }

        }
        /// <summary>
        /// Prism mode moves SelectedPrism by the spin boxes' values; box mode moves SelectedCuboid
        /// by the typed values. Each mode first checks for an empty list, then for a missing
        /// selection, and shows a message instead of moving.
        /// </summary>
        public void MoveSelected3D()
        {
            if (AppState.Canvas.PrismDrawing)
            {
                if (AppConstants.MPrisms.Count == 0)
                {
                    MessageBox.Show("Nemám nic, čím mohu pohnout. (There is nothing to move.)");
                }
                else
                {
                    if (SelectedPrism == null) { MessageBox.Show("Prosím, označte jeden kvádrPrsm. (Please, select one rectangle)"); }
                    else
                    {
                        // The decimal Value of each spin box is cast to int, which drops any
                        // fractional part; the -3000..3000 range keeps the result within int.
                        Move3d inp = new Move3d((int)UpDownMoveX.Value, (int)UpDownMoveY.Value, (int)UpDownMoveZ.Value);
                        SelectedPrism.ReceiveMove(inp, 43);
                        // A 33 ms interval gives about 30 ticks a second.
                        AppState.Ticker.Interval = 33;
                        // Each move puts its Tick handler in place of the one before. It advances
                        // the prisms that are still moving and drops the finished ones, and the
                        // ticker stops once the Movement list is empty.
                        AppState.Ticker.Tick -= MoveTick;
                        AppState.Ticker.Tick += MoveTick = delegate (Object senderf, EventArgs f)
                        {
                            foreach (Prism k22 in AppState.Canvas.Movement)
                            {
                                k22.Ticker_Tick2();
                            }
                            // Finished prisms are removed after the loop, because removing them
                            // inside the foreach would break the enumeration.
                            AppState.Canvas.Movement.RemoveAll(q => q.isMoving == false);
                            if (AppState.Canvas.Movement.Count == 0) AppState.Ticker.Stop();
                            // Every tick repaints the canvas, including the last one, so the end
                            // positions are drawn.
                            AppState.Canvas.Refresh();
                        };
                        AppState.Canvas.Refresh();
                        AppState.Canvas.Refresh();
                    }

                }
            }
            // Box mode is checked separately, so if both mode flags are set both blocks run.
            if (AppState.Canvas.BoxDrawing)
            {
                if (AppState.Canvas.Kvadry.Count == 0)
                {
                    MessageBox.Show("Nemám nic, čím mohu pohnout. (There is nothing to move.)");
                }
                else
                {
                    if (SelectedCuboid == null) { MessageBox.Show("Prosím, označte jeden kvádr. (Please, select one rectangle)"); }
                    else
                    {
                        // Box mode reads the typed boxes' UsrVal, not the spin boxes.
                        Move3d mvx = new Move3d(UsrMoveX.UsrVal, UsrMoveY.UsrVal, UsrMoveZ.UsrVal);

                        SelectedCuboid.ReceiveMove(mvx, 100);
                    }

                }
            }
        }
        /// <summary>
        /// Rebuilds the selector list from scratch for the current mode: one BtnMy per prism or
        /// cuboid, stacked downward, each selecting its shape on a left click and clearing the
        /// selection on a right click. A rebuild also drops any selection, because SelectedPrism or
        /// SelectedCuboid becomes null and every shape is marked unselected.
        /// </summary>
        public void RefreshHolder()
        {
            // Old buttons are taken off before new ones are added, so the list matches the shape
            // list one to one.
            HolderPanel.Controls.Clear();
            Font BtnLbl = new Font("Cambria", 11, FontStyle.Bold);
            BtnMy Slctors = null;
            // Buttons are the list's width minus 22 and a third of its height. Example: a 44 by 90
            // list gives 22 by 30 buttons.
            SpawnPoint = new Point(1, 1); CellSize = new Size(HolderPanel.Width - 22, HolderPanel.Height / 3);
            if (AppState.Canvas.PrismDrawing)
            {
                if (AppConstants.MPrisms.Count > 0)
                {
                    SelectedPrism = null;
                    // Create new button:
                    foreach (Prism p in AppConstants.MPrisms) { p.IsSelected = false; }
                    for (int i = 0; i < AppConstants.MPrisms.Count; i++)
                    {
                        // Buttons stack at y = 1, 31, 61 and so on for 30-pixel rows; the list's
                        // AutoScroll reaches those below its bottom edge.
                        SpawnPoint = new Point(1, 1 + i * CellSize.Height);
                        if (!(i * CellSize.Width + 1 + CellSize.Width - 21 > HolderPanel.Width))
                        {
                        }
                        // Sets this.ForeColor to the inverse of the prism's color, so the text of
                        // the button created next contrasts with its background.
                        MyClrInvrt(AppConstants.MPrisms[i].PrismColor);
                        BtnMy slct = Slctors = new BtnMy(SpawnPoint, CellSize, "", AppConstants.MPrisms[i].PrismColor, this.ForeColor, BtnLbl);
                        // The button and the prism are linked to each other in both directions.
                        Slctors.LinkPrsm(AppConstants.MPrisms[i]);
                        AppConstants.MPrisms[i].LinkBtn(Slctors);
                        // Event handler
                        slct.ShadeOwer.MouseUp += delegate (Object sender, MouseEventArgs e)
                        {
                            // A left click moves the selection to this button's prism. If another
                            // prism was selected, every button first loses its border and shade.
                            if (e.Button == MouseButtons.Left)
                            {
                                if (SelectedPrism == null)
                                {
                                }
                                else
                                {
                                    // The cast in this foreach needs HolderPanel to hold only
                                    // BtnMy controls; any other control would raise
                                    // InvalidCastException.
                                    foreach (BtnMy view in HolderPanel.Controls) { view.BrdrStyle = BorderStyle.None; view.ShadeOwer.BackColor = Color.Transparent; view.ShadeOwer.SendToBack(); }
                                    SelectedPrism.IsSelected = false;
                                    SelectedPrism = null;
                                }
                                slct.Lnk.IsSelected = true;
                                SelectedPrism = slct.Lnk;
                                slct.BrdrStyle = BorderStyle.Fixed3D;
                                // A shade with alpha 67 over the button marks it as selected.
                                slct.ShadeOwer.BackColor = Color.FromArgb(67, HolderPanel.BackColor); slct.ShadeOwer.BringToFront();
                                // The summary box takes the prism's MClrOriginal color and the
                                // inverse for its text.
                                AppConstants.VluesIso.BackColor = slct.Lnk.MClrOriginal;
                                MyClrInvrt(AppConstants.VluesIso.BackColor);
                                AppConstants.VluesIso.ForeColor = ClrInver;
                                // Input holds the location in 0..2 and the size in 3..5. Example:
                                // {10,20,30,40,50,60} shows Size [40;50;60] and Location
                                // [10;20;30], followed by the prism's Position3D.
                                int[] Loc = new int[] { slct.Lnk.Input[0], slct.Lnk.Input[1], slct.Lnk.Input[2] };
                                int[] Sz = new int[] { slct.Lnk.Input[3], slct.Lnk.Input[4], slct.Lnk.Input[5] };
                                AppConstants.VluesIso.Text = "Size:[ " + Sz[0].ToString() + ";" +
              Sz[1].ToString() + ";" + Sz[2].ToString() + " ]" + Environment.NewLine +

              "Location:[ " + Loc[0].ToString() + ";" + Loc[1].ToString() +
              ";" + Loc[2].ToString() + " ]" + Environment.NewLine +

              "X1-3D:[ " + slct.Lnk.Position3D.X.ToString() + "; " + slct.Lnk.Position3D.Y.ToString() + "; " + slct.Lnk.Position3D.Z.ToString() + " ]" +
              Environment.NewLine;
                                AppConstants.VluesIso.Invalidate();
                                AppState.Canvas.Refresh();
                            }
                            // A right click does nothing unless a prism is selected. If one is, it
                            // restores that prism's original color and clears the selection and
                            // the summary box.
                            if (e.Button == MouseButtons.Right && SelectedPrism != null)
                            {
                                SelectedPrism.PrismColor = SelectedPrism.MClrOriginal;
                                SelectedPrism.MClrOriginal = SelectedPrism.PrismColor;
                                slct.Lnk.IsSelected = false;
                                SelectedPrism = null;
                                slct.BrdrStyle = BorderStyle.None;
                                slct.ShadeOwer.BackColor = Color.Transparent;
                                AppConstants.VluesIso.BackColor = BackgroundColor;
                                MyClrInvrt(AppConstants.VluesIso.BackColor);
                                AppConstants.VluesIso.ForeColor = ClrInver;
                                AppConstants.VluesIso.Text = "";
                                AppState.Canvas.Refresh();
                                try { AppConstants.justTwo.Dispose(); } catch (Exception E) { }
                                try { AppConstants.justOne.Dispose(); } catch (Exception E) { }
                                slct.ShadeOwer.DoubleClick += delegate (Object senderf, EventArgs f)
                                {
                                };
                            }
                        };
                        slct.ShadeOwer.MouseHover += delegate (Object sendere, EventArgs z)
                        {
                            // The tooltip shows the prism's Input[0..2] or the cuboid's corner A,
                            // and only once the button has a link (Lnkadded).
                            if (slct.Lnkadded)
                            {// adds a popup with an information    
                                ToolTip LtlTp = new ToolTip();
                                if (AppState.Canvas.PrismDrawing)
                                {
                                    LtlTp.SetToolTip(slct.ShadeOwer,
                                    slct.Lnk.Input[0].ToString() + "; " +
                                    slct.Lnk.Input[1].ToString() + "; " + slct.Lnk.Input[2].ToString() + "; ");
                                }
                                if (AppState.Canvas.BoxDrawing)
                                {
                                    LtlTp.SetToolTip(slct.ShadeOwer,
                                    slct.LnkKvdr.A.X.ToString() + "; " +
                                    slct.LnkKvdr.A.Y.ToString() + "; " + slct.LnkKvdr.A.Z.ToString() + "; ");
                                }
                            }
                            // Hover tints the shade with alpha 90 of the button color and adds a
                            // 3D border; leave makes it transparent again.
                            slct.ShadeOwer.BackColor = Color.FromArgb(90, slct.BackColor);
                            slct.BrdrStyle = BorderStyle.Fixed3D;
                        };

                        slct.ShadeOwer.MouseLeave += delegate (Object sendere, EventArgs z)

                        {
                            slct.ShadeOwer.BackColor = Color.Transparent; slct.BrdrStyle = BorderStyle.None;
                        };
                        // The shade is sized to cover the whole button, so its mouse handlers
                        // respond across all of it.
                        slct.ShadeOwer.Size =
slct.Size;
                        slct.SizeChanged += delegate (Object sendere, EventArgs z)
                        {
                            slct.ShadeOwer.Invalidate();
                        };
                        HolderPanel.Controls.Add(Slctors);
                    }
                    // If the buttons' total height fits in the list, each is widened to the list
                    // width minus 2 and moved right by one; otherwise Rst is called on each.
                    // Example: with 30-pixel buttons in a 90-high list, two buttons (60) are
                    // widened and three (90) are not.
                    if (HolderPanel.Controls.Count > 0)
                    {
                        int Hgth = 0;
                        foreach (BtnMy p in HolderPanel.Controls) { Hgth += p.Height; }

                        if (Hgth < HolderPanel.Height)
                        {
                            foreach (BtnMy p in HolderPanel.Controls)
                            { p.Width = HolderPanel.Width - 2; p.Location = new Point(p.Location.X + 1, p.Location.Y); p.ShadeOwer.Size = p.Size; p.ShadeOwer.Invalidate(); }

                        }
                        else
                        {
                            foreach (BtnMy p in HolderPanel.Controls)
                            { p.Rst(); p.ShadeOwer.Size = p.Size; p.ShadeOwer.Invalidate(); }
                        }
                    }
                    HolderPanel.Invalidate();
                }
            }
            if (AppState.Canvas.BoxDrawing)
            {
                // Box mode builds the same list from AppState.Canvas.Kvadry, labels the buttons 1,
                // 2, 3 and so on, and resets Selected and isMoving on every cuboid.
                if (AppState.Canvas.Kvadry.Count > 0)
                {
                    SelectedCuboid = null;
                    // Create new button:
                    foreach (Kvadr K in AppState.Canvas.Kvadry) { K.Selected = false; K.isMoving = false; }
                    for (int i = 0; i < AppState.Canvas.Kvadry.Count; i++)
                    {
                        SpawnPoint = new Point(1, 1 + i * CellSize.Height);
                        if (!(i * CellSize.Width + 1 + CellSize.Width - 21 > HolderPanel.Width))
                        {
                        }
                        MyClrInvrt(AppState.Canvas.Kvadry[i].CuboidColor);
                        // The label is the 1-based position in Kvadry, so the first cuboid's
                        // button reads "1".
                        BtnMy slct = Slctors = new BtnMy(SpawnPoint, CellSize, (i + 1).ToString(), AppState.Canvas.Kvadry[i].CuboidColor, this.ForeColor, BtnLbl);
                        Slctors.LinkKvdr(AppState.Canvas.Kvadry[i]);
                        // Event handler
                        slct.ShadeOwer.MouseUp += delegate (Object sender, MouseEventArgs e)
                        {
                            // A left click deselects every cuboid and clears its isMoving flag,
                            // then selects this one and shows its Input in the summary box; the
                            // "X1-3D" line repeats the location values.
                            if (e.Button == MouseButtons.Left)
                            {
                                SelectedCuboid = null;
                                foreach (Kvadr K in AppState.Canvas.Kvadry) { K.Selected = false; K.isMoving = false; }
                                slct.LnkKvdr.Selected = true;
                                SelectedCuboid = slct.LnkKvdr;
                                slct.BrdrStyle = BorderStyle.Fixed3D;
                                slct.ShadeOwer.BackColor = Color.FromArgb(67, HolderPanel.BackColor); slct.ShadeOwer.BringToFront();
                                AppConstants.VluesIso.BackColor = slct.LnkKvdr.CuboidColor;
                                MyClrInvrt(AppConstants.VluesIso.BackColor);
                                AppConstants.VluesIso.ForeColor = ClrInver;
                                int[] Loc = new int[] { slct.LnkKvdr.Input[0], slct.LnkKvdr.Input[1], slct.LnkKvdr.Input[2] };
                                int[] Sz = new int[] { slct.LnkKvdr.Input[3], slct.LnkKvdr.Input[4], slct.LnkKvdr.Input[5] };
                                AppConstants.VluesIso.Text = "Size:[ " + Sz[0].ToString() + ";" +
              Sz[1].ToString() + ";" + Sz[2].ToString() + " ]" + Environment.NewLine +

              "Location:[ " + Loc[0].ToString() + ";" + Loc[1].ToString() +
              ";" + Loc[2].ToString() + " ]" + Environment.NewLine +

              "X1-3D:[ " + slct.LnkKvdr.Input[0].ToString() + "; " + slct.LnkKvdr.Input[1].ToString() + "; " + slct.LnkKvdr.Input[2].ToString() + " ]" +
              Environment.NewLine;
                                AppConstants.VluesIso.Invalidate(); AppState.Canvas.Refresh();
                            }
                            // A right click clears every cuboid's selection, sends the shade back
                            // and empties the summary box.
                            if (e.Button == MouseButtons.Right)
                            {
                                SelectedCuboid = null;
                                foreach (Kvadr K in AppState.Canvas.Kvadry) { K.Selected = false; K.isMoving = false; }
                                slct.ShadeOwer.SendToBack();
                                slct.LnkKvdr.Selected = false;
                                slct.BrdrStyle = BorderStyle.None;
                                slct.ShadeOwer.BackColor = Color.Transparent;
                                AppConstants.VluesIso.BackColor = BackgroundColor;
                                MyClrInvrt(AppConstants.VluesIso.BackColor);
                                AppConstants.VluesIso.ForeColor = ClrInver;
                                AppConstants.VluesIso.Text = "";
                                AppState.Canvas.Refresh();
                                try { AppConstants.justTwo.Dispose(); } catch (Exception E) { }
                                try { AppConstants.justOne.Dispose(); } catch (Exception E) { }
                            }
                        };
                        slct.ShadeOwer.MouseHover += delegate (Object sendere, EventArgs z)
                        {
                            // Each hover or leave sets the text to the current background and the
                            // background to its inverse. After a hover and a leave, the background
                            // is back where it started and the text is the inverse. Example:
                            // background (32,178,170) goes to (223,77,85) on hover and back on
                            // leave, with text (223,77,85).
                            MyClrInvrt(slct.BackColor); slct.ForeColor = slct.BackColor;
                            slct.BackColor = this.ForeColor;
                        };

                        slct.ShadeOwer.MouseLeave += delegate (Object sendere, EventArgs z)

                        {
                            MyClrInvrt(slct.BackColor); slct.ForeColor = slct.BackColor;
                            slct.BackColor = this.ForeColor;
                        };
                        HolderPanel.Controls.Add(Slctors);
                    }
                    if (HolderPanel.Controls.Count > 0)
                    {
                        int Hgth = 0;
                        foreach (BtnMy p in HolderPanel.Controls) { Hgth += p.Height; }

                        if (Hgth < HolderPanel.Height) { foreach (BtnMy p in HolderPanel.Controls) { p.Width = HolderPanel.Width - 2; p.Location = new Point(p.Location.X + 1, p.Location.Y); } }
                        else { foreach (BtnMy p in HolderPanel.Controls) { p.Rst(); } }
                    }
                    HolderPanel.Invalidate();
                }
            }
            // Repaints the header and its direct children once the list is rebuilt.
            RposCntrols();
        }
        /// <summary>
        /// Builds one cuboid from the six value boxes, adds it to the canvas and starts it moving
        /// by (20,20,20).
        /// </summary>
        public void MyKvadrCreator()
        {
            Kvadr kvdr;
            Move3d mve;

            // The defaults are used only when all six boxes are below 1. If any box is 1 or more,
            // all six raw values are taken, zeros and negatives included.
            if (Value0Box.UsrVal < 1 && Value1Box.UsrVal < 1 && Value2Box.UsrVal < 1 && Value3Box.UsrVal < 1 && Value4Box.UsrVal < 1 && Value5Box.UsrVal < 1)
            {
                int[] vlus = new int[] { 0, 0, 0, 66, 66, 66 };
                if (AppState.Canvas.Kvadry.Count > 0)
                {
                    // For the i-th existing cuboid, (i+1)*30 is added to all six defaults, so n
                    // existing shapes add 15·n·(n+1) in total. With two cuboids already present,
                    // the new one gets {90,90,90,156,156,156}.
                    for (int i = 0; i < AppState.Canvas.Kvadry.Count; i++)
                    {
                        vlus[0] = (i + 1) * 30 + vlus[0]; vlus[1] = (i + 1) * 30 + vlus[1]; vlus[2] = (i + 1) * 30 + vlus[2];
                        vlus[3] = (i + 1) * 30 + vlus[3]; vlus[4] = (i + 1) * 30 + vlus[4]; vlus[5] = (i + 1) * 30 + vlus[5];
                    }
                }
                Inpt = vlus;
            }
            else { int[] vlus = new int[] { Value0Box.UsrVal, Value1Box.UsrVal, Value2Box.UsrVal, Value3Box.UsrVal, Value4Box.UsrVal, Value5Box.UsrVal }; Inpt = vlus; }
            // The six values go to the Kvadr constructor in input order: location first, then
            // sizes.
            kvdr = new Kvadr(Inpt[0], Inpt[1], Inpt[2], Inpt[3], Inpt[4], Inpt[5]);
            kvdr.RndClr();
            // The drawing surface switches to the "Rslt3D" axis before the new cuboid is drawn.
            MyParent.DsgVrt.DsgHrz.DsgCore.ClntDrwerer.Axis = "Rslt3D"; AppState.Canvas.Kvadry.Add(kvdr);
            AppState.Canvas.Refresh(); mve = new Move3d(20, 20, 20); kvdr.ReceiveMove(mve, 100);
            AppState.Ticker.Tick += delegate (Object senderm, EventArgs m) { };
        }
        /// <summary>
        /// Builds one prism from the boxes, attaches it to the drawing surface, colors it, and adds
        /// it to MPrisms and PrismsToDraw; the summary box takes the prism's color and PrsmTxt0
        /// text. The face polygon lists are cleared first. Any exception is caught and ignored, so
        /// the prism is not listed if a step before the Adds throws.
        /// </summary>
        public void PrsmCreator()
        {
            MyParent.DsgVrt.DsgHrz.DsgCore.ClntDrwerer.RenderRequested = false; MyParent.DsgVrt.DsgHrz.DsgCore.ClntDrwerer.ShowTestDrawing = false;
            try
            {
                MyParent.DsgVrt.DsgHrz.DsgCore.ClntDrwerer.ShowTestDrawing = false;
                MyParent.DsgVrt.DsgHrz.DsgCore.ClntDrwerer.RenderRequested = false;
                MyParent.DsgVrt.DsgHrz.DsgCore.ClntDrwerer.ShowTestDrawing = false; MyParent.DsgVrt.DsgHrz.DsgCore.ClntDrwerer.RenderRequested = false;

                // Same default rule as MyKvadrCreator, counted over MPrisms: the first prism from
                // empty boxes gets {0,0,0,66,66,66}, the second {30,30,30,96,96,96}.
                if (Value0Box.UsrVal < 1 && Value1Box.UsrVal < 1 && Value2Box.UsrVal < 1 && Value3Box.UsrVal < 1 && Value4Box.UsrVal < 1 && Value5Box.UsrVal < 1)
                {
                    int[] vlus = new int[] { 0, 0, 0, 66, 66, 66 };
                    if (AppConstants.MPrisms.Count > 0)
                    {
                        for (int i = 0; i < AppConstants.MPrisms.Count; i++)
                        {
                            vlus[0] = (i + 1) * 30 + vlus[0]; vlus[1] = (i + 1) * 30 + vlus[1]; vlus[2] = (i + 1) * 30 + vlus[2];
                            vlus[3] = (i + 1) * 30 + vlus[3]; vlus[4] = (i + 1) * 30 + vlus[4]; vlus[5] = (i + 1) * 30 + vlus[5];
                        }
                    }
                    Inpt = vlus;
                }
                else { int[] vlus = new int[] { Value0Box.UsrVal, Value1Box.UsrVal, Value2Box.UsrVal, Value3Box.UsrVal, Value4Box.UsrVal, Value5Box.UsrVal }; Inpt = vlus; }
                // The six face polygon lists are emptied before the new prism is created.
                AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear();
                Prism Prsm = new Prism(Inpt);
                // The prism is attached to the drawing surface before CreateMe runs.
                Prsm.AttachToParent(MyParent.DsgVrt.DsgHrz.DsgCore.ClntDrwerer);
                Prsm.PrismColor = AppConstants.VluesIso.BackColor;
                // After RndClr, the summary box takes the prism's final color, and MyClrInvrt sets
                // this.ForeColor for its text.
                Prsm.RndClr(); AppConstants.VluesIso.BackColor = Prsm.PrismColor; MyClrInvrt(AppConstants.VluesIso.BackColor); AppConstants.VluesIso.ForeColor = this.ForeColor;
                Prsm.CreateMe();
                // The summary text is read from the prism's PrsmTxt0 after CreateMe has run.
                AppConstants.VluesIso.Text = Prsm.PrsmTxt0.Text;
                AppConstants.VluesIso.Invalidate();
                // The prism goes into both lists, the one the operations and selector read and the
                // one that is drawn.
                AppConstants.MPrisms.Add(Prsm);
                AppConstants.PrismsToDraw.Add(Prsm);
                MyParent.DsgVrt.DsgHrz.DsgCore.ClntDrwerer.Axis = "Rslt3D";
                AppState.Canvas.Refresh();
            }
            catch (Exception)
            {
            }
        }
        // https://stackoverflow.com/questions/34173529/c-sharp-how-to-invert-color-get-inverted-colors
        public void MyClrInvrt(Color cl)
        {
            // XOR with 0xffffff flips the red, green and blue bits and leaves alpha as it is, so
            // (32,178,170) becomes (223,77,85).
            ClrInver = Color.FromArgb(cl.ToArgb() ^ 0xffffff);
            // The inverse also becomes the panel's ForeColor, and many handlers take their text
            // color from there right after calling this method.
            this.ForeColor = ClrInver;
        }
    }
}

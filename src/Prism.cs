/*
 * Keeps an axis-aligned box as a WinForms control: Input holds three start coordinates then three
 * sizes, projected on screen as a front and a back rectangle joined into six faces. CreateMe, the
 * position ticks and ResetToStart clear six static polygon lists in AppConstants, refill them with
 * this box's corners and copy them out with ToArray before another box reuses them. The Xor passes
 * cut this box against boxes in LclIntersectRecc or in shared lists and leave the pieces in shared
 * result lists. ReceiveMove sets a target that Ticker_Tick0 and Ticker_Tick2 step Position3D
 * toward, writing each step into Input through PdateMe.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

namespace Rectangles
{
    /// <summary>
    /// Deriving from Control supplies the Bounds, ForeColor, MouseUp and Dispose members this class
    /// uses. CreateMe sets Bounds to the projected front rectangle only, so the control's own area
    /// never covers the back rectangle.
    /// </summary>
    public class Prism : Control
    {
        /// <summary>
        /// ClipRegion is rebuilt from Bounds on each CreateMe. Only PrsmTxt0 gets a Label at
        /// construction, and PrsmTxt1 starts null. PrsmTxt0 carries the Size, Location and X1-3D
        /// text that CreateMe, PdateMe, the ticks and ResetToStart rewrite. ClrInver and
        /// InvertedColor are written together by MyClrInvrt; ClrForResault is written only by the
        /// fallback branch of RndClr.
        /// </summary>
        public Region ClipRegion; public Label PrsmTxt1, PrsmTxt0 = new Label(); public Color InvertedColor, ClrForResault, ClrInver;
        /// <summary>
        /// MyParent is set once by AttachToParent. It is the parent handed on to most pieces the
        /// Xor passes create, the height CreateMe measures SpawnLock against and the source of the
        /// ForeColor that RndClr copies.
        /// </summary>
        public List<BoundsSpecified> MBoundsAll = new List<BoundsSpecified>(); public Control MyParent;
        public List<PcBResizable> ResizableControls = new List<PcBResizable>();
        /// <summary>
        /// ParentAdded gates CreateMe, RndClr and most Xor passes, and it only ever goes from false
        /// to true, in AttachToParent. LnkBtnAdded turns true once LinkBtn has stored LinkedButton.
        /// PrismColor is the fill colour the Xor passes copy onto the slabs they cut from this box.
        /// </summary>
        public bool IsSelected = false, ParentAdded = false, LnkBtnAdded = false; public BtnMy LinkedButton; public Color PrismColor;
        /// <summary>
        /// Input is the live box: entries 0 to 2 are the start on X, Y and Z, and entries 3 to 5
        /// the sizes on the same axes. StrtInput points at the array given to the constructor.
        /// PdateMe swaps in a new array instead of writing into Input, so that array keeps its
        /// construction values for ResetToStart as long as nothing writes into it.
        /// </summary>
        public int[] FromLocation, PrsmSize, StrtInput, Input, RcrMeInput;
        /// <summary>
        /// Set by CreateMe to the front rectangle's left edge and its distance above the parent's
        /// bottom edge.
        /// </summary>
        public Point SpawnLock = new Point();
        /// <summary>
        /// The eight projected corners in screen pixels. PointX1, PointY1, PointY2 and PointX2 run
        /// clockwise round the front rectangle from its top-left corner, and PointX3, PointY3,
        /// PointY4 and PointX4 do the same round the back one. The Target copies are filled by
        /// ReceiveMove and copied into the corners when Ticker_Tick finishes. PntsAll is a snapshot
        /// taken in the constructor.
        /// </summary>
        public Point PointX1, PointX2, PointY1, PointY2, PointX3, PointX4, PointY3, PointY4, TargetPointX1, TargetPointX2, TargetPointY1, TargetPointY2, TargetPointX3, TargetPointX4, TargetPointY3, TargetPointY4; public Point[] PntsAll;
        /// <summary>
        /// Position3D is the box's current start in model units, TargetPosition3D the end of a move
        /// and StartPosition3D the start that ResetToStart projects from. VsblSides holds the
        /// right, front and bottom faces and InvsblSides the top, left and back faces, three point
        /// arrays each, in that order.
        /// </summary>
        public Point3D TargetPosition3D = new Point3D(0, 0, 0), Position3D = new Point3D(0, 0, 0), StartPosition3D = new Point3D(0, 0, 0), Position3DX2 = new Point3D(0, 0, 0), Position3DX3 = new Point3D(0, 0, 0), Position3DX4 = new Point3D(0, 0, 0), Position3DY1 = new Point3D(0, 0, 0), Position3DY2 = new Point3D(0, 0, 0), Position3DY3 = new Point3D(0, 0, 0), Position3DY4 = new Point3D(0, 0, 0); public List<Point3D> Pnts3DAll = new List<Point3D>(); public List<Point[]> VsblSides = new List<Point[]>(), InvsblSides = new List<Point[]>();
        /// <summary>
        /// LclIntersectRecc lists the boxes this box is cut against; XorMeTwo also hangs
        /// intersection boxes on the LclIntersectRecc of its slabs. LclSubsRct gathers the contents
        /// of RctSubs after each box of XorMeTwo's first pass.
        /// </summary>
        public List<Prism> LclIntersectRecc = new List<Prism>(), LclSubsRct = new List<Prism>(), SbsOrig = new List<Prism>();
        /// <summary>
        /// Written by RndClr together with PrismColor, so it keeps the colour first chosen for the
        /// box.
        /// </summary>
        public Color MClrOriginal = new Color();
        /// <summary>
        /// These flags stop a split pass once a piece has been emitted. The passes of XorMeTwo and
        /// XorRctSubs clear their flag at the end of every loop iteration, so each box in a list
        /// gets through the branch chain. XorMeSix, XorMeSeven and XorMeEight reset XoringDone
        /// themselves. XoredByMeDone is set on the other box, not on this one.
        /// </summary>
        private bool XoredByMeDone = false, XoringDone = false, XorScndDone = false, XoringSubsDone = false;
        /// <summary>
        /// Ticks left in the current move. ReceiveMove sets it, 100 by default, and each tick
        /// divides the remaining distance by it before counting it down. At zero or below, the tick
        /// methods snap straight to the target instead of stepping.
        /// </summary>
        private int moveTickDuration = 100;
        /// <summary>
        /// Set by ReceiveMove and cleared by the tick that reaches the target.
        /// </summary>
        public bool isMoving = false;

        /// <summary>
        /// Keeps npt itself rather than a copy, so Input and StrtInput are the caller's array. new
        /// Prism(Input), as the Xor passes call it, gives a box sharing this box's array until one
        /// of them is handed a new one. No corners are computed here; CreateMe does that once
        /// AttachToParent has run.
        /// </summary>
        public Prism(int[] npt)
        {
            Input = npt; 
            // ParentAdded is still false at this point in a fresh instance, because it is only set
            // by AttachToParent, so every new box keeps its start and position here.
            if (!ParentAdded)
            {
                StrtInput = npt;
                // Both fields receive the one Point3D built from the first three entries of npt,
                // and Pnts3DAll below receives it too.
                StartPosition3D = Position3D = new Point3D(StrtInput[0], StrtInput[1], StrtInput[2]);
                // Pnts3DAll holds the starting position; nothing else in this class adds to it.
                Pnts3DAll.Add(Position3D);
                // Point is a struct, so this array holds copies of the corner fields as they stand
                // now. All of them are still the default (0, 0), and later corner updates do not
                // reach the array.
                PntsAll = new Point[8] { PointX2, PointY2, PointY1, PointX1, PointX4, PointY4, PointY3, PointY3 };
                // The handler is attached once per instance. MessageBox.Show is modal, so each
                // repaint in it waits until the user closes the message.
                MouseUp += new MouseEventHandler((sender, e) =>
                {
                    if (e.Button == MouseButtons.Left)
                    {
                        // A left-button release only reacts while the canvas is in PrismDrawing
                        // mode; otherwise it does nothing.
                        if (AppState.Canvas.PrismDrawing)
                        {
                            MessageBox.Show("e.Button == MouseButtons.Left");
                            AppState.Canvas.Refresh();
                        }
                    }
                    // The first extra mouse button (XButton1) shows a message, runs the canvas's
                    // IntersectBlocks, turns on ShowTestDrawing and repaints, whatever mode the
                    // canvas is in.
                    if (e.Button == MouseButtons.XButton1)
                    {
                        MessageBox.Show("XButton1");
                        AppState.Canvas.IntersectBlocks();
                        AppState.Canvas.ShowTestDrawing = true;
                        AppState.Canvas.Refresh();
                    }
                });
            }
        }
        /// <summary>
        /// Only the first call takes effect, so a later call with another control leaves MyParent
        /// unchanged. CreateMe, RndClr, XorMe, XorMeTwo, XorRctSubs and XorMeSix to XorMeEight all
        /// test ParentAdded and do nothing before this call.
        /// </summary>
        public void AttachToParent(Control c) { if (!ParentAdded) { MyParent = c; ParentAdded = true; } }
        /// <summary>
        /// Stores the button and marks it linked; a second call replaces the button and leaves the
        /// flag true.
        /// </summary>
        public void LinkBtn(BtnMy lnk) { LinkedButton = lnk; LnkBtnAdded = true; }
        /// <summary>
        /// XOR with 0xffffff flips the red, green and blue bytes and keeps alpha, so ARGB (255, 10,
        /// 20, 30) becomes (255, 245, 235, 225). The result goes to both ClrInver and
        /// InvertedColor; PrismColor is left untouched.
        /// </summary>
        public void MyClrInvrt(Color cl) { ClrInver = Color.FromArgb(cl.ToArgb() ^ 0xffffff); InvertedColor = ClrInver; }
        /// <summary>
        /// Picks the fill colour, but only for an attached box. MClrOriginal always ends up equal
        /// to the PrismColor chosen, since both branches assign the two together.
        /// </summary>
        public void RndClr()
        {
            if (ParentAdded)
            {
                Random rand;
                // The random colour is used only when AppConstants.MPrisms already holds boxes.
                // With an empty list the box gets the fixed colour, stores it in ClrForResault as
                // well and takes the parent's ForeColor.
                if (AppConstants.MPrisms.Count > 0)
                {
                    // The three-argument FromArgb takes red, green and blue with alpha 255, and
                    // Next's upper bound is exclusive. Red therefore falls in 50 to 254, green in
                    // 0 to 254 and blue in 25 to 254. A new Random is made on each call.
                    rand = new Random();
                    PrismColor = MClrOriginal = Color.FromArgb(rand.Next(50, 255), rand.Next(0, 255), rand.Next(25, 255));
                }
                else { PrismColor = MClrOriginal = Color.FromArgb(95, 55, 95); ClrForResault = PrismColor; ForeColor = MyParent.ForeColor; }
            }
        }
        /// <summary>
        /// Builds the on-screen geometry of an attached box from Input: the front rectangle, the
        /// back rectangle, the six face polygons and the info text. It reads Input, AppState.FlatZ,
        /// AppConstants.FltZ and the parent's height. VsblSides and InvsblSides are not cleared
        /// here, so every call appends three more arrays to each.
        /// </summary>
        public void CreateMe()
        {
            if (ParentAdded)
            {
                // The polygon lists are static and shared by every box, so they are emptied before
                // this box's corners go in. Without this step the faces would carry corners left
                // by another box.
                AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear();
                // The front rectangle is pushed right and down by z times AppState.FlatZ times
                // 0.75, then truncated toward zero by the int cast. With FlatZ at 1, Input {100,
                // 50, 40, ...} gives (130, 80).
                double dx1 = Input[0] + Input[2] * AppState.FlatZ * 0.75, dy1 = Input[1] + Input[2] * AppState.FlatZ * 0.75;
                int ix1 = (int)dx1, iy1 = (int)dy1;

                // The control's Bounds and ClipRegion cover only the front rectangle, Input[3]
                // wide and Input[4] high.
                Bounds = new Rectangle(ix1, iy1, Input[3], Input[4]);
                ClipRegion = new Region(Bounds);
                // Each corner joins the lists of the faces that touch it. The front face receives
                // X1, Y1, Y2 and X2 in that order, which walks its outline, so the polygon does
                // not cross itself.
                PointX1 = new Point(ix1, iy1); AppConstants.LftPolygonP.Add(PointX1); AppConstants.TopPolygonP.Add(PointX1); AppConstants.FrntPolygonP.Add(PointX1);
                PointY1 = new Point(ix1 + Input[3], iy1); AppConstants.RghtPolygonP.Add(PointY1); AppConstants.TopPolygonP.Add(PointY1); AppConstants.FrntPolygonP.Add(PointY1);
                PointY2 = new Point(ix1 + Input[3], iy1 + Input[4]); AppConstants.RghtPolygonP.Add(PointY2); AppConstants.BttmPolygonP.Add(PointY2); AppConstants.FrntPolygonP.Add(PointY2);
                PointX2 = new Point(ix1, iy1 + Input[4]); AppConstants.LftPolygonP.Add(PointX2); AppConstants.BttmPolygonP.Add(PointX2); AppConstants.FrntPolygonP.Add(PointX2);

                // Usr3DRect1 is overwritten by every box, while My3DRcsColl keeps every front
                // rectangle and grows by one on each CreateMe call.
                AppConstants.Usr3DRect1 = new Rectangle(ix1, iy1, Input[3], Input[4]); AppConstants.My3DRcsColl.Add(AppConstants.Usr3DRect1);
                // SpawnLock measures up from the parent's bottom edge to the box's bottom edge. A
                // parent 600 high with iy1 at 80 and a height of 50 gives (ix1, 470).
                SpawnLock = new Point(ix1, MyParent.Height - iy1 - Input[4]);
                // Unlike the front offset, which uses FlatZ, the back rectangle is offset by z /
                // FltZ plus depth / FltZ on both axes, each an integer division that drops its own
                // remainder. With FltZ 2, Input {100, 50, 41, w, h, 31} gives ix3 = 100 + 20 + 15
                // = 135.
                int ix3 = Input[0] + Input[2] / AppConstants.FltZ + Input[5] / AppConstants.FltZ, iy3 = Input[1] + Input[2] / AppConstants.FltZ + Input[5] / AppConstants.FltZ;
                // Usr3DRect2 holds the back rectangle; unlike Usr3DRect1 it is not added to
                // My3DRcsColl.
                AppConstants.Usr3DRect2 = new Rectangle(ix3, iy3, Input[3], Input[4]);
                PointX4 = new Point(ix3, iy3 + Input[4]); AppConstants.LftPolygonP.Add(PointX4); AppConstants.BttmPolygonP.Add(PointX4); AppConstants.BckPolygonP.Add(PointX4);
                PointX3 = new Point(ix3, iy3); AppConstants.LftPolygonP.Add(PointX3); AppConstants.BckPolygonP.Add(PointX3);
                PointY4 = new Point(ix3 + Input[3], iy3 + Input[4]); AppConstants.RghtPolygonP.Add(PointY4); AppConstants.BttmPolygonP.Add(PointY4);
                // The adds here are ordered so that the top face closes as X1, Y1, Y3, X3 and the
                // back face as X4, X3, Y3, Y4. Moving one of them would reorder the vertices and
                // cross the polygon's edges. The right face ends as Y1, Y2, Y4, Y3, the left as
                // X1, X2, X4, X3 and the bottom as Y2, X2, X4, Y4.
                PointY3 = new Point(ix3 + Input[3], iy3); AppConstants.RghtPolygonP.Add(PointY3); AppConstants.TopPolygonP.Add(PointY3); AppConstants.TopPolygonP.Add(PointX3); AppConstants.BckPolygonP.Add(PointY3); AppConstants.BckPolygonP.Add(PointY4);

                // ToArray takes copies now because the next CreateMe, position tick or
                // ResetToStart, on any box, clears the shared lists. The pairing keeps VsblSides
                // in the order right, front, bottom and InvsblSides in the order top, left, back.
                VsblSides.Add(AppConstants.RghtPolygonP.ToArray()); InvsblSides.Add(AppConstants.TopPolygonP.ToArray());
                VsblSides.Add(AppConstants.FrntPolygonP.ToArray()); InvsblSides.Add(AppConstants.LftPolygonP.ToArray());
                VsblSides.Add(AppConstants.BttmPolygonP.ToArray()); InvsblSides.Add(AppConstants.BckPolygonP.ToArray());


                // Position3D is replaced with a new Point3D from Input's start. A box whose Input
                // was swapped after construction picks up its new start here, and the tick methods
                // step from this value.
                Position3D = new Point3D(Input[0], Input[1], Input[2]);
                int[] loclPrsm3D = new int[3] { Input[0], Input[1], Input[2] };
                int[] whdPrsm3D = new int[3] { Input[3], Input[4], Input[5] };
                // The text shows Input's sizes, then its start, then Position3D, which at this
                // point equals that start. It only goes into PrsmTxt0; the tick methods and
                // PdateMe also copy it into AppConstants.VluesIso.
                PrsmTxt0.Text = "Size:[ " + whdPrsm3D[0].ToString() + ";" + whdPrsm3D[1].ToString() + ";" + whdPrsm3D[2].ToString() + " ]" + Environment.NewLine +
                    "Location:[ " + loclPrsm3D[0].ToString() + ";" + loclPrsm3D[1].ToString() + ";" + loclPrsm3D[2].ToString() + " ]" + Environment.NewLine +
                    "X1-3D:[ " + Position3D.X.ToString() + "; " + Position3D.Y.ToString() + "; " + Position3D.Z.ToString() + " ]" + Environment.NewLine;

            }
        }
        /// <summary>
        /// Only calls Control.Dispose. The box is not taken out of any list; RemoveFromScene does
        /// that for MPrisms.
        /// </summary>
        public void DsposeMe() { Dispose(); }
        /// <summary>
        /// Emits this box unchanged as the whole result. RctSubs is reset to hold only this box and
        /// is appended to DifrPrsms3D, then the canvas is switched to the "Rslt3D" axis and
        /// repainted. DifrPrsms3D is not cleared here, so each call adds this box once more.
        /// </summary>
        public void XorMe()
        {
            if (ParentAdded)
            {
                AppConstants.RctSubs.Clear();
                AppConstants.RctSubs.Add(this);
                foreach (Prism prsm in AppConstants.RctSubs) { AppConstants.DifrPrsms3D.Add(prsm); }
                AppState.Canvas.Axis = "Rslt3D"; AppState.Canvas.Refresh();
            }
        }
        /// <summary>
        /// Cuts this box against each box in LclIntersectRecc in three passes. The first pass emits
        /// one slab per matching side into RctSubs and gathers RctSubs into LclSubsRct. The second
        /// tests LclSubsRct against LclIntersectRecc, hangs each overlap on its slab and lists that
        /// slab in InsidePrsms3DToSubstract, then reruns the side chain into DifrPrsms3D. The third
        /// cuts each listed slab against its overlaps the same way, also into DifrPrsms3D.
        /// </summary>
        public void XorMeTwo()
        {
            if (ParentAdded)
            {
                // RctSubs is cleared once here and not between the boxes of the first loop. Each
                // box's copy into LclSubsRct therefore also carries the slabs of every earlier box
                // again.
                AppConstants.RctSubs.Clear();
                foreach (Prism x in LclIntersectRecc)
                {
                    // Mx starts as a second box over this box's own Input array. The branches
                    // below either hand it a new array or replace it, so this box's Input stays as
                    // it was. Mx is rebuilt from scratch for every box x.
                    Prism Mx = new Prism(Input); AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear();
                    Mx.AttachToParent(MyParent); Mx.PrismColor = PrismColor; Mx.CreateMe();
                    // The iR arrays are slabs of this box cut at x's faces, with each size spelled
                    // as end minus start. For this box {0, 0, 0, 100, 50, 40} and x {30, 10, 5,
                    // 20, 20, 10}, iR1 {0, 0, 0, 30, 50, 40} lies before x on X and iR2 {30, 0, 0,
                    // 70, 50, 40} is the rest. iR3 and iR4 split the box at y 10, and iR5 and iR6
                    // at z 5.
                    int[] iR1 = new int[6] { Input[0], Input[1], Input[2], x.Input[0] - Input[0], Input[1] + Input[4] - Input[1], Input[2] + Input[5] - Input[2] };
                    int[] iR2 = new int[6] { x.Input[0], Input[1], Input[2], Input[0] + Input[3] - x.Input[0], Input[1] + Input[4] - Input[1], Input[2] + Input[5] - Input[2] };
                    int[] iR3 = new int[6] { Input[0], Input[1], Input[2], Input[0] + Input[3] - Input[0], x.Input[1] - Input[1], Input[2] + Input[5] - Input[2] };
                    int[] iR4 = new int[6] { Input[0], x.Input[1], Input[2], Input[0] + Input[3] - Input[0], Input[1] + Input[4] - x.Input[1], Input[2] + Input[5] - Input[2] };
                    int[] iR5 = new int[6] { Input[0], Input[1], Input[2], Input[0] + Input[3] - Input[0], Input[1] + Input[4] - Input[1], x.Input[2] - Input[2] };
                    int[] iR6 = new int[6] { Input[0], Input[1], x.Input[2], Input[0] + Input[3] - Input[0], Input[1] + Input[4] - Input[1], Input[2] + Input[5] - x.Input[2] };
                    // iR11, iR33 and iR55 take the part past x's far face on each axis; iR22, iR44
                    // and iR66 repeat the values of iR1, iR3 and iR5. With the same boxes, iR11 is
                    // {50, 0, 0, 50, 50, 40}, iR33 {0, 30, 0, 100, 20, 40} and iR55 {0, 0, 15,
                    // 100, 50, 25}.
                    int[] iR11 = new int[6] { x.Input[0] + x.Input[3], Input[1], Input[2], Input[0] + Input[3] - (x.Input[0] + x.Input[3]), Input[1] + Input[4] - Input[1], Input[2] + Input[5] - Input[2] };
                    int[] iR22 = new int[6] { Input[0], Input[1], Input[2], x.Input[0] - Input[0], Input[1] + Input[4] - Input[1], Input[2] + Input[5] - Input[2] };
                    int[] iR33 = new int[6] { Input[0], x.Input[1] + x.Input[4], Input[2], Input[0] + Input[3] - Input[0], Input[1] + Input[4] - (x.Input[1] + x.Input[4]), Input[2] + Input[5] - Input[2] };
                    int[] iR44 = new int[6] { Input[0], Input[1], Input[2], Input[0] + Input[3] - Input[0], x.Input[1] - Input[1], Input[2] + Input[5] - Input[2] };
                    int[] iR55 = new int[6] { Input[0], Input[1], x.Input[2] + x.Input[5], Input[0] + Input[3] - Input[0], Input[1] + Input[4] - Input[1], Input[2] + Input[5] - (x.Input[2] + x.Input[5]) };
                    int[] iR66 = new int[6] { Input[0], Input[1], Input[2], Input[0] + Input[3] - Input[0], Input[1] + Input[4] - Input[1], x.Input[2] - Input[2] };
                    // == on int[] compares references, not the six values. Mx starts with this
                    // box's own array, so the test holds only when x was built over that same
                    // array, for example by new Prism(Input) on this box. The equality tests
                    // inside the branches compare references in the same way.
                    if (x.Input == Mx.Input && !XoringDone) { AppConstants.RctSubs.Add(x); XoringDone = true; }
                    // This branch handles x starting past this box on X: it emits the slab before
                    // x, gives Mx the remainder from x onward and records x on that remainder.
                    // Each later branch is tried as well unless XoringDone has been set. The
                    // near-side tests read Mx, which may by then be an earlier branch's remainder,
                    // while the slabs still come from the iR arrays of this box's full extent.
                    if (x.Input[0] > Mx.Input[0] && !XoringDone)
                    {
                        try
                        {
                            Prism OuterSlab = new Prism(iR1);
                            AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear();
                            // The slab is attached, coloured like this box and projected, then
                            // sent through ReceiveMove with a Move3d of 4 on each axis. That adds
                            // it to AppState.Canvas.Movement with a target 4 units further along
                            // every axis. Mx then takes iR2, the VluesIso background colour and
                            // fresh projections. The slab is added to RctSubs last, so an
                            // exception earlier in the line leaves it out, and the empty catch
                            // lets the chain go on.
                            OuterSlab.AttachToParent(MyParent); OuterSlab.PrismColor = PrismColor; OuterSlab.CreateMe(); Move3d mV1 = new Move3d(4, 4, 4); OuterSlab.ReceiveMove(mV1); Mx.Input = iR2; AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear(); Mx.AttachToParent(MyParent); Mx.PrismColor = AppConstants.VluesIso.BackColor; Mx.CreateMe(); AppConstants.RctSubs.Add(OuterSlab);
                            if (x.Input == Mx.Input) { XoringDone = true; }
                            else { Mx.LclIntersectRecc.Add(x); }
                        }
                        catch (Exception ex) { }
                    }
                    // This branch handles x starting past this box on Y. It emits iR3, the part
                    // before x on Y, and replaces Mx with a new box over iR4. The new Mx's
                    // LclIntersectRecc is cleared and given x alone.
                    if (x.Input[1] > Mx.Input[1] && !XoringDone)
                    {
                        try
                        {
                            Prism OuterSlab = new Prism(iR3);
                            AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear();
                            OuterSlab.AttachToParent(MyParent); OuterSlab.PrismColor = PrismColor; OuterSlab.CreateMe(); Move3d mV1 = new Move3d(4, 4, 4); OuterSlab.ReceiveMove(mV1); Mx = new Prism(iR4); AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear(); Mx.AttachToParent(MyParent); Mx.PrismColor = AppConstants.VluesIso.BackColor; Mx.CreateMe(); AppConstants.RctSubs.Add(OuterSlab);
                            if (x.Input == Mx.Input) { XoringDone = true; }
                            else { Mx.LclIntersectRecc.Clear(); Mx.LclIntersectRecc.Add(x); }
                        }
                        catch (Exception ex) { }
                    }
                    // The same step on Z: iR5, the part before x, is emitted and Mx becomes a new
                    // box over iR6.
                    if (x.Input[2] > Mx.Input[2] && !XoringDone)
                    {
                        try
                        {
                            Prism OuterSlab = new Prism(iR5);
                            AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear();
                            OuterSlab.AttachToParent(MyParent); OuterSlab.PrismColor = PrismColor; OuterSlab.CreateMe(); Move3d mV1 = new Move3d(4, 4, 4); OuterSlab.ReceiveMove(mV1); Mx = new Prism(iR6); AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear(); Mx.AttachToParent(MyParent); Mx.PrismColor = AppConstants.VluesIso.BackColor; Mx.CreateMe(); AppConstants.RctSubs.Add(OuterSlab);
                            if (x.Input == Mx.Input) { XoringDone = true; }
                            else { Mx.LclIntersectRecc.Clear(); Mx.LclIntersectRecc.Add(x); }
                        }
                        catch (Exception ex) { }
                    }
                    // The far-side tests compare x's end with this box's end on that axis, not
                    // with Mx. With x ending at 50 on X inside a box ending at 100, iR11, 50 wide
                    // from 50, is emitted and Mx becomes iR22, the part before x's start.
                    if (x.Input[0] + x.Input[3] < Input[0] + Input[3] && !XoringDone)
                    {
                        try
                        {
                            Prism OuterSlab = new Prism(iR11);
                            AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear();
                            OuterSlab.AttachToParent(MyParent); OuterSlab.PrismColor = PrismColor; OuterSlab.CreateMe(); Move3d mV1 = new Move3d(4, 4, 4); OuterSlab.ReceiveMove(mV1); Mx = new Prism(iR22); AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear(); Mx.AttachToParent(MyParent); Mx.PrismColor = AppConstants.VluesIso.BackColor; Mx.CreateMe(); AppConstants.RctSubs.Add(OuterSlab);
                            if (x.Input == Mx.Input) { XoringDone = true; }
                            else { Mx.LclIntersectRecc.Clear(); Mx.LclIntersectRecc.Add(x); }
                        }
                        catch (Exception ex) { }
                    }
                    // On Y, x ending at 30 inside a box ending at 50 emits iR33, 20 high from y
                    // 30, and Mx becomes iR44.
                    if (x.Input[1] + x.Input[4] < Input[1] + Input[4] && !XoringDone)
                    {
                        try
                        {
                            Prism OuterSlab = new Prism(iR33);
                            AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear();
                            OuterSlab.AttachToParent(MyParent); OuterSlab.PrismColor = PrismColor; OuterSlab.CreateMe(); Move3d mV1 = new Move3d(4, 4, 4); OuterSlab.ReceiveMove(mV1); Mx = new Prism(iR44); AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear(); Mx.AttachToParent(MyParent); Mx.PrismColor = AppConstants.VluesIso.BackColor; Mx.CreateMe(); AppConstants.RctSubs.Add(OuterSlab);
                            if (x.Input == Mx.Input) { XoringDone = true; }
                            else { Mx.LclIntersectRecc.Clear(); Mx.LclIntersectRecc.Add(x); }
                        }
                        catch (Exception ex) { }
                    }
                    // On Z, the slab past x's far end, iR55, is emitted and Mx becomes iR66, the
                    // part before x's near face.
                    if (x.Input[2] + x.Input[5] < Input[2] + Input[5] && !XoringDone)
                    {
                        try
                        {
                            Prism OuterSlab = new Prism(iR55);
                            AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear();
                            OuterSlab.AttachToParent(MyParent); OuterSlab.PrismColor = PrismColor; OuterSlab.CreateMe(); Move3d mV1 = new Move3d(4, 4, 4); OuterSlab.ReceiveMove(mV1); Mx = new Prism(iR66); AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear(); Mx.AttachToParent(MyParent); Mx.PrismColor = AppConstants.VluesIso.BackColor; Mx.CreateMe(); AppConstants.RctSubs.Add(OuterSlab);
                            if (x.Input == Mx.Input) { XoringDone = true; }
                            else { Mx.LclIntersectRecc.Clear(); Mx.LclIntersectRecc.Add(x); }
                        }
                        catch (Exception ex) { }
                    }
                    // The flag is cleared, so the next box in LclIntersectRecc, the second pass and
                    // a later call go through the branch chain again.
                    XoringDone = false;
                    // LclSubsRct is only ever appended to in this class, so repeated XorMeTwo
                    // calls keep the earlier slabs in it.
                    foreach (Prism LclSubs in AppConstants.RctSubs) { LclSubsRct.Add(LclSubs); }
                    // Disposes the Mx the variable holds at this point.
                    Mx.Dispose();
                }
                // The second pass runs once per box in LclIntersectRecc. The nested loops pair
                // slab i1 of LclSubsRct with box j of LclIntersectRecc for j above i1, and each
                // overlapping pair hangs its intersection on the slab.
                foreach (Prism xc in LclIntersectRecc)
                {
                    int i1 = 0;
                    // i1 stops one short of LclSubsRct's end and j starts at i1 + 1. With only one
                    // slab, or with no more than i1 + 1 boxes in LclIntersectRecc, no pair is
                    // tested for that i1.
                    for (; i1 < LclSubsRct.Count - 1; i1++)
                    {
                        int j = i1 + 1;
                        for (; j < LclIntersectRecc.Count; j++)
                        {
                            Prism obdlz = LclSubsRct[i1];
                            Prism obdnz = LclIntersectRecc[j];
                            bool maW1 = false, maW2 = false, maW3 = false;
                            // For each axis the larger start and the smaller end are found, and
                            // the boxes overlap there when the start does not exceed the end, so
                            // touching faces count. X spans 0 to 10 and 10 to 30 give maxW1 10 and
                            // minW1 10, an overlap of zero width.
                            int maxW1 = obdlz.Input[0] > obdnz.Input[0] ? obdlz.Input[0] : obdnz.Input[0];
                            int minW1 = obdlz.Input[0] + obdlz.Input[3] < obdnz.Input[0] + obdnz.Input[3] ? obdlz.Input[0] + obdlz.Input[3] : obdnz.Input[0] + obdnz.Input[3];
                            if (!(maxW1 > minW1)) { maW1 = true; }
                            int maxW2 = obdlz.Input[1] > obdnz.Input[1] ? obdlz.Input[1] : obdnz.Input[1];
                            int minW2 = obdlz.Input[1] + obdlz.Input[4] < obdnz.Input[1] + obdnz.Input[4] ? obdlz.Input[1] + obdlz.Input[4] : obdnz.Input[1] + obdnz.Input[4];
                            if (!(maxW2 > minW2)) { maW2 = true; }
                            int maxW3 = obdlz.Input[2] > obdnz.Input[2] ? obdlz.Input[2] : obdnz.Input[2];
                            int minW3 = obdlz.Input[2] + obdlz.Input[5] < obdnz.Input[2] + obdnz.Input[5] ? obdlz.Input[2] + obdlz.Input[5] : obdnz.Input[2] + obdnz.Input[5];
                            if (!(maxW3 > minW3)) { maW3 = true; }
                            // The pair counts only when all three axes overlap; the
                            // non-short-circuit & evaluates all three flags, which are plain bools
                            // here.
                            if (maW1 & maW2 & maW3)
                            {
                                try
                                {
                                    AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear();
                                    // Wk8 is the intersection: it starts at the larger starts and
                                    // takes end minus start as its sizes. {0, 0, 0, 10, 10, 10}
                                    // and {5, 5, 5, 10, 10, 10} give {5, 5, 5, 5, 5, 5}.
                                    int[] Wk8 = new int[6] { maxW1, maxW2, maxW3, minW1 - maxW1, minW2 - maxW2, minW3 - maxW3 };
                                    Prism prismaObdln = new Prism(Wk8);
                                    // The intersection box is attached to this box rather than
                                    // MyParent, and it is not projected. The slab is listed in
                                    // InsidePrsms3DToSubstract once per overlap found, and that
                                    // list is not cleared here. A slab with two overlaps is
                                    // therefore listed twice and is cut against its whole
                                    // LclIntersectRecc twice in the third pass.
                                    prismaObdln.AttachToParent(this); obdlz.LclIntersectRecc.Add(prismaObdln); AppConstants.InsidePrsms3DToSubstract.Add(obdlz);
                                }
                                catch (Exception ex) { }
                            }
                        }
                    }
                    // The side chain from the first pass runs again for xc, with its own Mx and
                    // slab arrays. RctSubs still holds the first pass's slabs at this point.
                    Prism Mx = new Prism(Input); AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear();
                    Mx.AttachToParent(MyParent); Mx.PrismColor = PrismColor; Mx.CreateMe();
                    int[] iR1 = new int[6] { Input[0], Input[1], Input[2], xc.Input[0] - Input[0], Input[1] + Input[4] - Input[1], Input[2] + Input[5] - Input[2] };
                    int[] iR2 = new int[6] { xc.Input[0], Input[1], Input[2], Input[0] + Input[3] - xc.Input[0], Input[1] + Input[4] - Input[1], Input[2] + Input[5] - Input[2] };
                    int[] iR3 = new int[6] { Input[0], Input[1], Input[2], Input[0] + Input[3] - Input[0], xc.Input[1] - Input[1], Input[2] + Input[5] - Input[2] };
                    int[] iR4 = new int[6] { Input[0], xc.Input[1], Input[2], Input[0] + Input[3] - Input[0], Input[1] + Input[4] - xc.Input[1], Input[2] + Input[5] - Input[2] };
                    int[] iR5 = new int[6] { Input[0], Input[1], Input[2], Input[0] + Input[3] - Input[0], Input[1] + Input[4] - Input[1], xc.Input[2] - Input[2] };
                    int[] iR6 = new int[6] { Input[0], Input[1], xc.Input[2], Input[0] + Input[3] - Input[0], Input[1] + Input[4] - Input[1], Input[2] + Input[5] - xc.Input[2] };
                    int[] iR11 = new int[6] { xc.Input[0] + xc.Input[3], Input[1], Input[2], Input[0] + Input[3] - (xc.Input[0] + xc.Input[3]), Input[1] + Input[4] - Input[1], Input[2] + Input[5] - Input[2] };
                    int[] iR22 = new int[6] { Input[0], Input[1], Input[2], xc.Input[0] - Input[0], Input[1] + Input[4] - Input[1], Input[2] + Input[5] - Input[2] };
                    int[] iR33 = new int[6] { Input[0], xc.Input[1] + xc.Input[4], Input[2], Input[0] + Input[3] - Input[0], Input[1] + Input[4] - (xc.Input[1] + xc.Input[4]), Input[2] + Input[5] - Input[2] };
                    int[] iR44 = new int[6] { Input[0], Input[1], Input[2], Input[0] + Input[3] - Input[0], xc.Input[1] - Input[1], Input[2] + Input[5] - Input[2] };
                    int[] iR55 = new int[6] { Input[0], Input[1], xc.Input[2] + xc.Input[5], Input[0] + Input[3] - Input[0], Input[1] + Input[4] - Input[1], Input[2] + Input[5] - (xc.Input[2] + xc.Input[5]) };
                    int[] iR66 = new int[6] { Input[0], Input[1], Input[2], Input[0] + Input[3] - Input[0], Input[1] + Input[4] - Input[1], xc.Input[2] - Input[2] };
                    if (xc.Input == Mx.Input && !XoringDone) { AppConstants.RctSubs.Add(xc); XoringDone = true; }
                    if (xc.Input[0] > Mx.Input[0] && !XoringDone)
                    {
                        try
                        {
                            Prism OuterSlab = new Prism(iR1);
                            AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear();
                            OuterSlab.AttachToParent(MyParent); OuterSlab.PrismColor = PrismColor; OuterSlab.CreateMe(); Move3d mV1 = new Move3d(4, 4, 4); OuterSlab.ReceiveMove(mV1); Mx.Input = iR2; AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear(); Mx.AttachToParent(MyParent); Mx.PrismColor = AppConstants.VluesIso.BackColor; Mx.CreateMe(); AppConstants.RctSubs.Add(OuterSlab);
                            if (xc.Input == Mx.Input) { XoringDone = true; }
                            else { Mx.LclIntersectRecc.Add(xc); }
                        }
                        catch (Exception ex) { }
                    }
                    if (xc.Input[1] > Mx.Input[1] && !XoringDone)
                    {
                        try
                        {
                            Prism OuterSlab = new Prism(iR3);
                            AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear();
                            OuterSlab.AttachToParent(MyParent); OuterSlab.PrismColor = PrismColor; OuterSlab.CreateMe(); Move3d mV1 = new Move3d(4, 4, 4); OuterSlab.ReceiveMove(mV1); Mx = new Prism(iR4); AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear(); Mx.AttachToParent(MyParent); Mx.PrismColor = AppConstants.VluesIso.BackColor; Mx.CreateMe(); AppConstants.RctSubs.Add(OuterSlab);
                            if (xc.Input == Mx.Input) { XoringDone = true; }
                            else { Mx.LclIntersectRecc.Clear(); Mx.LclIntersectRecc.Add(xc); }
                        }
                        catch (Exception ex) { }
                    }
                    if (xc.Input[2] > Mx.Input[2] && !XoringDone)
                    {
                        try
                        {
                            Prism OuterSlab = new Prism(iR5);
                            AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear();
                            OuterSlab.AttachToParent(MyParent); OuterSlab.PrismColor = PrismColor; OuterSlab.CreateMe(); Move3d mV1 = new Move3d(4, 4, 4); OuterSlab.ReceiveMove(mV1); Mx = new Prism(iR6); AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear(); Mx.AttachToParent(MyParent); Mx.PrismColor = AppConstants.VluesIso.BackColor; Mx.CreateMe(); AppConstants.RctSubs.Add(OuterSlab);
                            if (xc.Input == Mx.Input) { XoringDone = true; }
                            else { Mx.LclIntersectRecc.Clear(); Mx.LclIntersectRecc.Add(xc); }
                        }
                        catch (Exception ex) { }
                    }
                    if (xc.Input[0] + xc.Input[3] < Input[0] + Input[3] && !XoringDone)
                    {
                        try
                        {
                            Prism OuterSlab = new Prism(iR11);
                            AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear();
                            OuterSlab.AttachToParent(MyParent); OuterSlab.PrismColor = PrismColor; OuterSlab.CreateMe(); Move3d mV1 = new Move3d(4, 4, 4); OuterSlab.ReceiveMove(mV1); Mx = new Prism(iR22); AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear(); Mx.AttachToParent(MyParent); Mx.PrismColor = AppConstants.VluesIso.BackColor; Mx.CreateMe(); AppConstants.RctSubs.Add(OuterSlab);
                            if (xc.Input == Mx.Input) { XoringDone = true; }
                            else { Mx.LclIntersectRecc.Clear(); Mx.LclIntersectRecc.Add(xc); }
                        }
                        catch (Exception ex) { }
                    }
                    if (xc.Input[1] + xc.Input[4] < Input[1] + Input[4] && !XoringDone)
                    {
                        try
                        {
                            Prism OuterSlab = new Prism(iR33);
                            AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear();
                            OuterSlab.AttachToParent(MyParent); OuterSlab.PrismColor = PrismColor; OuterSlab.CreateMe(); Move3d mV1 = new Move3d(4, 4, 4); OuterSlab.ReceiveMove(mV1); Mx = new Prism(iR44); AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear(); Mx.AttachToParent(MyParent); Mx.PrismColor = AppConstants.VluesIso.BackColor; Mx.CreateMe(); AppConstants.RctSubs.Add(OuterSlab);
                            if (xc.Input == Mx.Input) { XoringDone = true; }
                            else { Mx.LclIntersectRecc.Clear(); Mx.LclIntersectRecc.Add(xc); }
                        }
                        catch (Exception ex) { }
                    }
                    if (xc.Input[2] + xc.Input[5] < Input[2] + Input[5] && !XoringDone)
                    {
                        try
                        {
                            Prism OuterSlab = new Prism(iR55);
                            AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear();
                            OuterSlab.AttachToParent(MyParent); OuterSlab.PrismColor = PrismColor; OuterSlab.CreateMe(); Move3d mV1 = new Move3d(4, 4, 4); OuterSlab.ReceiveMove(mV1); Mx = new Prism(iR66); AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear(); Mx.AttachToParent(MyParent); Mx.PrismColor = AppConstants.VluesIso.BackColor; Mx.CreateMe(); AppConstants.RctSubs.Add(OuterSlab);
                            if (xc.Input == Mx.Input) { XoringDone = true; }
                            else { Mx.LclIntersectRecc.Clear(); Mx.LclIntersectRecc.Add(xc); }
                        }
                        catch (Exception ex) { }
                    }
                    XoringDone = false;
                    // DifrPrsms3D is not cleared here, so for each xc it receives the whole of
                    // RctSubs again, including the first pass's slabs.
                    foreach (Prism cx in AppConstants.RctSubs) { AppConstants.DifrPrsms3D.Add(cx); }
                    Mx.Dispose();
                }
                // Emptying RctSubs means the third pass collects only its own slabs, though they
                // build up across its iterations.
                AppConstants.RctSubs.Clear();
                // In the third pass, each slab listed in InsidePrsms3DToSubstract is cut with the
                // same chain against every intersection box the second pass hung on it. Mx1 starts
                // over the slab's own array, and XorScndDone takes XoringDone's part.
                foreach (Prism cr in AppConstants.InsidePrsms3DToSubstract)
                {
                    foreach (Prism cv in cr.LclIntersectRecc)
                    {
                        Prism Mx1 = new Prism(cr.Input); AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear();
                        Mx1.AttachToParent(MyParent); Mx1.PrismColor = PrismColor; Mx1.CreateMe();
                        // Every start and size here comes from cr.
                        int[] iR1 = new int[6] { cr.Input[0], cr.Input[1], cr.Input[2], cv.Input[0] - cr.Input[0], cr.Input[1] + cr.Input[4] - cr.Input[1], cr.Input[2] + cr.Input[5] - cr.Input[2] };
                        int[] iR2 = new int[6] { cv.Input[0], cr.Input[1], cr.Input[2], cr.Input[0] + cr.Input[3] - cv.Input[0], cr.Input[1] + cr.Input[4] - cr.Input[1], cr.Input[2] + cr.Input[5] - cr.Input[2] };
                        int[] iR3 = new int[6] { cr.Input[0], cr.Input[1], cr.Input[2], cr.Input[0] + cr.Input[3] - cr.Input[0], cv.Input[1] - cr.Input[1], cr.Input[2] + cr.Input[5] - cr.Input[2] };
                        int[] iR4 = new int[6] { cr.Input[0], cv.Input[1], cr.Input[2], cr.Input[0] + cr.Input[3] - cr.Input[0], cr.Input[1] + cr.Input[4] - cv.Input[1], cr.Input[2] + cr.Input[5] - cr.Input[2] };
                        int[] iR5 = new int[6] { cr.Input[0], cr.Input[1], cr.Input[2], cr.Input[0] + cr.Input[3] - cr.Input[0], cr.Input[1] + cr.Input[4] - cr.Input[1], cv.Input[2] - cr.Input[2] };
                        int[] iR6 = new int[6] { cr.Input[0], cr.Input[1], cv.Input[2], cr.Input[0] + cr.Input[3] - cr.Input[0], cr.Input[1] + cr.Input[4] - cr.Input[1], cr.Input[2] + cr.Input[5] - cv.Input[2] };
                        int[] iR11 = new int[6] { cv.Input[0] + cv.Input[3], cr.Input[1], cr.Input[2], cr.Input[0] + cr.Input[3] - (cv.Input[0] + cv.Input[3]), cr.Input[1] + cr.Input[4] - cr.Input[1], cr.Input[2] + cr.Input[5] - cr.Input[2] };
                        int[] iR22 = new int[6] { cr.Input[0], cr.Input[1], cr.Input[2], cv.Input[0] - cr.Input[0], cr.Input[1] + cr.Input[4] - cr.Input[1], cr.Input[2] + cr.Input[5] - cr.Input[2] };
                        int[] iR33 = new int[6] { cr.Input[0], cv.Input[1] + cv.Input[4], cr.Input[2], cr.Input[0] + cr.Input[3] - cr.Input[0], cr.Input[1] + cr.Input[4] - (cv.Input[1] + cv.Input[4]), cr.Input[2] + cr.Input[5] - cr.Input[2] };
                        int[] iR44 = new int[6] { cr.Input[0], cr.Input[1], cr.Input[2], cr.Input[0] + cr.Input[3] - cr.Input[0], cv.Input[1] - cr.Input[1], cr.Input[2] + cr.Input[5] - cr.Input[2] };
                        int[] iR55 = new int[6] { cr.Input[0], cr.Input[1], cv.Input[2] + cv.Input[5], cr.Input[0] + cr.Input[3] - cr.Input[0], cr.Input[1] + cr.Input[4] - cr.Input[1], cr.Input[2] + cr.Input[5] - (cv.Input[2] + cv.Input[5]) };
                        int[] iR66 = new int[6] { cr.Input[0], cr.Input[1], cr.Input[2], cr.Input[0] + cr.Input[3] - cr.Input[0], cr.Input[1] + cr.Input[4] - cr.Input[1], cv.Input[2] - cr.Input[2] };
                        if (cv.Input == Mx1.Input && !XorScndDone) { AppConstants.RctSubs.Add(cv); XorScndDone = true; }
                        if (cv.Input[0] > Mx1.Input[0] && !XorScndDone)
                        {
                            try
                            {
                                Prism OuterSlab = new Prism(iR1);
                                AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear();
                                // Mx1.Input takes iR2, the part of cr from cv's start onward, and
                                // is re-projected in the VluesIso background colour.
                                OuterSlab.AttachToParent(MyParent); OuterSlab.PrismColor = PrismColor; OuterSlab.CreateMe(); Move3d mV1 = new Move3d(4, 4, 4); OuterSlab.ReceiveMove(mV1); Mx1.Input = iR2; AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear(); Mx1.AttachToParent(MyParent); Mx1.PrismColor = AppConstants.VluesIso.BackColor; Mx1.CreateMe(); AppConstants.RctSubs.Add(OuterSlab);
                                if (cv.Input == Mx1.Input) { XorScndDone = true; }
                                else { Mx1.LclIntersectRecc.Add(cv); }
                            }
                            catch (Exception ex) { }
                        }
                        if (cv.Input[1] > Mx1.Input[1] && !XorScndDone)
                        {
                            try
                            {
                                Prism OuterSlab = new Prism(iR3);
                                AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear();
                                OuterSlab.AttachToParent(MyParent); OuterSlab.PrismColor = PrismColor; OuterSlab.CreateMe(); Move3d mV1 = new Move3d(4, 4, 4); OuterSlab.ReceiveMove(mV1); Mx1 = new Prism(iR4); AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear(); Mx1.AttachToParent(MyParent); Mx1.PrismColor = AppConstants.VluesIso.BackColor; Mx1.CreateMe(); AppConstants.RctSubs.Add(OuterSlab);
                                if (cv.Input == Mx1.Input) { XorScndDone = true; }
                                else { Mx1.LclIntersectRecc.Clear(); Mx1.LclIntersectRecc.Add(cv); }
                            }
                            catch (Exception ex) { }
                        }
                        if (cv.Input[2] > Mx1.Input[2] && !XorScndDone)
                        {
                            try
                            {
                                Prism OuterSlab = new Prism(iR5);
                                AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear();
                                OuterSlab.AttachToParent(MyParent); OuterSlab.PrismColor = PrismColor; OuterSlab.CreateMe(); Move3d mV1 = new Move3d(4, 4, 4); OuterSlab.ReceiveMove(mV1); Mx1 = new Prism(iR6); AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear(); Mx1.AttachToParent(MyParent); Mx1.PrismColor = AppConstants.VluesIso.BackColor; Mx1.CreateMe(); AppConstants.RctSubs.Add(OuterSlab);
                                if (cv.Input == Mx1.Input) { XorScndDone = true; }
                                else { Mx1.LclIntersectRecc.Clear(); Mx1.LclIntersectRecc.Add(cv); }
                            }
                            catch (Exception ex) { }
                        }
                        if (cv.Input[0] + cv.Input[3] < Input[0] + Input[3] && !XorScndDone)
                        {
                            try
                            {
                                Prism OuterSlab = new Prism(iR11);
                                AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear();
                                OuterSlab.AttachToParent(MyParent); OuterSlab.PrismColor = PrismColor; OuterSlab.CreateMe(); Move3d mV1 = new Move3d(4, 4, 4); OuterSlab.ReceiveMove(mV1); Mx1 = new Prism(iR22); AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear(); Mx1.AttachToParent(MyParent); Mx1.PrismColor = AppConstants.VluesIso.BackColor; Mx1.CreateMe(); AppConstants.RctSubs.Add(OuterSlab);
                                if (cv.Input == Mx1.Input) { XorScndDone = true; }
                                else { Mx1.LclIntersectRecc.Clear(); Mx1.LclIntersectRecc.Add(cv); }
                            }
                            catch (Exception ex) { }
                        }
                        if (cv.Input[1] + cv.Input[4] < Input[1] + Input[4] && !XorScndDone)
                        {
                            try
                            {
                                Prism OuterSlab = new Prism(iR33);
                                AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear();
                                OuterSlab.AttachToParent(MyParent); OuterSlab.PrismColor = PrismColor; OuterSlab.CreateMe(); Move3d mV1 = new Move3d(4, 4, 4); OuterSlab.ReceiveMove(mV1); Mx1 = new Prism(iR44); AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear(); Mx1.AttachToParent(MyParent); Mx1.PrismColor = AppConstants.VluesIso.BackColor; Mx1.CreateMe(); AppConstants.RctSubs.Add(OuterSlab);
                                if (cv.Input == Mx1.Input) { XorScndDone = true; }
                                else { Mx1.LclIntersectRecc.Clear(); Mx1.LclIntersectRecc.Add(cv); }
                            }
                            catch (Exception ex) { }
                        }
                        if (cv.Input[2] + cv.Input[5] < Input[2] + Input[5] && !XorScndDone)
                        {
                            try
                            {
                                Prism OuterSlab = new Prism(iR55);
                                AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear();
                                OuterSlab.AttachToParent(MyParent); OuterSlab.PrismColor = PrismColor; OuterSlab.CreateMe(); Move3d mV1 = new Move3d(4, 4, 4); OuterSlab.ReceiveMove(mV1); Mx1 = new Prism(iR66); AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear(); Mx1.AttachToParent(MyParent); Mx1.PrismColor = AppConstants.VluesIso.BackColor; Mx1.CreateMe(); AppConstants.RctSubs.Add(OuterSlab);
                                if (cv.Input == Mx1.Input) { XorScndDone = true; }
                                else { Mx1.LclIntersectRecc.Clear(); Mx1.LclIntersectRecc.Add(cv); }
                            }
                            catch (Exception ex) { }
                        }
                        XorScndDone = false;
                        // All of RctSubs goes to DifrPrsms3D after every intersection box, so the
                        // slabs of earlier ones are appended again.
                        foreach (Prism csx in AppConstants.RctSubs) { AppConstants.DifrPrsms3D.Add(csx); }
                        // Disposes the Mx1 the variable holds at this point.
                        Mx1.Dispose();
                    }
                }
            }
        }
        /// <summary>
        /// Queues the box in PrsmsToHide and drops it from MPrisms; List.Remove returns false
        /// without throwing when the box is not there. The control itself is neither disposed nor
        /// detached from its parent.
        /// </summary>
        public void RemoveFromScene()
        {
            AppConstants.PrsmsToHide.Add(this);
            AppConstants.MPrisms.Remove(this);
        }
        /// <summary>
        /// Runs one pass of the side chain against each box in LclIntersectRecc, collecting into
        /// DifrPrsms3DSubs instead of RctSubs, then copies all of DifrPrsms3DSubs into
        /// Diffr3DToDraw. Neither list is cleared here, so each box, and each call, copies the
        /// earlier slabs into Diffr3DToDraw again.
        /// </summary>
        public void XorRctSubs()
        {
            if (ParentAdded)
            {
                foreach (Prism x in LclIntersectRecc)
                {
                    Prism Mx = new Prism(Input); AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear();
                    Mx.AttachToParent(MyParent); Mx.PrismColor = PrismColor; Mx.CreateMe();
                    int[] iR1 = new int[6] { Input[0], Input[1], Input[2], x.Input[0] - Input[0], Input[1] + Input[4] - Input[1], Input[2] + Input[5] - Input[2] };
                    int[] iR2 = new int[6] { x.Input[0], Input[1], Input[2], Input[0] + Input[3] - x.Input[0], Input[1] + Input[4] - Input[1], Input[2] + Input[5] - Input[2] };
                    int[] iR3 = new int[6] { Input[0], Input[1], Input[2], Input[0] + Input[3] - Input[0], x.Input[1] - Input[1], Input[2] + Input[5] - Input[2] };
                    int[] iR4 = new int[6] { Input[0], x.Input[1], Input[2], Input[0] + Input[3] - Input[0], Input[1] + Input[4] - x.Input[1], Input[2] + Input[5] - Input[2] };
                    int[] iR5 = new int[6] { Input[0], Input[1], Input[2], Input[0] + Input[3] - Input[0], Input[1] + Input[4] - Input[1], x.Input[2] - Input[2] };
                    int[] iR6 = new int[6] { Input[0], Input[1], x.Input[2], Input[0] + Input[3] - Input[0], Input[1] + Input[4] - Input[1], Input[2] + Input[5] - x.Input[2] };
                    int[] iR11 = new int[6] { x.Input[0] + x.Input[3], Input[1], Input[2], Input[0] + Input[3] - (x.Input[0] + x.Input[3]), Input[1] + Input[4] - Input[1], Input[2] + Input[5] - Input[2] };
                    int[] iR22 = new int[6] { Input[0], Input[1], Input[2], x.Input[0] - Input[0], Input[1] + Input[4] - Input[1], Input[2] + Input[5] - Input[2] };
                    int[] iR33 = new int[6] { Input[0], x.Input[1] + x.Input[4], Input[2], Input[0] + Input[3] - Input[0], Input[1] + Input[4] - (x.Input[1] + x.Input[4]), Input[2] + Input[5] - Input[2] };
                    int[] iR44 = new int[6] { Input[0], Input[1], Input[2], Input[0] + Input[3] - Input[0], x.Input[1] - Input[1], Input[2] + Input[5] - Input[2] };
                    int[] iR55 = new int[6] { Input[0], Input[1], x.Input[2] + x.Input[5], Input[0] + Input[3] - Input[0], Input[1] + Input[4] - Input[1], Input[2] + Input[5] - (x.Input[2] + x.Input[5]) };
                    int[] iR66 = new int[6] { Input[0], Input[1], Input[2], Input[0] + Input[3] - Input[0], Input[1] + Input[4] - Input[1], x.Input[2] - Input[2] };
                    // As in XorMeTwo, this is a reference test. x itself goes to DifrPrsms3DSubs
                    // only when it shares its Input array with Mx, which starts with this box's
                    // own array.
                    if (x.Input == Mx.Input && !XoringSubsDone) { AppConstants.DifrPrsms3DSubs.Add(x); XoringSubsDone = true; }
                    if (x.Input[0] > Mx.Input[0] && !XoringSubsDone)
                    {
                        try
                        {
                            Prism OuterSlab = new Prism(iR1);
                            AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear();
                            // The slab is projected, set moving by 4 on each axis and added to
                            // DifrPrsms3DSubs, while Mx keeps the remainder from x's start on X.
                            OuterSlab.AttachToParent(MyParent); OuterSlab.PrismColor = PrismColor; OuterSlab.CreateMe(); Move3d mV1 = new Move3d(4, 4, 4); OuterSlab.ReceiveMove(mV1); Mx.Input = iR2; AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear(); Mx.AttachToParent(MyParent); Mx.PrismColor = AppConstants.VluesIso.BackColor; Mx.CreateMe(); AppConstants.DifrPrsms3DSubs.Add(OuterSlab);
                            if (x.Input == Mx.Input) { XoringSubsDone = true; }
                            else { Mx.LclIntersectRecc.Add(x); }
                        }
                        catch (Exception ex) { }
                    }
                    if (x.Input[1] > Mx.Input[1] && !XoringSubsDone)
                    {
                        try
                        {
                            Prism OuterSlab = new Prism(iR3);
                            AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear();
                            OuterSlab.AttachToParent(MyParent); OuterSlab.PrismColor = PrismColor; OuterSlab.CreateMe(); Move3d mV1 = new Move3d(4, 4, 4); OuterSlab.ReceiveMove(mV1); Mx = new Prism(iR4); AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear(); Mx.AttachToParent(MyParent); Mx.PrismColor = AppConstants.VluesIso.BackColor; Mx.CreateMe(); AppConstants.DifrPrsms3DSubs.Add(OuterSlab);
                            if (x.Input == Mx.Input) { XoringSubsDone = true; }
                            else { Mx.LclIntersectRecc.Clear(); Mx.LclIntersectRecc.Add(x); }
                        }
                        catch (Exception ex) { }
                    }
                    if (x.Input[2] > Mx.Input[2] && !XoringSubsDone)
                    {
                        try
                        {
                            Prism OuterSlab = new Prism(iR5);
                            AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear();
                            OuterSlab.AttachToParent(MyParent); OuterSlab.PrismColor = PrismColor; OuterSlab.CreateMe(); Move3d mV1 = new Move3d(4, 4, 4); OuterSlab.ReceiveMove(mV1); Mx = new Prism(iR6); AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear(); Mx.AttachToParent(MyParent); Mx.PrismColor = AppConstants.VluesIso.BackColor; Mx.CreateMe(); AppConstants.DifrPrsms3DSubs.Add(OuterSlab);
                            if (x.Input == Mx.Input) { XoringSubsDone = true; }
                            else { Mx.LclIntersectRecc.Clear(); Mx.LclIntersectRecc.Add(x); }
                        }
                        catch (Exception ex) { }
                    }
                    if (x.Input[0] + x.Input[3] < Input[0] + Input[3] && !XoringSubsDone)
                    {
                        try
                        {
                            Prism OuterSlab = new Prism(iR11);
                            AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear();
                            OuterSlab.AttachToParent(MyParent); OuterSlab.PrismColor = PrismColor; OuterSlab.CreateMe(); Move3d mV1 = new Move3d(4, 4, 4); OuterSlab.ReceiveMove(mV1); Mx = new Prism(iR22); AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear(); Mx.AttachToParent(MyParent); Mx.PrismColor = AppConstants.VluesIso.BackColor; Mx.CreateMe(); AppConstants.DifrPrsms3DSubs.Add(OuterSlab);
                            if (x.Input == Mx.Input) { XoringSubsDone = true; }
                            else { Mx.LclIntersectRecc.Clear(); Mx.LclIntersectRecc.Add(x); }
                        }
                        catch (Exception ex) { }
                    }
                    if (x.Input[1] + x.Input[4] < Input[1] + Input[4] && !XoringSubsDone)
                    {
                        try
                        {
                            Prism OuterSlab = new Prism(iR33);
                            AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear();
                            OuterSlab.AttachToParent(MyParent); OuterSlab.PrismColor = PrismColor; OuterSlab.CreateMe(); Move3d mV1 = new Move3d(4, 4, 4); OuterSlab.ReceiveMove(mV1); Mx = new Prism(iR44); AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear(); Mx.AttachToParent(MyParent); Mx.PrismColor = AppConstants.VluesIso.BackColor; Mx.CreateMe(); AppConstants.DifrPrsms3DSubs.Add(OuterSlab);
                            if (x.Input == Mx.Input) { XoringSubsDone = true; }
                            else { Mx.LclIntersectRecc.Clear(); Mx.LclIntersectRecc.Add(x); }
                        }
                        catch (Exception ex) { }
                    }
                    if (x.Input[2] + x.Input[5] < Input[2] + Input[5] && !XoringSubsDone)
                    {
                        try
                        {
                            Prism OuterSlab = new Prism(iR55);
                            AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear();
                            OuterSlab.AttachToParent(MyParent); OuterSlab.PrismColor = PrismColor; OuterSlab.CreateMe(); Move3d mV1 = new Move3d(4, 4, 4); OuterSlab.ReceiveMove(mV1); Mx = new Prism(iR66); AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear(); Mx.AttachToParent(MyParent); Mx.PrismColor = AppConstants.VluesIso.BackColor; Mx.CreateMe(); AppConstants.DifrPrsms3DSubs.Add(OuterSlab);
                            if (x.Input == Mx.Input) { XoringSubsDone = true; }
                            else { Mx.LclIntersectRecc.Clear(); Mx.LclIntersectRecc.Add(x); }
                        }
                        catch (Exception ex) { }
                    }
                    XoringSubsDone = false;
                    foreach (Prism cx in AppConstants.DifrPrsms3DSubs) { AppConstants.Diffr3DToDraw.Add(cx); }
                    Mx.Dispose();
                }
            }
        }
        /// <summary>
        /// Cuts this box into Kvadr pieces held in AppState.Canvas.SubKvadry until none overlaps a
        /// Kvadr in Canvas.Pruniky. Each round takes the first overlapping pair from
        /// jePotrebaRiznout and either splits that piece in two at the first test that holds, or
        /// removes it when no test holds. SubPrismy gets one Prism over this box's Input and is not
        /// cut further.
        /// </summary>
        public void XorMyTree()
        {
            AppState.Canvas.SubKvadry.Clear(); AppState.Canvas.SubPrismy.Clear();
            // The starting Kvadr gets this box's six Input values in order and this box's colour.
            // The prism in SubPrismy shares this box's Input array.
            AppState.Canvas.SubPrismy.Add(new Prism(Input)); AppState.Canvas.SubKvadry.Add(new Kvadr(Input[0], Input[1], Input[2], Input[3], Input[4], Input[5])); AppState.Canvas.SubKvadry[AppState.Canvas.SubKvadry.Count - 1].CuboidColor = PrismColor;
            // jePotrebaRiznout returns before either list changes, so the removes and adds in the
            // body never alter a list while it is being enumerated. The loop runs until a full
            // scan finds no overlapping pair.
            while (jePotrebaRiznout(out Kvadr prunik, out Kvadr prekazka))
            {
                // The first test that holds picks the cut. Here prunik's D.Y is less than
                // prekazka's. With prekazka at A.Y 0 and D.Y 100 and prunik at D.Y 40, yD is 41,
                // so k3 is built with 41 and 100 - 41 = 59 as its second and fifth arguments, and
                // k4 with 0 and 40 - 0 = 40.
                if (prunik.D.Y < prekazka.D.Y)
                {
                    int yD = prunik.D.Y + 1;
                    Kvadr k3 = new Kvadr(prekazka.A.X, yD, prekazka.A.Z, prekazka.B.X - prekazka.A.X, prekazka.D.Y - yD, prekazka.E.Z - prekazka.A.Z);
                    Kvadr k4 = new Kvadr(prekazka.A.X, prekazka.A.Y, prekazka.A.Z, prekazka.B.X - prekazka.A.X, prunik.D.Y - prekazka.A.Y, prekazka.E.Z - prekazka.A.Z);
                    AppState.Canvas.SubKvadry.Remove(prekazka); AppState.Canvas.SubKvadry.Add(k3); AppState.Canvas.SubKvadry.Add(k4);
                }
                else if (prunik.A.Y > prekazka.A.Y)
                {
                    // Here prunik's A.Y exceeds prekazka's. With prekazka at A.Y 0 and D.Y 100 and
                    // prunik at A.Y 30, k3 is built with 30 and 70, and k4 with 0 and yD - 0 = 29,
                    // since yD is 29.
                    int yD = prunik.A.Y - 1;
                    Kvadr k3 = new Kvadr(prekazka.A.X, prunik.A.Y, prekazka.A.Z, prekazka.B.X - prekazka.A.X, prekazka.D.Y - prunik.A.Y, prekazka.E.Z - prekazka.A.Z);
                    Kvadr k4 = new Kvadr(prekazka.A.X, prekazka.A.Y, prekazka.A.Z, prekazka.B.X - prekazka.A.X, yD - prekazka.A.Y, prekazka.E.Z - prekazka.A.Z);
                    AppState.Canvas.SubKvadry.Remove(prekazka); AppState.Canvas.SubKvadry.Add(k3); AppState.Canvas.SubKvadry.Add(k4);
                }
                else if (prunik.A.X > prekazka.A.X)
                {
                    // On A.X, prekazka from 0 to B.X 100 and prunik at A.X 30 give xD 29. k3 is
                    // then built from 0 with 29, and k4 from 30 with 70.
                    int xD = prunik.A.X - 1;
                    Kvadr k3 = new Kvadr(prekazka.A.X, prekazka.A.Y, prekazka.A.Z, xD - prekazka.A.X, prekazka.D.Y - prekazka.A.Y, prekazka.E.Z - prekazka.A.Z);
                    Kvadr k4 = new Kvadr(prunik.A.X, prekazka.A.Y, prekazka.A.Z, prekazka.B.X - prunik.A.X, prekazka.D.Y - prekazka.A.Y, prekazka.E.Z - prekazka.A.Z);
                    AppState.Canvas.SubKvadry.Remove(prekazka); AppState.Canvas.SubKvadry.Add(k3); AppState.Canvas.SubKvadry.Add(k4);
                }
                else if (prunik.B.X < prekazka.B.X)
                {
                    // On B.X, prekazka from 0 to 100 and prunik at B.X 60 give k3 from 0 with 60,
                    // and k4 from xD 61 with 39.
                    int xD = prunik.B.X + 1;
                    Kvadr k3 = new Kvadr(prekazka.A.X, prekazka.A.Y, prekazka.A.Z, prunik.B.X - prekazka.A.X, prekazka.D.Y - prekazka.A.Y, prekazka.E.Z - prekazka.A.Z);
                    Kvadr k4 = new Kvadr(xD, prekazka.A.Y, prekazka.A.Z, prekazka.B.X - xD, prekazka.D.Y - prekazka.A.Y, prekazka.E.Z - prekazka.A.Z);
                    AppState.Canvas.SubKvadry.Remove(prekazka); AppState.Canvas.SubKvadry.Add(k3); AppState.Canvas.SubKvadry.Add(k4);
                }
                else if (prunik.A.Z > prekazka.A.Z)
                {
                    // On A.Z, the cut mirrors the A.X one with E.Z in place of B.X. prunik at A.Z
                    // 30, inside prekazka from A.Z 0 to E.Z 100, gives pieces from 0 with 29 and
                    // from 30 with 70.
                    int xD = prunik.A.Z - 1;
                    Kvadr k3 = new Kvadr(prekazka.A.X, prekazka.A.Y, prekazka.A.Z, prekazka.B.X - prekazka.A.X, prekazka.D.Y - prekazka.A.Y, xD - prekazka.A.Z);
                    Kvadr k4 = new Kvadr(prekazka.A.X, prekazka.A.Y, prunik.A.Z, prekazka.B.X - prekazka.A.X, prekazka.D.Y - prekazka.A.Y, prekazka.E.Z - prunik.A.Z);
                    AppState.Canvas.SubKvadry.Remove(prekazka); AppState.Canvas.SubKvadry.Add(k3); AppState.Canvas.SubKvadry.Add(k4);
                }
                else if (prunik.E.Z < prekazka.E.Z)
                {
                    // On E.Z, prunik at E.Z 60 gives pieces from 0 with 60 and from 61 with 39.
                    // When none of the six tests holds, prekazka is removed whole.
                    int xD = prunik.E.Z + 1;
                    Kvadr k3 = new Kvadr(prekazka.A.X, prekazka.A.Y, prekazka.A.Z, prekazka.B.X - prekazka.A.X, prekazka.D.Y - prekazka.A.Y, prunik.E.Z - prekazka.A.Z);
                    Kvadr k4 = new Kvadr(prekazka.A.X, prekazka.A.Y, xD, prekazka.B.X - prekazka.A.X, prekazka.D.Y - prekazka.A.Y, prekazka.E.Z - xD);
                    AppState.Canvas.SubKvadry.Remove(prekazka); AppState.Canvas.SubKvadry.Add(k3); AppState.Canvas.SubKvadry.Add(k4);
                }
                else AppState.Canvas.SubKvadry.Remove(prekazka);
            }
        }
        /// <summary>
        /// Does the same cutting as XorMyTree but with Prism pieces: this box is cut into pieces in
        /// AppConstants.Sbs until none overlaps a box in AppConstants.DffNtrsc3D. The tests come in
        /// the order X start, X end, Y end, Y start, Z start, Z end. The method also clears the
        /// canvas's SubKvadry and SubPrismy but adds nothing to either.
        /// </summary>
        public void XorMyElf()
        {
            AppConstants.Sbs.Clear(); AppState.Canvas.SubKvadry.Clear(); AppState.Canvas.SubPrismy.Clear();
            // The starting piece shares this box's Input array, is attached and projected, and
            // only then gets PrismColor. The split pieces made below are neither attached nor
            // projected.
            Prism prlst = new Prism(Input); prlst.AttachToParent(MyParent); prlst.CreateMe(); prlst.PrismColor = PrismColor; AppConstants.Sbs.Add(prlst);
            // xrMElf scans Sbs, and every branch below takes the obstacle out of Sbs, putting
            // its pieces there in its place.
            while (xrMElf(out Prism prunik, out Prism prekazka))
            {
                // On X start, prekazka spanning 0 to 100 and prunik starting at 30 give xD 29, a
                // piece from 0 that is 29 wide and a piece from 30 that is 70 wide. The second
                // still overlaps prunik but now shares its start, so this test no longer holds for
                // it.
                if (prunik.Input[0] > prekazka.Input[0])
                {
                    int xD = prunik.Input[0] - 1;
                    int[] iSbr = new int[6] { prekazka.Input[0], prekazka.Input[1], prekazka.Input[2], xD - prekazka.Input[0], prekazka.Input[4], prekazka.Input[5] };
                    int[] iSbrLstn = new int[6] { prunik.Input[0], prekazka.Input[1], prekazka.Input[2], prekazka.Input[0] + prekazka.Input[3] - prunik.Input[0], prekazka.Input[4], prekazka.Input[5] };
                    Prism Sbr = new Prism(iSbr); Prism SbrLstn = new Prism(iSbrLstn);
                    AppConstants.Sbs.Remove(prekazka); AppConstants.Sbs.Add(Sbr); AppConstants.Sbs.Add(SbrLstn);
                }
                else if (prunik.Input[0] + prunik.Input[3] < prekazka.Input[0] + prekazka.Input[3])
                {
                    // On X end, prekazka from 30 and 70 wide against prunik from 30 and 20 wide,
                    // ending at 50, gives Sbr from 30, 20 wide, and SbrLstn from 51, 49 wide.
                    int xD = prunik.Input[0] + prunik.Input[3] + 1;
                    int[] iSbr = new int[6] { prekazka.Input[0], prekazka.Input[1], prekazka.Input[2], prunik.Input[0] + prunik.Input[3] - prekazka.Input[0], prekazka.Input[4], prekazka.Input[5] };
                    int[] iSbrLstn = new int[6] { xD, prekazka.Input[1], prekazka.Input[2], prekazka.Input[0] + prekazka.Input[3] - xD, prekazka.Input[4], prekazka.Input[5] };
                    Prism Sbr = new Prism(iSbr); Prism SbrLstn = new Prism(iSbrLstn);
                    AppConstants.Sbs.Remove(prekazka); AppConstants.Sbs.Add(Sbr); AppConstants.Sbs.Add(SbrLstn);
                }
                else if (prunik.Input[1] + prunik.Input[4] < prekazka.Input[1] + prekazka.Input[4])
                {
                    // The bottom piece starts one unit past the intersection's bottom edge.
                    int yD = prunik.Input[1] + prunik.Input[4] + 1;
                    // With prekazka from y 0 and 100 high and prunik ending at 40, Sbr starts at
                    // 41 and is 59 high, and SbrLstn starts at 0 and is 40 high.
                    int[] iSbr = new int[6] { prekazka.Input[0], yD, prekazka.Input[2], prekazka.Input[3], prekazka.Input[1] + prekazka.Input[4] - yD, prekazka.Input[5] };
                    int[] iSbrLstn = new int[6] { prekazka.Input[0], prekazka.Input[1], prekazka.Input[2], prekazka.Input[3], prunik.Input[1] + prunik.Input[4] - prekazka.Input[1], prekazka.Input[5] };
                    Prism Sbr = new Prism(iSbr); Prism SbrLstn = new Prism(iSbrLstn);
                    AppConstants.Sbs.Remove(prekazka); AppConstants.Sbs.Add(Sbr); AppConstants.Sbs.Add(SbrLstn);
                }
                else if (prunik.Input[1] > prekazka.Input[1])
                {
                    // On Y start, prunik from y 30 inside prekazka from 0 and 100 high gives Sbr
                    // from 30, 70 high, and SbrLstn from 0, yD - 0 = 29 high.
                    int yD = prunik.Input[1] - 1;
                    int[] iSbr = new int[6] { prekazka.Input[0], prunik.Input[1], prekazka.Input[2], prekazka.Input[3], prekazka.Input[1] + prekazka.Input[4] - prunik.Input[1], prekazka.Input[5] };
                    int[] iSbrLstn = new int[6] { prekazka.Input[0], prekazka.Input[1], prekazka.Input[2], prekazka.Input[3], yD - prekazka.Input[1], prekazka.Input[5] };
                    Prism Sbr = new Prism(iSbr); Prism SbrLstn = new Prism(iSbrLstn);
                    AppConstants.Sbs.Remove(prekazka); AppConstants.Sbs.Add(Sbr); AppConstants.Sbs.Add(SbrLstn);
                }
                else if (prunik.Input[2] > prekazka.Input[2])
                {
                    // On Z start, prunik from z 30 inside prekazka from 0 and 100 deep gives Sbr
                    // from 0, 29 deep, and SbrLstn from 30, 70 deep.
                    int zD = prunik.Input[2] - 1;
                    int[] iSbr = new int[6] { prekazka.Input[0], prekazka.Input[1], prekazka.Input[2], prekazka.Input[3], prekazka.Input[4], zD - prekazka.Input[2] };
                    int[] iSbrLstn = new int[6] { prekazka.Input[0], prekazka.Input[1], prunik.Input[2], prekazka.Input[3], prekazka.Input[4], prekazka.Input[2] + prekazka.Input[5] - prunik.Input[2] };
                    Prism Sbr = new Prism(iSbr); Prism SbrLstn = new Prism(iSbrLstn);
                    AppConstants.Sbs.Remove(prekazka); AppConstants.Sbs.Add(Sbr); AppConstants.Sbs.Add(SbrLstn);
                }
                else if (prunik.Input[2] + prunik.Input[5] < prekazka.Input[2] + prekazka.Input[5])
                {
                    // On Z end, prunik ending at z 60 inside prekazka from 0 and 100 deep gives
                    // Sbr 60 deep from 0 and SbrLstn 39 deep from 61. Past this test prekazka lies
                    // inside prunik on every side checked, and the else drops it.
                    int zD = prunik.Input[2] + prunik.Input[5] + 1;
                    int[] iSbr = new int[6] { prekazka.Input[0], prekazka.Input[1], prekazka.Input[2], prekazka.Input[3], prekazka.Input[4], prunik.Input[2] + prunik.Input[5] - prekazka.Input[2] };
                    int[] iSbrLstn = new int[6] { prekazka.Input[0], prekazka.Input[1], zD, prekazka.Input[3], prekazka.Input[4], prekazka.Input[2] + prekazka.Input[5] - zD };
                    Prism Sbr = new Prism(iSbr); Prism SbrLstn = new Prism(iSbrLstn);
                    AppConstants.Sbs.Remove(prekazka); AppConstants.Sbs.Add(Sbr); AppConstants.Sbs.Add(SbrLstn);
                }
                else AppConstants.Sbs.Remove(prekazka);
            }
        }
        /// <summary>
        /// Finds the first pair that overlaps on all three axes, scanning DffNtrsc3D in the outer
        /// loop and Sbs in the inner one, and returns it through prunik and prekazka. When no pair
        /// overlaps it returns false with both out values null, which ends XorMyElf's loop.
        /// </summary>
        private bool xrMElf(out Prism prunik, out Prism prekazka)
        {
            foreach (Prism cr in AppConstants.DffNtrsc3D)
            {
                foreach (Prism cv in AppConstants.Sbs)
                {
                    bool mW1 = false;
                    bool mW2 = false;
                    bool mW3 = false;
                    // On each axis, overlap means the larger start does not exceed the smaller
                    // end, so boxes that only touch count. X spans 0 to 10 and 10 to 20 give 10
                    // and 10.
                    int maxW1 = cr.Input[0] > cv.Input[0] ? cr.Input[0] : cv.Input[0];
                    int minW1 = cr.Input[0] + cr.Input[3] < cv.Input[0] + cv.Input[3] ? cr.Input[0] + cr.Input[3] : cv.Input[0] + cv.Input[3];
                    if (!(maxW1 > minW1)) mW1 = true;
                    int maxW2 = cr.Input[1] > cv.Input[1] ? cr.Input[1] : cv.Input[1];
                    int minW2 = cr.Input[1] + cr.Input[4] < cv.Input[1] + cv.Input[4] ? cr.Input[1] + cr.Input[4] : cv.Input[1] + cv.Input[4];
                    if (!(maxW2 > minW2)) mW2 = true;
                    int maxW3 = cr.Input[2] > cv.Input[2] ? cr.Input[2] : cv.Input[2];
                    int minW3 = cr.Input[2] + cr.Input[5] < cv.Input[2] + cv.Input[5] ? cr.Input[2] + cr.Input[5] : cv.Input[2] + cv.Input[5];
                    if (!(maxW3 > minW3)) mW3 = true;
                    if (mW1 & mW2 & mW3)
                    {
                        prunik = cr;
                        prekazka = cv;
                        // Every hit opens a modal message before returning, so each cut in
                        // XorMyElf waits for the user to close it.
                        MessageBox.Show("xor in proces");
                        return true;
                    }
                }
            }
            prunik = null; prekazka = null; return false;
        }
        /// <summary>
        /// Runs the same pair search as jePotrebaRiznout over Canvas.Pruniky and SubKvadry, with
        /// the same out values.
        /// </summary>
        private bool jePtrebaRznout(out Kvadr prunik, out Kvadr prekazka)
        {
            foreach (Prism xz in AppConstants.Intrsc3D) { }
            foreach (Kvadr cr in AppState.Canvas.Pruniky)
            {
                foreach (Kvadr cv in AppState.Canvas.SubKvadry)
                {
                    bool mW1 = false;
                    bool mW2 = false;
                    bool mW3 = false;
                    int maxW1 = cr.A.X > cv.A.X ? cr.A.X : cv.A.X;
                    int minW1 = cr.B.X < cv.B.X ? cr.B.X : cv.B.X;
                    if (!(maxW1 > minW1)) mW1 = true;
                    int maxW2 = cr.A.Y > cv.A.Y ? cr.A.Y : cv.A.Y;
                    int minW2 = cr.D.Y < cv.D.Y ? cr.D.Y : cv.D.Y;
                    if (!(maxW2 > minW2)) mW2 = true;
                    int maxW3 = cr.A.Z > cv.A.Z ? cr.A.Z : cv.A.Z;
                    int minW3 = cr.E.Z < cv.E.Z ? cr.E.Z : cv.E.Z;
                    if (!(maxW3 > minW3)) mW3 = true;
                    if (mW1 & mW2 & mW3)
                    {
                        prunik = cr;
                        prekazka = cv;
                        return true;
                    }
                }
            }
            prunik = null; prekazka = null; return false;
        }
        /// <summary>
        /// Returns the first overlapping pair, with Pruniky in the outer loop and SubKvadry in the
        /// inner one, or false with both out values null. On each axis it compares the larger of
        /// the two A values with the smaller of the two B.X, D.Y or E.Z values, and an equal pair
        /// counts as overlap. For A.X of 0 and 10 and B.X of 10 and 20, both sides come to 10.
        /// </summary>
        private bool jePotrebaRiznout(out Kvadr prunik, out Kvadr prekazka)
        {
            foreach (Kvadr cr in AppState.Canvas.Pruniky)
            {
                foreach (Kvadr cv in AppState.Canvas.SubKvadry)
                {
                    bool mW1 = false;
                    bool mW2 = false;
                    bool mW3 = false;
                    int maxW1 = cr.A.X > cv.A.X ? cr.A.X : cv.A.X;
                    int minW1 = cr.B.X < cv.B.X ? cr.B.X : cv.B.X;
                    if (!(maxW1 > minW1)) mW1 = true;
                    int maxW2 = cr.A.Y > cv.A.Y ? cr.A.Y : cv.A.Y;
                    int minW2 = cr.D.Y < cv.D.Y ? cr.D.Y : cv.D.Y;
                    if (!(maxW2 > minW2)) mW2 = true;
                    int maxW3 = cr.A.Z > cv.A.Z ? cr.A.Z : cv.A.Z;
                    int minW3 = cr.E.Z < cv.E.Z ? cr.E.Z : cv.E.Z;
                    if (!(maxW3 > minW3)) mW3 = true;
                    if (mW1 & mW2 & mW3)
                    {
                        prunik = cr;
                        prekazka = cv;
                        return true;
                    }
                }
            }
            prunik = null; prekazka = null; return false;
        }
        /// <summary>
        /// Cuts this box against each box in LclIntersectRecc. In a second phase it splits the span
        /// from each overlap to the union's far end into eight cells and adds all but the overlap
        /// cell to AppConstants.SbsToDraw. RctSubs starts with a remainder over this box and
        /// collects the slabs. The per-box stop is XoredByMeDone on the other box, and nothing ever
        /// clears it. A box once cut against by XorMeSix, XorMeSeven or XorMeEight is therefore
        /// skipped by all three afterwards.
        /// </summary>
        public void XorMeSix()
        {
            if (ParentAdded)
            {
                // XoringDone is cleared here, and the loop below only ever sets it false, so it is
                // always false at the test that opens the second phase.
                XoringDone = false; AppConstants.RctSubs.Clear();
                Prism Mx = new Prism(Input); AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear();
                // Mx is projected before PrismColor is set; CreateMe reads no colour, so the order
                // does not change the geometry.
                Mx.AttachToParent(MyParent); Mx.CreateMe(); Mx.PrismColor = PrismColor;
                AppConstants.RctSubs.Add(Mx);
                foreach (Prism x in LclIntersectRecc)
                {
                    int[] iR1 = new int[6] { Input[0], Input[1], Input[2], x.Input[0] - Input[0], Input[1] + Input[4] - Input[1], Input[2] + Input[5] - Input[2] };
                    int[] iR2 = new int[6] { x.Input[0], Input[1], Input[2], Input[0] + Input[3] - x.Input[0], Input[1] + Input[4] - Input[1], Input[2] + Input[5] - Input[2] };
                    int[] iR3 = new int[6] { Input[0], Input[1], Input[2], Input[0] + Input[3] - Input[0], x.Input[1] - Input[1], Input[2] + Input[5] - Input[2] };
                    int[] iR4 = new int[6] { Input[0], x.Input[1], Input[2], Input[0] + Input[3] - Input[0], Input[1] + Input[4] - x.Input[1], Input[2] + Input[5] - Input[2] };
                    int[] iR5 = new int[6] { Input[0], Input[1], Input[2], Input[0] + Input[3] - Input[0], Input[1] + Input[4] - Input[1], x.Input[2] - Input[2] };
                    int[] iR6 = new int[6] { Input[0], Input[1], x.Input[2], Input[0] + Input[3] - Input[0], Input[1] + Input[4] - Input[1], Input[2] + Input[5] - x.Input[2] };

                    int[] iR11 = new int[6] { x.Input[0] + x.Input[3], Input[1], Input[2], Input[0] + Input[3] - (x.Input[0] + x.Input[3]), Input[1] + Input[4] - Input[1], Input[2] + Input[5] - Input[2] };
                    int[] iR22 = new int[6] { Input[0], Input[1], Input[2], x.Input[0] - Input[0], Input[1] + Input[4] - Input[1], Input[2] + Input[5] - Input[2] };
                    int[] iR33 = new int[6] { Input[0], x.Input[1] + x.Input[4], Input[2], Input[0] + Input[3] - Input[0], Input[1] + Input[4] - (x.Input[1] + x.Input[4]), Input[2] + Input[5] - Input[2] };
                    int[] iR44 = new int[6] { Input[0], Input[1], Input[2], Input[0] + Input[3] - Input[0], x.Input[1] - Input[1], Input[2] + Input[5] - Input[2] };
                    int[] iR55 = new int[6] { Input[0], Input[1], x.Input[2] + x.Input[5], Input[0] + Input[3] - Input[0], Input[1] + Input[4] - Input[1], Input[2] + Input[5] - (x.Input[2] + x.Input[5]) };
                    int[] iR66 = new int[6] { Input[0], Input[1], Input[2], Input[0] + Input[3] - Input[0], Input[1] + Input[4] - Input[1], x.Input[2] - Input[2] };
                    // A reference test again. When x shares this box's Input array, the remainder
                    // over this box is withdrawn from RctSubs and x is marked done, which skips
                    // every later branch for it.
                    if (!x.XoredByMeDone && x.Input == Mx.Input)
                    {
                        AppConstants.RctSubs.Remove(Mx);
                        x.XoredByMeDone = true;
                    }
                    // This branch handles the near X side. It emits iR1 into RctSubs and moves Mx
                    // onto iR2's values, refreshed through PdateMe rather than CreateMe.
                    if (!x.XoredByMeDone && x.Input[0] > Mx.Input[0])
                    {
                        try
                        {
                            Prism OuterSlab = new Prism(iR1);
                            AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear();
                            OuterSlab.AttachToParent(MyParent); OuterSlab.PrismColor = PrismColor; OuterSlab.CreateMe(); AppConstants.RctSubs.Add(OuterSlab); Move3d mV1 = new Move3d(4, 4, 4); OuterSlab.ReceiveMove(mV1); Mx.Input = iR2; AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear(); Mx.PrismColor = AppConstants.VluesIso.BackColor; Mx.PdateMe();
                            AppConstants.RctSubs.Add(OuterSlab);
                            if (x.Input == Mx.Input)
                            {
                                x.XoredByMeDone = true;
                                AppConstants.RctSubs.Remove(Mx);
                            }
                        }
                        catch (Exception ex) { }
                    }
                    if (!x.XoredByMeDone && x.Input[1] > Mx.Input[1])
                    {
                        try
                        {
                            Prism OuterSlab = new Prism(iR3);
                            AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear();
                            OuterSlab.AttachToParent(MyParent); OuterSlab.PrismColor = PrismColor; OuterSlab.CreateMe(); Move3d mV1 = new Move3d(4, 4, 4); OuterSlab.ReceiveMove(mV1); Mx = new Prism(iR4); AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear(); Mx.AttachToParent(MyParent); Mx.PrismColor = AppConstants.VluesIso.BackColor; Mx.PdateMe();
                            AppConstants.RctSubs.Add(OuterSlab);
                            if (x.Input == Mx.Input)
                            {
                                x.XoredByMeDone = true;
                                AppConstants.RctSubs.Remove(Mx);
                            }
                            AppConstants.RctSubs.Add(OuterSlab);
                        }
                        catch (Exception ex) { }
                    }
                    if (!x.XoredByMeDone && x.Input[2] > Mx.Input[2])
                    {
                        try
                        {
                            Prism OuterSlab = new Prism(iR5);
                            AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear();
                            OuterSlab.AttachToParent(MyParent); OuterSlab.PrismColor = PrismColor; OuterSlab.CreateMe(); Move3d mV1 = new Move3d(4, 4, 4); OuterSlab.ReceiveMove(mV1); Mx = new Prism(iR6); AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear(); Mx.AttachToParent(MyParent); Mx.PrismColor = AppConstants.VluesIso.BackColor; Mx.PdateMe();
                            AppConstants.RctSubs.Add(OuterSlab);
                            if (x.Input == Mx.Input)
                            {
                                x.XoredByMeDone = true;
                                AppConstants.RctSubs.Remove(Mx);
                            }
                        }
                        catch (Exception ex) { }
                    }
                    if (!x.XoredByMeDone && x.Input[0] + x.Input[3] < Input[0] + Input[3])
                    {
                        try
                        {
                            Prism OuterSlab = new Prism(iR11);
                            AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear();
                            OuterSlab.AttachToParent(MyParent); OuterSlab.PrismColor = PrismColor; OuterSlab.CreateMe(); Move3d mV1 = new Move3d(4, 4, 4); OuterSlab.ReceiveMove(mV1); Mx = new Prism(iR22); AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear(); Mx.AttachToParent(MyParent); Mx.PrismColor = AppConstants.VluesIso.BackColor; Mx.PdateMe();
                            AppConstants.RctSubs.Add(OuterSlab);
                            if (x.Input == Mx.Input)
                            {
                                x.XoredByMeDone = true;
                                AppConstants.RctSubs.Remove(Mx);
                            }
                        }
                        catch (Exception ex) { }
                    }
                    if (!x.XoredByMeDone && x.Input[1] + x.Input[4] < Input[1] + Input[4])
                    {
                        try
                        {
                            Prism OuterSlab = new Prism(iR33);
                            AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear();
                            OuterSlab.AttachToParent(MyParent); OuterSlab.PrismColor = PrismColor; OuterSlab.CreateMe(); Move3d mV1 = new Move3d(4, 4, 4); OuterSlab.ReceiveMove(mV1); Mx = new Prism(iR44); AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear(); Mx.AttachToParent(MyParent); Mx.PrismColor = AppConstants.VluesIso.BackColor; Mx.PdateMe();
                            AppConstants.RctSubs.Add(OuterSlab);
                            if (x.Input == Mx.Input)
                            {
                                x.XoredByMeDone = true;
                                AppConstants.RctSubs.Remove(Mx);
                            }
                            else
                            {
                                XoringDone = false;
                            }
                        }
                        catch (Exception ex) { }
                    }
                    if (!x.XoredByMeDone && x.Input[2] + x.Input[5] < Input[2] + Input[5])
                    {
                        try
                        {
                            Prism OuterSlab = new Prism(iR55);
                            AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear();
                            OuterSlab.AttachToParent(MyParent); OuterSlab.PrismColor = PrismColor; OuterSlab.CreateMe(); Move3d mV1 = new Move3d(4, 4, 4); OuterSlab.ReceiveMove(mV1); Mx = new Prism(iR66); AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear(); Mx.AttachToParent(MyParent); Mx.PrismColor = AppConstants.VluesIso.BackColor; Mx.PdateMe();
                            AppConstants.RctSubs.Add(OuterSlab);
                            if (x.Input == Mx.Input)
                            {
                                x.XoredByMeDone = true;
                                AppConstants.RctSubs.Remove(Mx);
                            }
                            else
                            {
                                // When the remainder after the Z-end cut is not x's own array, x
                                // is still marked done and the remainder leaves RctSubs. A modal
                                // message then shows the info text of both boxes.
                                x.XoredByMeDone = true;
                                AppConstants.RctSubs.Remove(Mx);
                                XoringDone = false;
                                MessageBox.Show(x.PrsmTxt0.Text + " / " + Mx.PrsmTxt0.Text);
                                AppConstants.RctSubs.Remove(Mx);
                            }
                        }
                        catch (Exception ex) { }
                    }
                    // The last remainder is withdrawn from RctSubs and disposed, leaving only
                    // slabs in the list. x is then marked done whether or not a branch ran, and
                    // the second phase relies on that because it splits only pairs whose
                    // LclIntersectRecc box is marked.
                    AppConstants.RctSubs.Remove(Mx);
                    Mx.Dispose();
                    x.XoredByMeDone = true;
                }
                if (!XoringDone)
                {
                    // In the second phase, box i of LclIntersectRecc, every box but the last, is
                    // paired with slab j of RctSubs for each j above i. The pairing depends on
                    // index positions in the two lists, and with a single box in LclIntersectRecc
                    // nothing is split.
                    for (int i = 0; i < LclIntersectRecc.Count - 1; i++)
                    {
                        for (int j = i + 1; j < AppConstants.RctSubs.Count; j++)
                        {
                            // xc comes from LclIntersectRecc and Mxx from RctSubs, which now holds
                            // the slabs left by the first phase.
                            Prism xc = LclIntersectRecc[i]; Prism Mxx = AppConstants.RctSubs[j];
                            bool maW1 = false, maW2 = false, maW3 = false;
                            int maxW1 = xc.Input[0] > Mxx.Input[0] ? xc.Input[0] : Mxx.Input[0];
                            int minW1 = xc.Input[0] + xc.Input[3] < Mxx.Input[0] + Mxx.Input[3] ? xc.Input[0] + xc.Input[3] : Mxx.Input[0] + Mxx.Input[3];
                            if (!(maxW1 > minW1)) maW1 = true;
                            int maxW2 = xc.Input[1] > Mxx.Input[1] ? xc.Input[1] : Mxx.Input[1];
                            int minW2 = xc.Input[1] + xc.Input[4] < Mxx.Input[1] + Mxx.Input[4] ? xc.Input[1] + xc.Input[4] : Mxx.Input[1] + Mxx.Input[4];
                            if (!(maxW2 > minW2)) maW2 = true;
                            int maxW3 = xc.Input[2] > Mxx.Input[2] ? xc.Input[2] : Mxx.Input[2];
                            int minW3 = xc.Input[2] + xc.Input[5] < Mxx.Input[2] + Mxx.Input[5] ? xc.Input[2] + xc.Input[5] : Mxx.Input[2] + Mxx.Input[5];
                            if (!(maxW3 > minW3)) maW3 = true;
                            // On each axis, maxW is the overlap's start and minW its end, under
                            // the same touching-counts rule as in XorMeTwo.
                            if (maW1 & maW2 & maW3)
                            {
                                // xxOtt, yyOtt and zzOtt are the union's high corner.
                                int xxOtt = xc.Input[0] + xc.Input[3] > Mxx.Input[0] + Mxx.Input[3] ? xc.Input[0] + xc.Input[3] : Mxx.Input[0] + Mxx.Input[3];
                                int yyOtt = xc.Input[1] + xc.Input[4] > Mxx.Input[1] + Mxx.Input[4] ? xc.Input[1] + xc.Input[4] : Mxx.Input[1] + Mxx.Input[4];
                                int zzOtt = xc.Input[2] + xc.Input[5] > Mxx.Input[2] + Mxx.Input[5] ? xc.Input[2] + xc.Input[5] : Mxx.Input[2] + Mxx.Input[5];
                                if (xc.XoredByMeDone)
                                {
                                    try
                                    {
                                        AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear();
                                        List<int[]> LstIsomtry = new List<int[]>();
                                        int[] iOtt;
                                        // The eight cells take, on each axis, either the overlap
                                        // span from maxW to minW or the span from minW to the
                                        // union's end. With xc {0, 0, 0, 10, 10, 10} and Mxx {5,
                                        // 5, 5, 10, 10, 10}, maxW is 5, minW 10 and the union end
                                        // 15 on every axis. That makes iXaa {10, 10, 10, 5, 5, 5}
                                        // and iXdb {5, 5, 5, 5, 5, 5}.
                                        int[] iXaa = new int[6] { minW1, minW2, minW3, xxOtt - minW1, yyOtt - minW2, zzOtt - minW3 };
                                        int[] iXba = new int[6] { minW1, maxW2, minW3, xxOtt - minW1, minW2 - maxW2, zzOtt - minW3 };
                                        int[] iXca = new int[6] { minW1, minW2, maxW3, xxOtt - minW1, yyOtt - minW2, minW3 - maxW3 };
                                        int[] iXda = new int[6] { minW1, maxW2, maxW3, xxOtt - minW1, minW2 - maxW2, minW3 - maxW3 };

                                        int[] iXab = new int[6] { maxW1, minW2, minW3, minW1 - maxW1, yyOtt - minW2, zzOtt - minW3 };
                                        int[] iXbb = new int[6] { maxW1, maxW2, minW3, minW1 - maxW1, minW2 - maxW2, zzOtt - minW3 };
                                        int[] iXcb = new int[6] { maxW1, minW2, maxW3, minW1 - maxW1, yyOtt - minW2, minW3 - maxW3 };
                                        int[] iXdb = new int[6] { maxW1, maxW2, maxW3, minW1 - maxW1, minW2 - maxW2, minW3 - maxW3 };
                                        LstIsomtry.Add(iXaa); LstIsomtry.Add(iXba); LstIsomtry.Add(iXca); LstIsomtry.Add(iXda); LstIsomtry.Add(iXab); LstIsomtry.Add(iXbb); LstIsomtry.Add(iXcb); LstIsomtry.Add(iXdb);
                                        // iOtt is the overlap itself and equals iXdb; the cells
                                        // are compared with it by start only.
                                        iOtt = new int[6] { maxW1, maxW2, maxW3, minW1 - maxW1, minW2 - maxW2, minW3 - maxW3 };
                                        foreach (int[] iMmbr in LstIsomtry)
                                        {
                                            Prism Isomtry = new Prism(iMmbr);
                                            // The chained assignment also sets the shared VluesIso
                                            // label's background to this box's colour. Each cell
                                            // is projected before it is coloured.
                                            Isomtry.AttachToParent(MyParent); Isomtry.CreateMe(); Isomtry.PrismColor = AppConstants.VluesIso.BackColor = PrismColor;
                                            // A cell is disposed only when it starts at the
                                            // overlap's start. That is iXdb, plus any cell for
                                            // which every minW it starts from equals the matching
                                            // maxW. All the other cells go to SbsToDraw, which is
                                            // not cleared here.
                                            if (Isomtry.Input[0] == iOtt[0] && Isomtry.Input[1] == iOtt[1] && Isomtry.Input[2] == iOtt[2]) { Isomtry.Dispose(); }
                                            else { AppConstants.SbsToDraw.Add(Isomtry); }
                                        }
                                    }
                                    catch (Exception ex) { }
                                }

                            }
                        }
                    }
                    // XoringDone ends true, and the next XorMeSix, XorMeSeven or XorMeEight call
                    // clears it again at its start.
                    XoringDone = true;
                }
            }
        }
        /// <summary>
        /// Runs the same two phases as XorMeSix. The only difference is in the second phase, which
        /// adds all eight cells to SbsToDraw, the overlap cell iXdb included.
        /// </summary>
        public void XorMeSeven()
        {
            if (ParentAdded)
            {
                XoringDone = false; AppConstants.RctSubs.Clear();
                Prism Mx = new Prism(Input); AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear();
                Mx.AttachToParent(MyParent); Mx.CreateMe(); Mx.PrismColor = PrismColor;
                AppConstants.RctSubs.Add(Mx);
                foreach (Prism x in LclIntersectRecc)
                {
                    int[] iR1 = new int[6] { Input[0], Input[1], Input[2], x.Input[0] - Input[0], Input[1] + Input[4] - Input[1], Input[2] + Input[5] - Input[2] };
                    int[] iR2 = new int[6] { x.Input[0], Input[1], Input[2], Input[0] + Input[3] - x.Input[0], Input[1] + Input[4] - Input[1], Input[2] + Input[5] - Input[2] };
                    int[] iR3 = new int[6] { Input[0], Input[1], Input[2], Input[0] + Input[3] - Input[0], x.Input[1] - Input[1], Input[2] + Input[5] - Input[2] };
                    int[] iR4 = new int[6] { Input[0], x.Input[1], Input[2], Input[0] + Input[3] - Input[0], Input[1] + Input[4] - x.Input[1], Input[2] + Input[5] - Input[2] };
                    int[] iR5 = new int[6] { Input[0], Input[1], Input[2], Input[0] + Input[3] - Input[0], Input[1] + Input[4] - Input[1], x.Input[2] - Input[2] };
                    int[] iR6 = new int[6] { Input[0], Input[1], x.Input[2], Input[0] + Input[3] - Input[0], Input[1] + Input[4] - Input[1], Input[2] + Input[5] - x.Input[2] };

                    int[] iR11 = new int[6] { x.Input[0] + x.Input[3], Input[1], Input[2], Input[0] + Input[3] - (x.Input[0] + x.Input[3]), Input[1] + Input[4] - Input[1], Input[2] + Input[5] - Input[2] };
                    int[] iR22 = new int[6] { Input[0], Input[1], Input[2], x.Input[0] - Input[0], Input[1] + Input[4] - Input[1], Input[2] + Input[5] - Input[2] };
                    int[] iR33 = new int[6] { Input[0], x.Input[1] + x.Input[4], Input[2], Input[0] + Input[3] - Input[0], Input[1] + Input[4] - (x.Input[1] + x.Input[4]), Input[2] + Input[5] - Input[2] };
                    int[] iR44 = new int[6] { Input[0], Input[1], Input[2], Input[0] + Input[3] - Input[0], x.Input[1] - Input[1], Input[2] + Input[5] - Input[2] };
                    int[] iR55 = new int[6] { Input[0], Input[1], x.Input[2] + x.Input[5], Input[0] + Input[3] - Input[0], Input[1] + Input[4] - Input[1], Input[2] + Input[5] - (x.Input[2] + x.Input[5]) };
                    int[] iR66 = new int[6] { Input[0], Input[1], Input[2], Input[0] + Input[3] - Input[0], Input[1] + Input[4] - Input[1], x.Input[2] - Input[2] };
                    if (!x.XoredByMeDone && x.Input == Mx.Input)
                    {
                        AppConstants.RctSubs.Remove(Mx);
                        x.XoredByMeDone = true;
                    }
                    if (!x.XoredByMeDone && x.Input[0] > Mx.Input[0])
                    {
                        try
                        {
                            Prism OuterSlab = new Prism(iR1);
                            AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear();
                            OuterSlab.AttachToParent(MyParent); OuterSlab.PrismColor = PrismColor; OuterSlab.CreateMe(); AppConstants.RctSubs.Add(OuterSlab); Move3d mV1 = new Move3d(4, 4, 4); OuterSlab.ReceiveMove(mV1); Mx.Input = iR2; AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear(); Mx.PrismColor = AppConstants.VluesIso.BackColor; Mx.PdateMe();
                            AppConstants.RctSubs.Add(OuterSlab);
                            if (x.Input == Mx.Input)
                            {
                                x.XoredByMeDone = true;
                                AppConstants.RctSubs.Remove(Mx);
                            }
                        }
                        catch (Exception ex) { }
                    }
                    if (!x.XoredByMeDone && x.Input[1] > Mx.Input[1])
                    {
                        try
                        {
                            Prism OuterSlab = new Prism(iR3);
                            AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear();
                            OuterSlab.AttachToParent(MyParent); OuterSlab.PrismColor = PrismColor; OuterSlab.CreateMe(); Move3d mV1 = new Move3d(4, 4, 4); OuterSlab.ReceiveMove(mV1); Mx = new Prism(iR4); AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear(); Mx.AttachToParent(MyParent); Mx.PrismColor = AppConstants.VluesIso.BackColor; Mx.PdateMe();
                            AppConstants.RctSubs.Add(OuterSlab);
                            if (x.Input == Mx.Input)
                            {
                                x.XoredByMeDone = true;
                                AppConstants.RctSubs.Remove(Mx);
                            }
                            AppConstants.RctSubs.Add(OuterSlab);
                        }
                        catch (Exception ex) { }
                    }
                    if (!x.XoredByMeDone && x.Input[2] > Mx.Input[2])
                    {
                        try
                        {
                            Prism OuterSlab = new Prism(iR5);
                            AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear();
                            OuterSlab.AttachToParent(MyParent); OuterSlab.PrismColor = PrismColor; OuterSlab.CreateMe(); Move3d mV1 = new Move3d(4, 4, 4); OuterSlab.ReceiveMove(mV1); Mx = new Prism(iR6); AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear(); Mx.AttachToParent(MyParent); Mx.PrismColor = AppConstants.VluesIso.BackColor; Mx.PdateMe();
                            AppConstants.RctSubs.Add(OuterSlab);
                            if (x.Input == Mx.Input)
                            {
                                x.XoredByMeDone = true;
                                AppConstants.RctSubs.Remove(Mx);
                            }
                        }
                        catch (Exception ex) { }
                    }
                    if (!x.XoredByMeDone && x.Input[0] + x.Input[3] < Input[0] + Input[3])
                    {
                        try
                        {
                            Prism OuterSlab = new Prism(iR11);
                            AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear();
                            OuterSlab.AttachToParent(MyParent); OuterSlab.PrismColor = PrismColor; OuterSlab.CreateMe(); Move3d mV1 = new Move3d(4, 4, 4); OuterSlab.ReceiveMove(mV1); Mx = new Prism(iR22); AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear(); Mx.AttachToParent(MyParent); Mx.PrismColor = AppConstants.VluesIso.BackColor; Mx.PdateMe();
                            AppConstants.RctSubs.Add(OuterSlab);
                            if (x.Input == Mx.Input)
                            {
                                x.XoredByMeDone = true;
                                AppConstants.RctSubs.Remove(Mx);
                            }
                        }
                        catch (Exception ex) { }
                    }
                    if (!x.XoredByMeDone && x.Input[1] + x.Input[4] < Input[1] + Input[4])
                    {
                        try
                        {
                            Prism OuterSlab = new Prism(iR33);
                            AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear();
                            OuterSlab.AttachToParent(MyParent); OuterSlab.PrismColor = PrismColor; OuterSlab.CreateMe(); Move3d mV1 = new Move3d(4, 4, 4); OuterSlab.ReceiveMove(mV1); Mx = new Prism(iR44); AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear(); Mx.AttachToParent(MyParent); Mx.PrismColor = AppConstants.VluesIso.BackColor; Mx.PdateMe();
                            AppConstants.RctSubs.Add(OuterSlab);
                            if (x.Input == Mx.Input)
                            {
                                x.XoredByMeDone = true;
                                AppConstants.RctSubs.Remove(Mx);
                            }
                            else
                            {
                                XoringDone = false;
                            }
                        }
                        catch (Exception ex) { }
                    }
                    if (!x.XoredByMeDone && x.Input[2] + x.Input[5] < Input[2] + Input[5])
                    {
                        try
                        {
                            Prism OuterSlab = new Prism(iR55);
                            AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear();
                            OuterSlab.AttachToParent(MyParent); OuterSlab.PrismColor = PrismColor; OuterSlab.CreateMe(); Move3d mV1 = new Move3d(4, 4, 4); OuterSlab.ReceiveMove(mV1); Mx = new Prism(iR66); AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear(); Mx.AttachToParent(MyParent); Mx.PrismColor = AppConstants.VluesIso.BackColor; Mx.PdateMe();
                            AppConstants.RctSubs.Add(OuterSlab);
                            if (x.Input == Mx.Input)
                            {
                                x.XoredByMeDone = true;
                                AppConstants.RctSubs.Remove(Mx);
                            }
                            else
                            {
                                x.XoredByMeDone = true;
                                AppConstants.RctSubs.Remove(Mx);
                                XoringDone = false;
                                MessageBox.Show(x.PrsmTxt0.Text + " / " + Mx.PrsmTxt0.Text);
                                AppConstants.RctSubs.Remove(Mx);
                            }
                        }
                        catch (Exception ex) { }
                    }
                    AppConstants.RctSubs.Remove(Mx);
                    Mx.Dispose();
                    x.XoredByMeDone = true;
                }

                if (!XoringDone)
                {
                    for (int i = 0; i < LclIntersectRecc.Count - 1; i++)
                    {
                        for (int j = i + 1; j < AppConstants.RctSubs.Count; j++)
                        {
                            Prism xc = LclIntersectRecc[i]; Prism Mxx = AppConstants.RctSubs[j];
                            bool maW1 = false, maW2 = false, maW3 = false;
                            int maxW1 = xc.Input[0] > Mxx.Input[0] ? xc.Input[0] : Mxx.Input[0];
                            int minW1 = xc.Input[0] + xc.Input[3] < Mxx.Input[0] + Mxx.Input[3] ? xc.Input[0] + xc.Input[3] : Mxx.Input[0] + Mxx.Input[3];
                            if (!(maxW1 > minW1)) maW1 = true;
                            int maxW2 = xc.Input[1] > Mxx.Input[1] ? xc.Input[1] : Mxx.Input[1];
                            int minW2 = xc.Input[1] + xc.Input[4] < Mxx.Input[1] + Mxx.Input[4] ? xc.Input[1] + xc.Input[4] : Mxx.Input[1] + Mxx.Input[4];
                            if (!(maxW2 > minW2)) maW2 = true;
                            int maxW3 = xc.Input[2] > Mxx.Input[2] ? xc.Input[2] : Mxx.Input[2];
                            int minW3 = xc.Input[2] + xc.Input[5] < Mxx.Input[2] + Mxx.Input[5] ? xc.Input[2] + xc.Input[5] : Mxx.Input[2] + Mxx.Input[5];
                            if (!(maxW3 > minW3)) maW3 = true;
                            if (maW1 & maW2 & maW3)
                            {
                                int xxOtt = xc.Input[0] + xc.Input[3] > Mxx.Input[0] + Mxx.Input[3] ? xc.Input[0] + xc.Input[3] : Mxx.Input[0] + Mxx.Input[3];
                                int yyOtt = xc.Input[1] + xc.Input[4] > Mxx.Input[1] + Mxx.Input[4] ? xc.Input[1] + xc.Input[4] : Mxx.Input[1] + Mxx.Input[4];
                                int zzOtt = xc.Input[2] + xc.Input[5] > Mxx.Input[2] + Mxx.Input[5] ? xc.Input[2] + xc.Input[5] : Mxx.Input[2] + Mxx.Input[5];
                                if (xc.XoredByMeDone)
                                {
                                    try
                                    {
                                        AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear();
                                        List<int[]> LstIsomtry = new List<int[]>();
                                        int[] iOtt;
                                        int[] iXaa = new int[6] { minW1, minW2, minW3, xxOtt - minW1, yyOtt - minW2, zzOtt - minW3 };
                                        int[] iXba = new int[6] { minW1, maxW2, minW3, xxOtt - minW1, minW2 - maxW2, zzOtt - minW3 };
                                        int[] iXca = new int[6] { minW1, minW2, maxW3, xxOtt - minW1, yyOtt - minW2, minW3 - maxW3 };
                                        int[] iXda = new int[6] { minW1, maxW2, maxW3, xxOtt - minW1, minW2 - maxW2, minW3 - maxW3 };

                                        int[] iXab = new int[6] { maxW1, minW2, minW3, minW1 - maxW1, yyOtt - minW2, zzOtt - minW3 };
                                        int[] iXbb = new int[6] { maxW1, maxW2, minW3, minW1 - maxW1, minW2 - maxW2, zzOtt - minW3 };
                                        int[] iXcb = new int[6] { maxW1, minW2, maxW3, minW1 - maxW1, yyOtt - minW2, minW3 - maxW3 };
                                        int[] iXdb = new int[6] { maxW1, maxW2, maxW3, minW1 - maxW1, minW2 - maxW2, minW3 - maxW3 };
                                        LstIsomtry.Add(iXaa); LstIsomtry.Add(iXba); LstIsomtry.Add(iXca); LstIsomtry.Add(iXda); LstIsomtry.Add(iXab); LstIsomtry.Add(iXbb); LstIsomtry.Add(iXcb); LstIsomtry.Add(iXdb);

                                        iOtt = new int[6] { maxW1, maxW2, maxW3, minW1 - maxW1, minW2 - maxW2, minW3 - maxW3 };

                                        foreach (int[] iMmbr in LstIsomtry)
                                        {
                                            Prism Isomtry = new Prism(iMmbr);
                                            Isomtry.AttachToParent(MyParent); Isomtry.CreateMe(); Isomtry.PrismColor = AppConstants.VluesIso.BackColor = PrismColor;
                                            // No cell is dropped here, so SbsToDraw gets eight
                                            // boxes for each pair that is split.
                                            AppConstants.SbsToDraw.Add(Isomtry);
                                        }
                                    }
                                    catch (Exception ex) { }
                                }
                            }
                        }
                    }
                    XoringDone = true;
                }
            }
        }
        /// <summary>
        /// Works like XorMeSeven except in the second phase. There the cells iXca and iXda start on
        /// Z at zOtt, the smaller of the two Z starts, instead of at maxW3, while keeping the
        /// overlap's depth.
        /// </summary>
        public void XorMeEight()
        {
            if (ParentAdded)
            {
                XoringDone = false; AppConstants.RctSubs.Clear();
                Prism Mx = new Prism(Input); AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear();
                Mx.AttachToParent(MyParent); Mx.CreateMe(); Mx.PrismColor = PrismColor;
                AppConstants.RctSubs.Add(Mx);
                foreach (Prism x in LclIntersectRecc)
                {
                    int[] iR1 = new int[6] { Input[0], Input[1], Input[2], x.Input[0] - Input[0], Input[1] + Input[4] - Input[1], Input[2] + Input[5] - Input[2] };
                    int[] iR2 = new int[6] { x.Input[0], Input[1], Input[2], Input[0] + Input[3] - x.Input[0], Input[1] + Input[4] - Input[1], Input[2] + Input[5] - Input[2] };
                    int[] iR3 = new int[6] { Input[0], Input[1], Input[2], Input[0] + Input[3] - Input[0], x.Input[1] - Input[1], Input[2] + Input[5] - Input[2] };
                    int[] iR4 = new int[6] { Input[0], x.Input[1], Input[2], Input[0] + Input[3] - Input[0], Input[1] + Input[4] - x.Input[1], Input[2] + Input[5] - Input[2] };
                    int[] iR5 = new int[6] { Input[0], Input[1], Input[2], Input[0] + Input[3] - Input[0], Input[1] + Input[4] - Input[1], x.Input[2] - Input[2] };
                    int[] iR6 = new int[6] { Input[0], Input[1], x.Input[2], Input[0] + Input[3] - Input[0], Input[1] + Input[4] - Input[1], Input[2] + Input[5] - x.Input[2] };

                    int[] iR11 = new int[6] { x.Input[0] + x.Input[3], Input[1], Input[2], Input[0] + Input[3] - (x.Input[0] + x.Input[3]), Input[1] + Input[4] - Input[1], Input[2] + Input[5] - Input[2] };
                    int[] iR22 = new int[6] { Input[0], Input[1], Input[2], x.Input[0] - Input[0], Input[1] + Input[4] - Input[1], Input[2] + Input[5] - Input[2] };
                    int[] iR33 = new int[6] { Input[0], x.Input[1] + x.Input[4], Input[2], Input[0] + Input[3] - Input[0], Input[1] + Input[4] - (x.Input[1] + x.Input[4]), Input[2] + Input[5] - Input[2] };
                    int[] iR44 = new int[6] { Input[0], Input[1], Input[2], Input[0] + Input[3] - Input[0], x.Input[1] - Input[1], Input[2] + Input[5] - Input[2] };
                    int[] iR55 = new int[6] { Input[0], Input[1], x.Input[2] + x.Input[5], Input[0] + Input[3] - Input[0], Input[1] + Input[4] - Input[1], Input[2] + Input[5] - (x.Input[2] + x.Input[5]) };
                    int[] iR66 = new int[6] { Input[0], Input[1], Input[2], Input[0] + Input[3] - Input[0], Input[1] + Input[4] - Input[1], x.Input[2] - Input[2] };
                    if (!x.XoredByMeDone && x.Input == Mx.Input)
                    {
                        AppConstants.RctSubs.Remove(Mx);
                        x.XoredByMeDone = true;
                    }
                    if (!x.XoredByMeDone && x.Input[0] > Mx.Input[0])
                    {
                        try
                        {
                            Prism OuterSlab = new Prism(iR1);
                            AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear();
                            OuterSlab.AttachToParent(MyParent); OuterSlab.PrismColor = PrismColor; OuterSlab.CreateMe(); AppConstants.RctSubs.Add(OuterSlab); Move3d mV1 = new Move3d(4, 4, 4); OuterSlab.ReceiveMove(mV1); Mx.Input = iR2; AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear(); Mx.PrismColor = AppConstants.VluesIso.BackColor; Mx.PdateMe();
                            AppConstants.RctSubs.Add(OuterSlab);
                            if (x.Input == Mx.Input)
                            {
                                x.XoredByMeDone = true;
                                AppConstants.RctSubs.Remove(Mx);
                            }
                        }
                        catch (Exception ex) { }
                    }
                    if (!x.XoredByMeDone && x.Input[1] > Mx.Input[1])
                    {
                        try
                        {
                            Prism OuterSlab = new Prism(iR3);
                            AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear();
                            OuterSlab.AttachToParent(MyParent); OuterSlab.PrismColor = PrismColor; OuterSlab.CreateMe(); Move3d mV1 = new Move3d(4, 4, 4); OuterSlab.ReceiveMove(mV1); Mx = new Prism(iR4); AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear(); Mx.AttachToParent(MyParent); Mx.PrismColor = AppConstants.VluesIso.BackColor; Mx.PdateMe();
                            AppConstants.RctSubs.Add(OuterSlab);
                            if (x.Input == Mx.Input)
                            {
                                x.XoredByMeDone = true;
                                AppConstants.RctSubs.Remove(Mx);
                            }
                            AppConstants.RctSubs.Add(OuterSlab);
                        }
                        catch (Exception ex) { }
                    }
                    if (!x.XoredByMeDone && x.Input[2] > Mx.Input[2])
                    {
                        try
                        {
                            Prism OuterSlab = new Prism(iR5);
                            AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear();
                            OuterSlab.AttachToParent(MyParent); OuterSlab.PrismColor = PrismColor; OuterSlab.CreateMe(); Move3d mV1 = new Move3d(4, 4, 4); OuterSlab.ReceiveMove(mV1); Mx = new Prism(iR6); AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear(); Mx.AttachToParent(MyParent); Mx.PrismColor = AppConstants.VluesIso.BackColor; Mx.PdateMe();
                            AppConstants.RctSubs.Add(OuterSlab);
                            if (x.Input == Mx.Input)
                            {
                                x.XoredByMeDone = true;
                                AppConstants.RctSubs.Remove(Mx);
                            }
                        }
                        catch (Exception ex) { }
                    }
                    if (!x.XoredByMeDone && x.Input[0] + x.Input[3] < Input[0] + Input[3])
                    {
                        try
                        {
                            Prism OuterSlab = new Prism(iR11);
                            AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear();
                            OuterSlab.AttachToParent(MyParent); OuterSlab.PrismColor = PrismColor; OuterSlab.CreateMe(); Move3d mV1 = new Move3d(4, 4, 4); OuterSlab.ReceiveMove(mV1); Mx = new Prism(iR22); AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear(); Mx.AttachToParent(MyParent); Mx.PrismColor = AppConstants.VluesIso.BackColor; Mx.PdateMe();
                            AppConstants.RctSubs.Add(OuterSlab);
                            if (x.Input == Mx.Input)
                            {
                                x.XoredByMeDone = true;
                                AppConstants.RctSubs.Remove(Mx);
                            }
                        }
                        catch (Exception ex) { }
                    }
                    if (!x.XoredByMeDone && x.Input[1] + x.Input[4] < Input[1] + Input[4])
                    {
                        try
                        {
                            Prism OuterSlab = new Prism(iR33);
                            AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear();
                            OuterSlab.AttachToParent(MyParent); OuterSlab.PrismColor = PrismColor; OuterSlab.CreateMe(); Move3d mV1 = new Move3d(4, 4, 4); OuterSlab.ReceiveMove(mV1); Mx = new Prism(iR44); AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear(); Mx.AttachToParent(MyParent); Mx.PrismColor = AppConstants.VluesIso.BackColor; Mx.PdateMe();
                            AppConstants.RctSubs.Add(OuterSlab);
                            if (x.Input == Mx.Input)
                            {
                                x.XoredByMeDone = true;
                                AppConstants.RctSubs.Remove(Mx);
                            }
                            else
                            {
                                XoringDone = false;
                            }
                        }
                        catch (Exception ex) { }
                    }
                    if (!x.XoredByMeDone && x.Input[2] + x.Input[5] < Input[2] + Input[5])
                    {
                        try
                        {
                            Prism OuterSlab = new Prism(iR55);
                            AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear();
                            OuterSlab.AttachToParent(MyParent); OuterSlab.PrismColor = PrismColor; OuterSlab.CreateMe(); Move3d mV1 = new Move3d(4, 4, 4); OuterSlab.ReceiveMove(mV1); Mx = new Prism(iR66); AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear(); Mx.AttachToParent(MyParent); Mx.PrismColor = AppConstants.VluesIso.BackColor; Mx.PdateMe();
                            AppConstants.RctSubs.Add(OuterSlab);
                            if (x.Input == Mx.Input)
                            {
                                x.XoredByMeDone = true;
                                AppConstants.RctSubs.Remove(Mx);
                            }
                            else
                            {
                                x.XoredByMeDone = true;
                                AppConstants.RctSubs.Remove(Mx);
                                XoringDone = false;
                                MessageBox.Show(x.PrsmTxt0.Text + " / " + Mx.PrsmTxt0.Text);
                                AppConstants.RctSubs.Remove(Mx);
                            }
                        }
                        catch (Exception ex) { }
                    }
                    AppConstants.RctSubs.Remove(Mx);
                    Mx.Dispose();
                    x.XoredByMeDone = true;
                }

                if (!XoringDone)
                {
                    for (int i = 0; i < LclIntersectRecc.Count - 1; i++)
                    {
                        for (int j = i + 1; j < AppConstants.RctSubs.Count; j++)
                        {
                            Prism xc = LclIntersectRecc[i]; Prism Mxx = AppConstants.RctSubs[j];
                            bool maW1 = false, maW2 = false, maW3 = false;
                            int maxW1 = xc.Input[0] > Mxx.Input[0] ? xc.Input[0] : Mxx.Input[0];
                            int minW1 = xc.Input[0] + xc.Input[3] < Mxx.Input[0] + Mxx.Input[3] ? xc.Input[0] + xc.Input[3] : Mxx.Input[0] + Mxx.Input[3];
                            if (!(maxW1 > minW1)) maW1 = true;
                            int maxW2 = xc.Input[1] > Mxx.Input[1] ? xc.Input[1] : Mxx.Input[1];
                            int minW2 = xc.Input[1] + xc.Input[4] < Mxx.Input[1] + Mxx.Input[4] ? xc.Input[1] + xc.Input[4] : Mxx.Input[1] + Mxx.Input[4];
                            if (!(maxW2 > minW2)) maW2 = true;
                            int maxW3 = xc.Input[2] > Mxx.Input[2] ? xc.Input[2] : Mxx.Input[2];
                            int minW3 = xc.Input[2] + xc.Input[5] < Mxx.Input[2] + Mxx.Input[5] ? xc.Input[2] + xc.Input[5] : Mxx.Input[2] + Mxx.Input[5];
                            if (!(maxW3 > minW3)) maW3 = true;
                            if (maW1 & maW2 & maW3)
                            {
                                // zOtt is the lower Z start of the pair, so xc at z 0 and Mxx at z
                                // 5 give 0.
                                int zOtt = xc.Input[2] < Mxx.Input[2] ? xc.Input[2] : Mxx.Input[2];
                                int xxOtt = xc.Input[0] + xc.Input[3] > Mxx.Input[0] + Mxx.Input[3] ? xc.Input[0] + xc.Input[3] : Mxx.Input[0] + Mxx.Input[3];
                                int yyOtt = xc.Input[1] + xc.Input[4] > Mxx.Input[1] + Mxx.Input[4] ? xc.Input[1] + xc.Input[4] : Mxx.Input[1] + Mxx.Input[4];
                                int zzOtt = xc.Input[2] + xc.Input[5] > Mxx.Input[2] + Mxx.Input[5] ? xc.Input[2] + xc.Input[5] : Mxx.Input[2] + Mxx.Input[5];
                                if (xc.XoredByMeDone)
                                {
                                    try
                                    {
                                        AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear();
                                        List<int[]> LstIsomtry = new List<int[]>();
                                        int[] iOtt;
                                        int[] iXaa = new int[6] { minW1, minW2, minW3, xxOtt - minW1, yyOtt - minW2, zzOtt - minW3 };
                                        int[] iXba = new int[6] { minW1, maxW2, minW3, xxOtt - minW1, minW2 - maxW2, zzOtt - minW3 };
                                        // With the earlier pair, xc {0, 0, 0, 10, 10, 10} and Mxx
                                        // {5, 5, 5, 10, 10, 10}, iXca becomes {10, 10, 0, 5, 5,
                                        // 5}. XorMeSeven gives {10, 10, 5, 5, 5, 5} for the same
                                        // cell.
                                        int[] iXca = new int[6] { minW1, minW2, zOtt, xxOtt - minW1, yyOtt - minW2, minW3 - maxW3 };
                                        int[] iXda = new int[6] { minW1, maxW2, zOtt, xxOtt - minW1, minW2 - maxW2, minW3 - maxW3 };

                                        int[] iXab = new int[6] { maxW1, minW2, minW3, minW1 - maxW1, yyOtt - minW2, zzOtt - minW3 };
                                        int[] iXbb = new int[6] { maxW1, maxW2, minW3, minW1 - maxW1, minW2 - maxW2, zzOtt - minW3 };
                                        int[] iXcb = new int[6] { maxW1, minW2, maxW3, minW1 - maxW1, yyOtt - minW2, minW3 - maxW3 };
                                        int[] iXdb = new int[6] { maxW1, maxW2, maxW3, minW1 - maxW1, minW2 - maxW2, minW3 - maxW3 };
                                        LstIsomtry.Add(iXaa); LstIsomtry.Add(iXba); LstIsomtry.Add(iXca); LstIsomtry.Add(iXda); LstIsomtry.Add(iXab); LstIsomtry.Add(iXbb); LstIsomtry.Add(iXcb); LstIsomtry.Add(iXdb);
                                        iOtt = new int[6] { maxW1, maxW2, maxW3, minW1 - maxW1, minW2 - maxW2, minW3 - maxW3 };

                                        foreach (int[] iMmbr in LstIsomtry)
                                        {
                                            Prism Isomtry = new Prism(iMmbr);
                                            Isomtry.AttachToParent(MyParent); Isomtry.CreateMe(); Isomtry.PrismColor = AppConstants.VluesIso.BackColor = PrismColor;
                                            AppConstants.SbsToDraw.Add(Isomtry);
                                        }
                                    }
                                    catch (Exception ex) { }
                                }
                            }
                        }
                    }
                    XoringDone = true;
                }
            }
        }
        /// <summary>
        /// Plans a move by moveType's deltas over moveDuration ticks. It sets target corners for
        /// both rectangles and the 3D start and target, registers the box in
        /// AppState.Canvas.Movement and starts AppState.Ticker if it is not running. Nothing moves
        /// here and Input is left unchanged; the tick methods do the moving.
        /// </summary>
        public void ReceiveMove(Move3d moveType, int moveDuration = 100)
        {
            // The front target corner is the start plus the delta, shifted by the moved z divided
            // by FltZ. Input {100, 50, 40, ...} moved by (4, 4, 4) with FltZ 2 gives (100 + 4 +
            // 22, 50 + 4 + 22) = (126, 76).
            int tX_Xangl = Input[0] + moveType.DeltaX + (Input[2] + moveType.DeltaZ) / AppConstants.FltZ, tY_Yangl = Input[1] + moveType.DeltaY + (Input[2] + moveType.DeltaZ) / AppConstants.FltZ;
            // The back target corner adds the moved z and the depth plus DeltaZ, each divided by
            // FltZ, to the start. With the same values and a depth of 30, X comes to 100 + 22 + 17
            // = 139.
            int tX_Xzadek = Input[0] + (Input[2] + moveType.DeltaZ) / AppConstants.FltZ + (Input[5] + moveType.DeltaZ) / AppConstants.FltZ, tY_Yzadek = Input[1] + (Input[2] + moveType.DeltaZ) / AppConstants.FltZ + (Input[5] + moveType.DeltaZ) / AppConstants.FltZ;

            TargetPointX1 = new Point(tX_Xangl, tY_Yangl);
            // Position3D is reset to Input's start, so a move always begins from the box's current
            // Input. TargetPosition3D is that start plus the deltas, turning (100, 50, 40) into
            // (104, 54, 44).
            Position3D = new Point3D(Input[0], Input[1], Input[2]);
            TargetPosition3D = new Point3D(Input[0] + moveType.DeltaX, Input[1] + moveType.DeltaY, Input[2] + moveType.DeltaZ);
            // The shared face lists are appended to here, not cleared first, and they receive the
            // corners as they stand before the move.
            AppConstants.LftPolygonP.Add(PointX1); AppConstants.TopPolygonP.Add(PointX1); AppConstants.FrntPolygonP.Add(PointX1);
            TargetPointY1 = new Point(tX_Xangl + Input[3], tY_Yangl); AppConstants.RghtPolygonP.Add(PointY1); AppConstants.TopPolygonP.Add(PointY1); AppConstants.FrntPolygonP.Add(PointY1);
            TargetPointY2 = new Point(tX_Xangl + Input[3], tY_Yangl + Input[4]); AppConstants.RghtPolygonP.Add(PointY2); AppConstants.BttmPolygonP.Add(PointY2); AppConstants.FrntPolygonP.Add(PointY2);
            TargetPointX2 = new Point(tX_Xangl, tY_Yangl + Input[4]); AppConstants.LftPolygonP.Add(PointX2); AppConstants.BttmPolygonP.Add(PointX2); AppConstants.FrntPolygonP.Add(PointX2);

            TargetPointX4 = new Point(tX_Xzadek, tY_Yzadek + Input[4]);
            Position3DX4 = new Point3D(Input[0] + moveType.DeltaX, Input[1] + Input[4] + moveType.DeltaY, Input[2] + Input[5] + moveType.DeltaZ);
            AppConstants.LftPolygonP.Add(PointX4); AppConstants.BttmPolygonP.Add(PointX4); AppConstants.BckPolygonP.Add(PointX4);
            TargetPointX3 = new Point(tX_Xzadek, tY_Yzadek); AppConstants.LftPolygonP.Add(PointX3); AppConstants.BckPolygonP.Add(PointX3);
            TargetPointY4 = new Point(tX_Xzadek + Input[3], tY_Yzadek + Input[4]); AppConstants.RghtPolygonP.Add(PointY4); AppConstants.BttmPolygonP.Add(PointY4);
            TargetPointY3 = new Point(tX_Xzadek + Input[3], tY_Yzadek); AppConstants.RghtPolygonP.Add(PointY3); AppConstants.TopPolygonP.Add(PointY3); AppConstants.TopPolygonP.Add(PointX3); AppConstants.BckPolygonP.Add(PointY3); AppConstants.BckPolygonP.Add(PointY4);

            // moveDuration also becomes the divisor of the per-tick step, so a larger value gives
            // a slower move.
            moveTickDuration = moveDuration;
            // The box is added on each call, with no check for an earlier entry.
            AppState.Canvas.Movement.Add(this);
            isMoving = true;
            // Starting the ticker only when it is not enabled leaves a timer that is already
            // running untouched.
            if (!AppState.Ticker.Enabled)
                AppState.Ticker.Start();
        }
        /// <summary>
        /// Moves the stored face arrays in screen space. Each tick shifts every point of VsblSides
        /// by the gap between TargetPointX2 and PointX2 divided by the ticks left, then counts
        /// down. At zero it copies all eight target corners into the corner fields and clears
        /// isMoving.
        /// </summary>
        public void Ticker_Tick()
        {
            if (moveTickDuration > 0)
            {
                // Integer division truncates toward zero: a gap of 10 with 100 ticks left gives a
                // step of 0, and with 5 ticks left a step of 2.
                int xMoveX = (TargetPointX2.X - PointX2.X) / moveTickDuration; int yMoveY = (TargetPointX2.Y - PointX2.Y) / moveTickDuration;
                foreach (Point[] sd in VsblSides)
                {
                    for (int z = 0; z < sd.Length; z++)
                    {
                        // The arrays in VsblSides are the ToArray copies, so the shift lands in
                        // those arrays in place. The corner fields change only when the count
                        // reaches zero.
                        sd[z].X += xMoveX; sd[z].Y += yMoveY;
                    }
                }
                moveTickDuration--;
            }
            else
            {
                // The snap copies all eight target corners into the corner fields; VsblSides keeps
                // the arrays as they were last shifted.
                PointX2.X = TargetPointX2.X; PointX2.Y = TargetPointX2.Y; PointY2.X = TargetPointY2.X; PointY2.Y = TargetPointY2.Y; PointY1.X = TargetPointY1.X; PointY1.Y = TargetPointY1.Y; PointX1.X = TargetPointX1.X; PointX1.Y = TargetPointX1.Y;
                PointX4.X = TargetPointX4.X; PointX4.Y = TargetPointX4.Y; PointY4.X = TargetPointY4.X; PointY4.Y = TargetPointY4.Y; PointY3.X = TargetPointY3.X; PointY3.Y = TargetPointY3.Y; PointX3.X = TargetPointX3.X; PointX3.Y = TargetPointX3.Y;
                isMoving = false;
            }
        }
        /// <summary>
        /// Plays one frame of a 3D move. It steps Position3D toward TargetPosition3D and rebuilds
        /// the eight corners and six faces from it. It then refreshes the info text, writes the
        /// position into Input through PdateMe and, when the canvas flags are on, reruns the
        /// intersection and combine passes. With no ticks left it snaps to the target, rebuilds
        /// once more and clears isMoving.
        /// </summary>
        public void Ticker_Tick0()
        {
            if (moveTickDuration > 0)
            {
                // Each axis moves by the remaining gap divided by the ticks left, truncated toward
                // zero. A gap of 4 over 100 ticks gives 0 until 4 ticks remain, then 1 per tick
                // (4/4, 3/3, 2/2, 1/1), arriving on the last tick. A negative gap behaves the same
                // way in the other direction.
                int xMoveX = (TargetPosition3D.X - Position3D.X) / moveTickDuration; int yMoveY = (TargetPosition3D.Y - Position3D.Y) / moveTickDuration; int zMoveZ = (TargetPosition3D.Z - Position3D.Z) / moveTickDuration;

                Position3D.X += xMoveX;
                Position3D.Y += yMoveY;
                Position3D.Z += zMoveZ;

                // The shared lists are cleared and refilled in the order CreateMe uses. VsblSides
                // and InvsblSides are emptied so they hold only this frame's faces.
                AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear();

                InvsblSides.Clear(); VsblSides.Clear();

                // Unlike CreateMe's FlatZ * 0.75, the projection here divides z by FltZ, so
                // Position3D (100, 50, 40) with FltZ 2 puts PointX1 at (120, 70).
                int tX_Xangl = Position3D.X + Position3D.Z / AppConstants.FltZ, tY_Yangl = Position3D.Y + Position3D.Z / AppConstants.FltZ;
                PointX1 = new Point(tX_Xangl, tY_Yangl);
                AppConstants.LftPolygonP.Add(PointX1); AppConstants.TopPolygonP.Add(PointX1); AppConstants.FrntPolygonP.Add(PointX1);
                PointY1 = new Point(tX_Xangl + Input[3], tY_Yangl); AppConstants.RghtPolygonP.Add(PointY1); AppConstants.TopPolygonP.Add(PointY1); AppConstants.FrntPolygonP.Add(PointY1);
                PointY2 = new Point(tX_Xangl + Input[3], tY_Yangl + Input[4]); AppConstants.RghtPolygonP.Add(PointY2); AppConstants.BttmPolygonP.Add(PointY2); AppConstants.FrntPolygonP.Add(PointY2);
                PointX2 = new Point(tX_Xangl, tY_Yangl + Input[4]); AppConstants.LftPolygonP.Add(PointX2); AppConstants.BttmPolygonP.Add(PointX2); AppConstants.FrntPolygonP.Add(PointX2);

                int tX_Xzadek, tY_Yzadek;
                tX_Xzadek = Position3D.X + Position3D.Z / AppConstants.FltZ + Input[5] / AppConstants.FltZ; tY_Yzadek = Position3D.Y + Position3D.Z / AppConstants.FltZ + Input[5] / AppConstants.FltZ;
                PointX4 = new Point(tX_Xzadek, tY_Yzadek + Input[4]); AppConstants.LftPolygonP.Add(PointX4); AppConstants.BttmPolygonP.Add(PointX4); AppConstants.BckPolygonP.Add(PointX4);
                PointX3 = new Point(tX_Xzadek, tY_Yzadek); AppConstants.LftPolygonP.Add(PointX3); AppConstants.BckPolygonP.Add(PointX3);
                PointY4 = new Point(tX_Xzadek + Input[3], tY_Yzadek + Input[4]); AppConstants.RghtPolygonP.Add(PointY4); AppConstants.BttmPolygonP.Add(PointY4);
                PointY3 = new Point(tX_Xzadek + Input[3], tY_Yzadek); AppConstants.RghtPolygonP.Add(PointY3); AppConstants.TopPolygonP.Add(PointY3); AppConstants.TopPolygonP.Add(PointX3); AppConstants.BckPolygonP.Add(PointY3); AppConstants.BckPolygonP.Add(PointY4);

                int[] loclPrsm = new int[3] { Input[0], Input[1], Input[2] };
                int[] whdPrsm = new int[3] { Input[3], Input[4], Input[5] };
                PrsmTxt0.Text = "Size:[ " + whdPrsm[0].ToString() + ";" + whdPrsm[1].ToString() + ";" + whdPrsm[2].ToString() + " ]" + Environment.NewLine +
                "Location:[ " + loclPrsm[0].ToString() + ";" + loclPrsm[1].ToString() + ";" + loclPrsm[2].ToString() + " ]" + Environment.NewLine +
                "X1-3D:[ " + Position3D.X.ToString() + "; " + Position3D.Y.ToString() + "; " + Position3D.Z.ToString() + " ]" + Environment.NewLine;
                // VluesIso is shared, so it shows the text of whichever box ticked last.
                AppConstants.VluesIso.Text = PrsmTxt0.Text; AppConstants.VluesIso.Invalidate();

                VsblSides.Add(AppConstants.RghtPolygonP.ToArray()); InvsblSides.Add(AppConstants.TopPolygonP.ToArray());
                VsblSides.Add(AppConstants.FrntPolygonP.ToArray()); InvsblSides.Add(AppConstants.LftPolygonP.ToArray());
                VsblSides.Add(AppConstants.BttmPolygonP.ToArray()); InvsblSides.Add(AppConstants.BckPolygonP.ToArray());
                // PdateMe copies the stepped Position3D into a new Input array before the canvas
                // passes below run, so those passes read this frame's start.
                PdateMe();
                // The canvas's intersection and combine passes run on every tick while their flags
                // are set, not only at the end of a move.
                if (AppState.Canvas.FncIntersect) AppState.Canvas.IntrsctPrsms();
                if (AppState.Canvas.CombineFunction) AppState.Canvas.CombinePrisms();

                moveTickDuration--;
            }
            else
            {
                // With the step rule above, the last step already lands on the target because it
                // divides the gap by 1. This snap also covers a move started with moveDuration 0
                // or less, which skips stepping altogether.
                Position3D.X = TargetPosition3D.X;
                Position3D.Y = TargetPosition3D.Y;
                Position3D.Z = TargetPosition3D.Z;

                AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear();

                InvsblSides.Clear(); VsblSides.Clear();

                int tX_Xangl = Position3D.X + Position3D.Z / AppConstants.FltZ, tY_Yangl = Position3D.Y + Position3D.Z / AppConstants.FltZ;
                PointX1 = new Point(tX_Xangl, tY_Yangl);
                AppConstants.LftPolygonP.Add(PointX1); AppConstants.TopPolygonP.Add(PointX1); AppConstants.FrntPolygonP.Add(PointX1);
                PointY1 = new Point(tX_Xangl + Input[3], tY_Yangl); AppConstants.RghtPolygonP.Add(PointY1); AppConstants.TopPolygonP.Add(PointY1); AppConstants.FrntPolygonP.Add(PointY1);
                PointY2 = new Point(tX_Xangl + Input[3], tY_Yangl + Input[4]); AppConstants.RghtPolygonP.Add(PointY2); AppConstants.BttmPolygonP.Add(PointY2); AppConstants.FrntPolygonP.Add(PointY2);
                PointX2 = new Point(tX_Xangl, tY_Yangl + Input[4]); AppConstants.LftPolygonP.Add(PointX2); AppConstants.BttmPolygonP.Add(PointX2); AppConstants.FrntPolygonP.Add(PointX2);

                int tX_Xzadek, tY_Yzadek;
                tX_Xzadek = Position3D.X + Position3D.Z / AppConstants.FltZ + Input[5] / AppConstants.FltZ; tY_Yzadek = Position3D.Y + Position3D.Z / AppConstants.FltZ + Input[5] / AppConstants.FltZ;
                PointX4 = new Point(tX_Xzadek, tY_Yzadek + Input[4]); AppConstants.LftPolygonP.Add(PointX4); AppConstants.BttmPolygonP.Add(PointX4); AppConstants.BckPolygonP.Add(PointX4);
                PointX3 = new Point(tX_Xzadek, tY_Yzadek); AppConstants.LftPolygonP.Add(PointX3); AppConstants.BckPolygonP.Add(PointX3);
                PointY4 = new Point(tX_Xzadek + Input[3], tY_Yzadek + Input[4]); AppConstants.RghtPolygonP.Add(PointY4); AppConstants.BttmPolygonP.Add(PointY4);
                PointY3 = new Point(tX_Xzadek + Input[3], tY_Yzadek); AppConstants.RghtPolygonP.Add(PointY3); AppConstants.TopPolygonP.Add(PointY3); AppConstants.TopPolygonP.Add(PointX3); AppConstants.BckPolygonP.Add(PointY3); AppConstants.BckPolygonP.Add(PointY4);

                int[] loclPrsm = new int[3] { Input[0], Input[1], Input[2] };
                int[] whdPrsm = new int[3] { Input[3], Input[4], Input[5] };
                PrsmTxt0.Text = "Size:[ " + whdPrsm[0].ToString() + ";" + whdPrsm[1].ToString() + ";" + whdPrsm[2].ToString() + " ]" + Environment.NewLine +
                "Location:[ " + loclPrsm[0].ToString() + ";" + loclPrsm[1].ToString() + ";" + loclPrsm[2].ToString() + " ]" + Environment.NewLine +
                "X1-3D:[ " + Position3D.X.ToString() + "; " + Position3D.Y.ToString() + "; " + Position3D.Z.ToString() + " ]" + Environment.NewLine;
                AppConstants.VluesIso.Text = PrsmTxt0.Text; AppConstants.VluesIso.Invalidate();

                VsblSides.Add(AppConstants.RghtPolygonP.ToArray()); InvsblSides.Add(AppConstants.TopPolygonP.ToArray());
                VsblSides.Add(AppConstants.FrntPolygonP.ToArray()); InvsblSides.Add(AppConstants.LftPolygonP.ToArray());
                VsblSides.Add(AppConstants.BttmPolygonP.ToArray()); InvsblSides.Add(AppConstants.BckPolygonP.ToArray());
                PdateMe();
                if (AppState.Canvas.FncIntersect) AppState.Canvas.IntrsctPrsms();
                if (AppState.Canvas.CombineFunction) AppState.Canvas.CombinePrisms();

                isMoving = false;
            }
        }
        /// <summary>
        /// Runs the same steps as Ticker_Tick0, in the same order, with the same snap and rebuild
        /// at the end.
        /// </summary>
        public void Ticker_Tick2()
        {
            if (moveTickDuration > 0)
            {
                int xMoveX = (TargetPosition3D.X - Position3D.X) / moveTickDuration; int yMoveY = (TargetPosition3D.Y - Position3D.Y) / moveTickDuration; int zMoveZ = (TargetPosition3D.Z - Position3D.Z) / moveTickDuration;

                Position3D.X += xMoveX;
                Position3D.Y += yMoveY;
                Position3D.Z += zMoveZ;

                AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear();

                InvsblSides.Clear(); VsblSides.Clear();

                int tX_Xangl = Position3D.X + Position3D.Z / AppConstants.FltZ, tY_Yangl = Position3D.Y + Position3D.Z / AppConstants.FltZ;
                PointX1 = new Point(tX_Xangl, tY_Yangl);
                AppConstants.LftPolygonP.Add(PointX1); AppConstants.TopPolygonP.Add(PointX1); AppConstants.FrntPolygonP.Add(PointX1);
                PointY1 = new Point(tX_Xangl + Input[3], tY_Yangl); AppConstants.RghtPolygonP.Add(PointY1); AppConstants.TopPolygonP.Add(PointY1); AppConstants.FrntPolygonP.Add(PointY1);
                PointY2 = new Point(tX_Xangl + Input[3], tY_Yangl + Input[4]); AppConstants.RghtPolygonP.Add(PointY2); AppConstants.BttmPolygonP.Add(PointY2); AppConstants.FrntPolygonP.Add(PointY2);
                PointX2 = new Point(tX_Xangl, tY_Yangl + Input[4]); AppConstants.LftPolygonP.Add(PointX2); AppConstants.BttmPolygonP.Add(PointX2); AppConstants.FrntPolygonP.Add(PointX2);

                int tX_Xzadek, tY_Yzadek;
                tX_Xzadek = Position3D.X + Position3D.Z / AppConstants.FltZ + Input[5] / AppConstants.FltZ; tY_Yzadek = Position3D.Y + Position3D.Z / AppConstants.FltZ + Input[5] / AppConstants.FltZ;
                PointX4 = new Point(tX_Xzadek, tY_Yzadek + Input[4]); AppConstants.LftPolygonP.Add(PointX4); AppConstants.BttmPolygonP.Add(PointX4); AppConstants.BckPolygonP.Add(PointX4);
                PointX3 = new Point(tX_Xzadek, tY_Yzadek); AppConstants.LftPolygonP.Add(PointX3); AppConstants.BckPolygonP.Add(PointX3);
                PointY4 = new Point(tX_Xzadek + Input[3], tY_Yzadek + Input[4]); AppConstants.RghtPolygonP.Add(PointY4); AppConstants.BttmPolygonP.Add(PointY4);
                PointY3 = new Point(tX_Xzadek + Input[3], tY_Yzadek); AppConstants.RghtPolygonP.Add(PointY3); AppConstants.TopPolygonP.Add(PointY3); AppConstants.TopPolygonP.Add(PointX3); AppConstants.BckPolygonP.Add(PointY3); AppConstants.BckPolygonP.Add(PointY4);

                int[] loclPrsm = new int[3] { Input[0], Input[1], Input[2] };
                int[] whdPrsm = new int[3] { Input[3], Input[4], Input[5] };
                PrsmTxt0.Text = "Size:[ " + whdPrsm[0].ToString() + ";" + whdPrsm[1].ToString() + ";" + whdPrsm[2].ToString() + " ]" + Environment.NewLine +
                "Location:[ " + loclPrsm[0].ToString() + ";" + loclPrsm[1].ToString() + ";" + loclPrsm[2].ToString() + " ]" + Environment.NewLine +
                "X1-3D:[ " + Position3D.X.ToString() + "; " + Position3D.Y.ToString() + "; " + Position3D.Z.ToString() + " ]" + Environment.NewLine;
                AppConstants.VluesIso.Text = PrsmTxt0.Text; AppConstants.VluesIso.Invalidate();

                VsblSides.Add(AppConstants.RghtPolygonP.ToArray()); InvsblSides.Add(AppConstants.TopPolygonP.ToArray());
                VsblSides.Add(AppConstants.FrntPolygonP.ToArray()); InvsblSides.Add(AppConstants.LftPolygonP.ToArray());
                VsblSides.Add(AppConstants.BttmPolygonP.ToArray()); InvsblSides.Add(AppConstants.BckPolygonP.ToArray());
                PdateMe();
                if (AppState.Canvas.FncIntersect) AppState.Canvas.IntrsctPrsms();
                if (AppState.Canvas.CombineFunction) AppState.Canvas.CombinePrisms();

                moveTickDuration--;
            }
            else
            {
                Position3D.X = TargetPosition3D.X;
                Position3D.Y = TargetPosition3D.Y;
                Position3D.Z = TargetPosition3D.Z;

                AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear();

                InvsblSides.Clear(); VsblSides.Clear();

                int tX_Xangl = Position3D.X + Position3D.Z / AppConstants.FltZ, tY_Yangl = Position3D.Y + Position3D.Z / AppConstants.FltZ;
                PointX1 = new Point(tX_Xangl, tY_Yangl);
                AppConstants.LftPolygonP.Add(PointX1); AppConstants.TopPolygonP.Add(PointX1); AppConstants.FrntPolygonP.Add(PointX1);
                PointY1 = new Point(tX_Xangl + Input[3], tY_Yangl); AppConstants.RghtPolygonP.Add(PointY1); AppConstants.TopPolygonP.Add(PointY1); AppConstants.FrntPolygonP.Add(PointY1);
                PointY2 = new Point(tX_Xangl + Input[3], tY_Yangl + Input[4]); AppConstants.RghtPolygonP.Add(PointY2); AppConstants.BttmPolygonP.Add(PointY2); AppConstants.FrntPolygonP.Add(PointY2);
                PointX2 = new Point(tX_Xangl, tY_Yangl + Input[4]); AppConstants.LftPolygonP.Add(PointX2); AppConstants.BttmPolygonP.Add(PointX2); AppConstants.FrntPolygonP.Add(PointX2);

                int tX_Xzadek, tY_Yzadek;
                tX_Xzadek = Position3D.X + Position3D.Z / AppConstants.FltZ + Input[5] / AppConstants.FltZ; tY_Yzadek = Position3D.Y + Position3D.Z / AppConstants.FltZ + Input[5] / AppConstants.FltZ;
                PointX4 = new Point(tX_Xzadek, tY_Yzadek + Input[4]); AppConstants.LftPolygonP.Add(PointX4); AppConstants.BttmPolygonP.Add(PointX4); AppConstants.BckPolygonP.Add(PointX4);
                PointX3 = new Point(tX_Xzadek, tY_Yzadek); AppConstants.LftPolygonP.Add(PointX3); AppConstants.BckPolygonP.Add(PointX3);
                PointY4 = new Point(tX_Xzadek + Input[3], tY_Yzadek + Input[4]); AppConstants.RghtPolygonP.Add(PointY4); AppConstants.BttmPolygonP.Add(PointY4);
                PointY3 = new Point(tX_Xzadek + Input[3], tY_Yzadek); AppConstants.RghtPolygonP.Add(PointY3); AppConstants.TopPolygonP.Add(PointY3); AppConstants.TopPolygonP.Add(PointX3); AppConstants.BckPolygonP.Add(PointY3); AppConstants.BckPolygonP.Add(PointY4);

                int[] loclPrsm = new int[3] { Input[0], Input[1], Input[2] };
                int[] whdPrsm = new int[3] { Input[3], Input[4], Input[5] };
                PrsmTxt0.Text = "Size:[ " + whdPrsm[0].ToString() + ";" + whdPrsm[1].ToString() + ";" + whdPrsm[2].ToString() + " ]" + Environment.NewLine +
                "Location:[ " + loclPrsm[0].ToString() + ";" + loclPrsm[1].ToString() + ";" + loclPrsm[2].ToString() + " ]" + Environment.NewLine +
                "X1-3D:[ " + Position3D.X.ToString() + "; " + Position3D.Y.ToString() + "; " + Position3D.Z.ToString() + " ]" + Environment.NewLine;
                AppConstants.VluesIso.Text = PrsmTxt0.Text; AppConstants.VluesIso.Invalidate();

                VsblSides.Add(AppConstants.RghtPolygonP.ToArray()); InvsblSides.Add(AppConstants.TopPolygonP.ToArray());
                VsblSides.Add(AppConstants.FrntPolygonP.ToArray()); InvsblSides.Add(AppConstants.LftPolygonP.ToArray());
                VsblSides.Add(AppConstants.BttmPolygonP.ToArray()); InvsblSides.Add(AppConstants.BckPolygonP.ToArray());
                PdateMe();
                if (AppState.Canvas.FncIntersect) AppState.Canvas.IntrsctPrsms();
                if (AppState.Canvas.CombineFunction) AppState.Canvas.CombinePrisms();

                isMoving = false;
            }
        }
        /// <summary>
        /// Makes Position3D the start of a new Input array that keeps the current sizes, then
        /// rewrites the info text and mirrors it on VluesIso. A new array is allocated rather than
        /// written into, so arrays shared with StrtInput or with boxes built by new Prism(Input)
        /// keep their old values.
        /// </summary>
        public void PdateMe()
        {
            Point3D pTmp = Position3D;
            // Position3D (104, 54, 44) with sizes {100, 50, 40} gives Input {104, 54, 44, 100, 50,
            // 40}.
            int[] inptPrsm = new int[6] { Position3D.X, Position3D.Y, Position3D.Z, Input[3], Input[4], Input[5] }; Input = inptPrsm;
            int[] loclPrsm = new int[3] { pTmp.X, pTmp.Y, pTmp.Z }, whdPrsm = new int[3] { Input[3], Input[4], Input[5] };
            PrsmTxt0.Text = "Size:[ " + whdPrsm[0].ToString() + ";" + whdPrsm[1].ToString() + ";" + whdPrsm[2].ToString() + " ]" + Environment.NewLine +
                            "Location:[ " + loclPrsm[0].ToString() + ";" + loclPrsm[1].ToString() + ";" + loclPrsm[2].ToString() + " ]" + Environment.NewLine +
                            "X1-3D:[ " + Position3D.X.ToString() + "; " + Position3D.Y.ToString() + "; " + Position3D.Z.ToString() + " ]" + Environment.NewLine;
            AppConstants.VluesIso.Text = PrsmTxt0.Text; AppConstants.VluesIso.Invalidate();
        }
        /// <summary>
        /// Puts the box back at its construction values. Input becomes the StrtInput array, and the
        /// corners and faces are rebuilt from StartPosition3D with the same projection the ticks
        /// use. Position3D and TargetPosition3D are left as they are.
        /// </summary>
        public void ResetToStart()
        {
            // Input and StrtInput are the same array again, and a later PdateMe replaces Input
            // without touching that array.
            Input = StrtInput;
            AppConstants.LftPolygonP.Clear(); AppConstants.RghtPolygonP.Clear(); AppConstants.TopPolygonP.Clear(); AppConstants.BttmPolygonP.Clear(); AppConstants.BckPolygonP.Clear(); AppConstants.FrntPolygonP.Clear();

            InvsblSides.Clear();
            VsblSides.Clear();

            // StartPosition3D (100, 50, 40) with FltZ 2 puts the front top-left corner at (120,
            // 70). The back rectangle adds depth / FltZ, so a depth of 30 puts PointX3 at (135,
            // 85).
            int iL = StartPosition3D.X + StartPosition3D.Z / AppConstants.FltZ, iT = StartPosition3D.Y + StartPosition3D.Z / AppConstants.FltZ;
            PointX1 = new Point(iL, iT);
            AppConstants.LftPolygonP.Add(PointX1); AppConstants.TopPolygonP.Add(PointX1); AppConstants.FrntPolygonP.Add(PointX1);
            PointY1 = new Point(iL + Input[3], iT); AppConstants.RghtPolygonP.Add(PointY1); AppConstants.TopPolygonP.Add(PointY1); AppConstants.FrntPolygonP.Add(PointY1);
            PointY2 = new Point(iL + Input[3], iT + Input[4]); AppConstants.RghtPolygonP.Add(PointY2); AppConstants.BttmPolygonP.Add(PointY2); AppConstants.FrntPolygonP.Add(PointY2);
            PointX2 = new Point(iL, iT + Input[4]); AppConstants.LftPolygonP.Add(PointX2); AppConstants.BttmPolygonP.Add(PointX2); AppConstants.FrntPolygonP.Add(PointX2);


            int iL2, iT2;
            iL2 = StartPosition3D.X + StartPosition3D.Z / AppConstants.FltZ + Input[5] / AppConstants.FltZ; iT2 = StartPosition3D.Y + StartPosition3D.Z / AppConstants.FltZ + Input[5] / AppConstants.FltZ;
            PointX4 = new Point(iL2, iT2 + Input[4]); AppConstants.LftPolygonP.Add(PointX4); AppConstants.BttmPolygonP.Add(PointX4); AppConstants.BckPolygonP.Add(PointX4);
            PointX3 = new Point(iL2, iT2); AppConstants.LftPolygonP.Add(PointX3); AppConstants.BckPolygonP.Add(PointX3);
            PointY4 = new Point(iL2 + Input[3], iT2 + Input[4]); AppConstants.RghtPolygonP.Add(PointY4); AppConstants.BttmPolygonP.Add(PointY4);
            PointY3 = new Point(iL2 + Input[3], iT2); AppConstants.RghtPolygonP.Add(PointY3); AppConstants.TopPolygonP.Add(PointY3); AppConstants.TopPolygonP.Add(PointX3); AppConstants.BckPolygonP.Add(PointY3); AppConstants.BckPolygonP.Add(PointY4);


            int[] loclPrsm = new int[3] { Input[0], Input[1], Input[2] };
            int[] whdPrsm = new int[3] { Input[3], Input[4], Input[5] };
            PrsmTxt0.Text = "Size:[ " + whdPrsm[0].ToString() + ";" + whdPrsm[1].ToString() + ";" + whdPrsm[2].ToString() + " ]" + Environment.NewLine +
            "Location:[ " + loclPrsm[0].ToString() + ";" + loclPrsm[1].ToString() + ";" + loclPrsm[2].ToString() + " ]" + Environment.NewLine +
            "X1-3D:[ " + Position3D.X.ToString() + "; " + Position3D.Y.ToString() + "; " + Position3D.Z.ToString() + " ]" + Environment.NewLine;
            AppConstants.VluesIso.Text = PrsmTxt0.Text; AppConstants.VluesIso.Invalidate();

            // The faces are stored in the same order as in CreateMe: right, front and bottom in
            // VsblSides, and top, left and back in InvsblSides.
            VsblSides.Add(AppConstants.RghtPolygonP.ToArray()); InvsblSides.Add(AppConstants.TopPolygonP.ToArray());
            VsblSides.Add(AppConstants.FrntPolygonP.ToArray()); InvsblSides.Add(AppConstants.LftPolygonP.ToArray());
            VsblSides.Add(AppConstants.BttmPolygonP.ToArray()); InvsblSides.Add(AppConstants.BckPolygonP.ToArray());
        }
    }
}

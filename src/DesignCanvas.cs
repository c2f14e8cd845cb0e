/*
 * Paints one of several views chosen by the Axis string: a ruler line with ticks for "Y" or "X", a
 * small axis cross, outlines of 2D result rectangles, boxes and prisms in projected 3D, or a test
 * 3D view. It also computes pairwise intersections, unions and differences in two settings. For
 * the 2D rectangles in AppConstants.PcBR, each result becomes a DrawResultPanel child with corner
 * labels. For the 3D prisms in AppConstants.MPrisms, the results go into AppConstants lists that
 * the "Rslt3D" paint then draws. Animated moves are stepped by Tick handlers that the paint code
 * hooks onto the shared AppState.Ticker, and each tick ends in Refresh, which paints again.
 * Dragging with the left button moves the whole canvas inside FrontPanel, clamped to its edges,
 * and the LocationChanged handler maps the new position back onto the scroll bars as a 0-100
 * percentage.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;

namespace Rectangles
{
    public class DesignCanvas : Panel
    {
        /// <summary>
        /// Static, so one set of four labels is shared by every DesignCanvas. Each 2D result loop
        /// below retexts and moves these same four objects, so after a loop they show the corners
        /// of the last rectangle it handled.
        /// </summary>
        public static Label X1Label = new Label();
        public static Label X2Label = new Label();
        public static Label Y1Label = new Label();
        public static Label Y2Label = new Label();

        /// <summary>
        /// Static flag that the three 2D result methods set to true. Nothing in this class sets it
        /// back to false, so once raised it stays raised for later calls on any canvas. The else
        /// branches that show the single-rectangle message run only while it is still false.
        /// </summary>
        public static bool DrwRec = false;

        public Point ResultX1, ResultX2, ResultY1, ResultY2, ResultX3, ResultX4, ResultY3, ResultY4;

        public List<Point> KvadrPointsCnvrted = new List<Point>();

        
        //Edge selection
        public Point TopLeftCorner,BottomLeftCorner,TopRightCorner,BottomRightCorner;

        /// <summary>
        /// Colour picked once in InitializeDesign from a new Random. Red lies in 50-254, green in
        /// 0-254 and blue in 25-254, because the upper bound of Random.Next is exclusive. The
        /// three-argument FromArgb leaves alpha at 255.
        /// </summary>
        public Color orntCross;
        /// <summary>
        /// Chosen view for the Paint handler, compared with "Y", "X", "Crss", "Rslt2D", "Rslt3D",
        /// "Tst3D", "Clnt", "D2" and "D3". Any other value, null included, matches no case and
        /// paints nothing beyond the background. The prism operations set it to "Rslt3D"
        /// themselves.
        /// </summary>
        public string Axis;
        //2D
        public Size SquareSize;
        public Point SquareLocation;
        /// <summary>
        /// Written together by MyClrInvrt: both hold the RGB inverse of the colour passed in, with
        /// that colour's alpha kept.
        /// </summary>
        public Color ClrInver, DsgnFrColor;

        /// <summary>
        /// Layer switches read by the "Rslt3D" and "Tst3D" box drawing: a box's own edges, its sub
        /// boxes, its overlaps (Pruniky) and its enclosing boxes (Conjunctions). Each layer is
        /// drawn only while its switch is true.
        /// </summary>
        public bool MainBlockSwitch = true;
        public bool SubBlockSwitch = true;
        public bool IntersectSwitch = true;
        public bool ConjuctionSwitch = true;

        /// <summary>
        /// Boxes drawn by the 3D paints and paired by IntersectBlocks and PrIntrsctBlocks. List
        /// order decides drawing order, so later boxes paint over earlier ones.
        /// </summary>
        public List<Kvadr> Kvadry = new List<Kvadr>();
        /// <summary>
        /// Canvas-wide overlap boxes, filled only by PrIntrsctBlocks. IntersectBlocks empties this
        /// list but keeps its overlaps on each box instead, and the paints draw those per-box
        /// lists.
        /// </summary>
        public List<Kvadr> Pruniky = new List<Kvadr>();
        /// <summary>
        /// Boxes being animated. BoxTick and TestBoxTick step each one on every tick and drop it
        /// once its isMoving is false, stopping the shared ticker when the list runs empty.
        /// </summary>
        public List<Kvadr> Pohyby = new List<Kvadr>();
        public List<Kvadr> SubKvadry = new List<Kvadr>();

        /// <summary>
        /// Rebuilt by RsltDrawIso on every paint that has 3D results, from pairs of difference
        /// prisms that share a coordinate; see the grouping loops there.
        /// </summary>
        public List<Prism> SortedByY = new List<Prism>();
        public List<Prism> SortedByX = new List<Prism>();
        /// <summary>
        /// Prisms being animated, stepped by PrismTick in the same way that Pohyby is stepped for
        /// boxes.
        /// </summary>
        public List<Prism> Movement = new List<Prism>();

        public List<Prism> SubPrismy = new List<Prism>();
        
        public List<Prism> PrnkPrismy = new List<Prism>();

		/// <summary>
		/// Receives each overlap prism built by DifferencePrisms. This class adds to it but does
		/// not clear or read it.
		/// </summary>
		public List<Prism> IntersectedPrisms = new List<Prism>();

        /// <summary>
        /// Read by the "Tst3D" paint. RenderRequested allows one full draw of prisms and boxes and
        /// is cleared at the end of that draw. ShowTestDrawing redraws the prisms on every paint
        /// while it is set. The prism operations clear both flags before building results.
        /// </summary>
        public bool ShowTestDrawing = false;
        public bool RenderRequested = false;
        public bool NoneFnc = true;
        public bool FncDiffr = false;
        public bool FncIntersect = false;
        public bool CombineFunction = false;

        /// <summary>
        /// BoxDrawing, with PrismDrawing further down, chooses whether the 3D paints draw boxes and
        /// prisms. Boxes start off and prisms start on.
        /// </summary>
        public bool BoxDrawing = false;
        // The Tick handlers that the paints put on the shared ticker; each paint takes its earlier
        // one off before it adds its own.
        EventHandler BoxTick, PrismTick, TestBoxTick;
        public bool PrismDrawing = true;

        /// <summary>
        /// Area, width and height of the result rectangle handled last by a 2D result method. For a
        /// 40 by 25 overlap, YXmySpace is 1000, the figure written into the panel text as px2.
        /// </summary>
        public int YXmySpace = 0;
        public int ResultWidth = 0;
        public int ResultHeight = 0;

        /// <summary>
        /// Their Value is kept as a 0-100 percentage of how far the canvas has moved, written by
        /// the LocationChanged handler. ScrollHorizontally and ScrollVertically turn such a
        /// percentage back into a position.
        /// </summary>
        public VScrollBar VScrBar = new VScrollBar();
        public HScrollBar HScrBar = new HScrollBar();

        /// <summary>
        /// Reference point that each drawing helper sets for itself before use. RsltDrawIso and
        /// TstDraw3D overwrite it with each result prism's x and y, so after a paint it holds
        /// values from the last prism drawn.
        /// </summary>
        public Point OriginPoint = new Point();// Y aand X position, displacement

        /// <summary>
        /// Font for the axis letters and the "+" corner markers. MeasureString with this font gives
        /// each glyph's size so that it can be centred on a point.
        /// </summary>
        public Font myFont = new Font("Cambria", 15, FontStyle.Bold);
        /// <summary>
        /// Hooks the Paint handler first and then runs InitializeDesign. The handler only reads
        /// fields, so Axis, the switches and the lists can be set after construction and take
        /// effect at the next paint.
        /// </summary>
        public DesignCanvas(string axe)
        {
            // Runs on every repaint and dispatches on Axis. Only the "Rslt3D" and "Tst3D" branches
            // draw inline; each other value calls one helper, which wraps its transforms in
            // graphics containers.
            Paint += (sender, e) => {//GRAPHICS, PAINT, DRAW

                switch (Axis)
                {
                    case "Y"://YDraw and TickD Lines
                        YDraw(e.Graphics);
                        break;

                    case "X"://XDraw and TicsD Lines
                        XDraw(e.Graphics);
                        break;
                    case "Crss"://Cross Marker
                        CrssDraw(e.Graphics);
                        break;
                    case "Rslt2D":
                        RsltDraw2D(e.Graphics);
                        break;
                    case "Rslt3D":

                        // Gives the dash-dot pattern to the thin pens used for hidden edges before
                        // any line is drawn. The pens are fields, so the style also stays set for
                        // later paints and for the "Tst3D" branch.
                        DashedForePen.DashStyle = DashStyle.DashDot;
                        DashedForePen.DashStyle = DashStyle.DashDot;
                        DashedPrunikPen.DashStyle = DashStyle.DashDot;
                        DashedForePen.DashStyle = DashStyle.DashDot;
                        DashedPrunikPen.DashStyle = DashStyle.DashDot;

                        /////////////////////////Kvadry
                        if (BoxDrawing)//setting
                        {
                            // Each "Rslt3D" paint with boxes on sets a 33 ms interval, about 30
                            // ticks a second, and installs a fresh BoxTick. Removing the previous
                            // handler first keeps a single such handler on the ticker however
                            // often this paint runs. This branch never starts the ticker; its
                            // handler only stops it.
                            AppState.Ticker.Interval = 33;
                            AppState.Ticker.Tick -= BoxTick;
                            AppState.Ticker.Tick += BoxTick = (senderf, f) => {
                                // Advances every moving box by one step, then drops those whose
                                // isMoving has turned false. The removal comes after the loop
                                // because a List cannot be changed while foreach walks it.
                                foreach (Kvadr k in Pohyby)
                                {
                                    k.Ticker_Tick();
                                }

                                Pohyby.RemoveAll(q => q.isMoving == false);

                                // When no box is left moving, the ticker stops, but
                                // IntersectBlocks and Refresh below still run once more, so the
                                // final positions get drawn.
                                if (Pohyby.Count == 0)
                                    AppState.Ticker.Stop();

                                // Overlaps and enclosing boxes are recomputed from the new
                                // positions before the repaint, so the drawn Pruniky and
                                // Conjunctions follow the moving boxes.
                                IntersectBlocks();
                                Refresh();
                            };

                            // Draws each box in layers: enclosing boxes, sub boxes, the box's own
                            // edges, then its overlaps, so later layers lie on top. Within a
                            // layer, edges go in the order back, middle, front. An edge marked
                            // Invisible takes the thin dashed pen and every other edge the thick
                            // solid one.
                            foreach (Kvadr k in Kvadry)//drawing
                            {
                                // The pens are recoloured for every box from its CuboidColor with
                                // alpha 80 to 100 out of 255, so the edges stay mostly transparent
                                // and overlapping boxes show through each other.
                                ForePen.Color = Color.FromArgb(95, k.CuboidColor);
                                DashedForePen.Color = Color.FromArgb(85, k.CuboidColor);
                                SelectedPen.Color = Color.FromArgb(100, k.CuboidColor);
                                DashedSelectedPen.Color = Color.FromArgb(100, k.CuboidColor);
                                SubKvadrPen.Color = Color.FromArgb(95, k.CuboidColor);
                                DashedSubKvadrPen.Color = Color.FromArgb(80, k.CuboidColor);
                                // Stores the RGB inverse of this box's colour in DsgnFrColor,
                                // which the two conjunction pens on the next lines take up.
                                // Enclosing boxes therefore contrast with the box they are listed
                                // under.
                                MyClrInvrt(Color.FromArgb(90, k.CuboidColor));
                                ConjunctionPen.Color = Color.FromArgb(100, DsgnFrColor);
                                DashedConjunctionPen.Color = Color.FromArgb(90, DsgnFrColor);
                                // The inner FromArgb alpha is replaced by the outer one, so the
                                // overlap pens are BackgroundColor at alpha 95 for solid edges and
                                // alpha 90 for dashed edges.
                                PrunikPen.Color = Color.FromArgb(95, Color.FromArgb(90, BackgroundColor));
                                DashedPrunikPen.Color = Color.FromArgb(90, Color.FromArgb(90, BackgroundColor));


                                // Enclosing boxes are drawn in the conjunction pens whatever the
                                // box's selection. IntersectBlocks lists each pair's enclosing box
                                // under both boxes of the pair, so it is drawn twice, once per
                                // owner.
                                if (ConjuctionSwitch)
                                {
                                    foreach (Kvadr c in k.Conjunctions)
                                    {
                                        foreach (Cara ln in c.BackLines)
                                            if (ln.Invisible)
                                            {
                                                e.Graphics.DrawLine(DashedConjunctionPen, ln.Start.To2d, ln.End.To2d);
                                            }
                                            else
                                            {
                                                e.Graphics.DrawLine(ConjunctionPen, ln.Start.To2d, ln.End.To2d);
                                            }

                                        foreach (Cara ln in c.MiddleLines)
                                            if (ln.Invisible)
                                            {
                                                e.Graphics.DrawLine(DashedConjunctionPen, ln.Start.To2d, ln.End.To2d);

                                            }
                                            else
                                            {
                                                e.Graphics.DrawLine(ConjunctionPen, ln.Start.To2d, ln.End.To2d);
                                            }
                                            

                                        foreach (Cara ln in c.FrontLines)
                                            if (ln.Invisible)
                                            {
                                                e.Graphics.DrawLine(DashedConjunctionPen, ln.Start.To2d, ln.End.To2d);
                                            }
                                            else {
                                               e.Graphics.DrawLine(ConjunctionPen, ln.Start.To2d, ln.End.To2d);
                                            }
                                    }

                                }

                                // Sub boxes take the selected pens whenever their parent box is
                                // selected, so a selection highlights the whole group.
                                if (SubBlockSwitch)
                                {
                                    foreach (Kvadr ks in k.SubKvadry)
                                    {
                                        foreach (Cara sln in ks.BackLines)
                                            if (sln.Invisible)
                                            {
                                                if (k.Selected)
                                                    e.Graphics.DrawLine(DashedSelectedPen, sln.Start.To2d, sln.End.To2d);
                                                else
                                                    e.Graphics.DrawLine(DashedSubKvadrPen, sln.Start.To2d, sln.End.To2d);
                                            }
                                            else
                                            {
                                                if (k.Selected)
                                                    e.Graphics.DrawLine(SelectedPen, sln.Start.To2d, sln.End.To2d);
                                                else
                                                    e.Graphics.DrawLine(SubKvadrPen, sln.Start.To2d, sln.End.To2d);
                                            }

                                        foreach (Cara sln in ks.MiddleLines)
                                            if (sln.Invisible)
                                            {
                                                if (k.Selected)
                                                    e.Graphics.DrawLine(DashedSelectedPen, sln.Start.To2d, sln.End.To2d);
                                                else
                                                    e.Graphics.DrawLine(DashedSubKvadrPen, sln.Start.To2d, sln.End.To2d);
                                            }
                                            else
                                            {
                                                if (k.Selected)
                                                    e.Graphics.DrawLine(SelectedPen, sln.Start.To2d, sln.End.To2d);
                                                else
                                                    e.Graphics.DrawLine(SubKvadrPen, sln.Start.To2d, sln.End.To2d);
                                            }

                                        foreach (Cara sln in ks.FrontLines)
                                            if (sln.Invisible)
                                            {
                                                if (k.Selected)
                                                    e.Graphics.DrawLine(DashedSelectedPen, sln.Start.To2d, sln.End.To2d);
                                                else
                                                    e.Graphics.DrawLine(DashedSubKvadrPen, sln.Start.To2d, sln.End.To2d);
                                            }
                                            else
                                            {
                                                if (k.Selected)
                                                    e.Graphics.DrawLine(SelectedPen, sln.Start.To2d, sln.End.To2d);
                                                else
                                                    e.Graphics.DrawLine(SubKvadrPen, sln.Start.To2d, sln.End.To2d);
                                            }
                                    }
                                }
                                // The box's own twelve-edge outline: selected boxes use the pink
                                // selection pens and all others use the fore pens in their own
                                // colour.
                                if (MainBlockSwitch)
                                {
                                    foreach (Cara ln in k.BackLines)
                                        if (ln.Invisible)
                                        {
                                            if (k.Selected)
                                                e.Graphics.DrawLine(DashedSelectedPen, ln.Start.To2d, ln.End.To2d);
                                            else
                                                e.Graphics.DrawLine(DashedForePen, ln.Start.To2d, ln.End.To2d);
                                        }
                                        else
                                        {
                                            if (k.Selected)
                                                e.Graphics.DrawLine(SelectedPen, ln.Start.To2d, ln.End.To2d);
                                            else
                                                e.Graphics.DrawLine(ForePen, ln.Start.To2d, ln.End.To2d);
                                        }

                                    foreach (Cara ln in k.MiddleLines)
                                        if (ln.Invisible)
                                        {
                                            if (k.Selected)
                                                e.Graphics.DrawLine(DashedSelectedPen, ln.Start.To2d, ln.End.To2d);
                                            else
                                                e.Graphics.DrawLine(DashedForePen, ln.Start.To2d, ln.End.To2d);
                                        }
                                        else
                                        {
                                            if (k.Selected)
                                                e.Graphics.DrawLine(SelectedPen, ln.Start.To2d, ln.End.To2d);
                                            else
                                                e.Graphics.DrawLine(ForePen, ln.Start.To2d, ln.End.To2d);
                                        }

                                    foreach (Cara ln in k.FrontLines)
                                        if (ln.Invisible)
                                        {
                                            if (k.Selected)
                                                e.Graphics.DrawLine(DashedSelectedPen, ln.Start.To2d, ln.End.To2d);
                                            else
                                                e.Graphics.DrawLine(DashedForePen, ln.Start.To2d, ln.End.To2d);
                                        }
                                        else
                                        {
                                            if (k.Selected)
                                                e.Graphics.DrawLine(SelectedPen, ln.Start.To2d, ln.End.To2d);
                                            else
                                                e.Graphics.DrawLine(ForePen, ln.Start.To2d, ln.End.To2d);
                                        }
                                }



                                // Overlap boxes are drawn in the background-coloured pens, which
                                // partly hides the edges where two boxes meet. Each overlap object
                                // is listed under both boxes of its pair, so it is stroked twice.
                                if (IntersectSwitch)
                                {
                                    foreach (Kvadr p in k.Pruniky)
                                    {
                                        foreach (Cara ln in p.BackLines)
                                        {
                                            if (ln.Invisible)
                                            {
                                                e.Graphics.DrawLine(DashedPrunikPen, ln.Start.To2d, ln.End.To2d);
                                            }
                                            else
                                            {
                                                e.Graphics.DrawLine(PrunikPen, ln.Start.To2d, ln.End.To2d);
                                            }
                                        }


                                        foreach (Cara ln in p.MiddleLines)
                                        {
                                            if (ln.Invisible)
                                            {
                                                e.Graphics.DrawLine(DashedPrunikPen, ln.Start.To2d, ln.End.To2d);
                                            }
                                            else
                                            {
                                                e.Graphics.DrawLine(PrunikPen, ln.Start.To2d, ln.End.To2d);
                                            }
                                        }

                                        foreach (Cara ln in p.FrontLines)
                                        {
                                            if (ln.Invisible)
                                            {
                                                e.Graphics.DrawLine(DashedPrunikPen, ln.Start.To2d, ln.End.To2d);
                                            }
                                            else
                                            {
                                                e.Graphics.DrawLine(PrunikPen, ln.Start.To2d, ln.End.To2d);
                                            }
                                        }
                                    }
                                }

                            }

                            // Boxes in AppConstants.CmbnKvadrs3D are drawn after the whole of
                            // Kvadry, so they lie on top. Only their own edges are drawn, never
                            // sub boxes, overlaps or enclosing boxes.
                            foreach (Kvadr k in AppConstants.CmbnKvadrs3D)//drawing
                            {
                                ForePen.Color = Color.FromArgb(95, k.CuboidColor);
                                DashedForePen.Color = Color.FromArgb(85, k.CuboidColor);
                                SelectedPen.Color = Color.FromArgb(100, k.CuboidColor);
                                DashedSelectedPen.Color = Color.FromArgb(100, k.CuboidColor);
                                SubKvadrPen.Color = Color.FromArgb(95, k.CuboidColor);
                                DashedSubKvadrPen.Color = Color.FromArgb(80, k.CuboidColor);
                                MyClrInvrt(Color.FromArgb(90, k.CuboidColor));
                                ConjunctionPen.Color = Color.FromArgb(100, DsgnFrColor);
                                DashedConjunctionPen.Color = Color.FromArgb(90, DsgnFrColor);
                                PrunikPen.Color = Color.FromArgb(95, Color.FromArgb(90, BackgroundColor));
                                DashedPrunikPen.Color = Color.FromArgb(90, Color.FromArgb(90, BackgroundColor));

                                if (MainBlockSwitch)
                                {
                                    foreach (Cara ln in k.BackLines)
                                        if (ln.Invisible)
                                        {
                                            if (k.Selected)
                                                e.Graphics.DrawLine(DashedSelectedPen, ln.Start.To2d, ln.End.To2d);
                                            else
                                                e.Graphics.DrawLine(DashedForePen, ln.Start.To2d, ln.End.To2d);
                                        }
                                        else
                                        {
                                            if (k.Selected)
                                                e.Graphics.DrawLine(SelectedPen, ln.Start.To2d, ln.End.To2d);
                                            else
                                                e.Graphics.DrawLine(ForePen, ln.Start.To2d, ln.End.To2d);
                                        }

                                    foreach (Cara ln in k.MiddleLines)
                                        if (ln.Invisible)
                                        {
                                            if (k.Selected)
                                                e.Graphics.DrawLine(DashedSelectedPen, ln.Start.To2d, ln.End.To2d);
                                            else
                                                e.Graphics.DrawLine(DashedForePen, ln.Start.To2d, ln.End.To2d);
                                        }
                                        else
                                        {
                                            if (k.Selected)
                                                e.Graphics.DrawLine(SelectedPen, ln.Start.To2d, ln.End.To2d);
                                            else
                                                e.Graphics.DrawLine(ForePen, ln.Start.To2d, ln.End.To2d);
                                        }

                                    foreach (Cara ln in k.FrontLines)
                                        if (ln.Invisible)
                                        {
                                            if (k.Selected)
                                                e.Graphics.DrawLine(DashedSelectedPen, ln.Start.To2d, ln.End.To2d);
                                            else
                                                e.Graphics.DrawLine(DashedForePen, ln.Start.To2d, ln.End.To2d);
                                        }
                                        else
                                        {
                                            if (k.Selected)
                                                e.Graphics.DrawLine(SelectedPen, ln.Start.To2d, ln.End.To2d);
                                            else
                                                e.Graphics.DrawLine(ForePen, ln.Start.To2d, ln.End.To2d);
                                        }
                                }

                                if (MainBlockSwitch == false)
                                {
                                    foreach (Cara ln in k.BackLines)
                                        if (ln.Invisible)
                                        {
                                            if (k.Selected)
                                                e.Graphics.DrawLine(DashedSelectedPen, ln.Start.To2d, ln.Start.To2d);
                                            else
                                                e.Graphics.DrawLine(DashedForePen, ln.Start.To2d, ln.Start.To2d);
                                        }
                                        else
                                        {
                                            if (k.Selected)
                                                e.Graphics.DrawLine(SelectedPen, ln.Start.To2d, ln.Start.To2d);
                                            else
                                                e.Graphics.DrawLine(ForePen, ln.Start.To2d, ln.Start.To2d);
                                        }

                                    foreach (Cara ln in k.MiddleLines)
                                        if (ln.Invisible)
                                        {
                                            if (k.Selected)
                                                e.Graphics.DrawLine(DashedSelectedPen, ln.Start.To2d, ln.Start.To2d);
                                            else
                                                e.Graphics.DrawLine(DashedForePen, ln.Start.To2d, ln.Start.To2d);
                                        }
                                        else
                                        {
                                            if (k.Selected)
                                                e.Graphics.DrawLine(SelectedPen, ln.Start.To2d, ln.Start.To2d);
                                            else
                                                e.Graphics.DrawLine(ForePen, ln.Start.To2d, ln.Start.To2d);
                                        }

                                    foreach (Cara ln in k.FrontLines)
                                        if (ln.Invisible)
                                        {
                                            if (k.Selected)
                                                e.Graphics.DrawLine(DashedSelectedPen, ln.Start.To2d, ln.Start.To2d);
                                            else
                                                e.Graphics.DrawLine(DashedForePen, ln.Start.To2d, ln.Start.To2d);
                                        }
                                        else
                                        {
                                            if (k.Selected)
                                                e.Graphics.DrawLine(SelectedPen, ln.Start.To2d, ln.Start.To2d);
                                            else
                                                e.Graphics.DrawLine(ForePen, ln.Start.To2d, ln.Start.To2d);
                                        }
                                }
                            }
                        }
                        //////////////////////////////////////Prisms

                        if (PrismDrawing)//setting
                        {
                            // Each prism of AppConstants.Sbs gets its own graphics container, so
                            // the flip set up inside it is undone by EndContainer before the next
                            // prism and before RsltDrawIso runs.
                            foreach (Prism f in AppConstants.Sbs)//drawing
                            {
                                GraphicsContainer LOWER = e.Graphics.BeginContainer();
                                Pen myPen = new Pen(Color.Red, 2f);
                                Pen myForePen = new Pen(this.ForeColor, 3f);
                                myForePen.DashPattern = new float[] { 4f, 2f, 1f, 3f };

                                // ScaleTransform(1, -1) followed by TranslateTransform(0, -Height)
                                // turns the y axis upwards with 0 at the bottom edge. Both calls
                                // prepend, so a point first moves down by Height and is then
                                // mirrored, giving screen y = Height - y; a point at y 10 lands 10
                                // pixels above the bottom. Every drawing helper here opens with
                                // the same pair.
                                e.Graphics.ScaleTransform(1, -1);
                                e.Graphics.TranslateTransform(0, 0 - Height);


                                // Visible sides are filled at alpha 60, and a "+" is centred on
                                // each corner by subtracting half of its measured size. The text
                                // is drawn under the flipped transform too, so the glyph comes out
                                // mirrored top to bottom.
                                foreach (Point[] sd in f.VsblSides)
                                {
                                    e.Graphics.FillPolygon(new SolidBrush(Color.FromArgb(60, f.PrismColor)), sd);

                                    foreach (Point p in sd)
                                    {
                                        SizeF s1 = e.Graphics.MeasureString("+", myFont);
                                        e.Graphics.DrawString("+", myFont, new SolidBrush(f.PrismColor), p.X - s1.Width / 2, p.Y - s1.Height / 2);
                                    }
                                }

                                // Outline pens take the prism colour: hidden sides dashed at alpha
                                // 70, visible sides solid. Hidden sides are stroked first so that
                                // the visible outlines paint over them.
                                myPen.Color = f.PrismColor;
                                myForePen.Color = Color.FromArgb(70, f.PrismColor);

                                foreach (Point[] sd in f.InvsblSides)
                                {
                                    e.Graphics.DrawPolygon(myForePen, sd);
                                }
                                foreach (Point[] sd in f.VsblSides)
                                {
                                    e.Graphics.DrawPolygon(myPen, sd);
                                }


                                e.Graphics.EndContainer(LOWER);
                            }

                            // RsltDrawIso runs after the Sbs prisms, so the intersection, union
                            // and difference results are drawn on top of them.
                            RsltDrawIso(e.Graphics);
                        }
                        break;

                    case "Tst3D":
                        // Runs for one paint only: RenderRequested is cleared at the end of this
                        // block, so later paints draw only what ShowTestDrawing below allows until
                        // the flag is set again.
                        if (RenderRequested)
                        {
                            if (PrismDrawing)
                            {
                                // Same swap as BoxTick, but it steps Movement prisms and repaints
                                // without recomputing any overlaps.
                                AppState.Ticker.Interval = 33;
                                AppState.Ticker.Tick -= PrismTick;
                                AppState.Ticker.Tick += PrismTick = (senderf, f) => {
                                    foreach (Prism p in Movement)
                                    {
                                        p.Ticker_Tick();
                                    }

                                    Movement.RemoveAll(q => q.isMoving == false);

                                    if (Movement.Count == 0)
                                        AppState.Ticker.Stop();


                                    Refresh();


                                };

                                // All MPrisms share one container here, so a single EndContainer
                                // undoes the flip after the loop.
                                GraphicsContainer LOWER = e.Graphics.BeginContainer();




                                Pen myPen = new Pen(Color.Red, 2f);
                                Pen myForePen = new Pen(ForeColor, 3f);
                                myForePen.DashPattern = new float[] { 4f, 2f, 1f, 3f };


                                e.Graphics.ScaleTransform(1, -1);
                                e.Graphics.TranslateTransform(0, 0 - Height);




                                // Each prism is filled and outlined in turn, so a later prism in
                                // MPrisms covers an earlier one where they overlap on screen.
                                foreach (Prism f in AppConstants.MPrisms)
                                {

                                    foreach (Point[] sd in f.VsblSides)
                                    {
                                        e.Graphics.FillPolygon(new SolidBrush(Color.FromArgb(60, f.PrismColor)), sd);
                                    }

                                    myPen.Color = f.PrismColor;
                                    myForePen.Color = Color.FromArgb(70, f.PrismColor);

                                    foreach (Point[] sd in f.InvsblSides)
                                    {
                                        e.Graphics.DrawPolygon(myForePen, sd);
                                    }
                                    foreach (Point[] sd in f.VsblSides)
                                    {
                                        e.Graphics.DrawPolygon(myPen, sd);
                                    }
                                }

                                e.Graphics.EndContainer(LOWER);
                            }

                            // Box drawing for the test view. TestBoxTick is the third handler kept
                            // on the shared ticker and is swapped the same way as the other two.
                            if (BoxDrawing)
                            {
                                DashedForePen.DashStyle = DashStyle.DashDot;
                                DashedForePen.DashStyle = DashStyle.DashDot;
                                DashedPrunikPen.DashStyle = DashStyle.DashDot;
                                DashedForePen.DashStyle = DashStyle.DashDot;
                                DashedPrunikPen.DashStyle = DashStyle.DashDot;


                                AppState.Ticker.Interval = 33;
                                AppState.Ticker.Tick -= TestBoxTick;
                                AppState.Ticker.Tick += TestBoxTick = (senderf, f) => {
                                    foreach (Kvadr k in Pohyby)
                                    {
                                        k.Ticker_Tick();
                                    }

                                    Pohyby.RemoveAll(q => q.isMoving == false);

                                    if (Pohyby.Count == 0)
                                        AppState.Ticker.Stop();


                                    Refresh();


                                };


                                /////////////////////////Kvadry


                                foreach (Kvadr k in Kvadry)//drawing
                                {

                                    // Unlike the "Rslt3D" branch, this one colours enclosing boxes
                                    // from the box's own colour and also fills their visible sides
                                    // at alpha 60, so the test view shows solid faces.
                                    if (ConjuctionSwitch)
                                    {
                                        ConjunctionPen.Color = Color.FromArgb(100, k.CuboidColor);
                                        DashedConjunctionPen.Color = Color.FromArgb(80, k.CuboidColor);

                                        foreach (Kvadr c in k.Conjunctions)
                                        {
                                            foreach (Cara ln in c.BackLines)
                                                if (ln.Invisible)
                                                {
                                                    e.Graphics.DrawLine(DashedConjunctionPen, ln.Start.To2d, ln.End.To2d);
                                                }
                                                else
                                                {
                                                    e.Graphics.DrawLine(ConjunctionPen, ln.Start.To2d, ln.End.To2d);
                                                }

                                            foreach (Cara ln in c.MiddleLines)
                                                if (ln.Invisible)
                                                {
                                                    e.Graphics.DrawLine(DashedConjunctionPen, ln.Start.To2d, ln.End.To2d);

                                                }
                                                else
                                                {
                                                    e.Graphics.DrawLine(ConjunctionPen, ln.Start.To2d, ln.End.To2d);
                                                }


                                            foreach (Cara ln in c.FrontLines)
                                                if (ln.Invisible)
                                                {
                                                    e.Graphics.DrawLine(DashedConjunctionPen, ln.Start.To2d, ln.End.To2d);
                                                }
                                                else
                                                {
                                                    e.Graphics.DrawLine(ConjunctionPen, ln.Start.To2d, ln.End.To2d);
                                                }



                                            // Each visible side is held as 3D points. To2d
                                            // projects every corner to a screen point, and the
                                            // resulting polygon is filled.
                                            foreach (Point3d[] pn in c.VsblSides)
                                            {
                                                List<Point> VsblPts = new List<Point>();
                                                foreach (Point3d p in pn)
                                                {
                                                    Point v = p.To2d;
                                                    VsblPts.Add(v);
                                                }
                                                e.Graphics.FillPolygon(new SolidBrush(Color.FromArgb(60, k.CuboidColor)), VsblPts.ToArray());
                                            }
                                        }
                                    }


                                    // Sub boxes here set only the solid sub-box pen from the box
                                    // colour at alpha 90. The dashed and selected pens keep
                                    // whatever colour the last recolouring left.
                                    if (SubBlockSwitch)
                                    {
                                        SubKvadrPen.Color = Color.FromArgb(90, k.CuboidColor);
                                        foreach (Kvadr ks in k.SubKvadry)
                                        {
                                            foreach (Cara sln in ks.BackLines)
                                                if (sln.Invisible)
                                                {
                                                    if (k.Selected)
                                                        e.Graphics.DrawLine(DashedSelectedPen, sln.Start.To2d, sln.End.To2d);
                                                    else
                                                        e.Graphics.DrawLine(DashedSubKvadrPen, sln.Start.To2d, sln.End.To2d);
                                                }
                                                else
                                                {
                                                    if (k.Selected)
                                                        e.Graphics.DrawLine(SelectedPen, sln.Start.To2d, sln.End.To2d);
                                                    else
                                                        e.Graphics.DrawLine(SubKvadrPen, sln.Start.To2d, sln.End.To2d);
                                                }

                                            foreach (Cara sln in ks.MiddleLines)
                                                if (sln.Invisible)
                                                {
                                                    if (k.Selected)
                                                        e.Graphics.DrawLine(DashedSelectedPen, sln.Start.To2d, sln.End.To2d);
                                                    else
                                                        e.Graphics.DrawLine(DashedSubKvadrPen, sln.Start.To2d, sln.End.To2d);
                                                }
                                                else
                                                {
                                                    if (k.Selected)
                                                        e.Graphics.DrawLine(SelectedPen, sln.Start.To2d, sln.End.To2d);
                                                    else
                                                        e.Graphics.DrawLine(SubKvadrPen, sln.Start.To2d, sln.End.To2d);
                                                }

                                            foreach (Cara sln in ks.FrontLines)
                                                if (sln.Invisible)
                                                {
                                                    if (k.Selected)
                                                        e.Graphics.DrawLine(DashedSelectedPen, sln.Start.To2d, sln.End.To2d);
                                                    else
                                                        e.Graphics.DrawLine(DashedSubKvadrPen, sln.Start.To2d, sln.End.To2d);
                                                }
                                                else
                                                {
                                                    if (k.Selected)
                                                        e.Graphics.DrawLine(SelectedPen, sln.Start.To2d, sln.End.To2d);
                                                    else
                                                        e.Graphics.DrawLine(SubKvadrPen, sln.Start.To2d, sln.End.To2d);
                                                }

                                            foreach (Point3d[] pn in ks.VsblSides)
                                            {
                                                List<Point> VsblPts = new List<Point>();
                                                foreach (Point3d p in pn)
                                                {
                                                    Point v = p.To2d;
                                                    VsblPts.Add(v);
                                                }
                                                e.Graphics.FillPolygon(new SolidBrush(Color.FromArgb(60, k.CuboidColor)), VsblPts.ToArray());
                                            }
                                        }
                                    }
                                    // The main outline and the face fill both follow the box's own
                                    // colour. The fill comes after the edges, so it tints the
                                    // lines lying under the visible faces.
                                    if (MainBlockSwitch)
                                    {
                                        ForePen.Color = Color.FromArgb(100, k.CuboidColor);
                                        DashedForePen.Color = Color.FromArgb(85, k.CuboidColor);
                                        foreach (Cara ln in k.BackLines)
                                            if (ln.Invisible)
                                            {
                                                if (k.Selected)
                                                    e.Graphics.DrawLine(DashedSelectedPen, ln.Start.To2d, ln.End.To2d);
                                                else
                                                    e.Graphics.DrawLine(DashedForePen, ln.Start.To2d, ln.End.To2d);
                                            }
                                            else
                                            {
                                                if (k.Selected)
                                                    e.Graphics.DrawLine(SelectedPen, ln.Start.To2d, ln.End.To2d);
                                                else
                                                    e.Graphics.DrawLine(ForePen, ln.Start.To2d, ln.End.To2d);
                                            }

                                        foreach (Cara ln in k.MiddleLines)
                                            if (ln.Invisible)
                                            {
                                                if (k.Selected)
                                                    e.Graphics.DrawLine(DashedSelectedPen, ln.Start.To2d, ln.End.To2d);
                                                else
                                                    e.Graphics.DrawLine(DashedForePen, ln.Start.To2d, ln.End.To2d);
                                            }
                                            else
                                            {
                                                if (k.Selected)
                                                    e.Graphics.DrawLine(SelectedPen, ln.Start.To2d, ln.End.To2d);
                                                else
                                                    e.Graphics.DrawLine(ForePen, ln.Start.To2d, ln.End.To2d);
                                            }

                                        foreach (Cara ln in k.FrontLines)
                                            if (ln.Invisible)
                                            {
                                                if (k.Selected)
                                                    e.Graphics.DrawLine(DashedSelectedPen, ln.Start.To2d, ln.End.To2d);
                                                else
                                                    e.Graphics.DrawLine(DashedForePen, ln.Start.To2d, ln.End.To2d);
                                            }
                                            else
                                            {
                                                if (k.Selected)
                                                    e.Graphics.DrawLine(SelectedPen, ln.Start.To2d, ln.End.To2d);
                                                else
                                                    e.Graphics.DrawLine(ForePen, ln.Start.To2d, ln.End.To2d);
                                            }

                                        foreach (Point3d[] pn in k.VsblSides)
                                        {
                                            List<Point> VsblPts = new List<Point>();
                                            foreach (Point3d p in pn)
                                            {
                                                Point v = p.To2d;
                                                VsblPts.Add(v);
                                            }
                                            e.Graphics.FillPolygon(new SolidBrush(Color.FromArgb(60, k.CuboidColor)), VsblPts.ToArray());
                                        }
                                    }

                                    // Overlap edges use BackgroundColor at alpha 90, while the
                                    // faces of each overlap are filled in the owning box's colour.
                                    if (IntersectSwitch)
                                    {
                                        PrunikPen.Color = Color.FromArgb(90, BackgroundColor);
                                        DashedPrunikPen.Color = Color.FromArgb(90, BackgroundColor);

                                        foreach (Kvadr p in k.Pruniky)
                                        {
                                            foreach (Cara ln in p.BackLines)
                                            {
                                                if (ln.Invisible)
                                                {
                                                    e.Graphics.DrawLine(DashedPrunikPen, ln.Start.To2d, ln.End.To2d);
                                                }
                                                else
                                                {
                                                    e.Graphics.DrawLine(PrunikPen, ln.Start.To2d, ln.End.To2d);
                                                }
                                            }


                                            foreach (Cara ln in p.MiddleLines)
                                            {
                                                if (ln.Invisible)
                                                {
                                                    e.Graphics.DrawLine(DashedPrunikPen, ln.Start.To2d, ln.End.To2d);
                                                }
                                                else
                                                {
                                                    e.Graphics.DrawLine(PrunikPen, ln.Start.To2d, ln.End.To2d);
                                                }
                                            }

                                            foreach (Cara ln in p.FrontLines)
                                            {
                                                if (ln.Invisible)
                                                {
                                                    e.Graphics.DrawLine(DashedPrunikPen, ln.Start.To2d, ln.End.To2d);
                                                }
                                                else
                                                {
                                                    e.Graphics.DrawLine(PrunikPen, ln.Start.To2d, ln.End.To2d);
                                                }
                                            }

                                            foreach (Point3d[] pn in p.VsblSides)
                                            {
                                                List<Point> VsblPts = new List<Point>();
                                                foreach (Point3d pt in pn)
                                                {
                                                    Point v = pt.To2d;
                                                    VsblPts.Add(v);
                                                }
                                                e.Graphics.FillPolygon(new SolidBrush(Color.FromArgb(60, k.CuboidColor)), VsblPts.ToArray());
                                            }
                                        }
                                    }
                                }
                            }
                            // Clearing the request here ties the full test draw to one paint per
                            // request, even though the Tick handlers keep calling Refresh.
                            RenderRequested = false;
                        }

                        // The test prisms are drawn on every paint while the flag is set, with the
                        // Graphics of that paint; the moves are stepped by their own Tick handlers.
                        if (ShowTestDrawing)
                        {
                            // Same prism loop as the block above, but with no Tick handler
                            // attached, so it only repeats the last computed positions.
                            if (PrismDrawing)
                            {
                                    GraphicsContainer LOWER = e.Graphics.BeginContainer();





                                    Pen myPen = new Pen(Color.Red, 2f);
                                    Pen myForePen = new Pen(ForeColor, 3f);
                                    myForePen.DashPattern = new float[] { 4f, 2f, 1f, 3f };



                                    e.Graphics.ScaleTransform(1, -1);
                                    e.Graphics.TranslateTransform(0, 0 - Height);




                                    foreach (Prism prsm in AppConstants.MPrisms)
                                    {

                                        foreach (Point[] sd in prsm.VsblSides)
                                        {
                                            e.Graphics.FillPolygon(new SolidBrush(Color.FromArgb(60, prsm.PrismColor)), sd);
                                        }

                                        myPen.Color = prsm.PrismColor;
                                        myForePen.Color = Color.FromArgb(70, prsm.PrismColor);

                                        foreach (Point[] sd in prsm.InvsblSides)
                                        {
                                            e.Graphics.DrawPolygon(myForePen, sd);
                                        }
                                        foreach (Point[] sd in prsm.VsblSides)
                                        {
                                            e.Graphics.DrawPolygon(myPen, sd);
                                        }
                                    }

                                    e.Graphics.EndContainer(LOWER);
                            }
                        }
                        break;

                    // "Clnt", "D2" and "D3" call helpers whose bodies are empty, so those views
                    // show only the background colour.
                    case "Clnt":
                        ClntDraw(e.Graphics);
                        break;
                    case "D2":
                        D2Draw(e.Graphics);

                        break;
                    case "D3":
                        D3Draw(e.Graphics);

                        break;
                }
            };
            
            // Runs after the Paint handler is attached, so a repaint triggered during set-up
            // already goes through the dispatcher.
            InitializeDesign();
        }

        public void InitializeDesign()
        {
            // Paints into an off-screen buffer first, which keeps the 33 ms animation refreshes
            // from flickering.
            DoubleBuffered = true;

            Random RndClr = new Random();
            Color RndColor;

            // Each call to InitializeDesign creates a new Random, so the cross colour is picked
            // afresh on each call.
            RndColor = Color.FromArgb(RndClr.Next(50, 255), RndClr.Next(0, 255), RndClr.Next(25, 255));
            orntCross = RndColor;

            BackColor = Color.Indigo;

            Location = new Point(0, 0);

            // A 6000 by 6000 canvas. FrontPanel is given this same size below, and while the two
            // sizes match, the LocationChanged handler hides both scroll bars.
            Size = new Size(6000, 6000);
            BorderStyle = BorderStyle.None;

            ////////////MOUSE EVENT HANDLERS//////////////

            MouseDown += (sender, e) => {
                // Reads the static Control.MouseButtons, meaning the buttons held at this moment,
                // rather than e.Button. If two buttons are held, the value is a combination and
                // matches neither case.
                switch (MouseButtons)
                {
                    case MouseButtons.Left:
                        // Records the press point in canvas coordinates and marks a drag as
                        // started. MouseMove reads both values.
                        AppConstants.MouseDownLoc = e.Location;
                        AppConstants.MouseIsDown = true;
                        break;

                    case MouseButtons.Right:
                        // Each Dispose sits in its own try, so a failure on the first, such as a
                        // null field, still lets the second run. Exceptions are swallowed.
                        try { AppConstants.justTwo.Dispose(); } catch (Exception) { }
                        try { AppConstants.justOne.Dispose(); } catch (Exception) { }
                        break;
                }
            };

            MouseMove += (sender, e) => {

                // The offset is measured from the press point in canvas coordinates. Because the
                // canvas moves by that offset, the press point is back under the cursor
                // afterwards. For example, a press at (100,100) followed by a move to (110,95)
                // shifts the canvas by (10,-5), and the cursor is again at (100,100).
                if (AppConstants.MouseIsDown)
                    switch (MouseButtons)
                    {
                        case MouseButtons.Left:
                            AppConstants.MoveEventArgs args = new AppConstants.MoveEventArgs(
                                e.Location.X - AppConstants.MouseDownLoc.X,
                                e.Location.Y - AppConstants.MouseDownLoc.Y);
                            ReceiveMove(args);
                            break;
                    }
            };

            // Ends a drag whichever button is released.
            MouseUp += (sender, e) => {
                AppConstants.MouseIsDown = false;
            };

            ////////////MOUSE EVENT HANDLERS//////////////

            LocationChanged += (sender, e) => {
                // When the widths match, the bar is hidden, which also keeps the division below
                // from dividing by zero.
                if (FrontPanel.Width == Width)
                {
                    HScrBar.Hide();
                }
                else
                {
                    HScrBar.Show();
                    // When the canvas is wider than FrontPanel, Left runs from 0 down to
                    // FrontPanel.Width - Width, so two negatives give a positive share. With
                    // FrontPanel 1000 wide and Left at -2500, this is 100 * -2500 / -5000 = 50.
                    // The clamp keeps Value inside the bar's range, since a value outside that
                    // range makes the setter throw.
                    int percent = 100 * Left / (FrontPanel.Width - Width);
                    if (percent < 0) percent = 0;
                    if (percent > 100) percent = 100;
                    HScrBar.Value = percent;
                }

                // Same mapping for the vertical bar, using Top and the heights.
                if (FrontPanel.Height == Height)
                {
                    VScrBar.Hide();
                }
                else
                {
                    VScrBar.Show();
                    int percent = 100 * Top / (FrontPanel.Height - Height);
                    if (percent < 0) percent = 0;
                    if (percent > 100) percent = 100;
                    VScrBar.Value = percent;
                }
            };
            BringToFront();

            // Makes FrontPanel the same size as the canvas. ReceiveMove and the scroll mapping
            // measure the canvas position against FrontPanel's size.
            FrontPanel.Size = Size;

            FrontPanel.MouseHover += (sender, e) => {
                ToolTip tp = new ToolTip();
            };

        }
        /// <summary>
        /// XOR with 0xFFFFFF flips the red, green and blue bytes and leaves alpha untouched.
        /// Turquoise, 255 alpha with RGB (64,224,208), becomes (191,31,47) at the same alpha.
        /// </summary>
        public void MyClrInvrt(Color cl)
        {
            ClrInver = Color.FromArgb(cl.ToArgb() ^ 0xFFFFFF);
            DsgnFrColor = ClrInver;
        }


        /// <summary>
        /// Builds intersection results for the rectangles in AppConstants.PcBR. Every overlapping
        /// pair adds its overlap to a cut-out list for splitting. Unless it is a duplicate or a
        /// whole rectangle, the overlap also becomes a turquoise DrawResultPanel with corner labels
        /// and a square marker. RstImpLists then empties the working lists.
        /// </summary>
        public void RcIntrsctPure()
        {

            List<System.Drawing.Rectangle> IsctGts = new List<System.Drawing.Rectangle>();

            // Visits each unordered pair once, because j starts after sq: 3 rectangles give the
            // pairs 0-1, 0-2 and 1-2. With fewer than two rectangles, neither loop body runs.
            for (int sq = 0; sq < AppConstants.PcBR.Count - 1; sq++)
                for (int j = sq + 1; j < AppConstants.PcBR.Count; j++)
                {

                    // Bounds is each rectangle's position and size in this canvas's client
                    // coordinates, so the results use the same coordinates as the controls they
                    // come from.
                    System.Drawing.Rectangle inListSquads = AppConstants.PcBR[sq].Bounds;//2
                    System.Drawing.Rectangle inListSquadsMore = AppConstants.PcBR[j].Bounds;//3

                    // Rectangle.IntersectsWith uses strict comparisons, so two rectangles that
                    // only share an edge do not count as overlapping.
                    if (inListSquads.IntersectsWith(inListSquadsMore))
                    {
                        // Rectangle.Intersect keeps the shared area: (0,0,100,50) and
                        // (60,20,100,50) give (60,20,40,30).
                        System.Drawing.Rectangle rc = System.Drawing.Rectangle.Intersect(
                            inListSquads, inListSquadsMore);

                        // Every overlap is kept here for the splitting pass below, including the
                        // ones that the next test keeps out of the result list.
                        IsctGts.Add(rc);

                        // An overlap is not listed as a result when its size equals either
                        // rectangle's size, which happens only when one rectangle lies wholly
                        // inside the other, or when an equal rectangle is already listed. The
                        // single | evaluates all three tests.
                        if (rc.Size == inListSquads.Size | rc.Size == inListSquadsMore.Size | AppConstants.RcIntersect.Contains(rc))
                        { }
                        else
                        {
                            AppConstants.RcIntersect.Add(rc);
                        }

                        DrwRec = true;
                    }


                }
            // The array returned by each rectangle's Subtract, given every overlap found above, is
            // appended to that rectangle's RcSplits. RstImpLists empties those lists again at the
            // end.
            for (int hj = 0; hj < AppConstants.PcBR.Count; hj++)
            {
                System.Drawing.Rectangle[] TrmTrSq = AppConstants.PcBR[hj].Subtract(IsctGts.ToArray());//3

                foreach (System.Drawing.Rectangle item in TrmTrSq)
                {
                    AppConstants.PcBR[hj].RcSplits.Add(item);
                }
            }
            DrwRec = true;

            if (DrwRec)
            {
                // Turns each listed overlap into a panel. The four corner fields, the area fields
                // and the square fields are overwritten on every pass, so after the loop they
                // describe the last overlap.
                foreach (System.Drawing.Rectangle intrsct in AppConstants.RcIntersect)
                {
                    //Edge points intrsct;
                    TopLeftCorner = new Point(intrsct.Left, intrsct.Top);
                    TopRightCorner = new Point(intrsct.Right, intrsct.Top);
                    BottomLeftCorner = new Point(intrsct.Left, intrsct.Bottom);
                    BottomRightCorner = new Point(intrsct.Right, intrsct.Bottom);

                    // For an overlap of 40 by 30 this stores 1200 as the area, 40 as the width and
                    // 30 as the height.
                    YXmySpace = intrsct.Height * intrsct.Width;
                    ResultWidth = intrsct.Width;
                    ResultHeight = intrsct.Height;

                    // The panel is made from the overlap's top-left corner and size. Its
                    // OriginSize and OriLoca then supply the size and location written into its
                    // text.
                    DrawResultPanel pan = new DrawResultPanel(TopLeftCorner, intrsct.Size);

                    pan.BackColor = Color.Turquoise;
                    pan.MyClrInvrt(pan.BackColor);

                    pan.MyClrInvrt(pan.BackColor);

                    // The Czech panel text lists width and height, location, the four corners and
                    // the area in px2. X1 and Y1 name the top-left and top-right corners, and X2
                    // and Y2 the bottom-left and bottom-right.
                    pan.Text = " Velikost: šířka= " + pan.OriginSize.Width.ToString() + ", výška= " + pan.OriginSize.Height.ToString()
                        + Environment.NewLine + " Umístění: " + pan.OriLoca.ToString()
                        + Environment.NewLine + " X1: [" + TopLeftCorner.ToString() + "] Y1: [" + TopRightCorner.ToString() + "]"
                        + Environment.NewLine + " X2: [" + BottomLeftCorner.ToString() + "] Y2: [" + BottomRightCorner.ToString() + "]"
                        + Environment.NewLine + "Obsah: " + YXmySpace.ToString() + " px2";

                    pan.Invalidate();
                    pan.BringToFront();

                    // X1Label is placed left of the top-left corner by subtracting its own width,
                    // and X2Label likewise at the bottom-left. Y1Label sits above the top-right
                    // corner by subtracting its height, and Y2Label at the bottom-right. Each size
                    // is read after AutoSize is set.
                    X1Label.Text = TopLeftCorner.ToString();
                    X1Label.AutoSize = true;
                    X1Label.BringToFront();
                    X1Label.Location = new Point(TopLeftCorner.X - X1Label.Width, intrsct.Top);
                    X2Label.Text = BottomLeftCorner.ToString();
                    X2Label.AutoSize = true;
                    X2Label.BringToFront();
                    X2Label.Location = new Point(BottomLeftCorner.X - X2Label.Width, intrsct.Bottom);
                    Y1Label.Text = TopRightCorner.ToString();
                    Y1Label.AutoSize = true;
                    Y1Label.BringToFront();
                    Y1Label.Location = new Point(intrsct.Right, TopRightCorner.Y - Y1Label.Height);
                    Y2Label.Text = BottomRightCorner.ToString();
                    Y2Label.AutoSize = true;
                    Y2Label.BringToFront();
                    Y2Label.Location = new Point(intrsct.Right, BottomRightCorner.Y);

                    // Adding the panel to this canvas's Controls is what puts it on screen at the
                    // overlap's location.
                    Controls.Add(pan);

                    // The four static labels are added to AllFrZoom again on every pass, so that
                    // list receives the same four objects repeatedly until RstImpLists clears it.
                    AppConstants.AllFrZoom.Add(X1Label);
                    AppConstants.AllFrZoom.Add(X2Label);
                    AppConstants.AllFrZoom.Add(Y1Label);
                    AppConstants.AllFrZoom.Add(Y2Label);
                    AppConstants.AllFrZoom.Add(pan);
                    AppConstants.RslOnly.Add(pan);

                    // Marks a square whose side is the result's shorter side. In a wide result it
                    // ends at the top-right corner: a 40 by 25 panel gives a 25 by 25 square at
                    // (Right - 25, Top). Equal sides take the else branch, where the square covers
                    // the whole panel.
                    if (pan.Width > pan.Height)
                    {
                        SquareSize = new System.Drawing.Size(pan.Height, pan.Height);
                        SquareLocation = new Point(TopRightCorner.X - pan.Height, TopRightCorner.Y);

                        DrawResultPanel Sqr = new DrawResultPanel(SquareLocation, SquareSize);
                        Sqr.BackColor = Color.YellowGreen;
                        Sqr.MyClrInvrt(Sqr.BackColor);
                        Sqr.Text = "pan.Width > pan.Height Size: " + Sqr.Size.ToString() + "Location: " + Sqr.Location.ToString()
                            + Environment.NewLine + " X1: [" + Sqr.Location.ToString() + "] Y1: [" + (Sqr.Right + "," + Sqr.Top).ToString() + "]"
                            + Environment.NewLine + " X2: [" + (Sqr.Left + "," + Sqr.Bottom).ToString() + "] Y2: [" + (Sqr.Right + "," + Sqr.Bottom).ToString() + "]"
                            + Environment.NewLine + "Space: " + YXmySpace.ToString() + " px2";
                        Controls.Add(Sqr);
                        AppConstants.RslOnly.Add(Sqr);
                        Sqr.BringToFront();
                    }
                    else
                    {
                        // In a tall or square result, the square starts at the top-left corner and
                        // its side is the panel width.
                        SquareSize = new System.Drawing.Size(pan.Width, pan.Width);
                        SquareLocation = new Point(TopLeftCorner.X, TopLeftCorner.Y);

                        DrawResultPanel Sqr = new DrawResultPanel(SquareLocation, SquareSize);
                        Sqr.BackColor = Color.LimeGreen;
                        Sqr.MyClrInvrt(Sqr.BackColor);
                        Sqr.Text = "pan.Width < pan.Height Size: " + Sqr.Size.ToString() + "Location: " + Sqr.Location.ToString()
                            + Environment.NewLine + " X1: [" + Sqr.Location.ToString() + "] Y1: [" + (Sqr.Right + "," + Sqr.Top).ToString() + "]"
                            + Environment.NewLine + " X2: [" + (Sqr.Left + "," + Sqr.Bottom).ToString() + "] Y2: [" + (Sqr.Right + "," + Sqr.Bottom).ToString() + "]"
                            + Environment.NewLine + "Space: " + YXmySpace.ToString() + " px2";
                        Controls.Add(Sqr);
                        AppConstants.RslOnly.Add(Sqr);
                        Sqr.BringToFront();
                    }
                }
                // Clears the working lists, so the next call starts from the current rectangles.
                // The panels already added stay on the canvas.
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
        /// Same flow as RcIntrsctPure, but each overlapping pair yields the bounding rectangle of
        /// both, drawn in orange. The pieces left by Subtract are then drawn in each source
        /// rectangle's own colour, and the source rectangles are sent behind the results and
        /// disabled.
        /// </summary>
        public void CombineRectangles()
        {

            List<System.Drawing.Rectangle> IsctGts = new List<System.Drawing.Rectangle>();

            for (int sq = 0; sq < AppConstants.PcBR.Count - 1; sq++)
                for (int j = sq + 1; j < AppConstants.PcBR.Count; j++)
                {

                    System.Drawing.Rectangle inListSquads = AppConstants.PcBR[sq].Bounds;//2
                    System.Drawing.Rectangle inListSquadsMore = AppConstants.PcBR[j].Bounds;//3

                    if (inListSquads.IntersectsWith(inListSquadsMore))
                    {
                        // Rectangle.Union gives the smallest rectangle holding both: (0,0,100,50)
                        // and (60,20,100,50) give (0,0,160,70).
                        System.Drawing.Rectangle rc = System.Drawing.Rectangle.Union(
                            inListSquads, inListSquadsMore);
                        IsctGts.Add(rc);

                        // A union has the same size as one of the pair only when that one already
                        // contains the other, so nested pairs add no new result.
                        if (rc.Size == inListSquads.Size | rc.Size == inListSquadsMore.Size | AppConstants.RcIntersect.Contains(rc))
                        { }
                        else
                        {
                            AppConstants.RcIntersect.Add(rc);
                        }

                        DrwRec = true;
                    }
                }
            // The unions, rather than the overlaps, are passed to each rectangle's Subtract here,
            // and the pieces are kept in RcSplits for the drawing loop below.
            for (int hj = 0; hj < AppConstants.PcBR.Count; hj++)
            {
                System.Drawing.Rectangle[] TrmTrSq = AppConstants.PcBR[hj].Subtract(IsctGts.ToArray());//3
                foreach (System.Drawing.Rectangle item in TrmTrSq)
                {
                    AppConstants.PcBR[hj].RcSplits.Add(item);
                }
            }

            // DrwRec is static and is only ever set to true in this class, so this branch also
            // runs when an earlier call on any canvas found an overlap.
            if (DrwRec)
            {
                foreach (System.Drawing.Rectangle intrsct in AppConstants.RcIntersect)
                {
                    TopLeftCorner = new Point(intrsct.Left, intrsct.Top);
                    TopRightCorner = new Point(intrsct.Right, intrsct.Top);
                    BottomLeftCorner = new Point(intrsct.Left, intrsct.Bottom);
                    BottomRightCorner = new Point(intrsct.Right, intrsct.Bottom);

                    YXmySpace = intrsct.Height * intrsct.Width;
                    ResultWidth = intrsct.Width;
                    ResultHeight = intrsct.Height;

                    DrawResultPanel pan = new DrawResultPanel(TopLeftCorner, intrsct.Size);

                    pan.BackColor = Color.DarkOrange;
                    pan.MyClrInvrt(pan.BackColor);

                    pan.MyClrInvrt(pan.BackColor);

                    pan.Text = " Velikost: šířka= " + pan.OriginSize.Width.ToString() + ", výška= " + pan.OriginSize.Height.ToString()
                        + Environment.NewLine + " Umístění: " + pan.OriLoca.ToString()
                        + Environment.NewLine + " X1: [" + TopLeftCorner.ToString() + "] Y1: [" + TopRightCorner.ToString() + "]"
                        + Environment.NewLine + " X2: [" + BottomLeftCorner.ToString() + "] Y2: [" + BottomRightCorner.ToString() + "]"
                        + Environment.NewLine + "Obsah: " + YXmySpace.ToString() + " px2";

                    pan.Invalidate();
                    pan.BringToFront();

                    X1Label.Text = TopLeftCorner.ToString();
                    X1Label.AutoSize = true;
                    X1Label.BringToFront();
                    X1Label.Location = new Point(TopLeftCorner.X - X1Label.Width, intrsct.Top);
                    X2Label.Text = BottomLeftCorner.ToString();
                    X2Label.AutoSize = true;
                    X2Label.BringToFront();
                    X2Label.Location = new Point(BottomLeftCorner.X - X2Label.Width, intrsct.Bottom);
                    Y1Label.Text = TopRightCorner.ToString();
                    Y1Label.AutoSize = true;
                    Y1Label.BringToFront();
                    Y1Label.Location = new Point(intrsct.Right, TopRightCorner.Y - Y1Label.Height);
                    Y2Label.Text = BottomRightCorner.ToString();
                    Y2Label.AutoSize = true;
                    Y2Label.BringToFront();
                    Y2Label.Location = new Point(intrsct.Right, BottomRightCorner.Y);

                    Controls.Add(pan);

                    AppConstants.AllFrZoom.Add(X1Label);
                    AppConstants.AllFrZoom.Add(X2Label);
                    AppConstants.AllFrZoom.Add(Y1Label);
                    AppConstants.AllFrZoom.Add(Y2Label);
                    // The union panel and the square markers below are shown on the canvas and
                    // listed in RslOnly.
                    AppConstants.RslOnly.Add(pan);

                    if (pan.Width > pan.Height)
                    {
                        SquareSize = new System.Drawing.Size(pan.Height, pan.Height);
                        SquareLocation = new Point(TopRightCorner.X - pan.Height, TopRightCorner.Y);

                        DrawResultPanel Sqr = new DrawResultPanel(SquareLocation, SquareSize);
                        Sqr.BackColor = Color.LightGreen;
                        Sqr.MyClrInvrt(Sqr.BackColor);
                        Sqr.Text = "pan.Width > pan.Height Size: " + Sqr.Size.ToString() + "Location: " + Sqr.Location.ToString()
                            + Environment.NewLine + " X1: [" + Sqr.Location.ToString() + "] Y1: [" + (Sqr.Right + "," + Sqr.Top).ToString() + "]"
                            + Environment.NewLine + " X2: [" + (Sqr.Left + "," + Sqr.Bottom).ToString() + "] Y2: [" + (Sqr.Right + "," + Sqr.Bottom).ToString() + "]"
                            + Environment.NewLine + "Space: " + YXmySpace.ToString() + " px2";
                        Controls.Add(Sqr);
                        AppConstants.RslOnly.Add(Sqr);
                        Sqr.BringToFront();
                    }
                    else
                    {
                        SquareSize = new System.Drawing.Size(pan.Width, pan.Width);
                        SquareLocation = new Point(TopLeftCorner.X, TopLeftCorner.Y);

                        DrawResultPanel Sqr = new DrawResultPanel(SquareLocation, SquareSize);
                        Sqr.BackColor = Color.LimeGreen;
                        Sqr.MyClrInvrt(Sqr.BackColor);
                        Sqr.Text = "pan.Width < pan.Height Size: " + Sqr.Size.ToString() + "Location: " + Sqr.Location.ToString()
                            + Environment.NewLine + " X1: [" + Sqr.Location.ToString() + "] Y1: [" + (Sqr.Right + "," + Sqr.Top).ToString() + "]"
                            + Environment.NewLine + " X2: [" + (Sqr.Left + "," + Sqr.Bottom).ToString() + "] Y2: [" + (Sqr.Right + "," + Sqr.Bottom).ToString() + "]"
                            + Environment.NewLine + "Space: " + YXmySpace.ToString() + " px2";
                        Controls.Add(Sqr);
                        AppConstants.RslOnly.Add(Sqr);
                        Sqr.BringToFront();
                    }


                }

                // Draws the pieces of every source rectangle as panels in that rectangle's
                // BackColor, with the shared labels moved to each piece in turn.
                for (int j = 0; j < AppConstants.PcBR.Count; j++)
                {
                    foreach (System.Drawing.Rectangle DrSpl in AppConstants.PcBR[j].RcSplits)//Work on pcB array for location
                    {
                        TopLeftCorner = new Point(DrSpl.Left, DrSpl.Top);
                        TopRightCorner = new Point(DrSpl.Right, DrSpl.Top);
                        BottomLeftCorner = new Point(DrSpl.Left, DrSpl.Bottom);
                        BottomRightCorner = new Point(DrSpl.Right, DrSpl.Bottom);

                        YXmySpace = DrSpl.Height * DrSpl.Width;
                        ResultWidth = DrSpl.Width;
                        ResultHeight = DrSpl.Height;

                        DrawResultPanel pan = new DrawResultPanel(TopLeftCorner, DrSpl.Size);
                        pan.BackColor = AppConstants.PcBR[j].BackColor;
                        pan.BringToFront();
                        Controls.Add(pan);
                        AppConstants.RslOnly.Add(pan);

                        X1Label.Text = TopLeftCorner.ToString();
                        X1Label.AutoSize = true;
                        X1Label.BringToFront();
                        X1Label.Location = new Point(TopLeftCorner.X - X1Label.Width, DrSpl.Top);
                        X2Label.Text = BottomLeftCorner.ToString();
                        X2Label.AutoSize = true;
                        X2Label.BringToFront();
                        X2Label.Location = new Point(BottomLeftCorner.X - X2Label.Width, DrSpl.Bottom);
                        Y1Label.Text = TopRightCorner.ToString();
                        Y1Label.AutoSize = true;
                        Y1Label.BringToFront();
                        Y1Label.Location = new Point(DrSpl.Right, TopRightCorner.Y - Y1Label.Height);
                        Y2Label.Text = BottomRightCorner.ToString();
                        Y2Label.AutoSize = true;
                        Y2Label.BringToFront();
                        Y2Label.Location = new Point(DrSpl.Right, BottomRightCorner.Y);

                        AppConstants.AllFrZoom.Add(X1Label);
                        AppConstants.AllFrZoom.Add(X2Label);
                        AppConstants.AllFrZoom.Add(Y1Label);
                        AppConstants.AllFrZoom.Add(Y2Label);
                        // After each piece, every source rectangle is sent behind the result
                        // panels and disabled, so it no longer takes mouse input while the results
                        // are shown.
                        foreach (PcBResizable item in AppConstants.PcBR)
                        {
                            item.SendToBack();
                            item.Enabled = false;
                        }
                    }
                }
                RstImpLists();
            }
            else
            {
                // Reached only while DrwRec is still false. Even then, the message appears only
                // when PcBR holds exactly one rectangle.
                if (AppConstants.PcBR.Count == 1)
                {
                    MessageBox.Show("There is no other rectangle to interact with. Please, add one new Rectangle");
                }
            }
            // These clears run on both paths. On the path without overlaps, they are what empties
            // the two lists.
            AppConstants.RcIntersect.Clear();
            AppConstants.MyRecs.Clear();
        }

        /// <summary>
        /// Difference between rectangles: gathers the PcBResizable children of this canvas, draws
        /// each pairwise overlap in azure, and draws the pieces returned by Subtract in their
        /// source colour, disabled. The source rectangles are then sent to the back.
        /// </summary>
        public void RcDiffr()
        {
            // Unlike the other two methods, the source rectangles are found among this canvas's
            // own child controls, so only rectangles placed directly on this canvas take part.
            foreach (Control c in Controls)
            {
                if (c is PcBResizable)
                {
                    // The Contains test keeps each control only once in DsgPcFinded across
                    // repeated calls.
                    if (AppConstants.DsgPcFinded.Contains(c)) { }
                    else
                    {
                        AppConstants.DsgPcFinded.Add((PcBResizable)c);
                    }
                }
            }

            List<System.Drawing.Rectangle> IsctGts = new List<System.Drawing.Rectangle>();

            // The same pairwise walk as in the other methods, over DsgPcFinded instead of PcBR.
            for (int sq = 0; sq < AppConstants.DsgPcFinded.Count - 1; sq++)
                for (int j = sq + 1; j < AppConstants.DsgPcFinded.Count; j++)
                {
                    System.Drawing.Rectangle inListSquads = AppConstants.DsgPcFinded[sq].Bounds;//2
                    System.Drawing.Rectangle inListSquadsMore = AppConstants.DsgPcFinded[j].Bounds;//3

                    if (inListSquads.IntersectsWith(inListSquadsMore))
                    {
                        System.Drawing.Rectangle rc = System.Drawing.Rectangle.Intersect(
                            inListSquads, inListSquadsMore);
                        IsctGts.Add(rc);
                        // Here every overlap is listed, with no size or duplicate test, so a
                        // rectangle lying inside another also gets its own result panel.
                        AppConstants.RcIntersect.Add(rc);
                        DrwRec = true;
                    }
                }

            // Each rectangle's pieces after removing all overlaps are kept in its RcSplits for the
            // piece loop below.
            for (int hj = 0; hj < AppConstants.DsgPcFinded.Count; hj++)
            {
                System.Drawing.Rectangle[] TrmTrSq = AppConstants.DsgPcFinded[hj].Subtract(IsctGts.ToArray());//3
                foreach (System.Drawing.Rectangle item in TrmTrSq)
                {
                    AppConstants.DsgPcFinded[hj].RcSplits.Add(item);
                }
            }

            DrwRec = true;
            if (DrwRec)
            {
                // Builds an azure panel per overlap, with the same text, labels and square sizing
                // as the intersection method.
                foreach (System.Drawing.Rectangle intrsct in AppConstants.RcIntersect)
                {
                    TopLeftCorner = new Point(intrsct.Left, intrsct.Top);
                    TopRightCorner = new Point(intrsct.Right, intrsct.Top);
                    BottomLeftCorner = new Point(intrsct.Left, intrsct.Bottom);
                    BottomRightCorner = new Point(intrsct.Right, intrsct.Bottom);

                    YXmySpace = intrsct.Height * intrsct.Width;
                    ResultWidth = intrsct.Width;
                    ResultHeight = intrsct.Height;

                    DrawResultPanel pan = new DrawResultPanel(TopLeftCorner, intrsct.Size);

                    pan.BackColor = Color.Azure;
                    pan.MyClrInvrt(pan.BackColor);

                    pan.Text = " Velikost: šířka= " + pan.OriginSize.Width.ToString() + ", výška= " + pan.OriginSize.Height.ToString()
                        + Environment.NewLine + " Umístění: " + pan.OriLoca.ToString()
                        + Environment.NewLine + " X1: [" + TopLeftCorner.ToString() + "] Y1: [" + TopRightCorner.ToString() + "]"
                        + Environment.NewLine + " X2: [" + BottomLeftCorner.ToString() + "] Y2: [" + BottomRightCorner.ToString() + "]"
                        + Environment.NewLine + "Obsah: " + YXmySpace.ToString() + " px2";

                    pan.Invalidate();
                    pan.BringToFront();

                    X1Label.Text = TopLeftCorner.ToString();
                    X1Label.AutoSize = true;
                    X1Label.BringToFront();
                    X1Label.Location = new Point(TopLeftCorner.X - X1Label.Width, intrsct.Top);
                    X2Label.Text = BottomLeftCorner.ToString();
                    X2Label.AutoSize = true;
                    X2Label.BringToFront();
                    X2Label.Location = new Point(BottomLeftCorner.X - X2Label.Width, intrsct.Bottom);
                    Y1Label.Text = TopRightCorner.ToString();
                    Y1Label.AutoSize = true;
                    Y1Label.BringToFront();
                    Y1Label.Location = new Point(intrsct.Right, TopRightCorner.Y - Y1Label.Height);
                    Y2Label.Text = BottomRightCorner.ToString();
                    Y2Label.AutoSize = true;
                    Y2Label.BringToFront();
                    Y2Label.Location = new Point(intrsct.Right, BottomRightCorner.Y);

                    AppConstants.AllFrZoom.Add(X1Label);
                    AppConstants.AllFrZoom.Add(X2Label);
                    AppConstants.AllFrZoom.Add(Y1Label);
                    AppConstants.AllFrZoom.Add(Y2Label);
                    AppConstants.AllFrZoom.Add(pan);
                    AppConstants.RslOnly.Add(pan);

                    if (pan.Width > pan.Height)
                    {
                        SquareSize = new System.Drawing.Size(pan.Height, pan.Height);
                        SquareLocation = new Point(TopRightCorner.X - pan.Height, TopRightCorner.Y);

                        DrawResultPanel Sqr = new DrawResultPanel(SquareLocation, SquareSize);
                        Sqr.BackColor = Color.LightGreen;
                        Sqr.MyClrInvrt(Sqr.BackColor);
                        Sqr.Text = "pan.Width > pan.Height Size: " + Sqr.Size.ToString() + "Location: " + Sqr.Location.ToString()
                            + Environment.NewLine + " X1: [" + Sqr.Location.ToString() + "] Y1: [" + (Sqr.Right + "," + Sqr.Top).ToString() + "]"
                            + Environment.NewLine + " X2: [" + (Sqr.Left + "," + Sqr.Bottom).ToString() + "] Y2: [" + (Sqr.Right + "," + Sqr.Bottom).ToString() + "]"
                            + Environment.NewLine + "Space: " + YXmySpace.ToString() + " px2";
                        Sqr.BringToFront();
                    }
                    else
                    {
                        SquareSize = new System.Drawing.Size(pan.Width, pan.Width);
                        SquareLocation = new Point(TopLeftCorner.X, TopLeftCorner.Y);

                        DrawResultPanel Sqr = new DrawResultPanel(SquareLocation, SquareSize);
                        Sqr.BackColor = Color.LimeGreen;
                        Sqr.MyClrInvrt(Sqr.BackColor);
                        Sqr.Text = "pan.Width < pan.Height Size: " + Sqr.Size.ToString() + "Location: " + Sqr.Location.ToString()
                            + Environment.NewLine + " X1: [" + Sqr.Location.ToString() + "] Y1: [" + (Sqr.Right + "," + Sqr.Top).ToString() + "]"
                            + Environment.NewLine + " X2: [" + (Sqr.Left + "," + Sqr.Bottom).ToString() + "] Y2: [" + (Sqr.Right + "," + Sqr.Bottom).ToString() + "]"
                            + Environment.NewLine + "Space: " + YXmySpace.ToString() + " px2";
                        Sqr.BringToFront();
                    }
                }

                // Pieces are drawn per source rectangle. The panels are disabled, so mouse input
                // on them is not handled by the pieces.
                foreach (PcBResizable pc in AppConstants.DsgPcFinded)
                {
                    foreach (System.Drawing.Rectangle DrSpl in pc.RcSplits)
                    {
                        TopLeftCorner = new Point(DrSpl.Left, DrSpl.Top);
                        TopRightCorner = new Point(DrSpl.Right, DrSpl.Top);
                        BottomLeftCorner = new Point(DrSpl.Left, DrSpl.Bottom);
                        BottomRightCorner = new Point(DrSpl.Right, DrSpl.Bottom);

                        YXmySpace = DrSpl.Height * DrSpl.Width;
                        ResultWidth = DrSpl.Width;
                        ResultHeight = DrSpl.Height;

                        DrawResultPanel pan = new DrawResultPanel(TopLeftCorner, DrSpl.Size);
                        pan.BackColor = pc.BackColor;
                        // A disabled panel takes no mouse input, so the piece panels cannot be
                        // selected or dragged.
                        pan.Enabled = false;
                        pan.BringToFront();

                        X1Label.Text = TopLeftCorner.ToString();
                        X1Label.AutoSize = true;
                        X1Label.BringToFront();
                        X1Label.Location = new Point(TopLeftCorner.X - X1Label.Width, DrSpl.Top);
                        X2Label.Text = BottomLeftCorner.ToString();
                        X2Label.AutoSize = true;
                        X2Label.BringToFront();
                        X2Label.Location = new Point(BottomLeftCorner.X - X2Label.Width, DrSpl.Bottom);
                        Y1Label.Text = TopRightCorner.ToString();
                        Y1Label.AutoSize = true;
                        Y1Label.BringToFront();
                        Y1Label.Location = new Point(DrSpl.Right, TopRightCorner.Y - Y1Label.Height);
                        Y2Label.Text = BottomRightCorner.ToString();
                        Y2Label.AutoSize = true;
                        Y2Label.BringToFront();
                        Y2Label.Location = new Point(DrSpl.Right, BottomRightCorner.Y);


                        Controls.Add(pan);

                        AppConstants.AllFrZoom.Add(X1Label);
                        AppConstants.AllFrZoom.Add(X2Label);
                        AppConstants.AllFrZoom.Add(Y1Label);
                        AppConstants.AllFrZoom.Add(Y2Label);
                        AppConstants.AllFrZoom.Add(pan);
                        AppConstants.RslOnly.Add(pan);

                        // Every rectangle of PcBR goes behind the result panels once for each
                        // piece drawn.
                        foreach (PcBResizable item in AppConstants.PcBR)
                        {
                            item.SendToBack();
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


        public void RstImpLists()
        {
            // The intersection and the union leave their pieces on the rectangles of PcBR, so
            // they are emptied there; the difference's DsgPcFinded holds the same rectangles.
            foreach (PcBResizable block in AppConstants.PcBR)
            {
                // The leftover pieces are dropped, so a later Subtract pass does not append to old
                // ones.
                block.RcSplits.Clear();
            }
            // Also drops the selection, the temporary properties and the current rectangle
            // reference, along with the result lists, so no 2D result state carries into the next
            // operation.
            AppConstants.Slctd.Clear();
            AppConstants.TmpProperties.Clear();
            AppConstants.Pc = null;
            AppConstants.AllFrZoom.Clear();
            AppConstants.RcIntersect.Clear();
            AppConstants.DrRsl.Clear();
            AppConstants.MyRsltRecs.Clear();
            AppConstants.MyRecs.Clear();
            AppConstants.MyRecs.Clear();
        }

        /// <summary>
        /// Empties the prism draw list and the intersection, union, difference and
        /// nested-intersection result lists. The other difference lists are cleared by
        /// DifferencePrisms itself.
        /// </summary>
        public void KillLists3D()
        {
            AppConstants.PrismsToDraw.Clear();
            AppConstants.Intrsc3D.Clear();
            AppConstants.CmbnPrsms3D.Clear();
            AppConstants.DifrPrsms3D.Clear();
            AppConstants.Intrsc3DOfIntrsct.Clear();
        }


        /// <summary>
        /// Recomputes, for every pair of boxes, the shared overlap box and the enclosing box, and
        /// stores both on each box of the pair. Every box's PodrizniSe then runs. BoxTick calls
        /// this on each animation step, so the results follow moving boxes.
        /// </summary>
        public void IntersectBlocks()
        {
            //pruniky hru kvadrů
            Pruniky.Clear();
            // Each box's own overlap and enclosing-box lists are emptied first, because the pairs
            // below append to them.
            foreach (Kvadr c in Kvadry)
            {
                // Both per-box lists are emptied for every box before any pair is visited, so a
                // box keeps only the overlaps of the current positions.
                c.Pruniky.Clear(); c.Conjunctions.Clear();
            }
            // Each unordered pair is visited once, because j starts after i.
            for (int i = 0; i < Kvadry.Count - 1; i++)
            {
                for (int j = i + 1; j < Kvadry.Count; j++)
                {
                    Kvadr ifirst = Kvadry[i], isecond = Kvadry[j];
                    bool intrsctX = false, intrsctY = false, intrsctZ = false;

                    // The code treats A as a box's low corner and B, D and E as its far ends along
                    // X, Y and Z. Xlarge is the larger start and XXsmall the smaller end, which
                    // bound the overlap; Xsmall and XXlarge bound the enclosing box. For X spans
                    // 0-10 and 6-20, the overlap is 6-10 and the enclosing span is 0-20.
                    int Xsmall = ifirst.A.X < isecond.A.X ? ifirst.A.X : isecond.A.X;
                    int Xlarge = ifirst.A.X > isecond.A.X ? ifirst.A.X : isecond.A.X;
                    int XXsmall = ifirst.B.X < isecond.B.X ? ifirst.B.X : isecond.B.X;
                    int XXlarge = ifirst.B.X > isecond.B.X ? ifirst.B.X : isecond.B.X;

                    // The <= lets boxes that merely touch count as overlapping, which gives a
                    // zero-thickness overlap.
                    if (Xlarge <= XXsmall)
                        intrsctX = true;

                    // Y uses A.Y to D.Y and follows the same rule as X.
                    int Ysmall = ifirst.A.Y < isecond.A.Y ? ifirst.A.Y : isecond.A.Y;
                    int Ylarge = ifirst.A.Y > isecond.A.Y ? ifirst.A.Y : isecond.A.Y;
                    int YYsmall = ifirst.D.Y < isecond.D.Y ? ifirst.D.Y : isecond.D.Y;
                    int YYlarge = ifirst.D.Y > isecond.D.Y ? ifirst.D.Y : isecond.D.Y;

                    if (Ylarge <= YYsmall)
                        intrsctY = true;

                    // Z uses A.Z to E.Z and follows the same rule as X.
                    int Zsmall = ifirst.A.Z < isecond.A.Z ? ifirst.A.Z : isecond.A.Z;
                    int Zlarge = ifirst.A.Z > isecond.A.Z ? ifirst.A.Z : isecond.A.Z;
                    int ZZsmall = ifirst.E.Z < isecond.E.Z ? ifirst.E.Z : isecond.E.Z;
                    int ZZlarge = ifirst.E.Z > isecond.E.Z ? ifirst.E.Z : isecond.E.Z;

                    if (Zlarge <= ZZsmall)
                        intrsctZ = true;

                    // Boxes overlap only when their spans overlap on all three axes. The single &
                    // evaluates all three flags.
                    if (intrsctX & intrsctY & intrsctZ)
                    {
                        // The overlap starts at the larger starts and spans up to the smaller
                        // ends: with X spans 0-10 and 6-20, it gets x 6 and width 4.
                        Kvadr intrsct = new Kvadr(
                            Xlarge, Ylarge, Zlarge,
                            XXsmall - Xlarge, YYsmall - Ylarge, ZZsmall - Zlarge
                            );
                        // The enclosing box spans from the smaller starts to the larger ends: with
                        // X spans 0-10 and 6-20, it gets x 0 and width 20.
                        Kvadr konj = new Kvadr(
                            Xsmall, Ysmall, Zsmall,
                            XXlarge - Xsmall, YYlarge - Ysmall, ZZlarge - Zsmall
                            );
                        // The same overlap and enclosing objects are added to both boxes, so they
                        // are shared rather than copied.
                        ifirst.Pruniky.Add(intrsct);
                        isecond.Pruniky.Add(intrsct);
                        ifirst.Conjunctions.Add(konj);
                        isecond.Conjunctions.Add(konj);



                    }

                }
            }

            // PodrizniSe runs on each box only after every pair is done, so it sees that box's
            // complete Pruniky and Conjunctions.
            foreach (Kvadr c in Kvadry)
            {
                c.PodrizniSe();
            }

        }

        /// <summary>
        /// Same overlap test as IntersectBlocks, but it keeps only the overlap boxes, all in the
        /// canvas-wide Pruniky. It builds no enclosing boxes and leaves the per-box lists alone.
        /// </summary>
        public void PrIntrsctBlocks()
        {
            //pruniky hru kvadrů
            Pruniky.Clear();

            for (int i = 0; i < Kvadry.Count - 1; i++)
            {
                for (int j = i + 1; j < Kvadry.Count; j++)
                {
                    Kvadr ifirst = Kvadry[i], isecond = Kvadry[j];
                    bool intrsctX = false, intrsctY = false, intrsctZ = false;

                    // Xffrst is the larger start and XScnd the smaller end; the pair overlaps on X
                    // when the first does not exceed the second.
                    int Xffrst = ifirst.A.X > isecond.A.X ? ifirst.A.X : isecond.A.X;
                    int XScnd = ifirst.B.X < isecond.B.X ? ifirst.B.X : isecond.B.X;

                    if (Xffrst <= XScnd)
                        intrsctX = true;

                    int Yffrst = ifirst.A.Y > isecond.A.Y ? ifirst.A.Y : isecond.A.Y;
                    int YScnd = ifirst.D.Y < isecond.D.Y ? ifirst.D.Y : isecond.D.Y;

                    if (Yffrst <= YScnd)
                        intrsctY = true;

                    int Zffrst = ifirst.A.Z > isecond.A.Z ? ifirst.A.Z : isecond.A.Z;
                    int ZScnd = ifirst.E.Z < isecond.E.Z ? ifirst.E.Z : isecond.E.Z;

                    if (Zffrst <= ZScnd)
                        intrsctZ = true;

                    if (intrsctX & intrsctY & intrsctZ)
                    {
                        // The overlap box starts at the larger starts and its sizes are the gaps
                        // to the smaller ends.
                        Kvadr intrsct = new Kvadr(Xffrst, Yffrst, Zffrst, XScnd - Xffrst, YScnd - Yffrst, ZScnd - Zffrst);
                        Pruniky.Add(intrsct);
                    }

                }
            }

        }

        /// <summary>
        /// Builds one turquoise prism for every overlapping pair in MPrisms and collects them in
        /// Intrsc3D. After each one it reruns NtrsctPrsmsIntrsct on the results so far.
        /// </summary>
        public void IntrsctPrsms()
        {
            AppConstants.Intrsc3D.Clear();

            // Each unordered pair of MPrisms is visited once.
            for (int f = 0; f < AppConstants.MPrisms.Count - 1; f++)
            {
                for (int l = f + 1; l < AppConstants.MPrisms.Count; l++)
                {
                    Prism ifirst = AppConstants.MPrisms[f], isecond = AppConstants.MPrisms[l];
                    //[1][1][1]      LENGHT                   WIDTH                      LASTIT
                    bool intrsctX = false, intrsctY = false, intrsctZ = false;

                    // Input[0..2] is a prism's x, y, z position and Input[3..5] its size along
                    // each axis, so a span runs from Input[k] to Input[k] + Input[k+3].
                    int Xffrst = ifirst.Input[0] > isecond.Input[0] ? ifirst.Input[0] : isecond.Input[0];
                    // Smaller end of the two X spans: a prism at x 0 with size 10 and one at x 6
                    // with size 14 give ends 10 and 20, so XScnd is 10.
                    int XScnd = ifirst.Input[0] + ifirst.Input[3] < isecond.Input[0] + isecond.Input[3] ? ifirst.Input[0] + ifirst.Input[3] : isecond.Input[0] + isecond.Input[3];

                    if (Xffrst <= XScnd)
                        intrsctX = true;

                    int Yffrst = ifirst.Input[1] > isecond.Input[1] ? ifirst.Input[1] : isecond.Input[1];
                    int YScnd = ifirst.Input[1] + ifirst.Input[4] < isecond.Input[1] + isecond.Input[4] ? ifirst.Input[1] + ifirst.Input[4] : isecond.Input[1] + isecond.Input[4];

                    if (Yffrst <= YScnd)
                        intrsctY = true;

                    int Zffrst = ifirst.Input[2] > isecond.Input[2] ? ifirst.Input[2] : isecond.Input[2];
                    int ZScnd = ifirst.Input[2] + ifirst.Input[5] < isecond.Input[2] + isecond.Input[5] ? ifirst.Input[2] + ifirst.Input[5] : isecond.Input[2] + isecond.Input[5];

                    if (Zffrst <= ZScnd)
                        intrsctZ = true;

                    // Prisms count as overlapping when their spans overlap on all three axes,
                    // touching faces included, because of the <=.
                    if (intrsctX & intrsctY & intrsctZ)
                    {
                        // An exception anywhere in building or registering one result prism is
                        // swallowed, so that pair is skipped and the loop goes on with the next
                        // pair.
                        try
                        {
                            // Turns off both test-view flags, so the "Tst3D" paint stops drawing,
                            // and empties the six side-polygon lists before each new prism is
                            // built.
                            ShowTestDrawing = false;
                            RenderRequested = false;
                            AppConstants.LftPolygonP.Clear();
                            AppConstants.RghtPolygonP.Clear();
                            AppConstants.TopPolygonP.Clear();
                            AppConstants.BttmPolygonP.Clear();
                            AppConstants.BckPolygonP.Clear();
                            AppConstants.FrntPolygonP.Clear();

                            ShowTestDrawing = false;
                            RenderRequested = false;

                            // Input for the result prism: the larger starts as position and the
                            // overlap extents as size. Spans 0-10 and 6-20 give position 6 and
                            // size 4.
                            int[] DsgnCnvsIntrsctd = new int[6];
                            DsgnCnvsIntrsctd[0] = Xffrst;
                            DsgnCnvsIntrsctd[1] = Yffrst;
                            DsgnCnvsIntrsctd[2] = Zffrst;
                            DsgnCnvsIntrsctd[3] = XScnd - Xffrst;
                            DsgnCnvsIntrsctd[4] = YScnd - Yffrst;
                            DsgnCnvsIntrsctd[5] = ZScnd - Zffrst;

                            // The result prism is attached to this canvas and built with CreateMe
                            // before it is coloured and listed.
                            Prism ntrsct = new Prism(DsgnCnvsIntrsctd);
                            ntrsct.AttachToParent(this);
                            ntrsct.CreateMe();
                            // Switches this canvas to the result view. This method itself requests
                            // no repaint.
                            Axis = "Rslt3D";
                            // VluesIso gets the text of the newest result, so after several
                            // overlaps it shows the last one found.
                            AppConstants.VluesIso.Text = ntrsct.PrsmTxt0.Text;

                            AppConstants.VluesIso.BackColor = ntrsct.PrismColor = Color.Turquoise;
                            AppConstants.VluesIso.ForeColor = ForeColor;


                            AppConstants.VluesIso.Invalidate();
                            AppConstants.Intrsc3D.Add(ntrsct);
                            // Run after every new intersection, so the nested list always reflects
                            // all intersections found so far. It clears its own list first, so
                            // reruns do not pile up entries.
                            NtrsctPrsmsIntrsct();
                        }
                        catch (Exception) { }
                    }
                }
            }
        }


        /// <summary>
        /// Finds overlaps among the intersection prisms in Intrsc3D with the same span test and
        /// stores each as a red prism in Intrsc3DOfIntrsct.
        /// </summary>
        public void NtrsctPrsmsIntrsct()
        {
            // Starts empty on every call, because IntrsctPrsms calls this after each intersection
            // it adds.
            AppConstants.Intrsc3DOfIntrsct.Clear();

            for (int f = 0; f < AppConstants.Intrsc3D.Count - 1; f++)
            {
                for (int l = f + 1; l < AppConstants.Intrsc3D.Count; l++)
                {
                    Prism ifirst = AppConstants.Intrsc3D[f], isecond = AppConstants.Intrsc3D[l];
                    //[1][1][1]      LENGHT                   WIDTH                      LASTIT
                    bool intrsctX = false, intrsctY = false, intrsctZ = false;

                    int Xffrst = ifirst.Input[0] > isecond.Input[0] ? ifirst.Input[0] : isecond.Input[0];
                    int XScnd = ifirst.Input[0] + ifirst.Input[3] < isecond.Input[0] + isecond.Input[3] ? ifirst.Input[0] + ifirst.Input[3] : isecond.Input[0] + isecond.Input[3];

                    if (Xffrst <= XScnd)
                        intrsctX = true;

                    int Yffrst = ifirst.Input[1] > isecond.Input[1] ? ifirst.Input[1] : isecond.Input[1];
                    int YScnd = ifirst.Input[1] + ifirst.Input[4] < isecond.Input[1] + isecond.Input[4] ? ifirst.Input[1] + ifirst.Input[4] : isecond.Input[1] + isecond.Input[4];

                    if (Yffrst <= YScnd)
                        intrsctY = true;

                    int Zffrst = ifirst.Input[2] > isecond.Input[2] ? ifirst.Input[2] : isecond.Input[2];
                    int ZScnd = ifirst.Input[2] + ifirst.Input[5] < isecond.Input[2] + isecond.Input[5] ? ifirst.Input[2] + ifirst.Input[5] : isecond.Input[2] + isecond.Input[5];

                    if (Zffrst <= ZScnd)
                        intrsctZ = true;

                    if (intrsctX & intrsctY & intrsctZ)
                    {
                        try
                        {
                            ShowTestDrawing = false;
                            RenderRequested = false;
                            AppConstants.LftPolygonP.Clear();
                            AppConstants.RghtPolygonP.Clear();
                            AppConstants.TopPolygonP.Clear();
                            AppConstants.BttmPolygonP.Clear();
                            AppConstants.BckPolygonP.Clear();
                            AppConstants.FrntPolygonP.Clear();

                            ShowTestDrawing = false;
                            RenderRequested = false;

                            int[] DsgnCnvsIntrsctd = new int[6];
                            DsgnCnvsIntrsctd[0] = Xffrst;
                            DsgnCnvsIntrsctd[1] = Yffrst;
                            DsgnCnvsIntrsctd[2] = Zffrst;
                            DsgnCnvsIntrsctd[3] = XScnd - Xffrst;
                            DsgnCnvsIntrsctd[4] = YScnd - Yffrst;
                            DsgnCnvsIntrsctd[5] = ZScnd - Zffrst;

                            Prism ntrsct = new Prism(DsgnCnvsIntrsctd);
                            ntrsct.AttachToParent(this);
                            ntrsct.CreateMe();

                            Axis = "Rslt3D";

                            // The chained assignment colours the result prism and VluesIso both
                            // red.
                            AppConstants.VluesIso.BackColor = ntrsct.PrismColor = Color.Red;
                            AppConstants.VluesIso.Text = ntrsct.PrsmTxt0.Text;
                            AppConstants.VluesIso.ForeColor = ForeColor;

                            AppConstants.VluesIso.Invalidate();

                            AppConstants.Intrsc3DOfIntrsct.Add(ntrsct);
                        }
                        catch (Exception) { }
                    }
                }
            }
        }

        /// <summary>
        /// For every overlapping pair in MPrisms, builds one dark-orange prism that is the bounding
        /// box of both and lists it in CmbnPrsms3D. Pairs that do not overlap yield nothing.
        /// </summary>
        public void CombinePrisms()
        {
            AppConstants.CmbnPrsms3D.Clear();

            for (int d = 0; d < AppConstants.MPrisms.Count - 1; d++)
            {
                for (int Q = d + 1; Q < AppConstants.MPrisms.Count; Q++)
                {
                    Prism ifirst = AppConstants.MPrisms[d], isecond = AppConstants.MPrisms[Q];
                    //[1][1][1]   LENGHT                      WIDTH                                   LASTIT
                    bool intrsctX = false, intrsctY = false, intrsctZ = false;

                    int Xffrst = ifirst.Input[0] > isecond.Input[0] ? ifirst.Input[0] : isecond.Input[0];
                    int XScnd = ifirst.Input[0] + ifirst.Input[3] < isecond.Input[0] + isecond.Input[3] ? ifirst.Input[0] + ifirst.Input[3] : isecond.Input[0] + isecond.Input[3];

                    if (Xffrst <= XScnd)
                        intrsctX = true;

                    int Yffrst = ifirst.Input[1] > isecond.Input[1] ? ifirst.Input[1] : isecond.Input[1];
                    int YScnd = ifirst.Input[1] + ifirst.Input[4] < isecond.Input[1] + isecond.Input[4] ? ifirst.Input[1] + ifirst.Input[4] : isecond.Input[1] + isecond.Input[4];

                    if (Yffrst <= YScnd)
                        intrsctY = true;

                    int Zffrst = ifirst.Input[2] > isecond.Input[2] ? ifirst.Input[2] : isecond.Input[2];
                    int ZScnd = ifirst.Input[2] + ifirst.Input[5] < isecond.Input[2] + isecond.Input[5] ? ifirst.Input[2] + ifirst.Input[5] : isecond.Input[2] + isecond.Input[5];

                    if (Zffrst <= ZScnd)
                        intrsctZ = true;

                    if (intrsctX & intrsctY & intrsctZ)
                    {
                        try
                        {
                            ShowTestDrawing = false;
                            RenderRequested = false;
                            AppConstants.LftPolygonP.Clear();
                            AppConstants.RghtPolygonP.Clear();
                            AppConstants.TopPolygonP.Clear();
                            AppConstants.BttmPolygonP.Clear();
                            AppConstants.BckPolygonP.Clear();
                            AppConstants.FrntPolygonP.Clear();

                            ShowTestDrawing = false;
                            RenderRequested = false;

                            // Smaller starts and larger ends give the bounding box: X spans 0-10
                            // and 6-20 give position 0 and size 20.
                            int Xsmall = ifirst.Input[0] < isecond.Input[0] ? ifirst.Input[0] : isecond.Input[0];
                            int Ysmall = ifirst.Input[1] < isecond.Input[1] ? ifirst.Input[1] : isecond.Input[1];
                            int Zsmall = ifirst.Input[2] < isecond.Input[2] ? ifirst.Input[2] : isecond.Input[2];

                            int Xlarge = (ifirst.Input[0] + ifirst.Input[3]) > (isecond.Input[0] + isecond.Input[3]) ? (ifirst.Input[0] + ifirst.Input[3]) : (isecond.Input[0] + isecond.Input[3]);
                            int Ylarge = (ifirst.Input[1] + ifirst.Input[4]) > (isecond.Input[1] + isecond.Input[4]) ? (ifirst.Input[1] + ifirst.Input[4]) : (isecond.Input[1] + isecond.Input[4]);
                            int Zlarge = (ifirst.Input[2] + ifirst.Input[5]) > (isecond.Input[2] + isecond.Input[5]) ? (ifirst.Input[2] + ifirst.Input[5]) : (isecond.Input[2] + isecond.Input[5]);

                            // Same six-value layout as Input: position first, then size along each
                            // axis.
                            int[] DsgnCnvsIntrsctd = new int[6];
                            DsgnCnvsIntrsctd[0] = Xsmall;
                            DsgnCnvsIntrsctd[1] = Ysmall;
                            DsgnCnvsIntrsctd[2] = Zsmall;
                            DsgnCnvsIntrsctd[3] = Xlarge - Xsmall;
                            DsgnCnvsIntrsctd[4] = Ylarge - Ysmall;
                            DsgnCnvsIntrsctd[5] = Zlarge - Zsmall;

                            Prism cmbn = new Prism(DsgnCnvsIntrsctd);

                            cmbn.AttachToParent(this);
                            cmbn.CreateMe();

                            Axis = "Rslt3D";
                            AppConstants.VluesIso.Text = cmbn.PrsmTxt0.Text;

                            // The chained assignment colours the union prism and VluesIso both
                            // dark orange.
                            AppConstants.VluesIso.BackColor = cmbn.PrismColor = Color.DarkOrange;

                            AppConstants.VluesIso.ForeColor = ForeColor;


                            AppConstants.VluesIso.Invalidate();


                            AppConstants.CmbnPrsms3D.Add(cmbn);
                        }
                        catch (Exception) { }
                    }
                }
            }
        }

        /// <summary>
        /// Clears the difference lists, then builds a red overlap prism for every overlapping pair
        /// and records it on both prisms and in the shared lists. Each prism that took part then
        /// runs XorMeSeven, and what SbsToDraw holds afterwards becomes the drawn difference list.
        /// </summary>
        public void DifferencePrisms()
        {
            // All difference lists start empty on every call, so repeated calls do not add to old
            // results.
            AppConstants.DifrPrsms3D.Clear();
            AppConstants.DifrPrsms3DToSustraction.Clear();
            AppConstants.SbsToDraw.Clear();
            AppConstants.DffNtrsc3D.Clear();
            AppConstants.RctSubs.Clear();
            // Each prism's own overlap and subtraction lists are emptied before the pairs are
            // scanned.
            foreach (Prism p in AppConstants.MPrisms)
            {
                p.LclIntersectRecc.Clear();
                p.LclSubsRct.Clear();
            }

            for (int f = 0; f < AppConstants.MPrisms.Count - 1; f++)
            {
                for (int l = f + 1; l < AppConstants.MPrisms.Count; l++)
                {
                    Prism ifirst = AppConstants.MPrisms[f], isecond = AppConstants.MPrisms[l];
                    //[1][1][1]      LENGHT                   WIDTH                      LASTIT
                    bool intrsctX = false, intrsctY = false, intrsctZ = false;

                    int Xffrst = ifirst.Input[0] > isecond.Input[0] ? ifirst.Input[0] : isecond.Input[0];
                    int XScnd = ifirst.Input[0] + ifirst.Input[3] < isecond.Input[0] + isecond.Input[3] ? ifirst.Input[0] + ifirst.Input[3] : isecond.Input[0] + isecond.Input[3];

                    if (Xffrst <= XScnd)
                        intrsctX = true;

                    int Yffrst = ifirst.Input[1] > isecond.Input[1] ? ifirst.Input[1] : isecond.Input[1];
                    int YScnd = ifirst.Input[1] + ifirst.Input[4] < isecond.Input[1] + isecond.Input[4] ? ifirst.Input[1] + ifirst.Input[4] : isecond.Input[1] + isecond.Input[4];

                    if (Yffrst <= YScnd)
                        intrsctY = true;

                    int Zffrst = ifirst.Input[2] > isecond.Input[2] ? ifirst.Input[2] : isecond.Input[2];
                    int ZScnd = ifirst.Input[2] + ifirst.Input[5] < isecond.Input[2] + isecond.Input[5] ? ifirst.Input[2] + ifirst.Input[5] : isecond.Input[2] + isecond.Input[5];

                    if (Zffrst <= ZScnd)
                        intrsctZ = true;

                    // Overlap on all three axes, touching faces included, because of the <=.
                    if (intrsctX & intrsctY & intrsctZ)
                    {
                        try
                        {
                            ShowTestDrawing = false;
                            RenderRequested = false;
                            AppConstants.LftPolygonP.Clear();
                            AppConstants.RghtPolygonP.Clear();
                            AppConstants.TopPolygonP.Clear();
                            AppConstants.BttmPolygonP.Clear();
                            AppConstants.BckPolygonP.Clear();
                            AppConstants.FrntPolygonP.Clear();

                            ShowTestDrawing = false;
                            RenderRequested = false;

                            int[] DsgnCnvsIntrsctd = new int[6];
                            DsgnCnvsIntrsctd[0] = Xffrst;
                            DsgnCnvsIntrsctd[1] = Yffrst;
                            DsgnCnvsIntrsctd[2] = Zffrst;
                            DsgnCnvsIntrsctd[3] = XScnd - Xffrst;
                            DsgnCnvsIntrsctd[4] = YScnd - Yffrst;
                            DsgnCnvsIntrsctd[5] = ZScnd - Zffrst;


                            Prism ntrsct = new Prism(DsgnCnvsIntrsctd);

                            ntrsct.AttachToParent(this);
                            ntrsct.CreateMe();

                            // The chained assignment colours the overlap prism and VluesIso both
                            // red.
                            ntrsct.PrismColor = AppConstants.VluesIso.BackColor = Color.Red;

                            AppConstants.DffNtrsc3D.Add(ntrsct);

                            // The same overlap object goes into both prisms' LclIntersectRecc, so
                            // XorMeSeven on either prism sees it.
                            ifirst.LclIntersectRecc.Add(ntrsct);
                            isecond.LclIntersectRecc.Add(ntrsct);

                            IntersectedPrisms.Add(ntrsct);

                            // Both prisms of the pair are listed, so a prism that overlaps two
                            // others appears twice in this list.
                            AppConstants.DifrPrsms3DToSustraction.Add(ifirst);
                            AppConstants.DifrPrsms3DToSustraction.Add(isecond);

                        }
                        catch (Exception) { }
                    }
                }
            }

            foreach (Prism p in AppConstants.SbsToDraw)
            {
                AppConstants.DifrPrsms3D.Add(p);
            }

            // XorMeSeven runs once per listing, so a prism in several overlapping pairs runs it
            // several times, after all pairs are recorded.
            foreach (Prism p in AppConstants.DifrPrsms3DToSustraction)
            {
                p.XorMeSeven();
            }

            // Whatever SbsToDraw holds after the XorMeSeven calls is copied into DifrPrsms3D, the
            // list that RsltDrawIso draws as differences.
            foreach (Prism p in AppConstants.SbsToDraw)
            {
                AppConstants.DifrPrsms3D.Add(p);
            }
        }
        /// <summary>
        /// Moves the canvas by a drag offset while keeping FrontPanel covered or the canvas inside
        /// it. Setting Location raises LocationChanged, which updates the scroll bars.
        /// </summary>
        public void ReceiveMove(AppConstants.MoveEventArgs e)
        {
            int x = Left + e.DeltaX;
            int y = Top + e.DeltaY;
            // A canvas wider than FrontPanel may only slide left, from 0 down to FrontPanel.Width
            // - Width. With FrontPanel 1000 wide, that range is -5000 to 0, so Left -4990 with
            // DeltaX -20 stops at -5000.
            if (Width > FrontPanel.Width)
            {
                if (x > 0) x = 0;
                if (x < FrontPanel.Width - Width) x = FrontPanel.Width - Width;
            }
            else
            {
                // A canvas no wider than FrontPanel stays inside it, from 0 up to FrontPanel.Width
                // - Width. Equal widths pin x at 0.
                if (x < 0) x = 0;
                if (x > FrontPanel.Width - Width) x = FrontPanel.Width - Width;
            }
            if (Height > FrontPanel.Height)
            {
                if (y > 0) y = 0;
                if (y < FrontPanel.Height - Height) y = FrontPanel.Height - Height;
            }
            else
            {
                if (y < 0) y = 0;
                if (y > FrontPanel.Height - Height) y = FrontPanel.Height - Height;
            }
            // x and y are both clamped before Location is set, so the canvas moves once and
            // LocationChanged fires once.
            Location = new Point(x, y);
        }


        /// <summary>
        /// Thick pens for visible edges and thin ones for hidden edges. The box paints overwrite
        /// their colours on every box, so these start colours only matter before the first
        /// recolouring.
        /// </summary>
        public Pen ForePen = new Pen(Color.White, 3F);
        public Pen DashedForePen = new Pen(Color.White, 1F);


        /// <summary>
        /// Selection pens replace the fore and sub-box pens for every edge of a selected box.
        /// </summary>
        public Pen SelectedPen = new Pen(Color.HotPink, 3F);
        public Pen DashedSelectedPen = new Pen(Color.HotPink, 1F);


        public Pen SubKvadrPen = new Pen(Color.Red, 3F);
        public Pen DashedSubKvadrPen = new Pen(Color.Red, 1F);

        /// <summary>
        /// Pens for enclosing boxes, recoloured from DsgnFrColor in "Rslt3D" and from the box
        /// colour in "Tst3D".
        /// </summary>
        public Pen ConjunctionPen = new Pen(Color.Green, 3F);
        public Pen DashedConjunctionPen = new Pen(Color.Green, 1F);


        /// <summary>
        /// Pens for overlap boxes, recoloured from BackgroundColor by the paints.
        /// </summary>
        public Pen PrunikPen = new Pen(Color.GreenYellow, 3F);
        public Pen DashedPrunikPen = new Pen(Color.GreenYellow, 1F);

        /// <summary>
        /// Called for Axis "Clnt". The body is empty, so that view shows only the background
        /// colour, like "D2" and "D3".
        /// </summary>
        public void ClntDraw(Graphics G)
        {

        }

        public void D2Draw(Graphics G)
        {

        }

        public void D3Draw(Graphics G)
        {

        }

        /// <summary>
        /// Draws a small X and Y arrow pair near the bottom-left corner, each arm 20 pixels long,
        /// with its letter. Each nested container undoes its own extra transforms before the next
        /// part is drawn.
        /// </summary>
        public void CrssDraw(Graphics G)
        {
       

            GraphicsContainer olContainer = G.BeginContainer();


            //Crss
            int CrssWidth = 20;
            int CrssHeight = 20;

            int CrssStrSz = 20;

            Pen CrssPen = new Pen(ForeColor, 2F);

            // The cross corner is 15 pixels from the left edge and, after the flip, 15 pixels
            // above the bottom.
            Point CrssLoc = new Point(15, 15);

            //Start
            G.ScaleTransform(1, -1);
            // Flips y to point upward, as in the other helpers.
            G.TranslateTransform(0, 0 - Height);
            //Start

            GraphicsContainer LowerCntnr = G.BeginContainer();

            // The X arm runs 20 pixels to the right, from (15,15) to (35,15).
            G.DrawLine(CrssPen, CrssLoc.X, CrssLoc.Y, CrssLoc.X + CrssHeight, CrssLoc.Y);//hlavní
            // The two arrowhead strokes start at the X arm's tip. Their offsets are divided by
            // AppConstants.FltZ, so that value scales the head.
            G.DrawLine(CrssPen, CrssLoc.X + CrssHeight, CrssLoc.Y,//zkos
                CrssLoc.X + (CrssHeight) + (CrssHeight / 2) - ((CrssWidth * 2) / AppConstants.FltZ),
                CrssLoc.Y + (CrssWidth / 2) / AppConstants.FltZ);
            G.DrawLine(CrssPen, CrssLoc.X + CrssHeight, CrssLoc.Y,//zkos
                CrssLoc.X + (CrssHeight) + (CrssHeight / 2) - ((CrssWidth * 2) / AppConstants.FltZ),
                CrssLoc.Y - (CrssWidth / 2) / AppConstants.FltZ);

            // Applying the flip a second time cancels the first, so the "X" is drawn upright with
            // y measured from the top edge again.
            GraphicsContainer SbsCntr = G.BeginContainer();

            G.ScaleTransform(1, -1);
            G.TranslateTransform(0, 0 - Height);

            SizeF XChar = G.MeasureString("X", myFont);
            G.DrawString("X", myFont, new SolidBrush(ForeColor),
                CrssLoc.X + CrssHeight, CrssLoc.Y + (XChar.Height / 2));

            G.EndContainer(SbsCntr);

            G.EndContainer(LowerCntnr);


            // The Y arm runs 20 pixels up, from (15,15) to (15,35).
            GraphicsContainer MIDDLE = G.BeginContainer();

            G.DrawLine(CrssPen, CrssLoc.X, CrssLoc.Y, CrssLoc.X, CrssLoc.Y + CrssStrSz);

            GraphicsContainer UPPER = G.BeginContainer();

            G.TranslateTransform(CrssLoc.X, CrssLoc.Y + CrssStrSz);
            // Moving to the arm tip, rotating 180 degrees and then mirroring x cancels the outer
            // flip for the text only. The "Y" stands upright, centred over the tip with its bottom
            // edge on it.
            G.RotateTransform(180);

            SizeF YChar = G.MeasureString("Y", myFont);

            G.ScaleTransform(-1, 1);
            G.DrawString("Y", myFont, new SolidBrush(ForeColor), -(YChar.Width / 2), -YChar.Height);



            G.EndContainer(UPPER);

            // Two arrowhead strokes back down from the Y arm's tip, scaled by AppConstants.FltZ
            // like the X head.
            G.DrawLine(CrssPen, CrssLoc.X, CrssLoc.Y + CrssStrSz,
                CrssLoc.X + CrssWidth / 2 / AppConstants.FltZ, CrssLoc.Y + CrssWidth / AppConstants.FltZ);
            G.DrawLine(CrssPen, CrssLoc.X, CrssLoc.Y + CrssStrSz,
                CrssLoc.X - CrssWidth / 2 / AppConstants.FltZ, CrssLoc.Y + CrssWidth / AppConstants.FltZ);

            G.EndContainer(MIDDLE);

            G.EndContainer(olContainer);
        }

        /// <summary>
        /// Draws the vertical ruler: one line up the left side, a rotated "Y" label, and a 5-pixel
        /// tick every 10 pixels.
        /// </summary>
        public void YDraw(Graphics G)
        {
            GraphicsContainer olContainer = G.BeginContainer();

            // The ruler height comes from AppConstants.ScreeLftOver rather than from this panel,
            // minus 30.
            int cnvsHght = AppConstants.ScreeLftOver.Height-30;

            Pen PolPen = new Pen(ForeColor, 2F);
            OriginPoint = new Point(30, 0);

            //Y CrSS

            //Start
            G.ScaleTransform(1, -1);
            // Both transform calls prepend, so the extra 30 is added to every x. The line drawn at
            // OriginPoint.X 30 therefore lands 60 pixels from the left edge.
            G.TranslateTransform(30, 0 - Height);
            //Start

            GraphicsContainer LowerCntnr = G.BeginContainer();
            // The line runs from 10 pixels below the bottom edge to cnvsHght + 30 above it, which
            // is the full ScreeLftOver height.
            G.DrawLine(PolPen, OriginPoint.X, OriginPoint.Y - 10, OriginPoint.X, OriginPoint.Y + cnvsHght + 30);

            //Y Chars

            GraphicsContainer SbsCntr = G.BeginContainer();

            // Translate, rotate 180 and mirror x make the "Y" upright despite the outer flip, as
            // in CrssDraw.
            G.TranslateTransform(OriginPoint.X, (OriginPoint.Y + cnvsHght) - 90);
            G.RotateTransform(180);

            SizeF YChr = G.MeasureString("Y", myFont);

            G.ScaleTransform(-1, 1);
            G.DrawString("Y", myFont, new SolidBrush(ForeColor),
                OriginPoint.X - (YChr.Width*4), (OriginPoint.Y - 30)-(YChr.Height*3));

            G.EndContainer(SbsCntr);//Y Chars

            // Tick i sits at y = 10 * i - 110, so the first, at i 10, is at -10 and the ticks are
            // 10 pixels apart. With cnvsHght 700, i runs to 740 and the last tick sits at 7290.
            for (int i = 10; i <= cnvsHght + 30 + 10; i++)
                G.DrawLine(PolPen, OriginPoint.X - 5, (OriginPoint.Y - 10 - 100) + (i * 10),
                    OriginPoint.X, (OriginPoint.Y - 10 - 100) + (i * 10));

            G.EndContainer(LowerCntnr);
            G.EndContainer(olContainer);
        }

        /// <summary>
        /// Draws the horizontal ruler along the bottom: one line across the whole width, an "X"
        /// near the right end, and a 5-pixel tick every 10 pixels.
        /// </summary>
        public void XDraw(Graphics G)
        {
            GraphicsContainer olContainer = G.BeginContainer();

            int frmWidth = Width;

            Pen PolPen = new Pen(ForeColor, 2F);
            OriginPoint = new Point(0, 0);

            //X CrSS

            //Start
            G.ScaleTransform(1, -1);
            // The 3 in the translation lifts the axis: y 0 maps to Height - 3, so the line sits 3
            // pixels above the bottom edge.
            G.TranslateTransform(0, 3 - Height);
            //Start

            GraphicsContainer LowerCntnr = G.BeginContainer();
            // The line spans the full panel width from the left edge.
            G.DrawLine(PolPen, OriginPoint.X, OriginPoint.Y, OriginPoint.X + frmWidth, OriginPoint.Y);

            //X Chars

            SizeF RghMrgnXChr = G.MeasureString("X", myFont);

            // The "X" is placed 90 pixels plus its measured width in from the right end and drawn
            // in Verdana 14 after being measured in myFont.
            G.DrawString("X", new Font("Verdana", 14F), new SolidBrush(ForeColor),
                OriginPoint.X + frmWidth - 90 - RghMrgnXChr.Width,
                OriginPoint.Y + RghMrgnXChr.Height-15);

            // Tick i sits at x = 10 * i - 100, so the first, at i 10, is at 0 and the ticks are 10
            // pixels apart, running past the right edge by up to 400 pixels.
            for (int i = 10; i <= frmWidth + 10 + 30; i++)
                G.DrawLine(PolPen, (OriginPoint.X - 100) + (i * 10), OriginPoint.Y
                    , (OriginPoint.X - 100) + (i * 10), OriginPoint.Y + 5);

 
            G.EndContainer(LowerCntnr);
            G.EndContainer(olContainer);
        }

        /// <summary>
        /// Outlines each rectangle of AppConstants.My2DRcsColl with a 5-pixel pen. Because of the
        /// flip, each rectangle's Y counts up from the bottom edge.
        /// </summary>
        public void RsltDraw2D(Graphics G)
        {
            GraphicsContainer olContainer = G.BeginContainer();

            Pen myPen = new Pen(ForeColor, 5f);
            OriginPoint = new Point(0, 0);

            //Start
            G.ScaleTransform(1, -1);
            G.TranslateTransform(0, 0 - Height);
                                                //Start

            GraphicsContainer MIDD = G.BeginContainer();


            foreach (System.Drawing.Rectangle r in AppConstants.My2DRcsColl)
            {
                G.DrawRectangle(myPen, r);
            }

            G.EndContainer(MIDD);
            // The pen is created on each paint and disposed here once the rectangles are drawn.
            myPen.Dispose();

            G.EndContainer(olContainer);
        }

        /// <summary>
        /// Draws the 3D results in layers when any intersection, union or difference exists. The
        /// layers are differences, the two coordinate groups, intersections, unions, nested
        /// intersections, then the source prisms with corner markers. Without results it draws
        /// whatever PrismsToDraw still holds from an earlier paint.
        /// </summary>
        public void RsltDrawIso(Graphics G)
        {
            GraphicsContainer olContainer = G.BeginContainer();


            Pen myPen = new Pen(Color.Red, 5f);
            Pen myForePen = new Pen(ForeColor, 5f);

            Pen fstPen = new Pen(Color.Red, 3f);

            Pen secndPen = new Pen(ForeColor, 3f);
            // Hidden sides use a 4-2-1-3 dash pattern, in units of the pen width.
            secndPen.DashPattern = new float[] { 4f, 2f, 1f, 3f };

            Pen thrdPen = new Pen(Color.Azure, 6f);
            thrdPen.DashPattern = new float[] { 4f, 2f, 1f, 3f };
            //Start
            G.ScaleTransform(1, -1);
            G.TranslateTransform(0, 0 - Height);
                                                //Start

            if (AppConstants.Intrsc3D.Count > 0 | AppConstants.CmbnPrsms3D.Count > 0 | AppConstants.DifrPrsms3D.Count > 0)
            {
                //INTERSECT
                GraphicsContainer LOWER = G.BeginContainer();
                // Both groups are rebuilt from scratch on every paint.
                SortedByY.Clear();
                SortedByX.Clear();
                AppConstants.DifrPrsms3D.OrderBy(p => p.Input[0]).ThenBy(p => p.Input[1]).ThenBy(p => p.Input[2]);
                for (int h = 0; h < AppConstants.DifrPrsms3D.Count - 1; h++)
                {
        
                    for (int hy = h + 1; hy < AppConstants.DifrPrsms3D.Count; hy++)
                    {
                        Prism hx = AppConstants.DifrPrsms3D[h], hz = AppConstants.DifrPrsms3D[hy];
                        // Input is an array, so != compares references. A pair is skipped only
                        // when both entries share one array, as when the same prism is listed
                        // twice. Prisms with equal Input[2] join SortedByY, once each.
                        if (hx.Input != hz.Input && hx.Input[2] == hz.Input[2])
                        {
                            if (SortedByY.Contains(hx)) { }
                            else
                            {
                                SortedByY.Add(hx);
                            }

                            if (SortedByY.Contains(hz)) { }
                            else
                            {
                                SortedByY.Add(hz);
                            }

                            SortedByY.OrderBy(p => p.Input[2]).ThenBy(p => p.Input[1]);
                        }
                    }
                }
                // From the SortedByY group, prisms that also share Input[1] with another member
                // join SortedByX, so SortedByX is a subset of SortedByY.
                for (int h = 0; h < SortedByY.Count - 1; h++)
                {
                    for (int hy = h + 1; hy < SortedByY.Count; hy++)
                    {
                        Prism hx = SortedByY[h], hz = SortedByY[hy];
                        if (hx.Input != hz.Input && hx.Input[1] == hz.Input[1])
                        {
                            if (SortedByX.Contains(hx)) { }
                            else
                            {
                                SortedByX.Add(hx);
                            }

                            if (SortedByX.Contains(hz)) { }
                            else
                            {
                                SortedByX.Add(hz);
                            }
                            SortedByX.OrderBy(p => p.Input[1]).ThenBy(p => p.Input[0]);
                        }
                    }
                }

                // Difference prisms are drawn first, so the two groups and the other results later
                // paint over them.
                foreach (Prism f in AppConstants.DifrPrsms3D)
                {
                    foreach (Point[] skd in f.VsblSides)
                    {
                        G.FillPolygon(new SolidBrush(Color.FromArgb(60, f.PrismColor)), skd);

                    }

                    MyClrInvrt(f.PrismColor);

                    fstPen.Color = Color.FromArgb(100, f.PrismColor);

                    secndPen.Color = Color.FromArgb(95, f.PrismColor);

                    foreach (Point[] sd in f.VsblSides)
                    {
                        G.DrawPolygon(fstPen, sd);
                    }


                    // Selected prisms get a second fill at alpha 90 and solid outlines in full
                    // colour. The others get a second alpha-60 fill and dashed hidden sides.
                    if (f.IsSelected)
                    {

                        foreach (Point[] sd in f.VsblSides)
                        {
                            G.FillPolygon(new SolidBrush(Color.FromArgb(90, f.PrismColor)), sd);
                        }

                        myPen.Color = f.PrismColor;
                        myForePen.Color = Color.FromArgb(70, f.PrismColor);

                        foreach (Point[] sd in f.InvsblSides)
                        {
                            G.DrawPolygon(myForePen, sd);
                        }
                        foreach (Point[] sd in f.VsblSides)
                        {
                            G.DrawPolygon(myPen, sd);
                        }
                    }
                    else
                    {

                        foreach (Point[] sd in f.VsblSides)
                        {
                            G.FillPolygon(new SolidBrush(Color.FromArgb(60, f.PrismColor)), sd);
                        }

                        fstPen.Color = Color.FromArgb(87, f.PrismColor);
                        secndPen.Color = Color.FromArgb(70, f.PrismColor);

                        foreach (Point[] sd in f.InvsblSides)
                        {
                            G.DrawPolygon(secndPen, sd);
                        }
                        foreach (Point[] sd in f.VsblSides)
                        {
                            G.DrawPolygon(fstPen, sd);
                        }
                    }
                }

                // The SortedByX group is drawn again over the differences with an alpha-80 fill,
                // so prisms sharing both Input[1] and Input[2] with another stand out.
                foreach (Prism f in SortedByX)
                {
                    foreach (Point[] skd in f.VsblSides)
                    {
                        G.FillPolygon(new SolidBrush(Color.FromArgb(80, f.PrismColor)), skd);

                    }

                    MyClrInvrt(f.PrismColor);

                    fstPen.Color = Color.FromArgb(100, f.PrismColor);

                    secndPen.Color = Color.Red;

                    foreach (Point[] sd in f.VsblSides)
                    {
                        G.DrawPolygon(fstPen, sd);
                    }


                    if (f.IsSelected)
                    {

                        foreach (Point[] sd in f.VsblSides)
                        {
                            G.FillPolygon(new SolidBrush(Color.FromArgb(90, f.PrismColor)), sd);
                        }

                        myPen.Color = f.PrismColor;
                        myForePen.Color = Color.FromArgb(70, f.PrismColor);

                        foreach (Point[] sd in f.InvsblSides)
                        {
                            G.DrawPolygon(myForePen, sd);
                        }
                        foreach (Point[] sd in f.VsblSides)
                        {
                            G.DrawPolygon(myPen, sd);
                        }
                    }
                    else
                    {

                        foreach (Point[] sd in f.VsblSides)
                        {
                            G.FillPolygon(new SolidBrush(Color.FromArgb(60, f.PrismColor)), sd);
                        }

                        fstPen.Color = Color.FromArgb(87, f.PrismColor);

                        secndPen.Color = Color.FromArgb(70, f.PrismColor);

                        foreach (Point[] sd in f.InvsblSides)
                        {
                            G.DrawPolygon(secndPen, sd);
                        }
                        foreach (Point[] sd in f.VsblSides)
                        {
                            G.DrawPolygon(fstPen, sd);
                        }
                    }
                }

                // The SortedByY group is drawn last of the three with a full-alpha fill and a
                // green first outline.
                foreach (Prism f in SortedByY)
                {
                    foreach (Point[] skd in f.VsblSides)
                    {
                        G.FillPolygon(new SolidBrush(Color.FromArgb(100, f.PrismColor)), skd);

                    }

                    MyClrInvrt(f.PrismColor);

                    fstPen.Color = Color.Green;

                    secndPen.Color = Color.FromArgb(95, f.PrismColor);

                    foreach (Point[] sd in f.VsblSides)
                    {
                        G.DrawPolygon(fstPen, sd);
                    }


                    if (f.IsSelected)
                    {

                        foreach (Point[] sd in f.VsblSides)
                        {
                            G.FillPolygon(new SolidBrush(Color.FromArgb(90, f.PrismColor)), sd);
                        }

                        myPen.Color = f.PrismColor;
                        myForePen.Color = Color.FromArgb(70, f.PrismColor);

                        foreach (Point[] sd in f.InvsblSides)
                        {
                            G.DrawPolygon(myForePen, sd);
                        }
                        foreach (Point[] sd in f.VsblSides)
                        {
                            G.DrawPolygon(myPen, sd);
                        }
                    }
                    else
                    {

                        foreach (Point[] sd in f.VsblSides)
                        {
                            G.FillPolygon(new SolidBrush(Color.FromArgb(60, f.PrismColor)), sd);
                        }

                        fstPen.Color = Color.FromArgb(87, f.PrismColor);

                        secndPen.Color = Color.FromArgb(70, f.PrismColor);

                        foreach (Point[] sd in f.InvsblSides)
                        {
                            G.DrawPolygon(secndPen, sd);
                        }
                        foreach (Point[] sd in f.VsblSides)
                        {
                            G.DrawPolygon(fstPen, sd);
                        }
                    }
                }

                // Emptied here and then refilled from MPrisms in the intersection and union
                // containers below, so the corner-marked layer reflects the current MPrisms.
                AppConstants.PrismsToDraw.Clear();



                G.EndContainer(LOWER);

                // Intersection prisms are filled at alpha 70 and both sides outlined with the
                // dashed pen before the selection branch adds its own fill and outline.
                GraphicsContainer IIIt = G.BeginContainer();//INTERSECT
                foreach (Prism f in AppConstants.Intrsc3D)
                {
                    OriginPoint = new Point(f.Input[0], f.Input[1]);

                    foreach (Point[] sd in f.VsblSides)
                    {
                        G.FillPolygon(new SolidBrush(Color.FromArgb(70, f.PrismColor)), sd);
                    }

                    fstPen.Color = Color.FromArgb(99, Color.Red);
                    secndPen.Color = Color.FromArgb(80, f.PrismColor);


                    foreach (Point[] sd in f.InvsblSides)
                    {
                        G.DrawPolygon(secndPen, sd);
                    }
                    foreach (Point[] sd in f.VsblSides)
                    {
                        G.DrawPolygon(secndPen, sd);
                    }


                    if (f.IsSelected)
                    {

                        foreach (Point[] sd in f.VsblSides)
                        {
                            G.FillPolygon(new SolidBrush(Color.FromArgb(90, f.PrismColor)), sd);
                        }

                        myPen.Color = f.PrismColor;
                        myForePen.Color = Color.FromArgb(70, f.PrismColor);

                        foreach (Point[] sd in f.InvsblSides)
                        {
                            G.DrawPolygon(myForePen, sd);
                        }
                        foreach (Point[] sd in f.VsblSides)
                        {
                            G.DrawPolygon(myPen, sd);
                        }
                    }
                    else
                    {

                        foreach (Point[] sd in f.VsblSides)
                        {
                            G.FillPolygon(new SolidBrush(Color.FromArgb(60, f.PrismColor)), sd);
                        }

                        fstPen.Color = Color.FromArgb(87, f.PrismColor);
                        secndPen.Color = Color.FromArgb(70, f.PrismColor);

                        foreach (Point[] sd in f.InvsblSides)
                        {
                            G.DrawPolygon(secndPen, sd);
                        }
                        foreach (Point[] sd in f.VsblSides)
                        {
                            G.DrawPolygon(fstPen, sd);
                        }
                    }
                }

                AppConstants.MPrisms.OrderBy(p => p.Input[0]).ThenBy(p => p.Input[1]).ThenBy(p => p.Input[2]);
                // Every source prism is queued for the top layer, with its "+" corner markers.
                foreach (Prism f in AppConstants.MPrisms)
                {
                    AppConstants.PrismsToDraw.Add(f);
                }
                G.EndContainer(IIIt);

                // Union prisms use the same layering as the intersections, in their own colour.
                GraphicsContainer TThrd = G.BeginContainer();//UNION
                foreach (Prism f in AppConstants.CmbnPrsms3D)
                {
                    OriginPoint = new Point(f.Input[0], f.Input[1]);

                    foreach (Point[] sd in f.VsblSides)
                    {

                        G.FillPolygon(new SolidBrush(Color.FromArgb(70, f.PrismColor)), sd);
                    }

                    fstPen.Color = Color.FromArgb(99, f.PrismColor);
                    secndPen.Color = Color.FromArgb(80, f.PrismColor);


                    foreach (Point[] sd in f.InvsblSides)
                    {
                        G.DrawPolygon(secndPen, sd);
                    }
                    foreach (Point[] sd in f.VsblSides)
                    {
                        G.DrawPolygon(secndPen, sd);
                    }


                    if (f.IsSelected)
                    {

                        foreach (Point[] sd in f.VsblSides)
                        {
                            G.FillPolygon(new SolidBrush(Color.FromArgb(90, f.PrismColor)), sd);
                        }

                        myPen.Color = f.PrismColor;
                        myForePen.Color = Color.FromArgb(70, f.PrismColor);

                        foreach (Point[] sd in f.InvsblSides)
                        {
                            G.DrawPolygon(myForePen, sd);
                        }
                        foreach (Point[] sd in f.VsblSides)
                        {
                            G.DrawPolygon(myPen, sd);
                        }
                    }
                    else
                    {

                        foreach (Point[] sd in f.VsblSides)
                        {
                            G.FillPolygon(new SolidBrush(Color.FromArgb(60, f.PrismColor)), sd);
                        }

                        fstPen.Color = Color.FromArgb(87, f.PrismColor);
                        secndPen.Color = Color.FromArgb(70, f.PrismColor);

                        foreach (Point[] sd in f.InvsblSides)
                        {
                            G.DrawPolygon(secndPen, sd);
                        }
                        foreach (Point[] sd in f.VsblSides)
                        {
                            G.DrawPolygon(fstPen, sd);
                        }
                    }
                }

                AppConstants.MPrisms.OrderBy(p => p.Input[0]).ThenBy(p => p.Input[1]).ThenBy(p => p.Input[2]);
                foreach (Prism f in AppConstants.MPrisms)
                {
                    AppConstants.PrismsToDraw.Add(f);
                }
                G.EndContainer(TThrd);

                // Nested intersections get outlines first and are filled only by the selection
                // branch.
                GraphicsContainer IIIOfIIIt = G.BeginContainer();//INTERSECT OF INTERSECTS
                AppConstants.Intrsc3DOfIntrsct.OrderBy(p => p.Input[0]).ThenBy(p => p.Input[1]).ThenBy(p => p.Input[2]);
                foreach (Prism f in AppConstants.Intrsc3DOfIntrsct)
                {
                    OriginPoint = new Point(f.Input[0], f.Input[1]);

                    fstPen.Color = Color.FromArgb(99, Color.Red);
                    secndPen.Color = Color.FromArgb(80, f.PrismColor);


                    foreach (Point[] sd in f.InvsblSides)
                    {
                        G.DrawPolygon(secndPen, sd);
                    }
                    foreach (Point[] sd in f.VsblSides)
                    {
                        G.DrawPolygon(secndPen, sd);
                    }


                    if (f.IsSelected)
                    {

                        foreach (Point[] sd in f.VsblSides)
                        {
                            G.FillPolygon(new SolidBrush(Color.FromArgb(90, f.PrismColor)), sd);
                        }

                        myPen.Color = f.PrismColor;
                        myForePen.Color = Color.FromArgb(70, f.PrismColor);

                        foreach (Point[] sd in f.InvsblSides)
                        {
                            G.DrawPolygon(myForePen, sd);
                        }
                        foreach (Point[] sd in f.VsblSides)
                        {
                            G.DrawPolygon(myPen, sd);
                        }
                    }
                    else
                    {

                        foreach (Point[] sd in f.VsblSides)
                        {
                            G.FillPolygon(new SolidBrush(Color.FromArgb(60, f.PrismColor)), sd);
                        }

                        fstPen.Color = Color.FromArgb(87, f.PrismColor);
                        secndPen.Color = Color.FromArgb(70, f.PrismColor);

                        foreach (Point[] sd in f.InvsblSides)
                        {
                            G.DrawPolygon(secndPen, sd);
                        }
                        foreach (Point[] sd in f.VsblSides)
                        {
                            G.DrawPolygon(fstPen, sd);
                        }
                    }
                }
                G.EndContainer(IIIOfIIIt);



                // Source prisms are drawn last, on top of every result, each with "+" markers on
                // the corners of its visible sides.
                GraphicsContainer UPPER = G.BeginContainer();


                AppConstants.PrismsToDraw.OrderBy(p => p.Input[0]).ThenBy(p => p.Input[1]).ThenBy(p => p.Input[2]);
                foreach (Prism f in AppConstants.PrismsToDraw)
                {
                    foreach (Point[] sd in f.VsblSides)
                    {
                        foreach (Point p in sd)
                        {
                            // Measuring "+" in myFont and subtracting half its size centres the
                            // glyph on the corner point.
                            SizeF s1 = G.MeasureString("+", myFont);
                            G.DrawString("+", myFont, new SolidBrush(f.PrismColor), p.X - s1.Width / 2, p.Y - s1.Height / 2);
                        }
                    }



                    fstPen.Color = f.PrismColor;
                    secndPen.Color = Color.FromArgb(70, f.PrismColor);



                    // Selected source prisms get an alpha-90 fill and solid full-colour outlines;
                    // the others get an alpha-60 fill and dashed hidden sides.
                    if (f.IsSelected)
                    {


                        foreach (Point[] sd in f.VsblSides)
                        {
                            G.FillPolygon(new SolidBrush(Color.FromArgb(90, f.PrismColor)), sd);
                        }



                        myPen.Color = f.PrismColor;
                        myForePen.Color = Color.FromArgb(70, f.PrismColor);

                        foreach (Point[] sd in f.InvsblSides)
                        {
                            G.DrawPolygon(myForePen, sd);
                        }
                        foreach (Point[] sd in f.VsblSides)
                        {
                            G.DrawPolygon(myPen, sd);
                        }
                    }
                    else
                    {


                        foreach (Point[] sd in f.VsblSides)
                        {
                            G.FillPolygon(new SolidBrush(Color.FromArgb(60, f.PrismColor)), sd);
                        }

                        fstPen.Color = Color.FromArgb(87, f.PrismColor);
                        secndPen.Color = Color.FromArgb(70, f.PrismColor);

                        foreach (Point[] sd in f.InvsblSides)
                        {
                            G.DrawPolygon(secndPen, sd);
                        }
                        foreach (Point[] sd in f.VsblSides)
                        {
                            G.DrawPolygon(fstPen, sd);
                        }
                    }
                }




                G.EndContainer(UPPER);
            }

            else//FILLALLCLR
            {
                // Fallback with no results: PrismsToDraw keeps what the last results paint put
                // into it until KillLists3D empties it.
                GraphicsContainer LOWER = G.BeginContainer();

                foreach (Prism f in AppConstants.PrismsToDraw)
                {

                    if (f.IsSelected)
                    {


                        foreach (Point[] sd in f.VsblSides)
                        {
                            G.FillPolygon(new SolidBrush(Color.FromArgb(111, f.PrismColor)), sd);
                        }

                        myPen.Color = f.PrismColor;
                        myForePen.Color = Color.FromArgb(70, f.PrismColor);

                        foreach (Point[] sd in f.VsblSides)
                        {
                            G.DrawPolygon(myPen, sd);
                        }
                    }
                    else
                    {


                        foreach (Point[] sd in f.VsblSides)
                        {
                            G.FillPolygon(new SolidBrush(Color.FromArgb(60, f.PrismColor)), sd);



                        }

                        fstPen.Color = Color.FromArgb(87, f.PrismColor);
                        secndPen.Color = Color.FromArgb(70, f.PrismColor);

                        foreach (Point[] sd in f.InvsblSides)
                        {
                            G.DrawPolygon(secndPen, sd);
                        }
                        foreach (Point[] sd in f.VsblSides)
                        {
                            G.DrawPolygon(fstPen, sd);
                        }
                    }
                }




                G.EndContainer(LOWER);
            }

            G.EndContainer(olContainer);
        }

        /// <summary>
        /// Test drawing of the source prisms with the 3D results layered over them. It follows the
        /// same structure as RsltDrawIso, without the coordinate groups and without selection
        /// handling.
        /// </summary>
        public void TstDraw3D(Graphics G)
        {
            GraphicsContainer olContainer = G.BeginContainer();

            Pen fstPen = new Pen(Color.Red, 2f);

            Pen secndPen = new Pen(ForeColor, 3f);
            secndPen.DashPattern = new float[] { 4f, 2f, 1f, 3f };

            //Start
            G.ScaleTransform(1, -1);
            G.TranslateTransform(0, 0 - Height);
            //Start

            if (AppConstants.Intrsc3D.Count > 0 | AppConstants.CmbnPrsms3D.Count > 0 | AppConstants.DifrPrsms3D.Count > 0)
            {

                // Source prisms first, filled at alpha 60 with dashed hidden and solid visible
                // outlines.
                GraphicsContainer MIDD = G.BeginContainer();

                foreach (Prism f in AppConstants.MPrisms)
                {

                    foreach (Point[] sd in f.VsblSides)
                    {
                        G.FillPolygon(new SolidBrush(Color.FromArgb(60, f.PrismColor)), sd);
                    }

                    fstPen.Color = f.PrismColor;
                    secndPen.Color = Color.FromArgb(70, f.PrismColor);

                    foreach (Point[] sd in f.InvsblSides)
                    {
                        G.DrawPolygon(secndPen, sd);
                    }
                    foreach (Point[] sd in f.VsblSides)
                    {
                        G.DrawPolygon(fstPen, sd);
                    }
                }

                // Difference prisms are filled at alpha 100 over the source prisms.
                foreach (Prism f in AppConstants.DifrPrsms3D)
                {
                    OriginPoint = new Point(f.Input[0], f.Input[1]);

                    foreach (Point[] sd in f.VsblSides)
                    {
                        G.FillPolygon(new SolidBrush(Color.FromArgb(100, f.PrismColor)), sd);

                    }

                    fstPen.Color = Color.FromArgb(100, f.PrismColor);
                    secndPen.Color = Color.FromArgb(100, f.PrismColor);


                    foreach (Point[] sd in f.InvsblSides)
                    {
                        G.DrawPolygon(secndPen, sd);
                    }
                    foreach (Point[] sd in f.VsblSides)
                    {
                        G.DrawPolygon(fstPen, sd);
                    }

                }
                G.EndContainer(MIDD);

                // Intersections are outlined with the dashed pen on both hidden and visible sides
                // after an alpha-70 fill.
                GraphicsContainer olContainer1 = G.BeginContainer();

                //INTERSECT
                foreach (Prism f in AppConstants.Intrsc3D)
                {
                    OriginPoint = new Point(f.Input[0], f.Input[1]);

                    foreach (Point[] sd in f.VsblSides)
                    {
                        G.FillPolygon(new SolidBrush(Color.FromArgb(70, f.PrismColor)), sd);
                    }

                    fstPen.Color = Color.FromArgb(99, Color.Red);
                    secndPen.Color = Color.FromArgb(80, f.PrismColor);


                    foreach (Point[] sd in f.InvsblSides)
                    {
                        G.DrawPolygon(secndPen, sd);
                    }
                    foreach (Point[] sd in f.VsblSides)
                    {
                        G.DrawPolygon(secndPen, sd);
                    }

                }
                // olContainer1 is ended once, after every prism.
                G.EndContainer(olContainer1);
                // Nested intersections get outlines only, with no fill.
                GraphicsContainer olContainer2 = G.BeginContainer();//INTERSECT
                foreach (Prism f in AppConstants.Intrsc3DOfIntrsct)
                {
                    OriginPoint = new Point(f.Input[0], f.Input[1]);

                    fstPen.Color = Color.FromArgb(99, Color.Red);
                    secndPen.Color = Color.FromArgb(80, f.PrismColor);


                    foreach (Point[] sd in f.InvsblSides)
                    {
                        G.DrawPolygon(secndPen, sd);
                    }
                    foreach (Point[] sd in f.VsblSides)
                    {
                        G.DrawPolygon(secndPen, sd);
                    }

                }
                G.EndContainer(olContainer2);

                // Unions are drawn last in this branch, so they lie on top of the other results.
                GraphicsContainer olContainer3 = G.BeginContainer();//UNION
                foreach (Prism f in AppConstants.CmbnPrsms3D)
                {
                    OriginPoint = new Point(f.Input[0], f.Input[1]);

                    foreach (Point[] sd in f.VsblSides)
                    {
                        G.FillPolygon(new SolidBrush(Color.FromArgb(70, f.PrismColor)), sd);
                    }

                    fstPen.Color = Color.FromArgb(99, Color.Red);
                    secndPen.Color = Color.FromArgb(80, f.PrismColor);


                    foreach (Point[] sd in f.InvsblSides)
                    {
                        G.DrawPolygon(secndPen, sd);
                    }
                    foreach (Point[] sd in f.VsblSides)
                    {
                        G.DrawPolygon(secndPen, sd);
                    }

                }
                G.EndContainer(olContainer3);
            }
            else
            {
                // Without results, only the source prisms are drawn.
                GraphicsContainer MIDD = G.BeginContainer();

                foreach (Prism f in AppConstants.MPrisms)
                {

                    foreach (Point[] sd in f.VsblSides)
                    {
                        G.FillPolygon(new SolidBrush(Color.FromArgb(60, f.PrismColor)), sd);
                    }

                    fstPen.Color = f.PrismColor;
                    secndPen.Color = Color.FromArgb(70, f.PrismColor);

                    foreach (Point[] sd in f.InvsblSides)
                    {
                        G.DrawPolygon(secndPen, sd);
                    }
                    foreach (Point[] sd in f.VsblSides)
                    {
                        G.DrawPolygon(fstPen, sd);
                    }
                }




                G.EndContainer(MIDD);
            }

            G.EndContainer(olContainer);
        }


        /// <summary>
        /// Inverse of the LocationChanged mapping: 0 puts Left at 0 and 100 at FrontPanel.Width -
        /// Width. With -5000 as that limit, 33 gives -1650, because the product is formed before
        /// the integer division. Setting Left raises LocationChanged, which writes the matching
        /// percentage back to the bar.
        /// </summary>
        public void ScrollHorizontally(int percentage)
        {
            Left = (FrontPanel.Width - Width) * percentage / 100;
        }
        /// <summary>
        /// Same as ScrollHorizontally for Top and the heights.
        /// </summary>
        public void ScrollVertically(int percentage)
        {
            Top = (FrontPanel.Height - Height) * percentage / 100;
        }

        /// <summary>
        /// Viewport that ReceiveMove, the scroll mapping and both Scroll methods measure the canvas
        /// against. Field initialisers run before the constructor body, so it exists when
        /// InitializeDesign sets its size.
        /// </summary>
        public Panel FrontPanel = new Panel();
        /// <summary>
        /// Base colour for the overlap pens in both 3D box paints.
        /// </summary>
        public Color BackgroundColor = Color.FromArgb(32, 178, 170);
    }
}

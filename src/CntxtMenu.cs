/*
 * Builds the pop-up menus that the program's form, panels, canvas, pieces and labels show, with
 * one constructor for each kind of parent, and wires each item's click to an action on that parent
 * or on the shared state in AppState and AppConstants. All constructors share one layout: a
 * placeholder control marked "Frst" fixes where the first item goes and how big it is, and each
 * later item goes directly below the one added before it. Most items end by disposing the menu,
 * which also takes it off its parent. The DesignCanvas menu picks its items from the canvas mode
 * and can hook RedrawCanvas onto the canvas Paint event. RedrawCanvas then draws prisms and Kvadr
 * blocks and swaps its handlers on the shared AppState.Ticker that moves them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace Rectangles
{
    /// <summary>
    /// Each constructor takes the point or label where the menu opens and the control that owns it,
    /// and the parent's type decides the item set. A constructor works in three stages. It copies
    /// colours and font from the parent, adds the items in display order, and then sets the
    /// position and adds the menu to the parent's Controls, which is the step that makes it show.
    /// Each item sits in its own try block, so a failure in one item does not stop the next one
    /// from being built.
    /// </summary>
    public class CntxtMenu : MenuesContext
    {
        // The handlers that Reset - Redraw and its drawing put on the canvas and the shared ticker.
        // The menus come and go, so they are kept here; a new one takes the place of the earlier.
        static PaintEventHandler RedrawPaint;
        /// <summary>
        /// RenderTick belongs to DrawRenderedPrisms and CuboidTick to DrawTestCuboids, so both can
        /// be on AppState.Ticker at once and each swap replaces only its own delegate. Because they
        /// are static, they outlive the menu that set them, and the -= before each += finds the
        /// earlier delegate here. On the first run the field is null, and removing a null handler
        /// from an event does nothing.
        /// </summary>
        static EventHandler RenderTick, CuboidTick;
        /// <summary>
        /// This submenu is opened by the 3D Solve item. p is that item's label and parent is the
        /// menu that holds it. The submenu is added inside the parent menu at p's Left and Top, so
        /// it starts on top of the Solve item. Its items act on AppState.Canvas and then dispose
        /// both this submenu and parent, which closes the whole chain of menus at once.
        /// </summary>
        public CntxtMenu(Label p, CntxtMenu parent)
        {
            // b serves only as a layout cursor. It starts at (2, 0) with Size (W, H) and the text
            // "Frst". Each item copies b's Size and takes its position from b, and then it becomes
            // the new b. The first item sees "Frst" and takes b's Top. Every later item sees a
            // real item text and takes b's Bottom, which is Top plus Height. With items 30 high,
            // four items land at Top 0, 30, 60 and 90.
            Label b = new Label();
            b.Location = new System.Drawing.Point((2), (0));
            b.Text = "Frst";
            b.Size = new System.Drawing.Size((W), (H));
            try
            {
                // AutoSize with GrowAndShrink lets the menu panel fit itself around the labels
                // added below, so no menu size is set anywhere. The menu swaps the parent's
                // colours: its background is the parent's ForeColor and its text is the parent's
                // BackColor. If any of these reads throws, the empty catch skips the rest of this
                // block and the menu keeps its default look, but the items are still built.
                this.AutoSize = true;
                this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
                this.BackColor = parent.ForeColor;
                this.ForeColor = parent.BackColor;
                this.Font = parent.myFont;
                this.BringToFront();
            }
            catch (Exception e)
            { }
            #region VypocetPrunik
            try
            {
                // The submenu items are Labels with a Fixed3D border. They take the menu font
                // copied from parent.myFont and set no font of their own, unlike the canvas menu
                // items, which each set a bold 14 point Cambria.
                Label rcCalc = new Label();
                rcCalc.Text = "Průnik kvádrů";
                rcCalc.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                rcCalc.BorderStyle = BorderStyle.Fixed3D;
                // The hover and leave handlers keep the label in step with the menu's swapped
                // colours. MouseHover paints the fixed highlight (95, 55, 95) with the parent's
                // ForeColor as text. MouseLeave puts back the menu's own pair: the parent's
                // ForeColor as background and its BackColor as text. Both colours are read from
                // parent when the event fires, so a later change to the parent's colours shows on
                // the next hover or leave.
                rcCalc.MouseHover += (ses, sesa) =>
                {
                    rcCalc.BackColor = Color.FromArgb(95, 55, 95);
                    rcCalc.ForeColor = parent.ForeColor;
                };
                rcCalc.MouseLeave += (ses, sesa) =>
                {
                    rcCalc.BackColor = parent.ForeColor;
                    rcCalc.ForeColor = parent.BackColor;
                };
                rcCalc.Click += (ses, sesa) =>
                {
                    // The result is computed first. Axis is then set to "Rslt3D" so that the
                    // following Refresh paints the result view at once rather than on some later
                    // paint. Both menus are disposed last. parent holds this submenu in its
                    // Controls, so disposing parent alone would take this one with it too.
                    AppState.Canvas.IntrsctPrsms();
                    AppState.Canvas.Axis = "Rslt3D";
                    AppState.Canvas.Refresh();
                    base.Dispose();
                    parent.Dispose();

                };
                // For this first item, b is still the placeholder, so the label takes the
                // placeholder's Top and lands at (2, 0). The items after it take the Bottom
                // branch.
                if (b.Text == "Frst")
                {
                    rcCalc.Location = new Point(b.Left, b.Top);
                }
                else
                { rcCalc.Location = new Point(b.Left, b.Bottom); }
                // The size is copied from b rather than from a fixed value, so every item gets the
                // placeholder's Size (W, H). Once b has been replaced by this label, the next item
                // reads this label's Size and Bottom.
                rcCalc.Size = b.Size;
                b = rcCalc;
                this.Controls.Add(b);
            }
            catch (Exception e)
            {
            }
            #endregion
            #region Zjednoceny
            try
            {
                Label rcCmbn = new Label();
                rcCmbn.Text = "Sloučení kvádrů";
                rcCmbn.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                rcCmbn.BorderStyle = BorderStyle.Fixed3D;
                rcCmbn.MouseHover += (ses, sesa) =>
                {
                    rcCmbn.BackColor = Color.FromArgb(95, 55, 95);
                    rcCmbn.ForeColor = parent.ForeColor;
                };
                rcCmbn.MouseLeave += (ses, sesa) =>
                {
                    rcCmbn.BackColor = parent.ForeColor;
                    rcCmbn.ForeColor = parent.BackColor;
                };
                rcCmbn.Click += (ses, sesa) =>
                {
                    // This item runs the same sequence as the intersection item, with
                    // CombinePrisms producing the result. It computes, switches Axis to "Rslt3D",
                    // repaints, and then closes the submenu and the menu that opened it.
                    AppState.Canvas.CombinePrisms();
                    AppState.Canvas.Axis = "Rslt3D";
                    AppState.Canvas.Refresh();
                    base.Dispose();
                    parent.Dispose();
                };

                if (b.Text == "Frst")
                {
                    rcCmbn.Location = new Point(b.Left, b.Top);
                }
                else { rcCmbn.Location = new Point(b.Left, b.Bottom); }
                rcCmbn.Size = b.Size;
                b = rcCmbn;
                this.Controls.Add(b);
            }
            catch (Exception e)
            {
                // Unlike the other items, a failure while building this one is rethrown with its
                // original stack trace. It escapes the constructor, no CntxtMenu is returned, and
                // the caller's assignment, such as the one to AppConstants.jstTry, does not take
                // place. The submenu is never added to its parent either, because the placement at
                // the end of the constructor is not reached.
                throw;
            }
            #endregion
            #region Rozdil
            try
            {
                // The message box is shown while the submenu is being built, not on click. It
                // therefore comes up each time the submenu opens, and because MessageBox.Show is
                // modal, the constructor waits until the box is dismissed before it builds the
                // label.
                System.Windows.Forms.MessageBox.Show("PrsmDffrClick zavolano ze SubMenu");
                Label PrsmDffr = new Label();
                PrsmDffr.Text = "Rozdíl kvádrů";
                PrsmDffr.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                PrsmDffr.BorderStyle = BorderStyle.Fixed3D;
                PrsmDffr.MouseHover += (ses, sesa) =>
                {
                    PrsmDffr.BackColor = Color.FromArgb(95, 55, 95);
                    PrsmDffr.ForeColor = parent.ForeColor;
                };
                PrsmDffr.MouseLeave += (ses, sesa) =>
                {
                    PrsmDffr.BackColor = parent.ForeColor;
                    PrsmDffr.ForeColor = parent.BackColor;
                };
                PrsmDffr.Click += (ses, sesa) =>
                {
                    // The difference is rebuilt only while the canvas is in prism drawing mode.
                    // Otherwise the click only switches Axis, repaints and closes both menus,
                    // through the lines after this block.
                    if (AppState.Canvas.PrismDrawing)
                    {
                        // Blocks of an earlier difference are dropped first. Each Prism needs at
                        // least six Input values. They are passed to Kvadr in index order 0 to 5,
                        // and the prism colour carries over to the block.
                        AppState.Canvas.Kvadry.Clear();
                        foreach (Prism i in AppConstants.MPrisms)
                        {
                            Kvadr kv_i = new Kvadr(i.Input[0], i.Input[1], i.Input[2], i.Input[3], i.Input[4], i.Input[5]);
                            kv_i.CuboidColor = i.PrismColor;
                            AppState.Canvas.Kvadry.Add(kv_i);
                        }
                        // IntersectBlocks runs once, after every prism has been copied into
                        // Kvadry, so it sees the full set of blocks. The loop below then turns the
                        // SubKvadry of each block into prisms.
                        AppState.Canvas.IntersectBlocks();

                        // MPrisms and PrismsToDraw are emptied only after their prisms have been
                        // copied into Kvadry. Clearing them earlier would lose the input.
                        AppConstants.MPrisms.Clear(); AppConstants.PrismsToDraw.Clear();
                        // The rebuild flattens two levels: each SubKvadry entry of each block
                        // becomes one Prism. For example, two blocks with three and one sub-blocks
                        // leave four prisms in MPrisms and four in PrismsToDraw, in block order. A
                        // block with no SubKvadry adds nothing. If MPrisms was empty at the start,
                        // both lists stay empty.
                        foreach (Kvadr kv in AppState.Canvas.Kvadry)
                        {
                            foreach (Kvadr sub in kv.SubKvadry)
                            {
                                // Each new prism is attached to the canvas before CreateMe runs,
                                // and it takes the CuboidColor of its containing block kv only
                                // after CreateMe. The colour of the sub-block itself is not used.
                                // The same object goes into both lists.
                                Prism subPrsm = new Prism(sub.Input);
                                subPrsm.AttachToParent(AppState.Canvas);
                                subPrsm.CreateMe();
                                subPrsm.PrismColor = kv.CuboidColor;
                                AppConstants.MPrisms.Add(subPrsm);
                                AppConstants.PrismsToDraw.Add(subPrsm);
                            }
                        }

                        AppState.Canvas.Axis = "Rslt3D";
                        // RefreshHolder is called only after both lists have been rebuilt. The
                        // canvas Refresh then paints the new prisms in the "Rslt3D" view.
                        AppState.Header.RefreshHolder();
                        AppState.Canvas.Refresh();
                    }

                    // These lines run whether or not the block above ran. Outside prism drawing
                    // mode, the click still switches to "Rslt3D", repaints and closes both menus.
                    AppState.Canvas.Axis = "Rslt3D";
                    AppState.Canvas.Refresh();
                    base.Dispose();
                    parent.Dispose();

                };
                if (b.Text == "Frst")
                {
                    PrsmDffr.Location = new Point(b.Left, b.Top);
                }
                else { PrsmDffr.Location = new Point(b.Left, b.Bottom); }
                PrsmDffr.Size = b.Size;
                b = PrsmDffr;
                this.Controls.Add(b);
            }
            catch (Exception e)
            {
            }
            #endregion
            #region Close
            try
            {
                // Close in the submenu closes only the menus, meaning this submenu and the one
                // that opened it. Nothing on the canvas changes.
                Label clsLbl = new Label();
                clsLbl.Text = "Close";
                clsLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                clsLbl.BorderStyle = BorderStyle.Fixed3D;
                clsLbl.MouseHover += (ses, sesa) =>
                {
                    clsLbl.BackColor = Color.FromArgb(95, 55, 95);
                    clsLbl.ForeColor = parent.ForeColor;
                };
                clsLbl.MouseLeave += (ses, sesa) =>
                {
                    clsLbl.BackColor = parent.ForeColor;
                    clsLbl.ForeColor = parent.BackColor;
                };
                clsLbl.Click += (object sender, EventArgs f) =>
                { base.Dispose(); parent.Dispose(); };
                if (b.Text == "Frst")
                {
                    clsLbl.Location = new Point(b.Left, b.Top);
                }
                else { clsLbl.Location = new Point(b.Left, b.Bottom); }
                clsLbl.Size = b.Size;
                b = clsLbl;
                this.Controls.Add(b);
            }
            catch (Exception e)
            { }
            #endregion
            // The submenu is placed at p's Left and Top, which are coordinates inside parent, the
            // menu that holds p, and it is added to that menu's Controls. Invalidate asks the
            // parent menu to repaint with the submenu added.
            this.Left = p.Left;
            this.Top = p.Top;
            parent.Controls.Add(this);
            parent.Invalidate();
        }

        /// <summary>
        /// This is the menu for the main form. p is where it opens, in form coordinates, and its
        /// items act on the form, on the drawing client inside it, or on the shared lists in
        /// AppConstants. The items are borderless Labels that each set a bold 14 point Cambria
        /// font, which overrides the menu font copied from parent.myFont.
        /// </summary>
        public CntxtMenu(Point p, Form1 parent)
        {
            Label b = new Label();
            b.Location = new System.Drawing.Point((2), (0));
            b.Text = "Frst";
            b.Size = new System.Drawing.Size((W), (H));
            try
            {
                this.AutoSize = true;
                this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
                this.BackColor = parent.ForeColor;
                this.ForeColor = parent.BackColor;
                this.Font = parent.myFont;
                this.BringToFront();
            }
            catch (Exception e)
            { }
            // Each item is built in its own try block with an empty catch. If anything in an
            // item's setup throws, that item is left out and the rest of the menu is still built,
            // so a menu can open with fewer items than are listed here.
            try
            {
                Label someB = new Label();
                someB.Text = "New Rectangle";
                someB.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                someB.Font = new System.Drawing.Font("Cambria", 14, FontStyle.Bold);
                someB.MouseHover += (ses, sesa) =>
                {
                    someB.BackColor = Color.FromArgb(95, 55, 95);
                    someB.ForeColor = parent.ForeColor;
                };
                someB.MouseLeave += (ses, sesa) =>
                {
                    someB.BackColor = parent.ForeColor;
                    someB.ForeColor = parent.BackColor;
                };
                // Creates a resizable 20 x 20 piece and hands it to the canvas, against whose
                // height PcBResizable turns p upward, and then closes the menu.
                someB.Click += (object sender, EventArgs f) =>
                {

                    PcBResizable N = new PcBResizable(p, parent);
                    // The piece goes onto the client drawing surface reached through DsgVrt,
                    // DsgHrz and DsgCore, not onto the form that got the click. Its size is set
                    // after it joins that surface, and Invalidate then asks for its first paint.
                    // Only this menu is disposed.
                    parent.DsgVrt.DsgHrz.DsgCore.ClntDrwerer.Controls.Add(N);
                    N.Size = new Size(20, 20);
                    N.Invalidate();
                    base.Dispose();

                };
                if (b.Text == "Frst")
                { someB.Location = new Point(b.Left, b.Top); }
                else { someB.Location = new Point(b.Left, b.Bottom); }
                someB.Size = b.Size;
                b = someB;
                this.Controls.Add(b);
            }
            catch (Exception e)
            { }
            try
            {
                Label someB = new Label();
                someB.Text = "Solve";
                someB.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                someB.Font = new System.Drawing.Font("Cambria", 14, FontStyle.Bold);
                someB.MouseHover += (ses, sesa) =>
                {
                    someB.BackColor = Color.FromArgb(95, 55, 95);
                    someB.ForeColor = parent.ForeColor;
                };
                someB.MouseLeave += (ses, sesa) =>
                {
                    someB.BackColor = parent.ForeColor;
                    someB.ForeColor = parent.BackColor;
                };
                someB.Click += (object sender, EventArgs f) =>
                {
                    // The two dispose calls have separate try blocks, so a slot that is null or
                    // already disposed does not stop the other slot from being disposed. The
                    // NullReferenceException from an empty slot is caught and ignored. After this,
                    // only justTwo is given a new value, and justOne keeps its reference to the
                    // disposed menu.
                    try { AppConstants.justTwo.Dispose(); }
                    catch (Exception e)
                    { }
                    try { AppConstants.justOne.Dispose(); }
                    catch (Exception a)
                    { }
                    // The button menu opens at the same point p on the same form and is brought to
                    // the front of the form's controls. This menu is disposed last.
                    AppConstants.justTwo = new BtnCntxtMenu(p, parent);
                    AppConstants.justTwo.BringToFront();
                    base.Dispose();

                };
                if (b.Text == "Frst")
                { someB.Location = new Point(b.Left, b.Top); }
                else { someB.Location = new Point(b.Left, b.Bottom); }
                someB.Size = b.Size;
                b = someB;
                this.Controls.Add(b);
            }
            catch (Exception e)
            { }
            try
            {
                Label someB = new Label();
                someB.Text = "Print";
                someB.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                someB.Font = new System.Drawing.Font("Cambria", 14, FontStyle.Bold);
                someB.MouseHover += (ses, sesa) =>
                {
                    someB.BackColor = Color.FromArgb(95, 55, 95);
                    someB.ForeColor = parent.ForeColor;
                };
                someB.MouseLeave += (ses, sesa) =>
                {
                    someB.BackColor = parent.ForeColor;
                    someB.ForeColor = parent.BackColor;
                };
                someB.Click += (object sender, EventArgs f) =>
                {
                    // The bitmap takes the form's size before anything changes. Disposing this
                    // menu first takes it out of the form's Controls, so DrawToBitmap captures the
                    // form without the menu. An 800 by 600 form gives an 800 by 600 JPEG.
                    Bitmap pa = new Bitmap(parent.Width, parent.Height);
                    base.Dispose();
                    parent.DrawToBitmap(pa, new Rectangle(Point.Empty, pa.Size));
                    string path = System.Windows.Forms.Application.StartupPath;
                    // The file goes under the startup folder in "User save" and is overwritten on
                    // every print. The path is shown before saving.
                    path = System.IO.Path.Combine(path, "User save", "Print Screen.jpg");
                    System.Windows.Forms.MessageBox.Show(path);
                    // If the save fails, for example because the "User save" folder does not
                    // exist, the error is shown after the path.
                    try { pa.Save(path, ImageFormat.Jpeg); }
                    catch (Exception e)
                    { System.Windows.Forms.MessageBox.Show(e.Message); }
                    // The bitmap is disposed after the save attempt whether or not the save
                    // worked, because the catch above handles any failure.
                    pa.Dispose();

                };
                if (b.Text == "Frst")
                { someB.Location = new Point(b.Left, b.Top); }
                else { someB.Location = new Point(b.Left, b.Bottom); }
                someB.Size = b.Size;
                b = someB;
                this.Controls.Add(b);
            }
            catch (Exception e)
            { }
            try
            {
                Label someB = new Label();
                someB.Text = "Clear";
                someB.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                someB.Font = new System.Drawing.Font("Cambria", 14, FontStyle.Bold);
                someB.MouseHover += (ses, sesa) =>
                {
                    someB.BackColor = Color.FromArgb(95, 55, 95);
                    someB.ForeColor = parent.ForeColor;
                };
                someB.MouseLeave += (ses, sesa) =>
                {
                    someB.BackColor = parent.ForeColor;
                    someB.ForeColor = parent.BackColor;
                };
                someB.Click += (object sender, EventArgs f) =>
                {

                    // Clear empties the rectangle data lists and removes every resizable piece and
                    // every result panel. Each control list is walked with foreach and cleared
                    // after the loop, not inside it, so the list does not change while it is being
                    // enumerated. Disposing a control also takes it off its parent. If a list is
                    // already empty, its loop does nothing.
                    AppConstants.RcIntersect.Clear();
                    AppConstants.MyRecs.Clear();
                    foreach (PcBResizable i in AppConstants.PcBR)
                    {
                        i.Dispose();
                    }
                    AppConstants.PcBR.Clear();
                    foreach (DrawResultPanel i in AppConstants.RslOnly)
                    {
                        i.Dispose();
                    }
                    AppConstants.RslOnly.Clear();
                    base.Dispose();

                };
                if (b.Text == "Frst")
                { someB.Location = new Point(b.Left, b.Top); }
                else { someB.Location = new Point(b.Left, b.Bottom); }
                someB.Size = b.Size;
                b = someB;
                this.Controls.Add(b);
            }
            catch (Exception e)
            { }
            try
            {
                Label someB = new Label();
                someB.Text = "Delete Selected items";
                someB.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                someB.Font = new System.Drawing.Font("Cambria", 14, FontStyle.Bold);
                someB.MouseHover += (ses, sesa) =>
                {
                    someB.BackColor = Color.FromArgb(95, 55, 95);
                    someB.ForeColor = parent.ForeColor;
                };
                someB.MouseLeave += (ses, sesa) =>
                {
                    someB.BackColor = parent.ForeColor;
                    someB.ForeColor = parent.BackColor;
                };
                // In this menu, Delete Selected items and Cancel both only close the menu. No
                // selection is read or changed.
                someB.Click += (object sender, EventArgs f) => { base.Dispose(); };
                if (b.Text == "Frst")
                { someB.Location = new Point(b.Left, b.Top); }
                else { someB.Location = new Point(b.Left, b.Bottom); }
                someB.Size = b.Size;
                b = someB;
                this.Controls.Add(b);
            }
            catch (Exception e)
            { }
            try
            {
                Label someB = new Label();
                someB.Text = "Cancel";
                someB.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                someB.Font = new System.Drawing.Font("Cambria", 14, FontStyle.Bold);
                someB.MouseHover += (ses, sesa) =>
                {
                    someB.BackColor = Color.FromArgb(95, 55, 95);
                    someB.ForeColor = parent.ForeColor;
                };
                someB.MouseLeave += (ses, sesa) =>
                {
                    someB.BackColor = parent.ForeColor;
                    someB.ForeColor = parent.BackColor;
                };
                someB.Click += (object sender, EventArgs f) => { base.Dispose(); };
                if (b.Text == "Frst")
                { someB.Location = new Point(b.Left, b.Top); }
                else { someB.Location = new Point(b.Left, b.Bottom); }
                someB.Size = b.Size;
                b = someB;
                this.Controls.Add(b);
            }
            catch (Exception e)
            { }
            try
            {
                Label someB = new Label();
                someB.Text = "Close";
                someB.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                someB.Font = new System.Drawing.Font("Cambria", 14, FontStyle.Bold);
                someB.MouseHover += (ses, sesa) =>
                {
                    someB.BackColor = Color.FromArgb(95, 55, 95);
                    someB.ForeColor = parent.ForeColor;
                };
                someB.MouseLeave += (ses, sesa) =>
                {
                    someB.BackColor = parent.ForeColor;
                    someB.ForeColor = parent.BackColor;
                };
                someB.Click += (object sender, EventArgs f) =>
                {
                    // parent.Close() is asked to close the form first, and the menu is then
                    // disposed on its own.
                    parent.Close();
                    base.Dispose();
                };
                if (b.Text == "Frst")
                { someB.Location = new Point(b.Left, b.Top); }
                else { someB.Location = new Point(b.Left, b.Bottom); }
                someB.Size = b.Size;
                b = someB;
                this.Controls.Add(b);
            }
            catch (Exception e)
            { }
            // The menu's top-left corner goes to p in the form's coordinates. Adding the menu to
            // the form's Controls is the step that shows it.
            this.Left = p.X;
            this.Top = p.Y;
            parent.Controls.Add(this);
        }

        /// <summary>
        /// This menu, for the DsgnInsVrtc panel, uses the same item names as the form menu. Here
        /// New Rectangle, Solve, Delete Selected items, Cancel and Close only dispose the menu.
        /// Print and Clear are the items that act.
        /// </summary>
        public CntxtMenu(Point p, DsgnInsVrtc parent)
        {
            Label b = new Label();
            b.Location = new System.Drawing.Point((2), (0));
            b.Text = "Frst";
            b.Size = new System.Drawing.Size((W), (H));
            try
            {
                this.AutoSize = true;
                this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
                this.BackColor = parent.ForeColor;
                this.ForeColor = parent.BackColor;
                this.Font = parent.myFont;
                this.BringToFront();
            }
            catch (Exception e)
            { }
            #region NewRc
            try
            {
                Label someB = new Label();
                someB.Text = "New Rectangle";
                someB.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                someB.Font = new System.Drawing.Font("Cambria", 14, FontStyle.Bold);
                someB.MouseHover += (ses, sesa) =>
                {
                    someB.BackColor = Color.FromArgb(95, 55, 95);
                    someB.ForeColor = parent.ForeColor;
                };
                someB.MouseLeave += (ses, sesa) =>
                {
                    someB.BackColor = parent.ForeColor;
                    someB.ForeColor = parent.BackColor;
                };
                someB.Click += (object sender, EventArgs f) =>
                {
                    base.Dispose();

                };
                if (b.Text == "Frst")
                { someB.Location = new Point(b.Left, b.Top); }
                else { someB.Location = new Point(b.Left, b.Bottom); }
                someB.Size = b.Size;
                b = someB;
                this.Controls.Add(b);
            }
            catch (Exception e)
            { }
            #endregion
            try
            {
                Label someB = new Label();
                someB.Text = "Solve";
                someB.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                someB.Font = new System.Drawing.Font("Cambria", 14, FontStyle.Bold);
                someB.MouseHover += (ses, sesa) =>
                {
                    someB.BackColor = Color.FromArgb(95, 55, 95);
                    someB.ForeColor = parent.ForeColor;
                };
                someB.MouseLeave += (ses, sesa) =>
                {
                    someB.BackColor = parent.ForeColor;
                    someB.ForeColor = parent.BackColor;
                };
                someB.Click += (object sender, EventArgs f) =>
                {
                    base.Dispose();

                };
                if (b.Text == "Frst")
                { someB.Location = new Point(b.Left, b.Top); }
                else { someB.Location = new Point(b.Left, b.Bottom); }
                someB.Size = b.Size;
                b = someB;
                this.Controls.Add(b);
            }
            catch (Exception e)
            { }
            try
            {
                Label someB = new Label();
                someB.Text = "Print";
                someB.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                someB.Font = new System.Drawing.Font("Cambria", 14, FontStyle.Bold);
                someB.MouseHover += (ses, sesa) =>
                {
                    someB.BackColor = Color.FromArgb(95, 55, 95);
                    someB.ForeColor = parent.ForeColor;
                };
                someB.MouseLeave += (ses, sesa) =>
                {
                    someB.BackColor = parent.ForeColor;
                    someB.ForeColor = parent.BackColor;
                };
                someB.Click += (object sender, EventArgs f) =>
                {
                    // Print captures the DsgnInsVrtc panel, not the whole form, at the panel's
                    // Width and Height. As in the form menu, the menu is disposed first so that it
                    // does not appear in the image.
                    Bitmap pa = new Bitmap(parent.Width, parent.Height);
                    base.Dispose();
                    parent.DrawToBitmap(pa, new Rectangle(Point.Empty, pa.Size));
                    string path = System.Windows.Forms.Application.StartupPath;
                    path = System.IO.Path.Combine(path, "User save", "Print Screen.jpg");
                    System.Windows.Forms.MessageBox.Show(path);
                    // A failed save is caught without any message, so the box showing the path is
                    // the only feedback the user gets.
                    try { pa.Save(path, ImageFormat.Jpeg); }
                    catch (Exception e)
                    { }

                };
                if (b.Text == "Frst")
                { someB.Location = new Point(b.Left, b.Top); }
                else { someB.Location = new Point(b.Left, b.Bottom); }
                someB.Size = b.Size;
                b = someB;
                this.Controls.Add(b);
            }
            catch (Exception e)
            { }
            // Clear acts on the same shared AppConstants lists as the form menu. It therefore
            // removes pieces and result panels wherever they are, not only those on this panel.
            try
            {
                Label someB = new Label();
                someB.Text = "Clear";
                someB.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                someB.Font = new System.Drawing.Font("Cambria", 14, FontStyle.Bold);
                someB.MouseHover += (ses, sesa) =>
                {
                    someB.BackColor = Color.FromArgb(95, 55, 95);
                    someB.ForeColor = parent.ForeColor;
                };
                someB.MouseLeave += (ses, sesa) =>
                {
                    someB.BackColor = parent.ForeColor;
                    someB.ForeColor = parent.BackColor;
                };
                someB.Click += (object sender, EventArgs f) =>
                {

                    AppConstants.RcIntersect.Clear();
                    AppConstants.MyRecs.Clear();
                    foreach (PcBResizable i in AppConstants.PcBR)
                    {
                        i.Dispose();
                    }
                    AppConstants.PcBR.Clear();
                    foreach (DrawResultPanel i in AppConstants.RslOnly)
                    {
                        i.Dispose();
                    }
                    AppConstants.RslOnly.Clear();
                    base.Dispose();

                };
                if (b.Text == "Frst")
                { someB.Location = new Point(b.Left, b.Top); }
                else { someB.Location = new Point(b.Left, b.Bottom); }
                someB.Size = b.Size;
                b = someB;
                this.Controls.Add(b);
            }
            catch (Exception e)
            { }
            try
            {
                Label someB = new Label();
                someB.Text = "Delete Selected items";
                someB.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                someB.Font = new System.Drawing.Font("Cambria", 14, FontStyle.Bold);
                someB.MouseHover += (ses, sesa) =>
                {
                    someB.BackColor = Color.FromArgb(95, 55, 95);
                    someB.ForeColor = parent.ForeColor;
                };
                someB.MouseLeave += (ses, sesa) =>
                {
                    someB.BackColor = parent.ForeColor;
                    someB.ForeColor = parent.BackColor;
                };
                someB.Click += (object sender, EventArgs f) => { base.Dispose(); };
                if (b.Text == "Frst")
                { someB.Location = new Point(b.Left, b.Top); }
                else { someB.Location = new Point(b.Left, b.Bottom); }
                someB.Size = b.Size;
                b = someB;
                this.Controls.Add(b);
            }
            catch (Exception e)
            { }
            try
            {
                Label someB = new Label();
                someB.Text = "Cancel";
                someB.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                someB.Font = new System.Drawing.Font("Cambria", 14, FontStyle.Bold);
                someB.MouseHover += (ses, sesa) =>
                {
                    someB.BackColor = Color.FromArgb(95, 55, 95);
                    someB.ForeColor = parent.ForeColor;
                };
                someB.MouseLeave += (ses, sesa) =>
                {
                    someB.BackColor = parent.ForeColor;
                    someB.ForeColor = parent.BackColor;
                };
                someB.Click += (object sender, EventArgs f) => { base.Dispose(); };
                if (b.Text == "Frst")
                { someB.Location = new Point(b.Left, b.Top); }
                else { someB.Location = new Point(b.Left, b.Bottom); }
                someB.Size = b.Size;
                b = someB;
                this.Controls.Add(b);
            }
            catch (Exception e)
            { }
            try
            {
                Label someB = new Label();
                someB.Text = "Close";
                someB.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                someB.Font = new System.Drawing.Font("Cambria", 14, FontStyle.Bold);
                someB.MouseHover += (ses, sesa) =>
                {
                    someB.BackColor = Color.FromArgb(95, 55, 95);
                    someB.ForeColor = parent.ForeColor;
                };
                someB.MouseLeave += (ses, sesa) =>
                {
                    someB.BackColor = parent.ForeColor;
                    someB.ForeColor = parent.BackColor;
                };
                someB.Click += (object sender, EventArgs f) =>
                {
                    base.Dispose();
                };
                if (b.Text == "Frst")
                { someB.Location = new Point(b.Left, b.Top); }
                else { someB.Location = new Point(b.Left, b.Bottom); }
                someB.Size = b.Size;
                b = someB;
                this.Controls.Add(b);
            }
            catch (Exception e)
            { }
            this.Left = p.X;
            this.Top = p.Y;
            parent.Controls.Add(this);
        }

        /// <summary>
        /// This canvas menu has two item sets, and the choice depends on AppState.Canvas and
        /// AppConstants, not on parent. Prism drawing with To3D gives the 3D set, and no prism
        /// drawing with To2D gives the 2D set. The two tests exclude each other, so at most one set
        /// is built. If neither holds, for example when prism drawing is on but To3D is off,
        /// nothing is built and the menu is never added to the canvas, so no menu appears.
        /// </summary>
        public CntxtMenu(Point p, DesignCanvas parent)
        {
            if (AppState.Canvas.PrismDrawing && AppConstants.To3D)
            {
                // Each branch has its own layout cursor and its own copy of the colour and font
                // setup, so that setup runs only for the branch that is taken.
                Label b = new Label();
                b.Location = new System.Drawing.Point((2), (0));
                b.Text = "Frst";
                b.Size = new System.Drawing.Size((W), (H));
                try
                {
                    this.AutoSize = true;
                    this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
                    this.BackColor = parent.ForeColor;
                    this.ForeColor = parent.BackColor;
                    this.Font = parent.myFont;
                    this.BringToFront();
                }
                catch (Exception e)
                { }
                #region NewRc
                try
                {
                    Label someB = new Label();
                    someB.Text = "Nový kvádr";
                    someB.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                    someB.Font = new System.Drawing.Font("Cambria", 14, FontStyle.Bold);
                    someB.MouseHover += (ses, sesa) =>
                    {
                        someB.BackColor = Color.FromArgb(95, 55, 95);
                        someB.ForeColor = parent.ForeColor;
                    };
                    someB.MouseLeave += (ses, sesa) =>
                    {
                        someB.BackColor = parent.ForeColor;
                        someB.ForeColor = parent.BackColor;
                    };
                    // Lets the header create a prism and refresh its list, then shows the
                    // isometric result. The order matters: the prism must exist before RefreshHolder
                    // and the repaint.
                    someB.Click += (object sender, EventArgs f) =>
                    {
                        AppState.Header.PrsmCreator();
                        AppState.Header.RefreshHolder();
                        parent.Axis = "Rslt3D";
                        parent.Refresh();

                        base.Dispose();

                    };
                    if (b.Text == "Frst")
                    { someB.Location = new Point(b.Left, b.Top); }
                    else { someB.Location = new Point(b.Left, b.Bottom); }
                    someB.Size = b.Size;
                    b = someB;
                    this.Controls.Add(b);
                }
                catch (Exception e)
                { }
                #endregion
                try
                {
                    Label someB = new Label();
                    someB.Text = "Render";
                    someB.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                    someB.Font = new System.Drawing.Font("Cambria", 14, FontStyle.Bold);
                    someB.MouseHover += (ses, sesa) =>
                    {
                        someB.BackColor = Color.FromArgb(95, 55, 95);
                        someB.ForeColor = parent.ForeColor;
                    };
                    someB.MouseLeave += (ses, sesa) =>
                    {
                        someB.BackColor = parent.ForeColor;
                        someB.ForeColor = parent.BackColor;
                    };
                    someB.Click += (object sender, EventArgs f) =>
                    {

                        // Render sets the flag before changing Axis, and Invalidate then schedules
                        // a paint. RedrawCanvas, which this class hooks onto Paint only through
                        // Reset - Redraw, draws the prisms in MPrisms for "Tst3D" while
                        // RenderRequested is set.
                        parent.RenderRequested = true;
                        parent.Axis = "Tst3D";
                        parent.Invalidate();

                        base.Dispose();

                    };
                    if (b.Text == "Frst")
                    { someB.Location = new Point(b.Left, b.Top); }
                    else { someB.Location = new Point(b.Left, b.Bottom); }
                    someB.Size = b.Size;
                    b = someB;
                    this.Controls.Add(b);
                }
                catch (Exception e)
                { }
                try
                {
                    Label someB = new Label();
                    someB.Text = "Show Time";
                    someB.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                    someB.Font = new System.Drawing.Font("Cambria", 14, FontStyle.Bold);
                    someB.MouseHover += (ses, sesa) =>
                    {
                        someB.BackColor = Color.FromArgb(95, 55, 95);
                        someB.ForeColor = parent.ForeColor;
                    };
                    someB.MouseLeave += (ses, sesa) =>
                    {
                        someB.BackColor = parent.ForeColor;
                        someB.ForeColor = parent.BackColor;
                    };
                    someB.Click += (object sender, EventArgs f) =>
                    {
                        // Show Time only sets ShowTestDrawing and asks for a paint. It leaves Axis
                        // as it is, so RedrawCanvas draws the test cuboids only when Axis is
                        // already "Tst3D", for example after Render.
                        parent.ShowTestDrawing = true;
                        parent.Invalidate();
                        base.Dispose();

                    };
                    if (b.Text == "Frst")
                    { someB.Location = new Point(b.Left, b.Top); }
                    else { someB.Location = new Point(b.Left, b.Bottom); }
                    someB.Size = b.Size;
                    b = someB;
                    this.Controls.Add(b);
                }
                catch (Exception e)
                { }
                try
                {
                    Label someB = new Label();
                    someB.Text = "Reset - Redraw";
                    someB.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                    someB.Font = new System.Drawing.Font("Cambria", 14, FontStyle.Bold);
                    someB.MouseHover += (ses, sesa) =>
                    {
                        someB.BackColor = Color.FromArgb(95, 55, 95);
                        someB.ForeColor = parent.ForeColor;
                    };
                    someB.MouseLeave += (ses, sesa) =>
                    {
                        someB.BackColor = parent.ForeColor;
                        someB.ForeColor = parent.BackColor;
                    };
                    // Each click puts its Paint handler in place of the one before, so
                    // RedrawCanvas runs once on every paint of the canvas.
                    someB.Click += (object sender, EventArgs f) =>
                    {
                        parent.Paint -= RedrawPaint;
                        // The lambda captures parent and this menu, because RedrawCanvas and the
                        // draw methods it calls are instance methods that read this.ForeColor.
                        // Through the static field, the menu object stays reachable after it has
                        // been disposed.
                        parent.Paint += RedrawPaint = (object paintSender, PaintEventArgs args) => RedrawCanvas(parent, args.Graphics);
                        AppState.Canvas.Refresh();
                        base.Dispose();
                    };
                    if (b.Text == "Frst")
                    { someB.Location = new Point(b.Left, b.Top); }
                    else { someB.Location = new Point(b.Left, b.Bottom); }
                    someB.Size = b.Size;
                    b = someB;
                    this.Controls.Add(b);
                }
                catch (Exception e)
                { }
                try
                {
                    Label someB = new Label();
                    someB.Text = "Original";
                    someB.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                    someB.Font = new System.Drawing.Font("Cambria", 14, FontStyle.Bold);
                    someB.MouseHover += (ses, sesa) =>
                    {
                        someB.BackColor = Color.FromArgb(95, 55, 95);
                        someB.ForeColor = parent.ForeColor;
                    };
                    someB.MouseLeave += (ses, sesa) =>
                    {
                        someB.BackColor = parent.ForeColor;
                        someB.ForeColor = parent.BackColor;
                    };
                    someB.Click += (ses, sesa) =>
                    {
                        // This item drops the computed results and returns the canvas to its plain
                        // view. In prism drawing mode it empties the four 3D result lists. In box
                        // drawing mode it sets the switches so that DrawTestCuboids draws only the
                        // main blocks, with sub-blocks, intersections and conjunctions off. The
                        // two tests are independent, so when both modes are on, both steps run
                        // before the repaint.
                        if (AppState.Canvas.PrismDrawing)
                        {
                            AppConstants.Intrsc3D.Clear();
                            AppConstants.CmbnPrsms3D.Clear();
                            AppConstants.DifrPrsms3D.Clear();
                            AppConstants.Intrsc3DOfIntrsct.Clear();
                        }
                        if (AppState.Canvas.BoxDrawing)
                        {
                            AppState.Canvas.MainBlockSwitch = true;
                            AppState.Canvas.SubBlockSwitch = false;
                            AppState.Canvas.IntersectSwitch = false;
                            AppState.Canvas.ConjuctionSwitch = false;
                        }
                        AppState.Canvas.Refresh();

                        base.Dispose();

                    };
                    if (b.Text == "Frst")
                    { someB.Location = new Point(b.Left, b.Top); }
                    else { someB.Location = new Point(b.Left, b.Bottom); }
                    someB.Size = b.Size;
                    b = someB;
                    this.Controls.Add(b);
                }
                catch (Exception e)
                { }
                try
                {
                    Label someB = new Label();
                    someB.Text = "Solve";
                    someB.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                    someB.Font = new System.Drawing.Font("Cambria", 14, FontStyle.Bold);
                    someB.MouseHover += (ses, sesa) =>
                    {
                        someB.BackColor = Color.FromArgb(95, 55, 95);
                        someB.ForeColor = parent.ForeColor;
                    };
                    someB.MouseLeave += (ses, sesa) =>
                    {
                        someB.BackColor = parent.ForeColor;
                        someB.ForeColor = parent.BackColor;
                    };
                    someB.Click += (object sender, EventArgs f) =>
                    {
                        // Solve first disposes any earlier button menu in justTwo and any submenu
                        // in jstTry. It then opens the submenu built by the constructor that takes
                        // a Label, on top of this Solve label. This menu stays open, because the
                        // submenu lives inside it and the submenu's items dispose this menu when
                        // they are used. Clicking Solve again while the submenu is open replaces
                        // that submenu with a new one.
                        try { AppConstants.justTwo.Dispose(); }
                        catch (Exception e)
                        { }
                        try { AppConstants.jstTry.Dispose(); }
                        catch (Exception a)
                        { }

                        // this is passed as the parent, so the submenu is added to this menu's own
                        // Controls at someB's Left and Top, which are coordinates inside this
                        // menu.
                        AppConstants.jstTry = new CntxtMenu(someB, this);
                        AppConstants.jstTry.BringToFront();
                    };
                    if (b.Text == "Frst")
                    { someB.Location = new Point(b.Left, b.Top); }
                    else { someB.Location = new Point(b.Left, b.Bottom); }
                    someB.Size = b.Size;
                    b = someB;
                    this.Controls.Add(b);
                }
                catch (Exception e)
                { }
                try
                {
                    Label someB = new Label();
                    someB.Text = "Print";
                    someB.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                    someB.Font = new System.Drawing.Font("Cambria", 14, FontStyle.Bold);
                    someB.MouseHover += (ses, sesa) =>
                    {
                        someB.BackColor = Color.FromArgb(95, 55, 95);
                        someB.ForeColor = parent.ForeColor;
                    };
                    someB.MouseLeave += (ses, sesa) =>
                    {
                        someB.BackColor = parent.ForeColor;
                        someB.ForeColor = parent.BackColor;
                    };
                    someB.Click += (object sender, EventArgs f) =>
                    {
                        // Print captures the canvas at its current size. As in the other menus,
                        // the menu is disposed before the capture so it does not appear in the
                        // image, and a failed save shows no message.
                        Bitmap pa = new Bitmap(parent.Width, parent.Height);
                        base.Dispose();
                        parent.DrawToBitmap(pa, new Rectangle(Point.Empty, pa.Size));
                        string path = System.Windows.Forms.Application.StartupPath;
                        path = System.IO.Path.Combine(path, "User save", "Print Screen.jpg");
                        System.Windows.Forms.MessageBox.Show(path);
                        try { pa.Save(path, ImageFormat.Jpeg); }
                        catch (Exception e)
                        { }

                    };
                    if (b.Text == "Frst")
                    { someB.Location = new Point(b.Left, b.Top); }
                    else { someB.Location = new Point(b.Left, b.Bottom); }
                    someB.Size = b.Size;
                    b = someB;
                    this.Controls.Add(b);
                }
                catch (Exception e)
                { }
                try
                {
                    Label someB = new Label();
                    someB.Text = "Clear";
                    someB.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                    someB.Font = new System.Drawing.Font("Cambria", 14, FontStyle.Bold);
                    someB.MouseHover += (ses, sesa) =>
                    {
                        someB.BackColor = Color.FromArgb(95, 55, 95);
                        someB.ForeColor = parent.ForeColor;
                    };
                    someB.MouseLeave += (ses, sesa) =>
                    {
                        someB.BackColor = parent.ForeColor;
                        someB.ForeColor = parent.BackColor;
                    };
                    someB.Click += (object sender, EventArgs f) =>
                    {

                        // In the 3D set, Clear still empties the 2D lists and removes the pieces
                        // and result panels. MPrisms and the canvas's Kvadry are left as they are.
                        AppConstants.RcIntersect.Clear();
                        AppConstants.MyRecs.Clear();
                        foreach (PcBResizable i in AppConstants.PcBR)
                        {
                            i.Dispose();
                        }
                        AppConstants.PcBR.Clear();
                        foreach (DrawResultPanel i in AppConstants.RslOnly)
                        {
                            i.Dispose();
                        }
                        AppConstants.RslOnly.Clear();
                        base.Dispose();

                    };
                    if (b.Text == "Frst")
                    { someB.Location = new Point(b.Left, b.Top); }
                    else { someB.Location = new Point(b.Left, b.Bottom); }
                    someB.Size = b.Size;
                    b = someB;
                    this.Controls.Add(b);
                }
                catch (Exception e)
                { }
                try
                {
                    Label someB = new Label();
                    someB.Text = "Delete Selected items";
                    someB.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                    someB.Font = new System.Drawing.Font("Cambria", 14, FontStyle.Bold);
                    someB.MouseHover += (ses, sesa) =>
                    {
                        someB.BackColor = Color.FromArgb(95, 55, 95);
                        someB.ForeColor = parent.ForeColor;
                    };
                    someB.MouseLeave += (ses, sesa) =>
                    {
                        someB.BackColor = parent.ForeColor;
                        someB.ForeColor = parent.BackColor;
                    };
                    someB.Click += (object sender, EventArgs f) => { base.Dispose(); };
                    if (b.Text == "Frst")
                    { someB.Location = new Point(b.Left, b.Top); }
                    else { someB.Location = new Point(b.Left, b.Bottom); }
                    someB.Size = b.Size;
                    b = someB;
                    this.Controls.Add(b);
                }
                catch (Exception e)
                { }
                try
                {
                    Label someB = new Label();
                    someB.Text = "Cancel";
                    someB.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                    someB.Font = new System.Drawing.Font("Cambria", 14, FontStyle.Bold);
                    someB.MouseHover += (ses, sesa) =>
                    {
                        someB.BackColor = Color.FromArgb(95, 55, 95);
                        someB.ForeColor = parent.ForeColor;
                    };
                    someB.MouseLeave += (ses, sesa) =>
                    {
                        someB.BackColor = parent.ForeColor;
                        someB.ForeColor = parent.BackColor;
                    };
                    someB.Click += (object sender, EventArgs f) => { base.Dispose(); };
                    if (b.Text == "Frst")
                    { someB.Location = new Point(b.Left, b.Top); }
                    else { someB.Location = new Point(b.Left, b.Bottom); }
                    someB.Size = b.Size;
                    b = someB;
                    this.Controls.Add(b);
                }
                catch (Exception e)
                { }
                try
                {
                    Label someB = new Label();
                    someB.Text = "Close";
                    someB.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                    someB.Font = new System.Drawing.Font("Cambria", 14, FontStyle.Bold);
                    someB.MouseHover += (ses, sesa) =>
                    {
                        someB.BackColor = Color.FromArgb(95, 55, 95);
                        someB.ForeColor = parent.ForeColor;
                    };
                    someB.MouseLeave += (ses, sesa) =>
                    {
                        someB.BackColor = parent.ForeColor;
                        someB.ForeColor = parent.BackColor;
                    };
                    someB.Click += (object sender, EventArgs f) =>
                    {
                        // Application.Exit returns after asking the application to close, so the
                        // Dispose after it still runs.
                        System.Windows.Forms.Application.Exit();
                        base.Dispose();
                    };
                    if (b.Text == "Frst")
                    { someB.Location = new Point(b.Left, b.Top); }
                    else { someB.Location = new Point(b.Left, b.Bottom); }
                    someB.Size = b.Size;
                    b = someB;
                    this.Controls.Add(b);
                }
                catch (Exception e)
                { }
                // p is in canvas coordinates, because the menu is added to the canvas's own
                // Controls. Left and Top, and then Location, all end up at that same point.
                this.Left = p.X;
                this.Top = p.Y;
                parent.Controls.Add(this);


                this.Location = new Point(p.X, p.Y);
                this.Invalidate();
            }
            // The 2D set repeats the same pattern with its own cursor named buttons. It is built
            // only when prism drawing is off on AppState.Canvas and To2D is on.
            if (!AppState.Canvas.PrismDrawing && AppConstants.To2D)
            {
                Label buttons = new Label();
                buttons.Location = new System.Drawing.Point((2), (0));
                buttons.Text = "Frst";
                buttons.Size = new System.Drawing.Size((W), (H));
                try
                {
                    this.AutoSize = true;
                    this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
                    this.BackColor = parent.ForeColor;
                    this.ForeColor = parent.BackColor;
                    this.Font = parent.myFont;
                    this.BringToFront();
                }
                catch (Exception e)
                { }
                #region NewRc
                try
                {
                    Label someB = new Label();
                    someB.Text = "New Rectangle";
                    someB.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                    someB.Font = new System.Drawing.Font("Cambria", 14, FontStyle.Bold);
                    someB.MouseHover += (ses, sesa) =>
                    {
                        someB.BackColor = Color.FromArgb(95, 55, 95);
                        someB.ForeColor = parent.ForeColor;
                    };
                    someB.MouseLeave += (ses, sesa) =>
                    {
                        someB.BackColor = parent.ForeColor;
                        someB.ForeColor = parent.BackColor;
                    };
                    // In 2D mode the new piece is made for AppConstants.Source and handed to the
                    // canvas at the canvas click point p.
                    someB.Click += (object sender, EventArgs f) =>
                    {

                        PcBResizable N = new PcBResizable(p, AppConstants.Source);
                        parent.Controls.Add(N);
                        // Location and OriLoca are both set to p. A later Reset from the piece's
                        // own menu, which restores OriLoca, therefore returns the piece to the
                        // point where this menu was opened. The size is set to 20 by 20 after the
                        // piece has joined the canvas.
                        N.Location = N.OriLoca = p;
                        N.Size = new System.Drawing.Size(20, 20);
                        N.Invalidate();

                        base.Dispose();

                    };
                    if (buttons.Text == "Frst")
                    { someB.Location = new Point(buttons.Left, buttons.Top); }
                    else { someB.Location = new Point(buttons.Left, buttons.Bottom); }
                    someB.Size = buttons.Size;
                    buttons = someB;
                    this.Controls.Add(buttons);
                }
                catch (Exception e)
                { }
                #endregion
                try
                {
                    Label someB = new Label();
                    someB.Text = "Solve";
                    someB.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                    someB.Font = new System.Drawing.Font("Cambria", 14, FontStyle.Bold);
                    someB.MouseHover += (ses, sesa) =>
                    {
                        someB.BackColor = Color.FromArgb(95, 55, 95);
                        someB.ForeColor = parent.ForeColor;
                    };
                    someB.MouseLeave += (ses, sesa) =>
                    {
                        someB.BackColor = parent.ForeColor;
                        someB.ForeColor = parent.BackColor;
                    };
                    someB.Click += (object sender, EventArgs f) =>
                    {
                        try { AppConstants.justTwo.Dispose(); }
                        catch (Exception e)
                        { }
                        try { AppConstants.justOne.Dispose(); }
                        catch (Exception a)
                        { }
                        // The 2D Solve opens the button menu on the canvas at p and stores it in
                        // justTwo, replacing the earlier entry. justOne is only disposed.
                        AppConstants.justTwo = new BtnCntxtMenu(p, parent);
                        AppConstants.justTwo.BringToFront();
                        base.Dispose();

                    };
                    if (buttons.Text == "Frst")
                    { someB.Location = new Point(buttons.Left, buttons.Top); }
                    else { someB.Location = new Point(buttons.Left, buttons.Bottom); }
                    someB.Size = buttons.Size;
                    buttons = someB;
                    this.Controls.Add(buttons);
                }
                catch (Exception e)
                { }
                try
                {
                    Label someB = new Label();
                    someB.Text = "Print";
                    someB.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                    someB.Font = new System.Drawing.Font("Cambria", 14, FontStyle.Bold);
                    someB.MouseHover += (ses, sesa) =>
                    {
                        someB.BackColor = Color.FromArgb(95, 55, 95);
                        someB.ForeColor = parent.ForeColor;
                    };
                    someB.MouseLeave += (ses, sesa) =>
                    {
                        someB.BackColor = parent.ForeColor;
                        someB.ForeColor = parent.BackColor;
                    };
                    someB.Click += (object sender, EventArgs f) =>
                    {
                        Bitmap pa = new Bitmap(parent.Width, parent.Height);
                        base.Dispose();
                        parent.DrawToBitmap(pa, new Rectangle(Point.Empty, pa.Size));
                        string path = System.Windows.Forms.Application.StartupPath;
                        path = System.IO.Path.Combine(path, "User save", "Print Screen.jpg");
                        System.Windows.Forms.MessageBox.Show(path);
                        try { pa.Save(path, ImageFormat.Jpeg); }
                        catch (Exception e)
                        { }

                    };
                    if (buttons.Text == "Frst")
                    { someB.Location = new Point(buttons.Left, buttons.Top); }
                    else { someB.Location = new Point(buttons.Left, buttons.Bottom); }
                    someB.Size = buttons.Size;
                    buttons = someB;
                    this.Controls.Add(buttons);
                }
                catch (Exception e)
                { }
                try
                {
                    Label someB = new Label();
                    someB.Text = "Clear";
                    someB.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                    someB.Font = new System.Drawing.Font("Cambria", 14, FontStyle.Bold);
                    someB.MouseHover += (ses, sesa) =>
                    {
                        someB.BackColor = Color.FromArgb(95, 55, 95);
                        someB.ForeColor = parent.ForeColor;
                    };
                    someB.MouseLeave += (ses, sesa) =>
                    {
                        someB.BackColor = parent.ForeColor;
                        someB.ForeColor = parent.BackColor;
                    };
                    someB.Click += (object sender, EventArgs f) =>
                    {

                        AppConstants.RcIntersect.Clear();
                        AppConstants.MyRecs.Clear();
                        foreach (PcBResizable i in AppConstants.PcBR)
                        {
                            i.Dispose();
                        }
                        AppConstants.PcBR.Clear();
                        foreach (DrawResultPanel i in AppConstants.RslOnly)
                        {
                            i.Dispose();
                        }
                        AppConstants.RslOnly.Clear();
                        base.Dispose();

                    };
                    if (buttons.Text == "Frst")
                    { someB.Location = new Point(buttons.Left, buttons.Top); }
                    else { someB.Location = new Point(buttons.Left, buttons.Bottom); }
                    someB.Size = buttons.Size;
                    buttons = someB;
                    this.Controls.Add(buttons);
                }
                catch (Exception e)
                { }
                try
                {
                    Label someB = new Label();
                    someB.Text = "Delete Selected items";
                    someB.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                    someB.Font = new System.Drawing.Font("Cambria", 14, FontStyle.Bold);
                    someB.MouseHover += (ses, sesa) =>
                    {
                        someB.BackColor = Color.FromArgb(95, 55, 95);
                        someB.ForeColor = parent.ForeColor;
                    };
                    someB.MouseLeave += (ses, sesa) =>
                    {
                        someB.BackColor = parent.ForeColor;
                        someB.ForeColor = parent.BackColor;
                    };
                    someB.Click += (object sender, EventArgs f) => { base.Dispose(); };
                    if (buttons.Text == "Frst")
                    { someB.Location = new Point(buttons.Left, buttons.Top); }
                    else { someB.Location = new Point(buttons.Left, buttons.Bottom); }
                    someB.Size = buttons.Size;
                    buttons = someB;
                    this.Controls.Add(buttons);
                }
                catch (Exception e)
                { }
                try
                {
                    Label someB = new Label();
                    someB.Text = "Cancel";
                    someB.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                    someB.Font = new System.Drawing.Font("Cambria", 14, FontStyle.Bold);
                    someB.MouseHover += (ses, sesa) =>
                    {
                        someB.BackColor = Color.FromArgb(95, 55, 95);
                        someB.ForeColor = parent.ForeColor;
                    };
                    someB.MouseLeave += (ses, sesa) =>
                    {
                        someB.BackColor = parent.ForeColor;
                        someB.ForeColor = parent.BackColor;
                    };
                    someB.Click += (object sender, EventArgs f) => { base.Dispose(); };
                    if (buttons.Text == "Frst")
                    { someB.Location = new Point(buttons.Left, buttons.Top); }
                    else { someB.Location = new Point(buttons.Left, buttons.Bottom); }
                    someB.Size = buttons.Size;
                    buttons = someB;
                    this.Controls.Add(buttons);
                }
                catch (Exception e)
                { }
                try
                {
                    Label someB = new Label();
                    someB.Text = "Close";
                    someB.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                    someB.Font = new System.Drawing.Font("Cambria", 14, FontStyle.Bold);
                    someB.MouseHover += (ses, sesa) =>
                    {
                        someB.BackColor = Color.FromArgb(95, 55, 95);
                        someB.ForeColor = parent.ForeColor;
                    };
                    someB.MouseLeave += (ses, sesa) =>
                    {
                        someB.BackColor = parent.ForeColor;
                        someB.ForeColor = parent.BackColor;
                    };
                    // Close in the 2D set closes AppConstants.Source, the same object that new
                    // pieces above are created with. The 3D set's Close ends the whole application
                    // instead.
                    someB.Click += (object sender, EventArgs f) => { AppConstants.Source.Close(); base.Dispose(); };
                    if (buttons.Text == "Frst")
                    { someB.Location = new Point(buttons.Left, buttons.Top); }
                    else { someB.Location = new Point(buttons.Left, buttons.Bottom); }
                    someB.Size = buttons.Size;
                    buttons = someB;
                    this.Controls.Add(buttons);
                }
                catch (Exception e)
                { }
                this.Left = p.X;
                this.Top = p.Y;
                parent.Controls.Add(this);
            }
        }

        /// <summary>
        /// This two-item menu is for a ShwTime parent: Autoprint saves a picture of the parent, and
        /// Close ends the application. The Labels have Fixed3D borders and use the menu font, not a
        /// font of their own.
        /// </summary>
        public CntxtMenu(Point p, ShwTime parent)
        {
            Label buttons = new Label();
            buttons.Location = new System.Drawing.Point((2), (0));
            buttons.Text = "Frst";
            buttons.Size = new System.Drawing.Size((W), (H));
            try
            {
                this.AutoSize = true;
                this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
                this.BackColor = parent.ForeColor;
                this.ForeColor = parent.BackColor;
                this.Font = parent.myFont;
                this.BringToFront();
            }
            catch (Exception e)
            { }
            try
            {
                Label prntLbl = new Label();
                prntLbl.Text = "Autoprint";
                prntLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                prntLbl.BorderStyle = BorderStyle.Fixed3D;
                prntLbl.MouseHover += (ses, sesa) =>
                {
                    prntLbl.BackColor = Color.FromArgb(95, 55, 95);
                    prntLbl.ForeColor = parent.ForeColor;
                };
                prntLbl.MouseLeave += (ses, sesa) =>
                {
                    prntLbl.BackColor = parent.ForeColor;
                    prntLbl.ForeColor = parent.BackColor;
                };
                // Autoprint reads the parent's size for the bitmap and disposes the menu so it is
                // not captured. It then draws the parent into the bitmap and saves it over the
                // same "Print Screen.jpg" that the other menus write. A failed save is swallowed
                // after the box showing the path.
                prntLbl.Click += (object sender, EventArgs f) =>
                {
                    Bitmap pa = new Bitmap(parent.Width, parent.Height);
                    base.Dispose(); parent.DrawToBitmap(pa, new Rectangle(Point.Empty, pa.Size));
                    string path = System.Windows.Forms.Application.StartupPath;
                    path = System.IO.Path.Combine(path, "User save", "Print Screen.jpg");
                    System.Windows.Forms.MessageBox.Show(path);
                    try { pa.Save(path, ImageFormat.Jpeg); }
                    catch (Exception e)
                    { }

                };
                if (buttons.Text == "Frst")
                { prntLbl.Location = new Point(buttons.Left, buttons.Top); }
                else { prntLbl.Location = new Point(buttons.Left, buttons.Bottom); }
                prntLbl.Size = buttons.Size;
                buttons = prntLbl;
                this.Controls.Add(buttons);
            }
            catch (Exception e)
            { }
            try
            {
                Label clsLbl = new Label();
                clsLbl.Text = "Close";
                clsLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                clsLbl.BorderStyle = BorderStyle.Fixed3D;
                clsLbl.MouseHover += (ses, sesa) =>
                {
                    clsLbl.BackColor = Color.FromArgb(95, 55, 95);
                    clsLbl.ForeColor = parent.ForeColor;
                };
                clsLbl.MouseLeave += (ses, sesa) =>
                {
                    clsLbl.BackColor = parent.ForeColor;
                    clsLbl.ForeColor = parent.BackColor;
                };
                // Close calls Application.Exit and does not dispose the menu itself.
                clsLbl.Click += (object sender, EventArgs f) =>
                { Application.Exit(); };
                if (buttons.Text == "Frst")
                { clsLbl.Location = new Point(buttons.Left, buttons.Top); }
                else { clsLbl.Location = new Point(buttons.Left, buttons.Bottom); }
                clsLbl.Size = buttons.Size;
                buttons = clsLbl;
                this.Controls.Add(buttons);
            }
            catch (Exception e)
            { }
            this.Left = p.X;
            this.Top = p.Y;
            parent.Controls.Add(this);
        }
        /// <summary>
        /// Menu for an IsometricView parent, with the same two items and rules as the ShwTime menu.
        /// </summary>
        public CntxtMenu(Point p, IsometricView parent)
        {
            Label buttons = new Label();
            buttons.Location = new System.Drawing.Point((2), (0));
            buttons.Text = "Frst";
            buttons.Size = new System.Drawing.Size((W), (H));
            try
            {
                this.AutoSize = true;
                this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
                this.BackColor = parent.ForeColor;
                this.ForeColor = parent.BackColor;
                this.Font = parent.myFont;
                this.BringToFront();
            }
            catch (Exception e)
            { }
            try
            {
                Label prntLbl = new Label();
                prntLbl.Text = "Autoprint";
                prntLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                prntLbl.BorderStyle = BorderStyle.Fixed3D;
                prntLbl.MouseHover += (ses, sesa) =>
                {
                    prntLbl.BackColor = Color.FromArgb(95, 55, 95);
                    prntLbl.ForeColor = parent.ForeColor;
                };
                prntLbl.MouseLeave += (ses, sesa) =>
                {
                    prntLbl.BackColor = parent.ForeColor;
                    prntLbl.ForeColor = parent.BackColor;
                };
                prntLbl.Click += (object sender, EventArgs f) =>
                {
                    Bitmap pa = new Bitmap(parent.Width, parent.Height);
                    base.Dispose(); parent.DrawToBitmap(pa, new Rectangle(Point.Empty, pa.Size));
                    string path = System.Windows.Forms.Application.StartupPath;
                    path = System.IO.Path.Combine(path, "User save", "Print Screen.jpg");
                    System.Windows.Forms.MessageBox.Show(path);
                    try { pa.Save(path, ImageFormat.Jpeg); }
                    catch (Exception e)
                    { }

                };
                if (buttons.Text == "Frst")
                { prntLbl.Location = new Point(buttons.Left, buttons.Top); }
                else { prntLbl.Location = new Point(buttons.Left, buttons.Bottom); }
                prntLbl.Size = buttons.Size;
                buttons = prntLbl;
                this.Controls.Add(buttons);
            }
            catch (Exception e)
            { }
            try
            {
                Label clsLbl = new Label();
                clsLbl.Text = "Close";
                clsLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                clsLbl.BorderStyle = BorderStyle.Fixed3D;
                clsLbl.MouseHover += (ses, sesa) =>
                {
                    clsLbl.BackColor = Color.FromArgb(95, 55, 95);
                    clsLbl.ForeColor = parent.ForeColor;
                };
                clsLbl.MouseLeave += (ses, sesa) =>
                {
                    clsLbl.BackColor = parent.ForeColor;
                    clsLbl.ForeColor = parent.BackColor;
                };
                clsLbl.Click += (object sender, EventArgs f) =>
                { Application.Exit(); };
                if (buttons.Text == "Frst")
                { clsLbl.Location = new Point(buttons.Left, buttons.Top); }
                else { clsLbl.Location = new Point(buttons.Left, buttons.Bottom); }
                clsLbl.Size = buttons.Size;
                buttons = clsLbl;
                this.Controls.Add(buttons);
            }
            catch (Exception e)
            { }
            this.Left = p.X;
            this.Top = p.Y;
            parent.Controls.Add(this);
        }
        /// <summary>
        /// This menu is for a resizable piece. It is built from Buttons rather than Labels, has no
        /// hover colours, and uses the piece's own colours rather than swapped ones. The font comes
        /// through the piece's myParent. Several items put the piece back to OriginSize before
        /// closing, and Reset also moves it back to OriLoca.
        /// </summary>
        public CntxtMenu(Point p, PcBResizable parent)
        {
            System.Windows.Forms.Button buttons = new System.Windows.Forms.Button();
            buttons.Location = new System.Drawing.Point((2), (0));
            buttons.Text = "Frst";
            buttons.Size = new System.Drawing.Size((W), (H));
            try
            {
                // BorderStyle here is set on the menu panel itself. The font read through
                // parent.myParent comes last in this block, so if myParent is null, only the font
                // is left out and the colours are already set.
                BorderStyle = System.Windows.Forms.BorderStyle.None;
                this.AutoSize = true;
                this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
                this.BackColor = parent.BackColor; this.ForeColor = parent.ForeColor;
                this.Font = parent.myParent.myFont;
            }
            catch (Exception e)
            { }
            try
            {
                System.Windows.Forms.Button someB = new System.Windows.Forms.Button();
                someB.Text = "Reset";
                // Reset restores both size and position from OriginSize and OriLoca. For a piece
                // made from the 2D canvas menu, OriLoca is the point where that menu was opened.
                someB.Click += (object sender, EventArgs f) => { parent.Size = parent.OriginSize; parent.Location = parent.OriLoca; base.Dispose(); };
                if (buttons.Text == "Frst")
                { someB.Location = new Point(buttons.Left, buttons.Top); }
                else { someB.Location = new Point(buttons.Left, buttons.Bottom); }
                someB.Size = buttons.Size;
                buttons = someB;
                this.Controls.Add(buttons);
            }
            catch (Exception e)
            { }
            try
            {
                System.Windows.Forms.Button someB = new System.Windows.Forms.Button();
                someB.Text = "Delete";
                someB.Click += (object sender, EventArgs f) =>
                {
                    // The piece is disposed only when it is registered in AppConstants.PcBR, and
                    // it is removed from the list first, so the list does not keep a disposed
                    // piece. A piece that is not in the list stays on screen, and only the menu
                    // closes.
                    if (AppConstants.PcBR.Contains(parent))
                    {
                        AppConstants.PcBR.Remove(parent);
                        parent.Dispose();
                    }

                    base.Dispose();
                };
                if (buttons.Text == "Frst")
                { someB.Location = new Point(buttons.Left, buttons.Top); }
                else { someB.Location = new Point(buttons.Left, buttons.Bottom); }
                someB.Size = buttons.Size;
                buttons = someB;
                this.Controls.Add(buttons);
            }
            catch (Exception e)
            { }
            try
            {
                System.Windows.Forms.Button someB = new System.Windows.Forms.Button();
                someB.Text = "Delete All";
                someB.Click += (object sender, EventArgs f) =>
                {
                    // Delete All depends on whether this piece is registered. If it is in PcBR,
                    // every registered piece is disposed and the list is emptied, this piece
                    // included. If it is not, only this piece is disposed. The menu is a child of
                    // the piece, so disposing the piece disposes the menu too, and the final
                    // Dispose call on a control that is already disposed does nothing more.
                    if (AppConstants.PcBR.Contains(parent))
                    {
                        foreach (PcBResizable i in AppConstants.PcBR)
                        {
                            i.Dispose();
                        }
                        AppConstants.PcBR.Clear();
                    }
                    else
                    {
                        parent.Dispose();
                    }

                    base.Dispose();
                };
                if (buttons.Text == "Frst")
                { someB.Location = new Point(buttons.Left, buttons.Top); }
                else { someB.Location = new Point(buttons.Left, buttons.Bottom); }
                someB.Size = buttons.Size;
                buttons = someB;
                this.Controls.Add(buttons);
            }
            catch (Exception e)
            { }
            try
            {
                System.Windows.Forms.Button someB = new System.Windows.Forms.Button();
                someB.Text = "Auto print";
                // TabIndex 2, 3 and 4 on Auto print, Texture and Cancel set their order among the
                // buttons for the Tab key. Reset, Delete and Delete All keep the default TabIndex
                // of 0.
                someB.TabIndex = 2; someB.TabStop = true;
                someB.Click += (object sender, EventArgs f) =>
                {
                    Bitmap pa = new Bitmap(parent.Width, parent.Height);
                    // The bitmap size is taken before the piece goes back to OriginSize, and
                    // DrawToBitmap then draws the piece into a rectangle of that earlier size. The
                    // file is named "Print.jpg", not "Print Screen.jpg" like the other menus, so a
                    // print of a piece and a print of the screen do not overwrite each other.
                    parent.Size = parent.OriginSize; base.Dispose(); parent.DrawToBitmap(pa, new Rectangle(Point.Empty, pa.Size));
                    string path = System.Windows.Forms.Application.StartupPath;
                    path = System.IO.Path.Combine(path, "User save", "Print.jpg");
                    System.Windows.Forms.MessageBox.Show(path);
                    try { pa.Save(path, ImageFormat.Jpeg); }
                    catch (Exception e)
                    { }

                };
                if (buttons.Text == "Frst")
                { someB.Location = new Point(buttons.Left, buttons.Top); }
                else { someB.Location = new Point(buttons.Left, buttons.Bottom); }
                someB.Size = buttons.Size;
                buttons = someB;
                this.Controls.Add(buttons);
            }
            catch (Exception e)
            { }
            try
            {
                System.Windows.Forms.Button some = new System.Windows.Forms.Button();
                some.Text = "Texture"; some.TabIndex = 3; some.TabStop = true;
                some.Click += (object sender, EventArgs f) =>
                {
                    // The texture menu is created at this menu's Location, which is (0, 0) because
                    // the constructor ends by moving the menu there. It is brought to the front,
                    // and only then is the piece put back to OriginSize and this menu disposed.
                    TexturePcBResContextMenu texturePcBResContextMenu =
                    new TexturePcBResContextMenu(this.Location, parent);
                    texturePcBResContextMenu.BringToFront();
                    parent.Size = parent.OriginSize; base.Dispose();
                };
                if (buttons.Text == "Frst")
                { some.Location = new Point(buttons.Left, buttons.Top); }
                else { some.Location = new Point(buttons.Left, buttons.Bottom); }
                some.Size = buttons.Size;
                buttons = some;
                this.Controls.Add(buttons);
            }
            catch (Exception e)
            { }
            try
            {
                System.Windows.Forms.Button someB = new System.Windows.Forms.Button();
                someB.Text = "Cancel"; someB.TabIndex = 4; someB.TabStop = true;
                // Cancel puts the piece back to OriginSize but leaves its position as it is. Only
                // Reset also restores OriLoca.
                someB.Click += (object sender, EventArgs f) => { parent.Size = parent.OriginSize; base.Dispose(); };
                if (buttons.Text == "Frst")
                { someB.Location = new Point(buttons.Left, buttons.Top); }
                else { someB.Location = new Point(buttons.Left, buttons.Bottom); }
                someB.Size = buttons.Size;
                buttons = someB;
                this.Controls.Add(buttons);
            }
            catch (Exception e)
            { }
            this.Left = p.X;
            // The menu first takes p, and then Left and Top are both set to 0. It therefore always
            // opens at the piece's top-left corner, (0, 0) in the piece's coordinates, whatever p
            // is.
            this.Top = p.Y; this.Left = 0; this.Top = 0;
            parent.Controls.Add(this);
        }

        /// <summary>
        /// This menu is for a movable label. Lock and Unlock set FrLocked and a tooltip on the
        /// label, Autoprint saves a picture of it, and Cancel closes the menu. However the menu is
        /// closed, parent.Rst runs through the Disposed hook added at the end.
        /// </summary>
        public CntxtMenu(Point p, LblMove parent)
        {
            Label buttons = new Label();
            buttons.Location = new System.Drawing.Point((2), (0));
            buttons.Text = "Frst";
            buttons.Size = new System.Drawing.Size((W), (H));
            try
            {
                this.AutoSize = true;
                this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
                this.BackColor = parent.ForeColor; this.ForeColor = parent.BackColor;
                this.Font = parent.Font;
                this.BringToFront();
            }
            catch (Exception e)
            { }
            try
            {
                Label lckLbl = new Label();
                lckLbl.Text = "Lock";
                lckLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                lckLbl.BorderStyle = BorderStyle.Fixed3D;
                lckLbl.MouseHover += (ses, sesa) =>
                {
                    lckLbl.BackColor = Color.FromArgb(95, 55, 95);
                    lckLbl.ForeColor = parent.ForeColor;
                };
                lckLbl.MouseLeave += (ses, sesa) =>
                {
                    lckLbl.BackColor = parent.ForeColor;
                    lckLbl.ForeColor = parent.BackColor;
                };
                lckLbl.Click += (object sender, EventArgs f) =>
                {
                    // The tooltip follows the flag that was just set, so Lock attaches "Locked"
                    // and Unlock attaches "Movable". A new ToolTip is created on each click, and
                    // its colours are set after SetToolTip.
                    parent.FrLocked = true;
                    if (parent.FrLocked)
                    {
                        ToolTip tm = new ToolTip();
                        tm.SetToolTip(parent, "Locked"); tm.BackColor = Color.Gray; tm.ForeColor = Color.OrangeRed;
                    }
                    else
                    {
                        ToolTip tm = new ToolTip();
                        tm.SetToolTip(parent, "Movable"); tm.BackColor = Color.Gray; tm.ForeColor = Color.OrangeRed;
                    }
                    // Every item in the LblMove menu puts the label back to OriginSize before the
                    // menu goes away.
                    parent.Size = parent.OriginSize;
                    base.Dispose();
                };
                if (buttons.Text == "Frst")
                { lckLbl.Location = new Point(buttons.Left, buttons.Top); }
                else { lckLbl.Location = new Point(buttons.Left, buttons.Bottom); }
                lckLbl.Size = buttons.Size;
                buttons = lckLbl;
                this.Controls.Add(buttons);
            }
            catch (Exception e)
            { }

            try
            {
                Label unlckLbl = new Label();
                unlckLbl.Text = "Unlock";
                unlckLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                unlckLbl.BorderStyle = BorderStyle.Fixed3D;
                unlckLbl.MouseHover += (ses, sesa) =>
                {
                    unlckLbl.BackColor = Color.FromArgb(95, 55, 95);
                    unlckLbl.ForeColor = parent.ForeColor;
                };
                unlckLbl.MouseLeave += (ses, sesa) =>
                {
                    unlckLbl.BackColor = parent.ForeColor;
                    unlckLbl.ForeColor = parent.BackColor;
                };
                unlckLbl.Click += (object sender, EventArgs f) =>
                {
                    parent.FrLocked = false;
                    if (parent.FrLocked)
                    {
                        ToolTip tm = new ToolTip();
                        tm.SetToolTip(parent, "Locked"); tm.BackColor = Color.Gray; tm.ForeColor = Color.OrangeRed;
                    }
                    else
                    {
                        ToolTip tm = new ToolTip();
                        tm.SetToolTip(parent, "Movable"); tm.BackColor = Color.Gray; tm.ForeColor = Color.OrangeRed;
                    }
                    parent.Size = parent.OriginSize;
                    base.Dispose();
                };
                if (buttons.Text == "Frst")
                { unlckLbl.Location = new Point(buttons.Left, buttons.Top); }
                else { unlckLbl.Location = new Point(buttons.Left, buttons.Bottom); }
                unlckLbl.Size = buttons.Size;
                buttons = unlckLbl;
                this.Controls.Add(buttons);
            }
            catch (Exception e)
            { }
            try
            {
                Label prntLbl = new Label();
                prntLbl.Text = "Autoprint";
                prntLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                prntLbl.BorderStyle = BorderStyle.Fixed3D;
                prntLbl.MouseHover += (ses, sesa) =>
                {
                    prntLbl.BackColor = Color.FromArgb(95, 55, 95);
                    prntLbl.ForeColor = parent.ForeColor;
                };
                prntLbl.MouseLeave += (ses, sesa) =>
                {
                    prntLbl.BackColor = parent.ForeColor;
                    prntLbl.ForeColor = parent.BackColor;
                };
                prntLbl.Click += (object sender, EventArgs f) =>
                {
                    // Here the size is reset before the bitmap is created, so the bitmap matches
                    // the OriginSize at which the label is drawn.
                    parent.Size = parent.OriginSize; Bitmap pa = new Bitmap(parent.Width, parent.Height);
                    base.Dispose(); parent.DrawToBitmap(pa, new Rectangle(Point.Empty, pa.Size));
                    string path = System.Windows.Forms.Application.StartupPath;
                    path = System.IO.Path.Combine(path, "User save", "Print Screen.jpg");
                    System.Windows.Forms.MessageBox.Show(path);
                    try { pa.Save(path, ImageFormat.Jpeg); }
                    catch (Exception e)
                    { }

                };
                if (buttons.Text == "Frst")
                { prntLbl.Location = new Point(buttons.Left, buttons.Top); }
                else { prntLbl.Location = new Point(buttons.Left, buttons.Bottom); }
                prntLbl.Size = buttons.Size;
                buttons = prntLbl;
                this.Controls.Add(buttons);
            }
            catch (Exception e)
            { }
            try
            {
                Label clsLbl = new Label();
                clsLbl.Text = "Cancel";
                clsLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                clsLbl.BorderStyle = BorderStyle.Fixed3D;
                clsLbl.MouseHover += (ses, sesa) =>
                {
                    clsLbl.BackColor = Color.FromArgb(95, 55, 95);
                    clsLbl.ForeColor = parent.ForeColor;
                };
                clsLbl.MouseLeave += (ses, sesa) =>
                {
                    clsLbl.BackColor = parent.ForeColor;
                    clsLbl.ForeColor = parent.BackColor;
                };
                clsLbl.Click += (object sender, EventArgs f) =>
                { parent.Size = parent.OriginSize; base.Dispose(); };
                if (buttons.Text == "Frst")
                { clsLbl.Location = new Point(buttons.Left, buttons.Top); }
                else { clsLbl.Location = new Point(buttons.Left, buttons.Bottom); }
                clsLbl.Size = buttons.Size;
                buttons = clsLbl;
                this.Controls.Add(buttons);
            }
            catch (Exception e)
            { }
            this.Left = p.X; this.Top = p.Y;
            parent.Controls.Add(this);
            // Disposed fires however the menu goes away: through an item's base.Dispose, or when
            // the label is disposed and takes its child menu with it. In Autoprint, Dispose comes
            // before DrawToBitmap, so Rst runs on the label before the label is drawn into the
            // bitmap.
            this.Disposed += (sender, f) => { parent.Rst(); };
        }
        /// <summary>
        /// This menu has the same four items as the LblMove menu, for a PnTxt parent, but it has no
        /// Disposed hook, so closing it calls nothing on the parent.
        /// </summary>
        public CntxtMenu(Point p, PnTxt parent)
        {
            Label buttons = new Label();
            buttons.Location = new System.Drawing.Point((2), (0));
            buttons.Text = "Frst";
            buttons.Size = new System.Drawing.Size((W), (H));
            try
            {
                this.AutoSize = true;
                this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
                this.BackColor = parent.ForeColor; this.ForeColor = parent.BackColor;
                this.Font = parent.Font;
                this.BringToFront();
            }
            catch (Exception e)
            { }
            try
            {
                Label lckLbl = new Label();
                lckLbl.Text = "Lock";
                lckLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                lckLbl.BorderStyle = BorderStyle.Fixed3D;
                lckLbl.MouseHover += (ses, sesa) =>
                {
                    lckLbl.BackColor = Color.FromArgb(95, 55, 95);
                    lckLbl.ForeColor = parent.ForeColor;
                };
                lckLbl.MouseLeave += (ses, sesa) =>
                {
                    lckLbl.BackColor = parent.ForeColor;
                    lckLbl.ForeColor = parent.BackColor;
                };
                lckLbl.Click += (object sender, EventArgs f) =>
                {
                    parent.FrLocked = true;
                    if (parent.FrLocked)
                    {
                        ToolTip tm = new ToolTip();
                        tm.SetToolTip(parent, "Locked"); tm.BackColor = Color.Gray; tm.ForeColor = Color.OrangeRed;
                    }
                    else
                    {
                        ToolTip tm = new ToolTip();
                        tm.SetToolTip(parent, "Movable"); tm.BackColor = Color.Gray; tm.ForeColor = Color.OrangeRed;
                    }
                    parent.Size = parent.OriginSize;
                    base.Dispose();
                };
                if (buttons.Text == "Frst")
                { lckLbl.Location = new Point(buttons.Left, buttons.Top); }
                else { lckLbl.Location = new Point(buttons.Left, buttons.Bottom); }
                lckLbl.Size = buttons.Size;
                buttons = lckLbl;
                this.Controls.Add(buttons);
            }
            catch (Exception e)
            { }
            try
            {
                Label unlckLbl = new Label();
                unlckLbl.Text = "Unlock";
                unlckLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                unlckLbl.BorderStyle = BorderStyle.Fixed3D;
                unlckLbl.MouseHover += (ses, sesa) =>
                {
                    unlckLbl.BackColor = Color.FromArgb(95, 55, 95);
                    unlckLbl.ForeColor = parent.ForeColor;
                };
                unlckLbl.MouseLeave += (ses, sesa) =>
                {
                    unlckLbl.BackColor = parent.ForeColor;
                    unlckLbl.ForeColor = parent.BackColor;
                };
                unlckLbl.Click += (object sender, EventArgs f) =>
                {
                    parent.FrLocked = false;
                    if (parent.FrLocked)
                    {
                        ToolTip tm = new ToolTip();
                        tm.SetToolTip(parent, "Locked"); tm.BackColor = Color.Gray; tm.ForeColor = Color.OrangeRed;
                    }
                    else
                    {
                        ToolTip tm = new ToolTip();
                        tm.SetToolTip(parent, "Movable"); tm.BackColor = Color.Gray; tm.ForeColor = Color.OrangeRed;
                    }
                    parent.Size = parent.OriginSize;
                    base.Dispose();
                };
                if (buttons.Text == "Frst")
                { unlckLbl.Location = new Point(buttons.Left, buttons.Top); }
                else { unlckLbl.Location = new Point(buttons.Left, buttons.Bottom); }
                unlckLbl.Size = buttons.Size;
                buttons = unlckLbl;
                this.Controls.Add(buttons);
            }
            catch (Exception e)
            { }
            try
            {
                Label prntLbl = new Label();
                prntLbl.Text = "Autoprint";
                prntLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                prntLbl.BorderStyle = BorderStyle.Fixed3D;
                prntLbl.MouseHover += (ses, sesa) =>
                {
                    prntLbl.BackColor = Color.FromArgb(95, 55, 95);
                    prntLbl.ForeColor = parent.ForeColor;
                };
                prntLbl.MouseLeave += (ses, sesa) =>
                {
                    prntLbl.BackColor = parent.ForeColor;
                    prntLbl.ForeColor = parent.BackColor;
                };
                prntLbl.Click += (object sender, EventArgs f) =>
                {
                    parent.Size = parent.OriginSize; Bitmap pa = new Bitmap(parent.Width, parent.Height);
                    base.Dispose(); parent.DrawToBitmap(pa, new Rectangle(Point.Empty, pa.Size));
                    string path = System.Windows.Forms.Application.StartupPath;
                    path = System.IO.Path.Combine(path, "User save", "Print Screen.jpg");
                    System.Windows.Forms.MessageBox.Show(path);
                    try { pa.Save(path, ImageFormat.Jpeg); }
                    catch (Exception e)
                    { }


                };
                if (buttons.Text == "Frst")
                { prntLbl.Location = new Point(buttons.Left, buttons.Top); }
                else { prntLbl.Location = new Point(buttons.Left, buttons.Bottom); }
                prntLbl.Size = buttons.Size;
                buttons = prntLbl;
                this.Controls.Add(buttons);
            }
            catch (Exception e)
            { }
            try
            {
                Label clsLbl = new Label();
                clsLbl.Text = "Cancel";
                clsLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                clsLbl.BorderStyle = BorderStyle.Fixed3D;
                clsLbl.MouseHover += (ses, sesa) =>
                {
                    clsLbl.BackColor = Color.FromArgb(95, 55, 95);
                    clsLbl.ForeColor = parent.ForeColor;
                };
                clsLbl.MouseLeave += (ses, sesa) =>
                {
                    clsLbl.BackColor = parent.ForeColor;
                    clsLbl.ForeColor = parent.BackColor;
                };
                clsLbl.Click += (object sender, EventArgs f) =>
                { parent.Size = parent.OriginSize; base.Dispose(); };
                if (buttons.Text == "Frst")
                { clsLbl.Location = new Point(buttons.Left, buttons.Top); }
                else { clsLbl.Location = new Point(buttons.Left, buttons.Bottom); }
                clsLbl.Size = buttons.Size;
                buttons = clsLbl;
                this.Controls.Add(buttons);
            }
            catch (Exception e)
            { }
            this.Left = p.X; this.Top = p.Y;
            parent.Controls.Add(this);
        }

        /// <summary>
        /// This menu is for a result panel. It uses Buttons with a bold 15 point Cambria font and
        /// swapped colours, and that setup is outside any try block, so a failure there escapes the
        /// constructor. Lock, Unlock, Auto print, Reset, Delete and Cancel follow the same rules as
        /// on the resizable piece and the movable label.
        /// </summary>
        public CntxtMenu(Point p, DrawResultPanel parent)

        {
            System.Windows.Forms.Button buttons = new System.Windows.Forms.Button();
            buttons.Location = new System.Drawing.Point((2), (0));
            buttons.Text = "Frst";
            buttons.Size = new System.Drawing.Size((W), (H));
            BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = parent.ForeColor; this.ForeColor = parent.BackColor;
            this.Font = new System.Drawing.Font("Cambria", 15, FontStyle.Bold);
            try
            {
                System.Windows.Forms.Button someB = new System.Windows.Forms.Button();
                someB.Text = "Lock";
                someB.Click += (object sender, EventArgs f) =>
                {

                    parent.FrLocked = true;
                    if (parent.FrLocked)
                    {
                        ToolTip tm = new ToolTip();
                        tm.SetToolTip(parent, "Locked"); tm.BackColor = Color.Gray; tm.ForeColor = Color.OrangeRed;
                    }
                    else
                    {
                        ToolTip tm = new ToolTip();
                        tm.SetToolTip(parent, "Movable"); tm.BackColor = Color.Gray; tm.ForeColor = Color.OrangeRed;
                    }
                    parent.Size = parent.Size = parent.OriginSize;
                    base.Dispose();
                };
                if (buttons.Text == "Frst")
                { someB.Location = new Point(buttons.Left, buttons.Top); }
                else { someB.Location = new Point(buttons.Left, buttons.Bottom); }
                someB.Size = buttons.Size;
                buttons = someB;
                this.Controls.Add(buttons);
            }
            catch (Exception e)
            { }
            try
            {
                System.Windows.Forms.Button someB = new System.Windows.Forms.Button();
                someB.Text = "Unlock";
                someB.Click += (object sender, EventArgs f) =>
                {

                    parent.FrLocked = false;
                    if (parent.FrLocked)
                    {
                        ToolTip tm = new ToolTip();
                        tm.SetToolTip(parent, "Locked"); tm.BackColor = Color.Gray; tm.ForeColor = Color.OrangeRed;
                    }
                    else
                    {
                        ToolTip tm = new ToolTip();
                        tm.SetToolTip(parent, "Movable"); tm.BackColor = Color.Gray; tm.ForeColor = Color.OrangeRed;
                    }
                    parent.Size = parent.Size = parent.OriginSize;
                    base.Dispose();
                };
                if (buttons.Text == "Frst")
                { someB.Location = new Point(buttons.Left, buttons.Top); }
                else { someB.Location = new Point(buttons.Left, buttons.Bottom); }
                // Here the size is set after the button has become the cursor and been added. That
                // still happens before the next item reads its Bottom, so the layout matches the
                // other items.
                buttons = someB;
                this.Controls.Add(buttons);
                buttons.Size = new System.Drawing.Size((W), (H));
            }
            catch (Exception e)
            { }
            try
            {
                System.Windows.Forms.Button someB = new System.Windows.Forms.Button();
                someB.Text = "Auto print";

                someB.Click += (object sender, EventArgs f) =>
                {
                    // The bitmap takes the panel's size before the panel goes back to OriginSize
                    // and OriLoca. The menu is disposed before the capture, so it is not in the
                    // image, and a failed save shows no message.
                    Bitmap pt = new Bitmap(parent.Width, parent.Height);
                    parent.Size = parent.OriginSize; parent.Location = parent.OriLoca; base.Dispose();
                    parent.DrawToBitmap(pt, new Rectangle(Point.Empty, pt.Size));
                    string path = System.Windows.Forms.Application.StartupPath;
                    path = System.IO.Path.Combine(path, "User save", "Print Screen.jpg");
                    System.Windows.Forms.MessageBox.Show(path);
                    try { pt.Save(path, ImageFormat.Jpeg); }
                    catch (Exception e)
                    { }
                };
                if (buttons.Text == "Frst")
                { someB.Location = new Point(buttons.Left, buttons.Top); }
                else { someB.Location = new Point(buttons.Left, buttons.Bottom); }
                someB.Size = buttons.Size;
                buttons = someB;
                this.Controls.Add(buttons);
            }
            catch (Exception e)
            { }
            try
            {
                System.Windows.Forms.Button showSltn = new System.Windows.Forms.Button();
                showSltn.Text = "Reset";
                showSltn.Click += (sender, f) =>
                {
                    // Reset puts the panel back to OriginSize and to the OriLoca position, and
                    // then closes the menu.
                    parent.Size = parent.OriginSize;
                    parent.Location = parent.OriLoca;
                    base.Dispose();

                };
                if (buttons.Text == "Frst")
                { showSltn.Location = new Point(buttons.Left, buttons.Top); }
                else { showSltn.Location = new Point(buttons.Left, buttons.Bottom); }
                showSltn.Size = buttons.Size;
                buttons = showSltn;
                this.Controls.Add(buttons);
            }
            catch (Exception e)
            { }
            try
            {
                System.Windows.Forms.Button some = new System.Windows.Forms.Button();
                some.Text = "Delete";
                some.Click += (object sender, EventArgs f) =>
                {
                    // Disposing the panel first also disposes this menu, which is its child. The
                    // Dispose after that finds the menu already disposed.
                    parent.Dispose();
                    base.Dispose();
                };
                if (buttons.Text == "Frst")
                { some.Location = new Point(buttons.Left, buttons.Top); }
                else { some.Location = new Point(buttons.Left, buttons.Bottom); }
                some.Size = buttons.Size;
                buttons = some;
                this.Controls.Add(buttons);
            }
            catch (Exception e)
            { }
            try
            {
                System.Windows.Forms.Button someB = new System.Windows.Forms.Button();
                someB.Text = "Cancel";
                someB.Click += (object sender, EventArgs f) => { parent.Size = parent.Size = parent.OriginSize; base.Dispose(); };
                if (buttons.Text == "Frst")
                { someB.Location = new Point(buttons.Left, buttons.Top); }
                else { someB.Location = new Point(buttons.Left, buttons.Bottom); }
                someB.Size = buttons.Size;
                buttons = someB;
                this.Controls.Add(buttons);
            }
            catch (Exception e)
            { }
            this.Left = p.X;
            this.Top = p.Y;
            this.BringToFront();
            // The menu is added to the panel last, at p in the panel's coordinates.
            parent.Controls.Add(this);
        }
        /// <summary>
        /// This menu is for a DraggableFramePanel and has the same items as the result panel menu
        /// plus Delete All. The font comes through parent.myParent outside any try block, so a null
        /// myParent makes the constructor throw.
        /// </summary>
        public CntxtMenu(Point p, DraggableFramePanel parent)

        {
            System.Windows.Forms.Button buttons = new System.Windows.Forms.Button();
            buttons.Location = new System.Drawing.Point((2), (0));
            buttons.Text = "Frst";
            buttons.Size = new System.Drawing.Size((W), (H));
            BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = parent.ForeColor; this.ForeColor = parent.BackColor;
            this.Font = parent.myParent.myFont;
            try
            {
                System.Windows.Forms.Button someB = new System.Windows.Forms.Button();
                someB.Text = "Lock";
                someB.Click += (object sender, EventArgs f) =>
                {

                    parent.FrLocked = true;
                    if (parent.FrLocked)
                    {
                        ToolTip tm = new ToolTip();
                        tm.SetToolTip(parent, "Locked"); tm.BackColor = Color.Gray; tm.ForeColor = Color.OrangeRed;
                    }
                    else
                    {
                        ToolTip tm = new ToolTip();
                        tm.SetToolTip(parent, "Movable"); tm.BackColor = Color.Gray; tm.ForeColor = Color.OrangeRed;
                    }
                    parent.Size = parent.Size = parent.OriginSize;
                    base.Dispose();
                };
                if (buttons.Text == "Frst")
                { someB.Location = new Point(buttons.Left, buttons.Top); }
                else { someB.Location = new Point(buttons.Left, buttons.Bottom); }
                someB.Size = buttons.Size;
                buttons = someB;
                this.Controls.Add(buttons);
            }
            catch (Exception e)
            { }
            try
            {
                System.Windows.Forms.Button someB = new System.Windows.Forms.Button();
                someB.Text = "Unlock";
                someB.Click += (object sender, EventArgs f) =>
                {

                    parent.FrLocked = false;
                    if (parent.FrLocked)
                    {
                        ToolTip tm = new ToolTip();
                        tm.SetToolTip(parent, "Locked"); tm.BackColor = Color.Gray; tm.ForeColor = Color.OrangeRed;
                    }
                    else
                    {
                        ToolTip tm = new ToolTip();
                        tm.SetToolTip(parent, "Movable"); tm.BackColor = Color.Gray; tm.ForeColor = Color.OrangeRed;
                    }
                    parent.Size = parent.Size = parent.OriginSize;
                    base.Dispose();
                };
                if (buttons.Text == "Frst")
                { someB.Location = new Point(buttons.Left, buttons.Top); }
                else { someB.Location = new Point(buttons.Left, buttons.Bottom); }
                buttons = someB;
                this.Controls.Add(buttons);
                buttons.Size = new System.Drawing.Size((W), (H));
            }
            catch (Exception e)
            { }
            try
            {
                System.Windows.Forms.Button someB = new System.Windows.Forms.Button();
                someB.Text = "Auto print";

                someB.Click += (object sender, EventArgs f) =>
                {
                    Bitmap pt = new Bitmap(parent.Width, parent.Height);
                    parent.Size = parent.OriginSize; parent.Location = parent.OriLoca; base.Dispose();
                    parent.DrawToBitmap(pt, new Rectangle(Point.Empty, pt.Size));
                    string path = System.Windows.Forms.Application.StartupPath;
                    path = System.IO.Path.Combine(path, "User save", "Print Screen.jpg");
                    System.Windows.Forms.MessageBox.Show(path);
                    try { pt.Save(path, ImageFormat.Jpeg); }
                    catch (Exception e)
                    { }
                };
                if (buttons.Text == "Frst")
                { someB.Location = new Point(buttons.Left, buttons.Top); }
                else { someB.Location = new Point(buttons.Left, buttons.Bottom); }
                someB.Size = buttons.Size;
                buttons = someB;
                this.Controls.Add(buttons);
            }
            catch (Exception e)
            { }
            try
            {
                System.Windows.Forms.Button showSltn = new System.Windows.Forms.Button();
                showSltn.Text = "Reset";
                showSltn.Click += (sender, f) =>
                {
                    parent.Size = parent.OriginSize;
                    parent.Location = parent.OriLoca;
                    base.Dispose();

                };
                if (buttons.Text == "Frst")
                { showSltn.Location = new Point(buttons.Left, buttons.Top); }
                else { showSltn.Location = new Point(buttons.Left, buttons.Bottom); }
                showSltn.Size = buttons.Size;
                buttons = showSltn;
                this.Controls.Add(buttons);
            }
            catch (Exception e)
            { }
            try
            {
                System.Windows.Forms.Button some = new System.Windows.Forms.Button();
                some.Text = "Delete";
                some.Click += (object sender, EventArgs f) =>
                {
                    parent.Dispose();
                    base.Dispose();
                };
                if (buttons.Text == "Frst")
                { some.Location = new Point(buttons.Left, buttons.Top); }
                else { some.Location = new Point(buttons.Left, buttons.Bottom); }
                some.Size = buttons.Size;
                buttons = some;
                this.Controls.Add(buttons);
            }
            catch (Exception e)
            { }
            try
            {
                System.Windows.Forms.Button someB = new System.Windows.Forms.Button();
                someB.Text = "Delete All";
                // Delete All here disposes only this panel, the same as Delete. No shared list is
                // read.
                someB.Click += (object sender, EventArgs f) =>
                {
                    parent.Dispose();
                    base.Dispose();
                };
                if (buttons.Text == "Frst")
                { someB.Location = new Point(buttons.Left, buttons.Top); }
                else { someB.Location = new Point(buttons.Left, buttons.Bottom); }
                someB.Size = buttons.Size;
                buttons = someB;
                this.Controls.Add(buttons);
            }
            catch (Exception e)
            { }
            try
            {
                System.Windows.Forms.Button someB = new System.Windows.Forms.Button();
                someB.Text = "Cancel";
                someB.Click += (object sender, EventArgs f) => { parent.Size = parent.Size = parent.OriginSize; base.Dispose(); };
                if (buttons.Text == "Frst")
                { someB.Location = new Point(buttons.Left, buttons.Top); }
                else { someB.Location = new Point(buttons.Left, buttons.Bottom); }
                someB.Size = buttons.Size;
                buttons = someB;
                this.Controls.Add(buttons);
            }
            catch (Exception e)
            { }
            this.Left = p.X;
            this.Top = p.Y;
            this.BringToFront();
            parent.Controls.Add(this);
        }

        /// <summary>
        /// RedrawCanvas picks the drawing for the canvas's current Axis each time the canvas
        /// paints, once Reset - Redraw has hooked it on. Most cases hand the Graphics to a draw
        /// method on the canvas. "Tst3D" uses the two draw methods of this class. An Axis with no
        /// matching case, or a null Axis, draws nothing from this handler.
        /// </summary>
        private void RedrawCanvas(DesignCanvas parent, Graphics g)
        {
            switch (parent.Axis)
            {
                case "Y":
                    parent.YDraw(g);
                    break;
                case "X":
                    parent.XDraw(g);
                    break;
                case "Crss":
                    parent.CrssDraw(g);
                    break;
                case "Rslt2D":
                    parent.RsltDraw2D(g);
                    break;
                case "Rslt3D":
                    parent.RsltDrawIso(g);
                    break;
                case "Tst3D":
                    // The two flags are tested separately. With RenderRequested and
                    // ShowTestDrawing both set, DrawTestCuboids draws over the prisms. With
                    // neither set, "Tst3D" paints nothing here.
                    if (parent.RenderRequested)
                        DrawRenderedPrisms(parent, g);
                    if (parent.ShowTestDrawing)
                        DrawTestCuboids(parent, g);
                    break;
                case "Clnt":
                    parent.ClntDraw(g);
                    break;
                case "D2":
                    parent.D2Draw(g);
                    break;
                case "D3":
                    parent.D3Draw(g);
                    break;
            }
        }

        /// <summary>
        /// Draws every prism in MPrisms with a y-up coordinate system. Every call also puts its
        /// Tick handler on the shared ticker, in place of the one before, which then advances the
        /// moving prisms about 30 times a second (33 ms).
        /// </summary>
        private void DrawRenderedPrisms(DesignCanvas parent, Graphics g)
        {
            // The handler is swapped on every paint, so this class puts only one copy of it on the
            // ticker. This method sets the interval but does not start the ticker. On each tick,
            // the handler moves every prism in parent.Movement one step, drops the ones that have
            // stopped, stops the ticker once none are left, and repaints, which calls this method
            // again through RedrawCanvas.
            AppState.Ticker.Interval = 33;
            AppState.Ticker.Tick -= RenderTick;
            AppState.Ticker.Tick += RenderTick = (s, e) =>
            {
                foreach (Prism moving in parent.Movement)
                {
                    moving.Ticker_Tick();
                }
                // Stopped prisms are removed after the loop rather than inside it, so
                // parent.Movement does not change while foreach walks it. This handler stops the
                // ticker as soon as Movement is empty, whatever Pohyby holds.
                parent.Movement.RemoveAll(q => !q.isMoving);
                if (parent.Movement.Count == 0) AppState.Ticker.Stop();
                parent.Refresh();
            };
            // BeginContainer saves the Graphics state, and EndContainer at the end restores it, so
            // the y-flip below does not carry over. In "Tst3D", DrawTestCuboids draws on the same
            // Graphics right after this method and gets the unflipped transform.
            GraphicsContainer container = g.BeginContainer();
            // Visible edges are solid and 2 wide. Hidden edges are 3 wide with the dash pattern
            // {4, 2, 1, 3}, whose lengths are multiples of the pen width: 12 on, 6 off, 3 on, 9
            // off. Both pens start with fixed colours, and each prism sets its own colour on them
            // before drawing.
            Pen visiblePen = new Pen(Color.Red, 2);
            Pen hiddenPen = new Pen(this.ForeColor, 3);
            hiddenPen.DashPattern = new float[] { 4, 2, 1, 3 };
            // The flip works as follows. With a canvas Height of 400, the translate moves y = 0 to
            // -400, and the scale then maps it to 400, the bottom edge. Model y therefore grows
            // upwards from the bottom of the canvas.
            g.ScaleTransform(1, -1);
            g.TranslateTransform(0, -parent.Height);
            // Each prism is drawn in three passes. Its visible sides are filled with its colour at
            // alpha 60 of 255, its hidden sides are outlined with the dashed pen at alpha 70, and
            // its visible sides are outlined last, on top. A later prism in MPrisms is drawn over
            // an earlier one.
            foreach (Prism prism in AppConstants.MPrisms)
            {
                foreach (Point[] side in prism.VsblSides)
                {
                    g.FillPolygon(new SolidBrush(Color.FromArgb(60, prism.PrismColor)), side);
                }
                visiblePen.Color = prism.PrismColor;
                hiddenPen.Color = Color.FromArgb(70, prism.PrismColor);
                foreach (Point[] side in prism.InvsblSides)
                {
                    g.DrawPolygon(hiddenPen, side);
                }
                foreach (Point[] side in prism.VsblSides)
                {
                    g.DrawPolygon(visiblePen, side);
                }
            }
            g.EndContainer(container);
        }

        /// <summary>
        /// Draws the Kvadr blocks in layers. For each block the order is conjunctions, sub-blocks,
        /// main block, then intersections, and each later layer is drawn over the earlier ones.
        /// Like DrawRenderedPrisms, each call puts its Tick handler in place of the one before.
        /// </summary>
        private void DrawTestCuboids(DesignCanvas parent, Graphics g)
        {
            // The DashDot style is put on the canvas's two dashed pens on every paint. The pen
            // colours are also rewritten for each block below, so after the method returns the
            // pens hold the colours of the last block drawn.
            parent.DashedForePen.DashStyle = DashStyle.DashDot;
            parent.DashedPrunikPen.DashStyle = DashStyle.DashDot;
            AppState.Ticker.Interval = 33;
            AppState.Ticker.Tick -= CuboidTick;
            AppState.Ticker.Tick += CuboidTick = (s, e) =>
            {
                foreach (Kvadr moving in parent.Pohyby)
                {
                    moving.Ticker_Tick();
                }
                // Stopped blocks are removed after the loop, not inside it, so Pohyby does not
                // change while foreach walks it. PrIntrsctBlocks runs on every tick between the
                // moves and the repaint.
                parent.Pohyby.RemoveAll(q => !q.isMoving);
                // The prisms' moves share the ticker, so it stops only when they are done too.
                if (parent.Pohyby.Count == 0 && parent.Movement.Count == 0) AppState.Ticker.Stop();
                parent.PrIntrsctBlocks();
                parent.Refresh();
            };
            foreach (Kvadr kv in parent.Kvadry)
            {
                // The layer pens take the block's colour with fixed alphas out of 255:
                // conjunctions use 100 solid and 80 dashed, sub-blocks use 90, and the main block
                // uses 100 solid and 85 dashed. A selected block draws its sub-blocks and itself
                // with the SelectedPen pair instead.
                if (parent.ConjuctionSwitch)
                {
                    parent.ConjunctionPen.Color = Color.FromArgb(100, kv.CuboidColor);
                    parent.DashedConjunctionPen.Color = Color.FromArgb(80, kv.CuboidColor);
                    foreach (Kvadr conjunction in kv.Conjunctions)
                    {
                        DrawEdges(g, conjunction, parent.DashedConjunctionPen, parent.ConjunctionPen);
                    }
                }
                if (parent.SubBlockSwitch)
                {
                    parent.SubKvadrPen.Color = Color.FromArgb(90, kv.CuboidColor);
                    foreach (Kvadr sub in kv.SubKvadry)
                    {
                        // Selection is read from the containing block kv, not from sub, so when a
                        // block is selected, all of its sub-blocks are drawn as selected.
                        if (kv.Selected)
                            DrawEdges(g, sub, parent.DashedSelectedPen, parent.SelectedPen);
                        else
                            DrawEdges(g, sub, parent.DashedSubKvadrPen, parent.SubKvadrPen);
                    }
                }
                if (parent.MainBlockSwitch)
                {
                    parent.ForePen.Color = Color.FromArgb(100, kv.CuboidColor);
                    parent.DashedForePen.Color = Color.FromArgb(85, kv.CuboidColor);
                    if (kv.Selected)
                        DrawEdges(g, kv, parent.DashedSelectedPen, parent.SelectedPen);
                    else
                        DrawEdges(g, kv, parent.DashedForePen, parent.ForePen);
                }
                if (parent.IntersectSwitch)
                {
                    // Intersections take their colour from the canvas's BackgroundColor at alpha
                    // 90, not from the block, so the Pruniky of every block are drawn in the same
                    // colour.
                    parent.PrunikPen.Color = Color.FromArgb(90, parent.BackgroundColor);
                    parent.DashedPrunikPen.Color = Color.FromArgb(90, parent.BackgroundColor);
                    foreach (Kvadr common in kv.Pruniky)
                    {
                        DrawEdges(g, common, parent.DashedPrunikPen, parent.PrunikPen);
                    }
                }
            }
        }

        /// <summary>
        /// The back lines are drawn first, then the middle lines, then the front lines, so where
        /// lines cross, those nearer the front are painted over those behind them.
        /// </summary>
        private static void DrawEdges(Graphics g, Kvadr block, Pen hiddenPen, Pen visiblePen)
        {
            DrawLines(g, block.BackLines, hiddenPen, visiblePen);
            DrawLines(g, block.MiddleLines, hiddenPen, visiblePen);
            DrawLines(g, block.FrontLines, hiddenPen, visiblePen);
        }

        /// <summary>
        /// Each line picks its pen from its own Invisible flag, so a single block can mix dashed
        /// and solid edges. Start and End are turned into points through To2d before drawing. An
        /// empty sequence draws nothing.
        /// </summary>
        private static void DrawLines(Graphics g, IEnumerable<Cara> lines, Pen hiddenPen, Pen visiblePen)
        {
            foreach (Cara line in lines)
            {
                if (line.Invisible)
                    g.DrawLine(hiddenPen, line.Start.To2d, line.End.To2d);
                else
                    g.DrawLine(visiblePen, line.Start.To2d, line.End.To2d);
            }
        }

    }
}

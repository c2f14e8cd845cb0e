/*
 * Drives the running program's screens through the Ui helpers: the canvas drag and context menus,
 * moving a prism while Show Time draws, printing to files, the main form's menus, the results
 * window with its frames, zoom, hints and menus, the isometric and metrics views, and closing.
 * TwoRectanglesWithOverlap builds a 2D pair whose overlap the results window then shows, and
 * OpenResults opens that window by clicking Results on a button menu. Menus are built and clicked
 * directly through AppConstants.justOne and justTwo. Most tests end by closing, hiding or
 * resetting what they changed, so the one shared form stays usable for the next.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Rectangles.Tests
{
    /// <summary>
    /// The canvas and its menu, printing, the main form's menu, the results window, the isometric
    /// view and closing.
    /// </summary>
    public class ScreensTests
    {
        /// <summary>
        /// The rectangles (100, 100, 200, 150) and (200, 180, 200, 150) share x 200 to 300 and y
        /// 180 to 250, an overlap 100 wide and 70 tall, which Průnik turns into a result.
        /// </summary>
        static void TwoRectanglesWithOverlap()
        {
            Ui.View(false);
            Ui.Type(100, 100, 200, 150);
            Ui.Run(() => Ui.Press(Ui.Find<LblMove>(Ui.Header, "Přidat"), MouseButtons.Left));
            Ui.Type(200, 180, 200, 150);
            Ui.Run(() => Ui.Press(Ui.Find<LblMove>(Ui.Header, "Přidat"), MouseButtons.Left));
            Ui.Run(() => Ui.Press(Ui.Find<LblMove>(Ui.Header, "Průnik"), MouseButtons.Left));
        }

        /// <summary>
        /// Builds the button menu at the main form's origin, stores it in justTwo and clicks its
        /// Results label; the window that opens is taken as the last ShwTime among the open forms.
        /// </summary>
        static ShwTime OpenResults()
        {
            Ui.Run(() =>
            {
                AppConstants.justTwo = new BtnCntxtMenu(new Point(0, 0), Ui.Form);
                Ui.Click(Ui.Find<Label>(AppConstants.justTwo, "Results"));
            });
            return Ui.Run(() => Application.OpenForms.OfType<ShwTime>().Last());
        }

        [Fact]
        public void ALeftDragPansTheCanvasByTheMousesMove()
        {
            Ui.View(true);
            // The point 300, 300 inside DsgCore is turned into screen coordinates, since xdotool
            // moves the real pointer.
            Point at = Ui.Run(() => Ui.Form.DsgVrt.DsgHrz.DsgCore.PointToScreen(new Point(300, 300)));
            int top = Ui.Run(() => Ui.Canvas.Top);
            // A real drag: the canvas reads the live mouse buttons.
            Process.Start("xdotool", string.Format("mousemove {0} {1} mousedown 1 mousemove {0} {2} mouseup 1", at.X, at.Y, at.Y + 100)).WaitForExit();
            // The drag presses at that point, moves 100 pixels down and releases; a change in Top
            // shows the canvas took the move.
            Ui.WaitFor(() => Ui.Canvas.Top != top);
            // WaitFor returns at the first change, so the pause lets any later move messages land
            // before the final Top is read.
            Thread.Sleep(500);
            // The canvas follows the mouse one to one, so a 100 pixel drag down adds exactly 100
            // to Top.
            Assert.Equal(top + 100, Ui.Run(() => Ui.Canvas.Top));
            Ui.Run(() => Ui.Canvas.Top = top);
        }

        [Fact]
        public void TheCanvasMenuHasItsItemsInBothViews()
        {
            Ui.View(true);
            // The 3D menu has eleven items and the 2D menu seven; they share the last six, Solve
            // through Close.
            Ui.Run(() => AppConstants.justOne = new CntxtMenu(new Point(300, 5500), Ui.Canvas));
            Assert.Equal(new[] { "Nový kvádr", "Render", "Show Time", "Reset - Redraw", "Original", "Solve", "Print", "Clear", "Delete Selected items", "Cancel", "Close" },
                Ui.Run(() => AppConstants.justOne.Controls.Cast<Control>().Select(c => c.Text).ToArray()));
            Ui.View(false);
            Ui.Run(() => AppConstants.justOne = new CntxtMenu(new Point(300, 5500), Ui.Canvas));
            Assert.Equal(new[] { "New Rectangle", "Solve", "Print", "Clear", "Delete Selected items", "Cancel", "Close" },
                Ui.Run(() => AppConstants.justOne.Controls.Cast<Control>().Select(c => c.Text).ToArray()));
            // Cancel is clicked on the 2D menu, the one left last in justOne.
            Ui.Run(() => Ui.Click(Ui.Find<Label>(AppConstants.justOne, "Cancel")));
        }

        [Fact]
        public void APrismStillMovesWhileShowTimeDraws()
        {
            Ui.View(true);
            Ui.Run(() =>
            {
                // Přidat adds one prism; the assert below expects it at the origin with size 66
                // once the move is done.
                Ui.Press(Ui.Find<LblMove>(Ui.Header, "Přidat"), MouseButtons.Left);
                AppConstants.justOne = new CntxtMenu(new Point(300, 5500), Ui.Canvas);
                Ui.Click(Ui.Find<Label>(AppConstants.justOne, "Render"));
                AppConstants.justOne = new CntxtMenu(new Point(300, 5500), Ui.Canvas);
                Ui.Click(Ui.Find<Label>(AppConstants.justOne, "Show Time"));
                Ui.Canvas.Refresh();
                Ui.Press(Ui.Header.HolderPanel.Controls.OfType<BtnMy>().First().ShadeOwer, MouseButtons.Left);
                Ui.Header.UpDownMoveY.Value = 40;
                Ui.Press(Ui.Find<LblMove>(Ui.Header, "Move"), MouseButtons.Left);
            });
            // The move runs on the timer, so the test waits until the canvas's Movement collection
            // is empty; only y changes, by 40.
            Ui.WaitFor(() => Ui.Canvas.Movement.Count == 0);
            Assert.Equal(new[] { 0, 40, 0, 66, 66, 66 }, Ui.Run(() => AppConstants.MPrisms[0].Input));
            // After a second render the prism still takes one step a tick: 123 over 43 ticks, one
            // of them the render's, is 2.
            Ui.Run(() =>
            {
                AppConstants.justOne = new CntxtMenu(new Point(300, 5500), Ui.Canvas);
                Ui.Click(Ui.Find<Label>(AppConstants.justOne, "Render"));
                Ui.Canvas.Refresh();
                Ui.Header.UpDownMoveY.Value = 0;
                Ui.Header.UpDownMoveX.Value = 123;
                Ui.Press(Ui.Find<LblMove>(Ui.Header, "Move"), MouseButtons.Left);
                // TickOnce stops the shared timer and fires one tick by hand, so exactly one step
                // is taken before X is read.
                Ui.TickOnce();
            });
            Assert.Equal(2, Ui.Run(() => AppConstants.MPrisms[0].Position3D.X));
            // TickOnce left the timer stopped, so it must run again or the remaining movement
            // never drains and WaitFor gives up after 10 s.
            Ui.Run(() => Ui.Ticker.Start());
            Ui.WaitFor(() => Ui.Canvas.Movement.Count == 0);
            // MoveX and ShowTestDrawing are reset for later tests.
            Ui.Run(() => { Ui.Header.UpDownMoveX.Value = 0; Ui.Canvas.ShowTestDrawing = false; });
        }

        [Fact]
        public void PrintSavesThePictureInUserSave()
        {
            Ui.View(true);
            string file = Path.Combine(Application.StartupPath, "User save", "Print Screen.jpg");
            // Deleting the file first means the assert can only pass on a picture written by this
            // print.
            File.Delete(file);
            // Answering replies OK to any modal dialog the print opens while the click runs.
            Ui.Answering(() =>
            {
                AppConstants.justOne = new CntxtMenu(new Point(300, 5500), Ui.Canvas);
                Ui.Click(Ui.Find<Label>(AppConstants.justOne, "Print"));
            });
            // The saved picture must have the canvas's full size.
            Assert.Equal(Ui.Run(() => Ui.Canvas.Size), Image.FromFile(file).Size);
        }

        [Fact]
        public void EnterOrARightClickOpensTheMainFormsMenu()
        {
            Ui.View(false);
            // OnKeyUp is raised directly with Enter; the menu it opens is read from justOne.
            Ui.Run(() => Ui.Raise(Ui.Form, "OnKeyUp", new KeyEventArgs(Keys.Enter)));
            CntxtMenu m = AppConstants.justOne;
            Assert.Same(Ui.Form, Ui.Run(() => m.Parent));
            Assert.Equal(new[] { "New Rectangle", "Solve", "Print", "Clear", "Delete Selected items", "Cancel", "Close" },
                Ui.Run(() => m.Controls.Cast<Control>().Select(c => c.Text).ToArray()));
            // New Rectangle goes to the canvas, p (0, 0) turned up from its bottom.
            Ui.Run(() => Ui.Click(Ui.Find<Label>(m, "New Rectangle")));
            // Exactly one rectangle exists after the click, and its parent is the canvas, not the
            // form.
            Assert.Same(Ui.Canvas, Ui.Run(() => AppConstants.PcBR.Single().Parent));
            Assert.True(Ui.Run(() => m.IsDisposed));

            // A right press at 40, 30 on the form must open the menu with its top-left at that
            // point.
            Ui.Run(() => Ui.Press(Ui.Form, MouseButtons.Right, 40, 30));
            Assert.Equal(new Point(40, 30), Ui.Run(() => AppConstants.justOne.Location));
            // Solve opens the button menu in justTwo, whose Close item is then clicked.
            Ui.Run(() => Ui.Click(Ui.Find<Label>(AppConstants.justOne, "Solve")));
            Assert.Equal(new[] { "Průnik", "Součet", "Rozdíl", "Results", "Metrics", "Close" },
                Ui.Run(() => AppConstants.justTwo.Controls.Cast<Control>().Select(c => c.Text).ToArray()));
            Ui.Run(() => Ui.Click(Ui.Find<Label>(AppConstants.justTwo, "Close")));
        }

        [Fact]
        public void TheResultsWindowShowsTheResultsAsFramesAndKreslitOpensTheView()
        {
            TwoRectanglesWithOverlap();
            ShwTime w = OpenResults();
            UsePan pan = Ui.Run(() => w.Controls.OfType<UsePan>().Single());
            Rectangle[] frames = Ui.Run(() => pan.Controls.OfType<DraggableFramePanel>().Select(f => f.Bounds).ToArray());
            // The window's frames must match the bounds of RslOnly's results one for one, in the
            // same order.
            Assert.Equal(Ui.Run(() => AppConstants.RslOnly.Select(p => p.Bounds).ToArray()), frames);
            // Width 100 and height 70 are the overlap traced in TwoRectanglesWithOverlap, and x
            // 200 is the second rectangle's left edge.
            Assert.Contains(new Rectangle(200, 5750, 100, 70), frames);

            // Kreslit opens the isometric view, taken as the last open IsometricView.
            Ui.Run(() => Ui.Press(Ui.Find<LblMove>(pan, "Kreslit"), MouseButtons.Left));
            IsometricView iso = Ui.Run(() => Application.OpenForms.OfType<IsometricView>().Last());
            Assert.True(Ui.Run(() => iso.Visible));
            Bitmap bmp = Ui.Run(() =>
            {
                // The view paints into a bitmap of its client size through a raised OnPaint, so
                // pixels can be read without the screen.
                Bitmap b = new Bitmap(iso.ClientSize.Width, iso.ClientSize.Height);
                using (Graphics g = Graphics.FromImage(b)) Ui.Raise(iso, "OnPaint", new PaintEventArgs(g, iso.ClientRectangle));
                return b;
            });
            // The last frame's left edge, with the canvas's bottom on the view's bottom.
            Control last = AppConstants.ReDrw.Last();
            // Adding bmp.Height minus the canvas height turns a canvas y into a view y, and
            // last.Height / 2 samples the edge halfway down.
            Assert.Equal(last.BackColor.ToArgb(), bmp.GetPixel(last.Left, last.Top + last.Height / 2 + bmp.Height - Ui.Run(() => Ui.Canvas.Height)).ToArgb());
            // The last prism's back face, as large as its front face, filled with the last rectangle's colour.
            Rectangle back = AppConstants.Usr3DRect2;
            Assert.Equal(AppConstants.Usr3DRect1.Size, back.Size);
            Assert.Equal(AppConstants.PcBR.Last().BackColor.ToArgb(), bmp.GetPixel(back.X + back.Width / 2, back.Y + back.Height / 2).ToArgb());
            // The view is only hidden; the results window is closed.
            Ui.Run(() => { iso.Hide(); w.Close(); });
        }

        [Fact]
        public void TheResultsWindowsMenusWheelAndPrintScreenWork()
        {
            TwoRectanglesWithOverlap();
            ShwTime w = OpenResults();
            UsePan pan = Ui.Run(() => w.Controls.OfType<UsePan>().Single());
            // A right click on the window itself opens a two-item menu in justOne.
            Ui.Run(() => Ui.Raise(w, "OnMouseClick", new MouseEventArgs(MouseButtons.Right, 1, 900, 700, 0)));
            Assert.Equal(new[] { "Autoprint", "Close" }, Ui.Run(() => AppConstants.justOne.Controls.Cast<Control>().Select(c => c.Text).ToArray()));

            PcBResizable r = Ui.Run(() => AppConstants.PcBR[0]);
            // One wheel notch forward (delta 120) must grow the first rectangle past 200 wide
            // while keeping 200 : 150, checked as Width × 150 = Height × 200 so the test stays in
            // integers.
            Ui.Run(() => Ui.Raise(pan, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 10, 10, 120)));
            Assert.True(Ui.Run(() => r.Width > 200 && r.Width * 150 == r.Height * 200));
            // A release after a drag keeps the size at 100 percent.
            Ui.Run(() =>
            {
                Ui.Raise(r, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                Ui.Raise(r, "OnMouseUp", new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0));
            });
            // The down and up events carry different buttons; OriginSize must still be the typed
            // 200 × 150.
            Assert.Equal(new Size(200, 150), Ui.Run(() => r.OriginSize));
            // A notch back gives the first size again.
            Ui.Run(() => Ui.Raise(pan, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 10, 10, -120)));
            Assert.Equal(100, Ui.Form.ZoomPerc);
            Assert.Equal(new Size(200, 150), Ui.Run(() => r.Size));
            // However often the panel is hovered, a rectangle's hover shows one hint.
            int shown = Ui.Run(() => pan.Controls.Count);
            Ui.Run(() =>
            {
                Ui.Raise(pan, "OnMouseHover", EventArgs.Empty);
                Ui.Raise(pan, "OnMouseHover", EventArgs.Empty);
                Ui.Raise(r, "OnMouseHover", EventArgs.Empty);
            });
            // Two hovers on the panel add nothing, and the one on the rectangle adds exactly one
            // control.
            Assert.Equal(shown + 1, Ui.Run(() => pan.Controls.Count));

            string file = Path.Combine(Application.StartupPath, "MoMscreen2printpanel.jpg");
            File.Delete(file);
            // The file must exist even though the dialog that PrintScreen opens is answered with
            // Cancel.
            Ui.Answering(() => Ui.Raise(pan, "OnKeyUp", new KeyEventArgs(Keys.PrintScreen)), DialogResult.Cancel);
            Assert.True(File.Exists(file));

            DraggableFramePanel frame = Ui.Run(() => pan.Controls.OfType<DraggableFramePanel>().First());
            // A locked frame opens no menu.
            DraggableFramePanel locked = Ui.Run(() => pan.Controls.OfType<DraggableFramePanel>().Last());
            // The first right press opens the frame's menu, whose Lock button locks it.
            Ui.Run(() => Ui.Press(locked.MyValuesLbl, MouseButtons.Right));
            Ui.Run(() => Ui.Click(Ui.Find<Button>(AppConstants.justOne, "Lock")));
            Ui.Run(() => Ui.Press(locked.MyValuesLbl, MouseButtons.Right));
            Assert.True(Ui.Run(() => AppConstants.justOne.IsDisposed));
            // An unlocked frame still opens its menu, and Delete must dispose the frame.
            Ui.Run(() => Ui.Press(frame.MyValuesLbl, MouseButtons.Right));
            Ui.Run(() => Ui.Click(Ui.Find<Button>(AppConstants.justOne, "Delete")));
            Assert.True(Ui.Run(() => frame.IsDisposed));

            Ui.Run(() => Ui.Press(pan, MouseButtons.Right));
            // Any modal dialog that Auto print opens is answered OK.
            Ui.Answering(() => Ui.Click(Ui.Find<Button>(pan.Controls.OfType<UsePanContextMenu>().Single(), "Auto print")));
            Ui.Run(() => Ui.Press(pan, MouseButtons.Right));
            Ui.Run(() => Ui.Click(Ui.Find<Button>(pan.Controls.OfType<UsePanContextMenu>().Single(), "Clear")));
            // After Clear the panel holds no controls at all, its own menu included.
            Assert.Empty(Ui.Run(() => pan.Controls.Cast<Control>().ToArray()));
            Ui.Run(() => w.Close());
        }

        [Fact]
        public void TheMetricsFormDrawsItsBoxAndHasItsMenu()
        {
            Ui.View(true);
            Ui.Run(() =>
            {
                AppConstants.justTwo = new BtnCntxtMenu(new Point(0, 0), Ui.Form);
                // The same button menu as OpenResults, but its Metrics item is clicked.
                Ui.Click(Ui.Find<Label>(AppConstants.justTwo, "Metrics"));
            });
            IsometricView iso = Ui.Run(() => Application.OpenForms.OfType<IsometricView>().Last());
            // Metrics shows the isometric view and hides the main form.
            Assert.True(Ui.Run(() => iso.Visible && !Ui.Form.Visible));
            Bitmap bmp = Ui.Run(() =>
            {
                Bitmap b = new Bitmap(iso.ClientSize.Width, iso.ClientSize.Height);
                // Drawr draws straight into the bitmap's Graphics, without a paint event.
                using (Graphics g = Graphics.FromImage(b)) iso.Drawr(g);
                return b;
            });
            // The 10 x 10 x 10 box stands on the bottom-left corner of the form: its front left edge.
            Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(0, bmp.Height - 5).ToArgb());
            Ui.Run(() => Ui.Raise(iso, "OnMouseClick", new MouseEventArgs(MouseButtons.Right, 1, 50, 50, 0)));
            Assert.Equal(new[] { "Autoprint", "Close" }, Ui.Run(() => AppConstants.justOne.Controls.Cast<Control>().Select(c => c.Text).ToArray()));
            // The main form is shown again, since later tests act on it.
            Ui.Run(() => { AppConstants.justOne.Dispose(); iso.Hide(); Ui.Form.Show(); });
        }

        [Fact]
        public void EndClosesTheResultsWindow()
        {
            Ui.View(false);
            ShwTime w = OpenResults();
            UsePan pan = Ui.Run(() => w.Controls.OfType<UsePan>().Single());
            Ui.Run(() => Ui.Press(pan, MouseButtons.Right));
            // End in the panel's menu must dispose the whole results window, not only the panel.
            Ui.Run(() => Ui.Click(Ui.Find<Button>(pan.Controls.OfType<UsePanContextMenu>().Single(), "End")));
            Assert.True(Ui.Run(() => w.IsDisposed));
        }
    }
}

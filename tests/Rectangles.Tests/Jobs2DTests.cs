/*
 * Tests of the 2D view that type header values, press header labels, click menu items and raise
 * mouse events on rectangles and result panels. They then check the canvas's children, the bounds
 * of the boxes and panels, and the shared lists in AppConstants. Header Y counts up from the
 * canvas bottom, while canvas bounds count down from the top of the 6000 px high canvas. Every
 * access to a control and every read of the shared lists goes through Ui.Run. Each test starts
 * from Ui.View(false) itself or through TwoRectangles.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Rectangles.Tests
{
    /// <summary>
    /// The 2D view: rectangles from the header and the menus, their operations, clear and menus.
    /// </summary>
    public class Jobs2DTests
    {
        // Header values X, Y (up from the canvas bottom), width, height.
        static PcBResizable Add(int x, int y, int w, int h)
        {
            // Fills the header value boxes, then presses "Přidat"; the new box is expected at the
            // end of PcBR.
            Ui.Type(x, y, w, h);
            Ui.Run(() => Ui.Press(Ui.Find<LblMove>(Ui.Header, "Přidat"), MouseButtons.Left));
            return Ui.Run(() => AppConstants.PcBR.Last());
        }

        // A: x 100..300, y 5750..5900; B: x 200..400, y 5670..5820 on the 6000 high canvas.
        static void TwoRectangles()
        {
            Ui.View(false);
            // Canvas top = 6000 - header Y - height, so 6000 - 100 - 150 = 5750 here and 6000 -
            // 180 - 150 = 5670 for B below.
            Add(100, 100, 200, 150);
            Add(200, 180, 200, 150);
        }

        static DrawResultPanel[] Panels()
        {
            return Ui.Run(() => Ui.Canvas.Controls.OfType<DrawResultPanel>().ToArray());
        }

        [Fact]
        public void PřidatPutsARectangleOnTheCanvasThatCanBeDragged()
        {
            Ui.View(false);
            PcBResizable r = Add(100, 100, 200, 150);
            // Only Y is flipped; X and the size go through unchanged.
            Assert.Equal(new Rectangle(100, 5750, 200, 150), Ui.Run(() => r.Bounds));
            Assert.Same(Ui.Canvas, Ui.Run(() => r.Parent));
            Assert.Single(Ui.Run(() => AppConstants.PcBR.ToArray()));
            // The header's 2D summary box shows the same text as the new box's value label.
            Assert.Equal(Ui.Run(() => r.myValue.Text), Ui.Run(() => AppConstants.Vlues2D.Text));
            // Dragged through its value label, which lies over it.
            Ui.Run(() =>
            {
                // The label lies at the box's origin, so (5,5) then (25,-5) is a move of +20, -10:
                // (100,5750) becomes (120,5740).
                Ui.Raise(r.myValue, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                Ui.Raise(r.myValue, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 25, -5, 0));
                Ui.Raise(r.myValue, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 25, -5, 0));
            });
            Assert.Equal(new Point(120, 5740), Ui.Run(() => r.Location));
            // A press takes the box's entry out and the drop puts one back, however many the
            // list holds.
            Add(200, 180, 200, 150);
            // Counted with two rectangles on the canvas, so the check below does not depend on a
            // single entry.
            int held = Ui.Run(() => AppConstants.My2DRcsColl.Count);
            Ui.Run(() =>
            {
                Ui.Raise(r.myValue, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                Ui.Raise(r.myValue, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            });
            Assert.Equal(held, Ui.Run(() => AppConstants.My2DRcsColl.Count));
        }

        [Fact]
        public void NewRectangleFromTheMenusLandsOnTheCanvas()
        {
            Ui.View(false);
            Ui.Run(() =>
            {
                // A menu opened on the canvas itself takes its point as canvas coordinates and
                // puts a 20 x 20 box there.
                AppConstants.justOne = new CntxtMenu(new Point(300, 5600), Ui.Canvas);
                Ui.Click(Ui.Find<Label>(AppConstants.justOne, "New Rectangle"));
            });
            Ui.Settle();
            Assert.Equal(new Rectangle(300, 5600, 20, 20), Ui.Run(() => AppConstants.PcBR.Single().Bounds));
            Assert.Same(Ui.Canvas, Ui.Run(() => AppConstants.PcBR.Single().Parent));
            // The main form's menu takes the point up from the canvas bottom; the box's top lies
            // its 10 px below.
            Ui.Run(() =>
            {
                AppConstants.justOne = new CntxtMenu(new Point(300, 100), Ui.Form);
                Ui.Click(Ui.Find<Label>(AppConstants.justOne, "New Rectangle"));
            });
            // With the canvas 6000 high this is 5890.
            Assert.Equal(Ui.Run(() => Ui.Canvas.Height) - 100 - 10, Ui.Run(() => AppConstants.PcBR.Last().OriLoca.Y));
        }

        [Fact]
        public void TheHeaderOperationsShowOverlapUnionAndPieces()
        {
            TwoRectangles();
            Ui.Run(() => Ui.Press(Ui.Find<LblMove>(Ui.Header, "Průnik"), MouseButtons.Left));
            // The overlap of A and B is x 200..300 and y 5750..5820, so 100 x 70 = 7000 px2.
            DrawResultPanel overlap = Panels().Single(p => p.Bounds == new Rectangle(200, 5750, 100, 70));
            Assert.Contains("Obsah: 7000 px2", overlap.Text);
            // Shown over the rectangles it comes from.
            Assert.True(Ui.Run(() => Ui.Canvas.Controls.GetChildIndex(overlap) < Ui.Canvas.Controls.GetChildIndex(AppConstants.PcBR[0])));

            Ui.Run(() => Ui.Press(Ui.Find<LblMove>(Ui.Header, "Součet"), MouseButtons.Left));
            // The union's bounds are x 100..400 and y 5670..5900, so 300 x 230 = 69000 px2.
            Assert.Contains(Panels(), p => p.Bounds == new Rectangle(100, 5670, 300, 230) && p.Text.Contains("Obsah: 69000 px2"));
            // Its square marker stands at its right end.
            Assert.Contains(Panels(), p => p.Bounds == new Rectangle(170, 5670, 230, 230));

            Ui.Run(() => Ui.Press(Ui.Find<LblMove>(Ui.Header, "Rozdíl"), MouseButtons.Left));
            // The pieces are the panels made disabled; the overlap and union panels from the
            // earlier presses stay enabled.
            DrawResultPanel[] pieces = Panels().Where(p => !p.Enabled).ToArray();
            // Both rectangles without their overlap: 2 * 30000 - 2 * 7000.
            Assert.Equal(46000, pieces.Sum(p => p.Width * p.Height));
            // No piece may reach into the overlap found above.
            Assert.DoesNotContain(pieces, p => p.Bounds.IntersectsWith(new Rectangle(200, 5750, 100, 70)));
        }

        [Fact]
        public void TheMainFormsSolveMenuWorksOnTheSameRectangles()
        {
            TwoRectangles();
            Ui.Run(() =>
            {
                // The menu is made on the main form, so the Form1 constructor wires the items to
                // the form's own handlers.
                AppConstants.justTwo = new BtnCntxtMenu(new Point(0, 0), Ui.Form);
                Ui.Click(Ui.Find<Label>(AppConstants.justTwo, "Průnik"));
            });
            // AddItem's click handler runs the action and then disposes the menu.
            Assert.True(Ui.Run(() => AppConstants.justTwo.IsDisposed));
            // Results of the form's menu are added to the form itself and to RslOnly, not to the
            // canvas.
            Assert.Contains(Ui.Run(() => AppConstants.RslOnly.ToArray()), p => p.Bounds == new Rectangle(200, 5750, 100, 70) && p.Parent == Ui.Form);
        }

        [Fact]
        public void SmažAndClearTakeRectanglesAndResultsAway()
        {
            TwoRectangles();
            Ui.Run(() => Ui.Press(Ui.Find<LblMove>(Ui.Header, "Součet"), MouseButtons.Left));
            // Kept before "Smaž" so each control that was shown can be checked for disposal.
            Control[] shown = Ui.Run(() => Ui.Canvas.Controls.Cast<Control>().ToArray());
            Ui.Run(() => Ui.Press(Ui.Find<LblMove>(Ui.Header, "Smaž"), MouseButtons.Left));
            Assert.Empty(Ui.Run(() => Ui.Canvas.Controls.Cast<Control>().ToArray()));
            Assert.All(shown, c => Assert.True(c.IsDisposed));
            Assert.Empty(Ui.Run(() => AppConstants.PcBR.ToArray()));

            TwoRectangles();
            Ui.Run(() => Ui.Press(Ui.Find<LblMove>(Ui.Header, "Rozdíl"), MouseButtons.Left));
            Ui.Run(() =>
            {
                AppConstants.justOne = new CntxtMenu(new Point(300, 5500), Ui.Canvas);
                // "Clear" takes away both the difference pieces and the rectangles they came from.
                Ui.Click(Ui.Find<Label>(AppConstants.justOne, "Clear"));
            });
            Assert.Empty(Panels());
            Assert.Empty(Ui.Run(() => Ui.Canvas.Controls.OfType<PcBResizable>().ToArray()));
        }

        [Fact]
        public void ARectanglesMenuShowsWholeAndItsItemsWork()
        {
            TwoRectangles();
            PcBResizable r = Ui.Run(() => AppConstants.PcBR[0]);
            // The press goes to the value label, which hands it on to its box.
            Ui.Run(() => Ui.Press(r.myValue, MouseButtons.Right));
            CntxtMenu m = AppConstants.justOne;
            // The items are expected in this order, top to bottom.
            Assert.Equal(new[] { "Reset", "Delete", "Delete All", "Auto print", "Texture", "Cancel" },
                Ui.Run(() => m.Controls.Cast<Control>().Select(c => c.Text).ToArray()));
            // The box takes the menu's size while the menu is open.
            Assert.Equal(Ui.Run(() => m.Size), Ui.Run(() => r.Size));
            Ui.Run(() => Ui.Click(Ui.Find<Button>(m, "Cancel")));
            // "Cancel" gives the box back its size from creation, 200 x 150.
            Assert.Equal(new Size(200, 150), Ui.Run(() => r.Size));

            Ui.Run(() => Ui.Press(r.myValue, MouseButtons.Right));
            Ui.Run(() => Ui.Click(Ui.Find<Button>(AppConstants.justOne, "Delete")));
            Assert.True(Ui.Run(() => r.IsDisposed));
            // Deleting disposes the box and takes it out of PcBR.
            Assert.DoesNotContain(r, Ui.Run(() => AppConstants.PcBR.ToArray()));
        }

        [Fact]
        public void AResultPanelLocksAndResets()
        {
            TwoRectangles();
            Ui.Run(() => Ui.Press(Ui.Find<LblMove>(Ui.Header, "Průnik"), MouseButtons.Left));
            DrawResultPanel p = Panels().Single(x => x.Bounds == new Rectangle(200, 5750, 100, 70));
            Ui.Run(() =>
            {
                // Down at (5,5) and move to (15,15) is +10, +10, so (200,5750) becomes (210,5760).
                Ui.Raise(p, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                Ui.Raise(p, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 15, 15, 0));
                Ui.Raise(p, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 15, 15, 0));
            });
            Assert.Equal(new Point(210, 5760), Ui.Run(() => p.Location));
            Ui.Run(() => Ui.Press(p, MouseButtons.Right));
            Ui.Run(() => Ui.Click(Ui.Find<Button>(AppConstants.justOne, "Reset")));
            // "Reset" puts back OriLoca and OriginSize, the place and size the panel was made
            // with.
            Assert.Equal(new Rectangle(200, 5750, 100, 70), Ui.Run(() => p.Bounds));

            Ui.Run(() => Ui.Press(p, MouseButtons.Right));
            Ui.Run(() => Ui.Click(Ui.Find<Button>(AppConstants.justOne, "Lock")));
            Ui.Run(() =>
            {
                // MouseDown sets frameMoving only when FrLocked is false, so the move after it
                // changes nothing.
                Ui.Raise(p, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                Ui.Raise(p, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 15, 15, 0));
            });
            Assert.Equal(new Point(200, 5750), Ui.Run(() => p.Location));
            // A locked panel still opens its menu, so it can be unlocked.
            Ui.Run(() => Ui.Press(p, MouseButtons.Right));
            Ui.Run(() => Ui.Click(Ui.Find<Button>(AppConstants.justOne, "Unlock")));
            Assert.False(p.FrLocked);
        }

        [Fact]
        public void ValueBoxesAndHeaderLabelsOpenTheirMenus()
        {
            Ui.View(false);
            PnTxt box = Ui.Header.Value0Box;
            // The first value box starts locked.
            Assert.True(box.FrLocked);
            Ui.Run(() => Ui.Press(box.InputBox, MouseButtons.Right));
            Ui.Run(() => Ui.Click(Ui.Find<Label>(AppConstants.justOne, "Unlock")));
            Assert.False(box.FrLocked);

            LblMove add = Ui.Run(() => Ui.Find<LblMove>(Ui.Header, "Přidat"));
            Size before = Ui.Run(() => add.Size);
            Ui.Run(() => Ui.Press(add, MouseButtons.Right));
            // A right release on a LblMove gives the label the menu's size.
            Assert.Equal(Ui.Run(() => AppConstants.justOne.Size), Ui.Run(() => add.Size));
            Ui.Run(() => Ui.Click(Ui.Find<Label>(AppConstants.justOne, "Unlock")));
            Assert.False(add.FrLocked);
            Ui.Settle();
            // After the menu goes and the events settle, the label has its size from creation
            // again.
            Assert.Equal(before, Ui.Run(() => add.Size));
        }
    }
}

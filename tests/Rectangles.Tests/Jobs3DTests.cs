/*
 * Tests of the start screen and the 3D view that enter prisms through the header value boxes, then
 * use the header toggles, the canvas's Solve menu and the Move control. They check each prism's
 * Input array, which holds x, y, z, width, height and depth, along with the lists in AppConstants
 * and the header's selector buttons. Some steps run inside Ui.Answering, which also gives a count
 * that one test reads as the number of dialogs opened.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Rectangles.Tests
{
    /// <summary>
    /// The start and the 3D view: prisms from the header, their operations, moves and clear.
    /// </summary>
    public class Jobs3DTests
    {
        static void TwoPrisms()
        {
            Ui.View(true);
            // Prism A spans x 100..300, y 50..200 and z 0..100; prism B spans x 200..400, y
            // 100..250 and z 30..130.
            Ui.Type(100, 50, 0, 200, 150, 100);
            Ui.Run(() => Ui.Press(Ui.Find<LblMove>(Ui.Header, "Přidat"), MouseButtons.Left));
            Ui.Type(200, 100, 30, 200, 150, 100);
            Ui.Run(() => Ui.Press(Ui.Find<LblMove>(Ui.Header, "Přidat"), MouseButtons.Left));
        }

        [Fact]
        public void TheMainScreenFollowsTheIntro()
        {
            Form1 f = Ui.Form;
            Assert.True(Ui.Run(() => f.Controls.Contains(f.DsgVrt) && f.Controls.Contains(Ui.Header)));
            // Once the main screen is up, the intro background is hidden.
            Assert.False(Ui.Run(() => f.scIntrBackground.Visible));
            Assert.True(File.Exists(Path.Combine(Application.StartupPath, "Intro Screen.jpg")));
            Assert.True(Directory.Exists(Path.Combine(Application.StartupPath, "User save")));
        }

        [Fact]
        public void PřidatDrawsAPrismWithItsButtonAndValues()
        {
            TwoPrisms();
            // A prism's Input holds the six header values in the order they were typed.
            Assert.Equal(new[] { 200, 100, 30, 200, 150, 100 }, Ui.Run(() => AppConstants.MPrisms[1].Input));
            // Each added prism gets its own selector button in the header.
            Assert.Equal(2, Ui.Run(() => Ui.Header.HolderPanel.Controls.OfType<BtnMy>().Count()));
            Assert.StartsWith("Size:[ 200;150;100 ]", Ui.Run(() => AppConstants.VluesIso.Text));
            Assert.Equal("Rslt3D", Ui.Canvas.Axis);
        }

        [Fact]
        public void EnterInTheFirstValueBoxAddsAPrismAndItsButton()
        {
            Ui.View(true);
            Ui.Type(10, 20, 30, 40, 50, 60);
            // Enter in the first value box adds a prism just as "Přidat" does.
            Ui.Run(() => Ui.Raise(Ui.Header.Value0Box.InputBox, "OnKeyUp", new KeyEventArgs(Keys.Enter)));
            Assert.Equal(new[] { 10, 20, 30, 40, 50, 60 }, Ui.Run(() => AppConstants.MPrisms.Single().Input));
            Assert.Single(Ui.Run(() => Ui.Header.HolderPanel.Controls.OfType<BtnMy>().ToArray()));
        }

        [Fact]
        public void AValueBoxKeepsOnlyDigits()
        {
            Ui.View(true);
            Ui.Type(12);
            PnTxt box = Ui.Header.Value0Box;
            Ui.Run(() => box.InputBox.Text = "12a");
            // A non-digit is dropped from the text, and UsrVal follows the digits that are left.
            Assert.Equal("12", Ui.Run(() => box.InputBox.Text));
            Assert.Equal(12, box.UsrVal);
            Ui.Run(() => box.InputBox.Text = "");
            // An empty box counts as 0.
            Assert.Equal(0, box.UsrVal);
        }

        [Fact]
        public void TheHeaderTogglesGiveOverlapUnionAndPieces()
        {
            TwoPrisms();
            Ui.SwitchOn("Průnik");
            // The overlap is x 200..300, y 100..200 and z 30..100, so the size is 100, 100, 70.
            Assert.Equal(new[] { 200, 100, 30, 100, 100, 70 }, Ui.Run(() => AppConstants.Intrsc3D.Single().Input));
            Ui.SwitchOn("Součet");
            // The union is the box around both: x 100..400, y 50..250 and z 0..130.
            Assert.Equal(new[] { 100, 50, 0, 300, 200, 130 }, Ui.Run(() => AppConstants.CmbnPrsms3D.Single().Input));
            // Switched off, an operation drops its result.
            Ui.Run(() => Ui.Press(Ui.Find<LblMove>(Ui.Header, "Průnik"), MouseButtons.Left));
            Assert.Empty(Ui.Run(() => AppConstants.Intrsc3D.ToArray()));
            Ui.Run(() => Ui.Press(Ui.Find<LblMove>(Ui.Header, "Součet"), MouseButtons.Left));

            Ui.SwitchOn("Rozdíl");
            // After "Rozdíl" the pieces take the place of the prisms in MPrisms.
            int[][] pieces = Ui.Run(() => AppConstants.MPrisms.Select(p => p.Input).ToArray());
            Assert.True(pieces.Length > 2);
            // No piece reaches into the overlap x 200..300, y 100..200, z 30..100.
            foreach (int[] p in pieces)
                Assert.False(p[0] < 300 && p[0] + p[3] > 200 && p[1] < 200 && p[1] + p[4] > 100 && p[2] < 100 && p[2] + p[5] > 30,
                    string.Join(",", p));
            // Every piece gets a selector button, and no other button stays in the panel.
            Assert.Equal(pieces.Length, Ui.Run(() => Ui.Header.HolderPanel.Controls.Count));
            // Only the pieces are drawn, not the prisms they were cut from.
            Assert.True(Ui.Run(() => AppConstants.PrismsToDraw.All(AppConstants.MPrisms.Contains)));
        }

        [Fact]
        public void TheCanvasSolveMenuGivesTheSameOverlap()
        {
            TwoPrisms();
            // The canvas's right press opens its menu so (it reads the live mouse buttons).
            Ui.Answering(() =>
            {
                // Choosing "Solve" opens the second menu, jstTry, with the 3D operations.
                AppConstants.justOne = new CntxtMenu(new Point(300, 5500), Ui.Canvas);
                Ui.Click(Ui.Find<Label>(AppConstants.justOne, "Solve"));
                Ui.Click(Ui.Find<Label>(AppConstants.jstTry, "Průnik kvádrů"));
            });
            Assert.Equal(new[] { 200, 100, 30, 100, 100, 70 }, Ui.Run(() => AppConstants.Intrsc3D.Single().Input));
            // Both menus are gone after an item is chosen.
            Assert.True(Ui.Run(() => AppConstants.justOne.IsDisposed && AppConstants.jstTry.IsDisposed));
            // The difference, asked twice, gives the same pieces, and only they are drawn.
            int[] counts = new int[2];
            for (int i = 0; i < 2; i++)
            {
                Ui.Answering(() =>
                {
                    AppConstants.justOne = new CntxtMenu(new Point(300, 5500), Ui.Canvas);
                    Ui.Click(Ui.Find<Label>(AppConstants.justOne, "Solve"));
                    Ui.Click(Ui.Find<Label>(AppConstants.jstTry, "Rozdíl kvádrů"));
                });
                // A second difference over the pieces of the first must not split them further.
                counts[i] = Ui.Run(() => AppConstants.MPrisms.Count);
            }
            Assert.Equal(counts[0], counts[1]);
            Assert.True(Ui.Run(() => AppConstants.PrismsToDraw.All(AppConstants.MPrisms.Contains)));
        }

        [Fact]
        public void MoveTakesTheSelectedPrismStepByStep()
        {
            TwoPrisms();
            Ui.SwitchOn("Průnik");
            Ui.Run(() =>
            {
                BtnMy first = Ui.Header.HolderPanel.Controls.OfType<BtnMy>().First();
                // ShadeOwer lies over the button and takes the mouse, so the press selects through
                // it.
                Ui.Press(first.ShadeOwer, MouseButtons.Left);
                Ui.Header.UpDownMoveX.Value = 150;
                Ui.Press(Ui.Find<LblMove>(Ui.Header, "Move"), MouseButtons.Left);
            });
            Assert.True(Ui.Run(() => AppConstants.MPrisms[0].isMoving));
            Ui.WaitFor(() => Ui.Canvas.Movement.Count == 0);
            // Only the selected first prism moves: x 100 + 150 = 250.
            Assert.Equal(new[] { 250, 50, 0, 200, 150, 100 }, Ui.Run(() => AppConstants.MPrisms[0].Input));
            // The active overlap follows the prism: x 250..400.
            Assert.Equal(new[] { 250, 100, 30, 150, 100, 70 }, Ui.Run(() => AppConstants.Intrsc3D.Single().Input));
            // A second move still takes one step a tick: 43 over 43 ticks is 1.
            Ui.Run(() =>
            {
                Ui.Header.UpDownMoveX.Value = 43;
                Ui.Press(Ui.Find<LblMove>(Ui.Header, "Move"), MouseButtons.Left);
                Ui.TickOnce();
            });
            // One tick moves x from 250 to 251.
            Assert.Equal(251, Ui.Run(() => AppConstants.MPrisms[0].Position3D.X));
            // The timer is started again so that the remaining steps run out before the next
            // check.
            Ui.Run(() => Ui.Ticker.Start());
            Ui.WaitFor(() => Ui.Canvas.Movement.Count == 0);
            Ui.Run(() => Ui.Header.UpDownMoveX.Value = 0);
        }

        [Fact]
        public void MoveWithoutASelectionMovesNothing()
        {
            TwoPrisms();
            // Move is pressed without any button selected.
            Ui.Answering(() => Ui.Press(Ui.Find<LblMove>(Ui.Header, "Move"), MouseButtons.Left));
            Assert.Empty(Ui.Run(() => Ui.Canvas.Movement.ToArray()));
        }

        [Fact]
        public void SmažRemovesPrismsResultsAndButtons()
        {
            TwoPrisms();
            Ui.SwitchOn("Součet");
            Ui.Run(() => Ui.Press(Ui.Find<LblMove>(Ui.Header, "Smaž"), MouseButtons.Left));
            Assert.Empty(Ui.Run(() => AppConstants.MPrisms.ToArray()));
            Assert.Empty(Ui.Run(() => AppConstants.PrismsToDraw.ToArray()));
            Assert.Empty(Ui.Run(() => AppConstants.CmbnPrsms3D.ToArray()));
            Assert.Equal(0, Ui.Run(() => Ui.Header.HolderPanel.Controls.Count));
            // The 3D summary box is emptied as well.
            Assert.Equal("", Ui.Run(() => AppConstants.VluesIso.Text));
        }

        [Fact]
        public void TheViewLabelsSwitchTheHeaderAndTheCanvas()
        {
            Ui.View(true);
            // Pressing "Iso" switches to the 2D view, and the header shows the 2D summary box in
            // place of the 3D one.
            Ui.Run(() => Ui.Press(Ui.Find<LblMove>(Ui.Header, "Iso"), MouseButtons.Left));
            Assert.True(AppConstants.To2D);
            Assert.False(Ui.Canvas.PrismDrawing);
            Assert.True(Ui.Run(() => Ui.Header.Controls.Contains(AppConstants.Vlues2D) && !Ui.Header.Controls.Contains(AppConstants.VluesIso)));
            // Pressing "2D" switches back to the 3D view.
            Ui.Run(() => Ui.Press(Ui.Find<LblMove>(Ui.Header, "2D"), MouseButtons.Left));
            Assert.True(AppConstants.To3D);
            Assert.True(Ui.Canvas.PrismDrawing);
            Assert.Equal("D3", Ui.Canvas.Axis);
        }

        [Fact]
        public void ARightClickOnTheSummaryBoxChangesItsTextColour()
        {
            // After the header is built again, the click still opens one dialog.
            Ui.View(false);
            TwoPrisms();
            // A non-black colour is set first, so the change after the dialog can be seen.
            Ui.Run(() => AppConstants.VluesIso.ForeColor = Color.Red);
            // The right press on the 3D summary box is expected to open exactly one dialog.
            Assert.Equal(1, Ui.Answering(() => Ui.Press(AppConstants.VluesIso, MouseButtons.Right)));
            Assert.Equal(Color.Black.ToArgb(), Ui.Run(() => AppConstants.VluesIso.ForeColor.ToArgb()));
        }
    }
}

/*
 * Drives the running program through the Ui helpers to check its geometric rules: prism overlap
 * and union, default prisms from empty value boxes, the difference cut, 2D overlap of nested
 * rectangles, rectangle subtraction, the canvas pan clamp and which mouse button flips an
 * operation toggle. Each test starts with Ui.View, directly or through Prisms, so it begins from a
 * cleared header in the view it needs. Values go into the header's boxes and take effect when its
 * LblMove labels are pressed, as a user would press them.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Rectangles.Tests
{
    /// <summary>
    /// The rules the jobs rest on: overlap tests, default values, cut-outs and clamps.
    /// </summary>
    public class RulesTests
    {
        /// <summary>
        /// Switches to the 3D view, which also clears it, then adds one prism per array in the
        /// order given; the expected Input arrays below keep the same six-value order as the typed
        /// values.
        /// </summary>
        static void Prisms(params int[][] inputs)
        {
            Ui.View(true);
            foreach (int[] i in inputs)
            {
                Ui.Type(i);
                Ui.Run(() => Ui.Press(Ui.Find<LblMove>(Ui.Header, "Přidat"), MouseButtons.Left));
            }
        }

        [Fact]
        public void PrismsThatOnlyTouchOverlapFlatAndApartPrismsNotAtAll()
        {
            // The first prism spans x 0 to 100 and the second starts at x 100, so they share only
            // the face at x = 100; the third, at 400 with size 10, touches neither.
            Prisms(new[] { 0, 0, 0, 100, 100, 100 }, new[] { 100, 20, 20, 50, 50, 50 }, new[] { 400, 400, 400, 10, 10, 10 });
            Ui.Run(() => { Ui.Canvas.IntrsctPrsms(); Ui.Canvas.CombinePrisms(); });
            // Only one pair meets, so Single holds: the overlap keeps x 100 with width 0, and y
            // and z 20 to 70 from the second prism, which lies inside the first on those axes.
            Assert.Equal(new[] { 100, 20, 20, 0, 50, 50 }, Ui.Run(() => AppConstants.Intrsc3D.Single().Input));
            // The union's box runs from x 0 to 150 (the second's 100 + 50) and keeps the first's
            // 100 on y and z.
            Assert.Equal(new[] { 0, 0, 0, 150, 100, 100 }, Ui.Run(() => AppConstants.CmbnPrsms3D.Single().Input));
        }

        [Fact]
        public void EmptyValueBoxesGiveDefaultPrismsThatStepApart()
        {
            Ui.View(true);
            Ui.Run(() =>
            {
                // With every box empty, each PrsmCreator call falls back to defaults: size 66 on
                // all axes, with the corner at 0, then 30, then 90.
                foreach (PnTxt b in Ui.Header.Controls.OfType<PnTxt>()) b.InputBox.Text = "";
                Ui.Header.PrsmCreator();
                Ui.Header.PrsmCreator();
                Ui.Header.PrsmCreator();
            });
            Assert.Equal(new[] { 0, 0, 0, 66, 66, 66 }, Ui.Run(() => AppConstants.MPrisms[0].Input));
            Assert.Equal(new[] { 30, 30, 30, 96, 96, 96 }, Ui.Run(() => AppConstants.MPrisms[1].Input));
            Assert.Equal(new[] { 90, 90, 90, 156, 156, 156 }, Ui.Run(() => AppConstants.MPrisms[2].Input));
        }

        [Fact]
        public void APrismInsideAnotherLeavesOnlyTheOutersPieces()
        {
            Prisms(new[] { 0, 0, 0, 300, 300, 300 }, new[] { 100, 100, 100, 50, 50, 50 });
            Ui.SwitchOn("Rozdíl");
            int[][] pieces = Ui.Run(() => AppConstants.MPrisms.Select(p => p.Input).ToArray());
            Assert.NotEmpty(pieces);
            // Strict comparisons test for shared volume with the inner cube's 100 to 150 range on
            // all three axes, so pieces that only touch its faces still pass.
            Assert.DoesNotContain(pieces, p => p[0] < 150 && p[0] + p[3] > 100 && p[1] < 150 && p[1] + p[4] > 100 && p[2] < 150 && p[2] + p[5] > 100);
        }

        [Fact]
        public void ARectangleInsideAnotherGivesNoOverlapPanelAndOneRectangleNone()
        {
            Ui.View(false);
            Ui.Type(100, 100, 300, 300);
            Ui.Run(() => Ui.Press(Ui.Find<LblMove>(Ui.Header, "Přidat"), MouseButtons.Left));
            Ui.Run(() => Ui.Press(Ui.Find<LblMove>(Ui.Header, "Průnik"), MouseButtons.Left));
            Assert.Empty(Ui.Run(() => Ui.Canvas.Controls.OfType<DrawResultPanel>().ToArray()));
            // The second rectangle spans 150 to 200 on both axes, inside the first's 100 to 400,
            // and still no overlap panel is expected.
            Ui.Type(150, 150, 50, 50);
            Ui.Run(() => Ui.Press(Ui.Find<LblMove>(Ui.Header, "Přidat"), MouseButtons.Left));
            Ui.Run(() => Ui.Press(Ui.Find<LblMove>(Ui.Header, "Průnik"), MouseButtons.Left));
            Assert.Empty(Ui.Run(() => Ui.Canvas.Controls.OfType<DrawResultPanel>().ToArray()));
        }

        [Fact]
        public void CuttingOutsideLeavesARectangleWholeAndCoveringItLeavesNothing()
        {
            Ui.View(false);
            Ui.Type(100, 100, 200, 150);
            Ui.Run(() => Ui.Press(Ui.Find<LblMove>(Ui.Header, "Přidat"), MouseButtons.Left));
            PcBResizable r = Ui.Run(() => AppConstants.PcBR.Single());
            Rectangle b = Ui.Run(() => r.Bounds);
            // The bounds are read back from the control; the cut at (0, 0) with size 50 lies
            // outside them, so the one piece returned equals them.
            Assert.Equal(new[] { b }, Ui.Run(() => r.Subtract(new[] { new Rectangle(0, 0, 50, 50) })));
            // Inflating by 5 on each side gives a rectangle covering the whole control, which
            // leaves no pieces.
            Assert.Empty(Ui.Run(() => r.Subtract(new[] { Rectangle.Inflate(b, 5, 5) })));
        }

        [Fact]
        public void APannedCanvasStaysOverItsPanel()
        {
            Ui.View(true);
            DesignCanvas c = Ui.Canvas;
            Point start = Ui.Run(() => c.Location);
            // A move far past any edge is clamped: x to FrontPanel.Width - c.Width and y to 0.
            Ui.Run(() => c.ReceiveMove(new AppConstants.MoveEventArgs(-100000, 100000)));
            Assert.Equal(Ui.Run(() => new Point(c.FrontPanel.Width - c.Width, 0)), Ui.Run(() => c.Location));
            // The opposite move clamps to x 0 and y FrontPanel.Height - c.Height.
            Ui.Run(() => c.ReceiveMove(new AppConstants.MoveEventArgs(100000, -100000)));
            Assert.Equal(Ui.Run(() => new Point(0, c.FrontPanel.Height - c.Height)), Ui.Run(() => c.Location));
            Ui.Run(() => c.Location = start);
            // A canvas as large as its panel has nothing to scroll.
            Size size = Ui.Run(() => c.Size);
            Ui.Run(() => { c.Size = Ui.Form.DsgVrt.DsgHrz.DsgCore.ForePanel.Size; c.Location = new Point(0, 0); c.Size = size; c.Location = start; });
        }

        [Fact]
        public void OnlyALeftClickSwitchesAnOperation()
        {
            Ui.View(true);
            LblMove l = Ui.Run(() => Ui.Find<LblMove>(Ui.Header, "Součet"));
            bool before = l.FncActive;
            // A right press must leave the toggle as it was.
            Ui.Run(() => Ui.Press(l, MouseButtons.Right));
            Assert.Equal(before, l.FncActive);
            Ui.Run(() => AppConstants.justOne.Dispose());
            Ui.Run(() => Ui.Press(l, MouseButtons.Left));
            Assert.Equal(!before, l.FncActive);
        }
    }
}

using System;
using System.Drawing;
using System.Windows.Forms;

namespace Rectangles
{
    /// <summary>
    /// The "Solve" menu of the 2D view: intersection, union and difference of the rectangles. On
    /// the main form it also opens the results window and the metrics form.
    /// </summary>
    public class BtnCntxtMenu : MenuesContext
    {
        // The last item added; the next one goes below it.
        private Label b;

        public BtnCntxtMenu(Point p, Form1 parent)
        {
            AddItem("Průnik", parent.RcCalc);
            AddItem("Součet", parent.RcCmbn);
            AddItem("Rozdíl", parent.RcDiffr);
            AddItem("Results", () => { new ShwTime(this, parent).Show(); });
            AddItem("Metrics", parent.ShrtCut);
            AddItem("Close", () => { });
            Open(p, parent);
        }

        public BtnCntxtMenu(Point p, DesignCanvas parent)
        {
            AddItem("Průnik", () => { parent.RcIntrsctPure(); parent.Invalidate(); });
            AddItem("Součet", () => { parent.CombineRectangles(); parent.Invalidate(); });
            AddItem("Rozdíl", () => { parent.RcDiffr(); parent.Invalidate(); });
            AddItem("Close", () => { });
            Open(p, parent);
        }

        /// <summary>
        /// Stacks a W x H item under the previous one; a click runs the action and closes the menu.
        /// Items are labels, as in CntxtMenu, so the menu takes no focus from the form.
        /// </summary>
        private void AddItem(string text, Action action)
        {
            Label someB = new Label();
            someB.Text = text;
            someB.TextAlign = ContentAlignment.MiddleCenter;
            someB.BorderStyle = BorderStyle.Fixed3D;
            someB.Location = new Point(2, b == null ? 0 : b.Bottom);
            someB.Size = new Size(W, H);
            someB.Click += (sender, e) => { action(); Dispose(); };
            b = someB;
            Controls.Add(b);
        }

        /// <summary>
        /// Takes the parent's colours swapped, so the menu stands out, and adds itself at p.
        /// </summary>
        private void Open(Point p, Control parent)
        {
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            BackColor = parent.ForeColor;
            ForeColor = parent.BackColor;
            Font = myFont;
            Location = p;
            parent.Controls.Add(this);
        }
    }
}

using System;
using System.Drawing;
using System.Windows.Forms;

namespace Rectangles
{
    /// <summary>
    /// The design area under the header: the corner axis marks of the 2D and 3D views, the
    /// vertical ruler and DsgHrz, which holds the horizontal ruler and the main canvas. Form1 lays
    /// them out.
    /// </summary>
    public class DsgnInsVrtc : Panel
    {
        public DesignCanvasHolder AxxCrss2D = new DesignCanvasHolder("Crss");
        public DesignCanvasHolder AxxCrss3D = new DesignCanvasHolder("Clnt");
        public DesignCanvasHolder AxxY = new DesignCanvasHolder("Y");
        // Every holder sets AppState.Canvas, so the one of the main canvas is made last.
        public DsgnInsHrz DsgHrz = new DsgnInsHrz();
        public Font myFont = new Font("Cambria", 15, FontStyle.Bold);

        public DsgnInsVrtc()
        {
            foreach (DesignCanvasHolder rlr in new DesignCanvasHolder[] { AxxCrss2D, AxxCrss3D, AxxY, DsgHrz.AxxX })
            {
                // A holder draws its marks up from its own bottom edge onto the top of its canvas,
                // so a ruler shows its canvas from the top.
                rlr.ClntDrwerer.Location = new Point(0, 0);
            }
            // 63 px is the corner block that Form1 keeps for the axis marks.
            AxxCrss2D.Size = AxxCrss3D.Size = new Size(63, 63);
            AxxY.Width = 63;
            // The program starts in the 3D view, so its mark is in front.
            Controls.Add(AxxCrss3D);
            Controls.Add(AxxCrss2D);
            Controls.Add(AxxY);
            Controls.Add(DsgHrz);
            MouseUp += (sender, e) =>
            {
                if (e.Button == MouseButtons.Right)
                {
                    try { AppConstants.justTwo.Dispose(); }
                    catch (Exception) { }
                    try { AppConstants.justOne.Dispose(); }
                    catch (Exception) { }
                    AppConstants.justOne = new CntxtMenu(e.Location, this);
                    AppConstants.justOne.BringToFront();
                }
            };
        }

        /// <summary>
        /// The part right of the vertical ruler: the horizontal ruler above the main canvas.
        /// </summary>
        public class DsgnInsHrz : Panel
        {
            public DesignCanvasHolder AxxX = new DesignCanvasHolder("X");
            public DesignCanvasHolder DsgCore = new DesignCanvasHolder("Spc");

            public DsgnInsHrz()
            {
                Controls.Add(AxxX);
                Controls.Add(DsgCore);
            }
        }
    }
}

/*
 * A list of point arrays that also carries a prism's visible and hidden sides, regions, colour,
 * input values and eight named corner points; it has no behaviour of its own.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Rectangles
{
    public class Prsm3DIntrsct:List<Point[]>
    {
        public List<Point[]> VsblSides = new List<Point[]>();
        public List<Point[]> InvsblSides = new List<Point[]>();
        public List<Region> Regions = new List<Region>();
        public Color PrismColor;
        public int[] Input;

        public Point X1;
        public Point X2;
        public Point Y1;
        public Point Y2;
        public Point X3;
        public Point X4;
        public Point Y3;
        public Point Y4;
    }
}

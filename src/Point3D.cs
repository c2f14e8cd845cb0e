using System.Drawing;

namespace Rectangles
{
    /// <summary>
    /// This is a point of thirdly magnitude,
	/// point to a space, and if needed can give back also a point.
    /// </summary>
    public class Point3D
    {
        public int X;
        public int Y;
        public int Z;

        public Point3D(int givenX, int givenY, int givenZ)
        {
            X = givenX;
            Y = givenY;
            Z = givenZ;
        }

        public Point DrawPoint
        {
			get {                       
				// Depth moves the point right and up by Z times FlatZ times 0.75. Y is flipped
				// against the canvas height, so 0 is the bottom.
				double xx = X + (Z * AppState.FlatZ * 0.75);
				double yy = (AppState.Canvas.Height) - (Y + (Z * AppState.FlatZ * 0.75));
				return new Point((int)xx, (int)yy); 
			}
        }
    }
}

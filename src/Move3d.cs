/*
 * An integer offset along X, Y and Z, set by the constructor and exposed only through read-only
 * properties.
 */
namespace Rectangles
{
    public struct Move3d
    {
        int deltaX;
        int deltaY;
        int deltaZ;
        public int DeltaX { get => deltaX; }
        public int DeltaY { get => deltaY; }
        public int DeltaZ { get => deltaZ; }
        public Move3d(int moveX, int moveY, int moveZ)
        {
            deltaX = moveX;
            deltaY = moveY;
            deltaZ = moveZ;
        }
    }
}

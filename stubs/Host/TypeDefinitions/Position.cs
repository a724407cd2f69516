// Stand-in for the host program: a point on the schematic (pins use 0..1 of the shape, children use canvas units).
namespace DortaTor.TypeDefinitions
{
    public class Position
    {
        // Callers name the arguments both x:/y: and X:/Y:, so each casing has its own constructor.
        public Position(double x, double y)
        {
            X = x;
            Y = y;
        }

        public Position(int X, int Y)
        {
            this.X = X;
            this.Y = Y;
        }

        public double X { get; set; }

        public double Y { get; set; }
    }
}

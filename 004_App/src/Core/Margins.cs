/*
 * Holds a primary and a secondary Scalar for each axis: X, Y and Z.
 */
namespace Core
{
    public class Margins
    {
        public Scalar PrimaryX;
        public Scalar SecondaryX;
        public Scalar PrimaryY;
        public Scalar SecondaryY;
        public Scalar PrimaryZ;
        public Scalar SecondaryZ;
    }
}

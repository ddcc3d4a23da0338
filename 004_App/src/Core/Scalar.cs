/*
 * Pairs a float value with a flag telling whether it is active.
 */
namespace Core
{
    public struct Scalar
    {
        public float Value;
        public bool IsActive;

        public Scalar(float value, bool isActive)
        {
            Value = value;
            IsActive = isActive;
        }
    }
}

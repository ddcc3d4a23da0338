namespace BodyTracking
{
    /// <summary>
    /// Whether a joint is tracked and its height, as ArmRaiseDetector2.ReadJoint reads it.
    /// </summary>
    internal struct JointReading
    {
        public bool IsTracked;

        public float PositionY;
    }
}

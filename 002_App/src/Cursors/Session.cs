namespace App.Cursors
{
    /// <summary>
    /// Named nowhere else: SkeletonTracker only creates one and keeps it.
    /// </summary>
    internal class Session
    {
    }
}

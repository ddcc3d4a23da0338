/*
 * Reuses TensQuestion, setting only category and leafName from StringTable entries.
 */
namespace App.Screens
{
    internal class BannerView : Exercises2.TensQuestion
    {
        public BannerView()
        {
            category = Strings.StringTable.Text2658();
            leafName = Strings.StringTable.Text2659();
        }
    }
}

// Stand-in for WPF's System.Windows.Application: the game runs with no WPF application, so Current is
// always null and the game's own exit path is taken.
namespace System.Windows
{
    public class Application
    {
        public static Application Current => null;

        public void Shutdown()
        {
        }
    }
}

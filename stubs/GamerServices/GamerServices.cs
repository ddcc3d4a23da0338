// Stand-in for XNA's Microsoft.Xna.Framework.GamerServices, which MonoGame lacks. The game only names
// the namespace in using lines, so it holds nothing that the game calls.
namespace Microsoft.Xna.Framework.GamerServices
{
    internal static class GamerServicesNamespace
    {
    }
}

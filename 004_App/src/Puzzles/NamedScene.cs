/*
 * A Scene that ticks its enabled components in ascending priority on Update and draws its visible
 * trackers on Draw. The name passed in is returned only by ToString.
 */
using Exercises;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Puzzles {
    sealed class NamedScene : Scene {
        private string name;

        public NamedScene(string sceneName) {
            name = sceneName;
        }
        
        public override void Update(GameTime gameTime) {
            UpdateComponents(gameTime);
        }
        
        public override void Draw(GameTime gameTime) {
            DrawComponents(gameTime);
        }

        public override string ToString() {
            return name;
        }
    }
}

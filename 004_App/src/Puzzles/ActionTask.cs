/*
 * Runs a stored action on its next update and then closes. The flag set in the constructor makes
 * its group remove and dispose it on close, so it runs once.
 */
using Exercises;
using Microsoft.Xna.Framework;
using System;
namespace Puzzles
{
    internal class ActionTask : Component2
    {
        private readonly Action action;
        public ActionTask(Action p)
        {
            this.action = p;
            this.SetVisible(true);
        }
        public override void Update(GameTime p)
        {
            this.action();
            this.Close();
        }
        public override string ToString()
        {
            return App.Strings.StringTable.ActionTaskText();
        }
    }
}

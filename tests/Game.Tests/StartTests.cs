using Core;
using Exercises;
using NumberWords;
using Xunit;
using Assert = Xunit.Assert;

namespace Game.Tests
{
    /// <summary>
    /// The game's start picks its input controller through BehaviorLoader. No plug-in's device
    /// SDK can be probed here, so every mode falls back to the mouse and keyboard controller.
    /// </summary>
    public class StartTests
    {
        [Theory]
        [InlineData(Alignment2.Top)]
        [InlineData(Alignment2.Bottom)]
        [InlineData(Alignment2.Start)]
        [InlineData(Alignment2.End)]
        public void Behavior_WithNoPlugInToProbe_FallsBackToTheMouseController(Alignment2 mode)
        {
            Assert.IsType<DefaultComponent>(BehaviorLoader.CreateBehavior(mode));
        }
    }
}

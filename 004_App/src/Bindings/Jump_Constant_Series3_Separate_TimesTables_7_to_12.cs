/*
 * Four binder classes that subclass question types from App.MathQuiz and only set category and
 * leafName from the string table in their constructors, so each one's behaviour lies wholly in its
 * base class.
 */
namespace Bindings
{
    class LnBinder: App.MathQuiz.FactorSetQuestion
    {
        public LnBinder()
        {
            category = App.Strings.StringTable.aAG();
            leafName = App.Strings.StringTable.vf();
        }
    }

    class LOBinder: App.MathQuiz.ComparisonQuestion
    {
        public LOBinder()
        {
            category = App.Strings.StringTable.aAg();
            leafName = App.Strings.StringTable.vG();
        }
    }

    class LoBinder: App.MathQuiz.FactorQuestion2
    {
        public LoBinder()
        {
           category = App.Strings.StringTable.aAH();
           leafName = App.Strings.StringTable.XZ();
        }
    }

    class LPBinder: App.MathQuiz.ProductQuestion
    {
        public LPBinder()
        {
            category = App.Strings.StringTable.aAh();
            leafName = App.Strings.StringTable.xA();
        }
    }
}

// Stand-in: the runners' hidden constant table (ScriptRunner.GetConstant) is not available. Each key
// gives a neutral placeholder built from the key itself, never a decoded or guessed value.
namespace Scripting
{
    internal abstract partial class ScriptRunner
    {
        protected ScriptConstant GetConstant(uint key)
        {
            return new ScriptConstant(key);
        }
    }

    /// <summary>
    /// Placeholder for one hidden constant; it reads as a string at the string sites and as an int
    /// at the result-code sites, both unique per key.
    /// </summary>
    internal struct ScriptConstant
    {
        private readonly uint key;

        public ScriptConstant(uint key)
        {
            this.key = key;
        }

        public static implicit operator string(ScriptConstant constant)
        {
            return "C" + constant.key.ToString("X8");
        }

        public static implicit operator int(ScriptConstant constant)
        {
            return unchecked((int)constant.key);
        }
    }
}

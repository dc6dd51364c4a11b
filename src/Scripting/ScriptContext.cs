using Cysavik.Kernel;

namespace Scripting
{
    /// <summary>
    /// What a script run sees: the script file name and the case context it works on.
    /// </summary>
    internal class ScriptContext
    {
        public ScriptContext(string fileName)
        {
            this.FileName = fileName;
        }

        public string FileName { get; private set; }

        public BSCaseContext Case { get; private set; }

        public void AttachCase(BSCaseContext context)
        {
            this.Case = context;
        }
    }

    /// <summary>
    /// Outcome of one script run: go on with the cases, or stop.
    /// </summary>
    internal enum ScriptResult
    {
        Continue,
        Stop
    }
}

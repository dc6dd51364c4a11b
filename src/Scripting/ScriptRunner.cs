using System;

namespace Scripting
{
    /// <summary>
    /// Base class for script runners. Subclasses supply Run and Evaluate, and each runner should be
    /// disposed once the caller is finished with it.
    /// </summary>
    internal  abstract class ScriptRunner : IDisposable
    {
        protected Cysavik.Kernel.BSScriptLanguage Language;
        protected object Host;
        protected object Handle;
        protected bool IsReady = false;
        protected object Options;

        public abstract void Run(string workPath, string[] plugins);
        /// <summary>
        /// Runs one script file for a test case and returns its result as an int.
        /// </summary>
        public abstract int Evaluate(string fileName, Cysavik.Kernel.BSCaseContext context);

        public ScriptRunner()
        {
        }

        public ScriptRunner(Cysavik.Kernel.BSScriptLanguage scriptLanguage, string script, string[] plugins)
        {
        }

        public Cysavik.Kernel.BSScriptLanguage ScriptLanguage 
        {
            get{return default(Cysavik.Kernel.BSScriptLanguage);}
        }
        
        public string Script 
        {
            get{return null;}
        }
        public bool IsRunning()
        {
            return false;
        }
        
        public string GetDisplayName()
        {
            return default(string);
        }

        public  void Dispose()
        {
        }

        /// <summary>
        /// Virtual so that subclasses can release their own resources through the dispose pattern.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }
    }
}

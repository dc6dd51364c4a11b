using System;
using System.CodeDom.Compiler;

namespace Scripting
{
    /// <summary>
    /// Base class for script runners. Subclasses supply Run and Evaluate, and each runner should be
    /// disposed once the caller is finished with it.
    /// </summary>
    internal  abstract partial class ScriptRunner : IDisposable
    {
        protected Cysavik.Kernel.BSScriptLanguage Language;
        protected object Host;
        protected object Handle;
        protected bool IsReady = false;
        protected object Options;
        private string script;
        private string[] plugins;

        /// <summary>
        /// Output of the last compile of a managed runner.
        /// </summary>
        public CompilerResults Results { get; set; }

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
            this.Language = scriptLanguage;
            this.script = script;
            this.plugins = plugins;
        }

        /// <summary>
        /// Used by the managed runners, which all run C# scripts.
        /// </summary>
        public ScriptRunner(string script, string[] plugins) : this(Cysavik.Kernel.BSScriptLanguage.CSharp, script, plugins)
        {
        }

        public Cysavik.Kernel.BSScriptLanguage ScriptLanguage 
        {
            get{return this.Language;}
        }
        
        public string Script 
        {
            get{return this.script;}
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
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Path of the kernel assembly, so that scripts can reference BSCaseContext.
        /// </summary>
        protected string GetKernelPath()
        {
            return typeof(Cysavik.Kernel.BSCaseContext).Assembly.Location;
        }

        /// <summary>
        /// Runs a compiled script against its context. Invoking the compiled entry is not written
        /// yet, so no script code runs and the result is always Continue.
        /// </summary>
        protected virtual ScriptResult Evaluate(ScriptContext context)
        {
            return ScriptResult.Continue;
        }

        /// <summary>
        /// Virtual so that subclasses can release their own resources through the dispose pattern.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }
    }
}

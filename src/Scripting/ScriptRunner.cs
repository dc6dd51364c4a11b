using System;
using System.CodeDom.Compiler;
using System.Linq;
using System.Reflection;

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
        private bool running;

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
        /// <summary>
        /// True while a script runs in Evaluate.
        /// </summary>
        public bool IsRunning()
        {
            return this.running;
        }
        
        public string GetDisplayName()
        {
            return this.Language.ToString();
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
        /// Runs a compiled script against its context. Without a build yet, Script is compiled
        /// first under the context's file name. The entry is the first public static
        /// Evaluate(BSCaseContext) of the build; a false return, a build with errors, no entry or
        /// an exception from the script give Stop, anything else Continue.
        /// </summary>
        protected virtual ScriptResult Evaluate(ScriptContext context)
        {
            if (this.Results == null)
                this.Run(context.FileName, new string[] { this.script });
            if (this.Results.Errors.HasErrors)
                return ScriptResult.Stop;
            MethodInfo entry = this.Results.CompiledAssembly.GetExportedTypes()
                .Select(t => t.GetMethod("Evaluate", BindingFlags.Public | BindingFlags.Static, null, new Type[] { typeof(Cysavik.Kernel.BSCaseContext) }, null))
                .FirstOrDefault(m => m != null);
            if (entry == null)
                return ScriptResult.Stop;
            this.running = true;
            try
            {
                return false.Equals(entry.Invoke(null, new object[] { context.Case })) ? ScriptResult.Stop : ScriptResult.Continue;
            }
            catch (TargetInvocationException ex)
            {
                Cysavik.Kernel.BSLog.WriteLineError(context.FileName, ex.InnerException, true);
                return ScriptResult.Stop;
            }
            finally
            {
                this.running = false;
            }
        }

        /// <summary>
        /// Virtual so that subclasses can release their own resources through the dispose pattern.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }
    }
}

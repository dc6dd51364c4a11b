/*
 * Compiles C# sources into an in-memory assembly and reports script outcomes as stored constants.
 * Run compares the requested name and sources with the cached build. On a match it calls Build on
 * the cached General. On a miss it compiles, keeps the CompilerResults in Results, and replaces
 * the cache with a General holding name, sources and results. Evaluate builds a ScriptContext from
 * the name, attaches the case, and returns one of two constants.
 */
namespace ScriptHosting
{
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using Cysavik.Kernel;
    using Microsoft.CSharp;
    using Scripting;

    internal class ScriptHost : ScriptRunner
    {
        private object cachedBuild;

        public ScriptHost(string a, string[] b) : base(a, b)
        {
        }

        public override void Run(string a, string[] b)
        {
            if (this.cachedBuild.Matches(a, b))
            {
                (this.cachedBuild as General).Build();
            }
            else
            {
                // The fresh results are stored first because the new cache entry copies
                // this.Results.
                this.Results = this.Compile(a, b);
                this.cachedBuild = new General { Name = a, Sources = b, Results = this.Results };
            }
        }

        public override int Evaluate(string a, BSCaseContext b)
        {
            ScriptContext context = new ScriptContext(a);
            context.AttachCase(b);
            // The first constant is returned only when the base Evaluate yields Continue. Any
            // other result maps to the second.
            return Evaluate(context) == ScriptResult.Continue ? this.GetConstant(0xFC9B4B10) : this.GetConstant(0xFCDC3B48);
        }

        private CompilerResults Compile(string a, string[] b)
        {
            string path = this.GetKernelPath();
            CSharpCodeProvider provider = new CSharpCodeProvider(new Dictionary<string, string> { { "CompilerVersion", this.GetConstant(0xFC950947) } });
            // Eight references, including the kernel path and System.dll, plus an output name and
            // debug information. The build is a library held in memory, and level-3 warnings are
            // reported but don't stop it.
            CompilerParameters options = new CompilerParameters(new string[] { path, this.GetConstant(0xFCA8A971), this.GetConstant(0xFCA7B90B), this.GetConstant(0xFC92591F), "System.dll", this.GetConstant(0xFC961AFF), this.GetConstant(0xFC95C117), this.GetConstant(0xFC9A05C3) }, this.GetConstant(0xFF184200), true) {
                TreatWarningsAsErrors = false,
                GenerateExecutable = false,
                GenerateInMemory = true,
                WarningLevel = 3
            };
            // These extend the constructor's list, so the kernel path and System.dll each appear
            // twice.
            options.ReferencedAssemblies.Add(this.GetConstant(0xFCA7B90B));
            options.ReferencedAssemblies.Add(this.GetConstant(0xFC92591F));
            options.ReferencedAssemblies.Add("System.dll");
            options.ReferencedAssemblies.Add(path);
            options.ReferencedAssemblies.Add(this.GetConstant(0xFC8C9B55));
            // Failures are reported through the Errors collection of the returned results rather
            // than as exceptions.
            return provider.CompileAssemblyFromSource(options, b);
        }
    }
}

/*
 * Compiles a set of C# source strings into an in-memory library and turns a script's outcome into
 * one of two stored constants. Run reuses the cached build when it matches the given name and
 * sources. Otherwise it compiles afresh, stores the CompilerResults in Results, and caches a
 * General that records the name, sources and those results. Evaluate wraps the name in a
 * ScriptContext, attaches the case, and picks a constant from the base Evaluate outcome.
 */
namespace ScriptEvaluation
{
    using Cysavik.Kernel;
    using Microsoft.CSharp;
    using Scripting;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;

    internal class ScriptEvaluator : ScriptRunner
    {
        private object cachedBuild;

        public ScriptEvaluator(string a, string[] b) : base(a, b)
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
                // Results is set before the General is built, so the cached entry records the
                // output of this compile.
                this.Results = this.Compile(a, b);
                this.cachedBuild = new General { Name = a, Sources = b, Results = this.Results };
            }
        }

        public override int Evaluate(string a, BSCaseContext b)
        {
            ScriptContext context = new ScriptContext(a);
            context.AttachCase(b);
            // A Continue result selects the first constant. Every other ScriptResult selects the
            // second.
            return Evaluate(context) == ScriptResult.Continue ? this.GetConstant(0xFFD99E2D) : this.GetConstant(0xFFCE92AF);
        }

        private CompilerResults Compile(string a, string[] b)
        {
            string path = this.GetKernelPath();
            CSharpCodeProvider provider = new CSharpCodeProvider(new Dictionary<string, string> { { "CompilerVersion", this.GetConstant(0xFCF1E044) } });
            // The constructor takes the reference list, an output assembly name and true for debug
            // information. Warnings never fail the build, and the assembly is generated in memory
            // rather than as an executable.
            CompilerParameters options = new CompilerParameters(new string[] { path, this.GetConstant(0xFD00C05E), this.GetConstant(0xFD03CBF2), this.GetConstant(0xFCF0C3F6), "System.dll", this.GetConstant(0xFD002654), this.GetConstant(0xFCF8828C) }, this.GetConstant(0xFF184200), true) {
                TreatWarningsAsErrors = false,
                GenerateExecutable = false,
                GenerateInMemory = true,
                WarningLevel = 3
            };
            // These Adds append to the list passed to the constructor, so System.dll and the
            // kernel path end up listed twice.
            options.ReferencedAssemblies.Add(this.GetConstant(0xFD03CBF2));
            options.ReferencedAssemblies.Add(this.GetConstant(0xFCF0C3F6));
            options.ReferencedAssemblies.Add("System.dll");
            options.ReferencedAssemblies.Add(path);
            options.ReferencedAssemblies.Add(this.GetConstant(0xFD000E58));
            // Compile errors come back in the returned CompilerResults instead of being thrown.
            return provider.CompileAssemblyFromSource(options, b);
        }
    }
}

/*
 * Compiles a group of C# source strings into an in-memory library and maps script runs to stored
 * constants. Run checks whether the cached build matches the name and sources. If so, it calls
 * Build on it. If not, it compiles, saves the CompilerResults to Results, and caches a new General
 * with the name, sources and results. Evaluate makes a ScriptContext for the name, attaches the
 * case, and chooses a constant from the result of the base Evaluate.
 */
namespace ScriptLoading
{
    using Cysavik.Kernel;
    using Microsoft.CSharp;
    using Scripting;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;

    internal class ScriptLoader : ScriptRunner
    {
        private object cachedBuild;

        public ScriptLoader(string a, string[] b) : base(a, b)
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
                // The assignment must come first, since the replacement cache entry takes its
                // Results from this field.
                this.Results = this.Compile(a, b);
                this.cachedBuild = new General { Name = a, Sources = b, Results = this.Results };
            }
        }

        public override int Evaluate(string a, BSCaseContext b)
        {
            ScriptContext context = new ScriptContext(a);
            context.AttachCase(b);
            // Continue yields the first constant. Any other outcome yields the second.
            return Evaluate(context) == ScriptResult.Continue ? this.GetConstant(0xFCD5D295) : this.GetConstant(0xFC86AB5C);
        }

        private CompilerResults Compile(string a, string[] b)
        {
            string path = this.GetKernelPath();
            CSharpCodeProvider provider = new CSharpCodeProvider(new Dictionary<string, string> { { "CompilerVersion", this.GetConstant(0xFCC78C7F) } });
            // The constructor receives eight reference entries, an output assembly name and a flag
            // for debug information. The output is a library kept in memory, and warnings at level
            // 3 are shown without failing compilation.
            CompilerParameters options = new CompilerParameters(new string[] { path, this.GetConstant(0xFCA8A971), this.GetConstant(0xFCA7B90B), this.GetConstant(0xFFA26848), "System.dll", this.GetConstant(0xFC961AFF), this.GetConstant(0xFC95C117), this.GetConstant(0xFC9A05C3) }, this.GetConstant(0xFF184200), true) {
                TreatWarningsAsErrors = false,
                GenerateExecutable = false,
                GenerateInMemory = true,
                WarningLevel = 3
            };
            // These Adds add to the constructor's references, so the kernel path and System.dll
            // are listed twice.
            options.ReferencedAssemblies.Add(this.GetConstant(0xFCA7B90B));
            options.ReferencedAssemblies.Add(this.GetConstant(0xFFA26848));
            options.ReferencedAssemblies.Add("System.dll");
            options.ReferencedAssemblies.Add(path);
            options.ReferencedAssemblies.Add(this.GetConstant(0xFC8C9B55));
            // Compiler errors are returned inside the CompilerResults instead of being thrown.
            return provider.CompileAssemblyFromSource(options, b);
        }
    }
}

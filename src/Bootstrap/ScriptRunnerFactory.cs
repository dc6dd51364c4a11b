using Scripting;

namespace Bootstrap
{   
    internal class ScriptRunnerFactory
    {
        /// <summary>
        /// Static, so one plugin list is shared by every caller in the process.
        /// </summary>
        private static string[] plugins;
        public ScriptRunnerFactory()
        {
        }
        public static string[] GetPluginNames()
        {
            return plugins;
        }

        public static void SetPluginNames(object value)
        {
            // The as cast gives null for anything that is not a string[], so a value of the wrong
            // type clears the list instead of throwing.
            plugins = value as string[];
        }

        public static ScriptRunner Create(Cysavik.Kernel.BSScriptLanguage scriptLanguage, object script)
        {
            return Create(scriptLanguage, script, GetPluginNames());
        }
        
        /// <summary>
        /// A runner for the language, or null when the case has no script. The native runner gets
        /// an empty plugin list in place of none, since its constructor walks the list.
        /// </summary>
        public static ScriptRunner Create(Cysavik.Kernel.BSScriptLanguage scriptLanguage, object script, object plugins)
        {
            switch (scriptLanguage)
            {
                case Cysavik.Kernel.BSScriptLanguage.CSharp:
                    return new ScriptHosting.ScriptHost(script as string, plugins as string[]);
                case Cysavik.Kernel.BSScriptLanguage.CScript:
                    return new Native.NativeScriptRunner(script as string, plugins as string[] ?? new string[0]);
                default:
                    return null;
            }
        }
    }
}

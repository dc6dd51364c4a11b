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
            return null;
        }
        
        public static ScriptRunner Create(Cysavik.Kernel.BSScriptLanguage scriptLanguage, object script, object plugins)
        {
            return null;
        }
    }
}

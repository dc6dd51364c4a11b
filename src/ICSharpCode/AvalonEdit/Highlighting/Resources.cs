/*
 * Opens an embedded resource of the executing assembly by prefixing the assembly name and
 * ".Resources."; for example, "Foo.xshd" in assembly "Asm" is looked up as
 * "Asm.Resources.Foo.xshd". A missing resource throws ApplicationException listing every available
 * name instead of returning null.
 */
using System;
using System.IO;
using System.Reflection;

namespace ICSharpCode.AvalonEdit.Highlighting
{
    internal abstract class Resources
    {
        public static Stream GetResourceStream(object resourceName)
        {
            System.Reflection.Assembly executingAssembly = Assembly.GetExecutingAssembly();
            string name = executingAssembly.GetName().Name + ".Resources." + resourceName;
            Stream manifestResourceStream = executingAssembly.GetManifestResourceStream(name);
            if (manifestResourceStream == null)
            {
                throw new ApplicationException("Could not find embedded resource '" + name + "'. Available resources are: " + string.Join(", ", executingAssembly.GetManifestResourceNames()));
            }
            return manifestResourceStream;
        }

        internal static void LoadResource(object resource)
        {
        }
    }
}

using System;
using System.Runtime.CompilerServices;

namespace ActionScopes
{
    /// <summary>
    /// Implements IDisposable so a scope can be written as a using block.
    /// </summary>
    internal sealed class ActionScope : IDisposable
    {
        private object scopeState;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ActionScope(Action action)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
        }
    }
}

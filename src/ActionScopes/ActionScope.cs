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
            this.scopeState = action;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            // The action is taken out before it runs, so a second Dispose does not run it again.
            Action action = this.scopeState as Action;
            this.scopeState = null;
            action?.Invoke();
        }
    }
}

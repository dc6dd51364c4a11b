// Stand-in for the AvalonEdit editor library (ICSharpCode.AvalonEdit.Utils): only the members the program's files use.
using System.Windows;

namespace ICSharpCode.AvalonEdit.Utils
{
    /// <summary>
    /// A WeakEventManager whose listening methods take the typed event source.
    /// </summary>
    public abstract class WeakEventManagerBase<TManager, TEventSource> : WeakEventManager
        where TManager : WeakEventManagerBase<TManager, TEventSource>, new()
        where TEventSource : class
    {
        protected sealed override void StartListening(object source)
        {
            StartListening((TEventSource)source);
        }

        protected sealed override void StopListening(object source)
        {
            StopListening((TEventSource)source);
        }

        protected abstract void StartListening(TEventSource source);

        protected abstract void StopListening(TEventSource source);
    }
}

/*
 * Subclasses WeakReference so that its target is held without being kept alive. Each With method
 * and ToString returns null, so callers get no instance or text back from them.
 */
using System;

namespace WeakReferences
{
    internal sealed class TrackedWeakReference : WeakReference
    {
        /// <summary>
        /// The single-argument base constructor creates a short weak reference, which stops
        /// tracking the object once it is finalized.
        /// </summary>
        internal TrackedWeakReference(object target)
            : base(target)
        {
        }

        internal TrackedWeakReference WithTarget()
        {
            return default(TrackedWeakReference);
        }

        internal TrackedWeakReference WithOwner()
        {
            return default(TrackedWeakReference);
        }

        internal TrackedWeakReference WithHandle()
        {
            return default(TrackedWeakReference);
        }

        internal TrackedWeakReference WithData()
        {
            return default(TrackedWeakReference);
        }

        public override string ToString()
        {
            return default(string);
        }
    }
}

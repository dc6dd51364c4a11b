/*
 * Static helpers over nodes that derive from BSTree of themselves. GetDescendants walks a subtree
 * lazily in pre-order, and the other methods build on it or on Equals to set Linked flags, set
 * Parent links, flatten trees, remove nodes, or swap children for equal instances from a target
 * set. Linked and Parent are written by reflection, using property names read from expression
 * trees. FindEquivalent accepts either a sequence or a single object as the target.
 */
using Cysavik.Kernel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

#pragma warning disable
namespace TreeUtilities
{
    internal class TreeExtensions
    {
        public static void InsertNode<T>(
            T source,
            IList<T> targets,
            object childSelector,
            object filter
        ) where T : BSTree<T>
        {
            if (source == null || targets == null) return;

            // A selector that isn't a Func<T, IEnumerable<T>> falls back to Children, and a filter
            // that isn't a Predicate<T> becomes null, which means no filtering.
            Func<T, IEnumerable<T>> selector = childSelector as Func<T, IEnumerable<T>> ?? (e => e.Children);
            Predicate<T> predicate = filter as Predicate<T>;

            string linkedName = GetPropertyName<T, bool>(e => e.Linked);
            string parentName = GetPropertyName<T, T>(e => e.Parent);

            // ToList fixes the full list of descendants before any property is written.
            foreach (T item in GetDescendants(source, selector, predicate).ToList())
            {
                // Linked is true when any element of targets Equals the node; nodes rejected by
                // the filter keep their old value.
                bool linked = targets.Any(e => e.Equals(item));
                SetPropertyValue(item, linkedName, linked);

                IEnumerable<T> children = selector(item);
                if (children == null) continue;

                foreach (T child in children)
                {
                    // Parent is set on every child of an accepted node, even a child the filter
                    // rejects; the root's own Parent is left as it is.
                    SetPropertyValue(child, parentName, item);
                }
            }
        }

        /// <summary>
        /// Each root is flattened in pre-order and the results are appended in order: for a root A
        /// with children B and C, and D under B, the result is A, B, D, C. Roots that overlap
        /// produce duplicates.
        /// </summary>
        public static ObservableCollection<ST> ToObservableCollection<ST>(
            IList<ST> left,
            object childSelector,
            object filter
        )
            where ST : BSTree<ST>
        {
            ObservableCollection<ST> result = new ObservableCollection<ST>();

            if (left == null) return result;

            Func<ST, IEnumerable<ST>> selector = childSelector as Func<ST, IEnumerable<ST>> ?? (e => e.Children);
            Predicate<ST> predicate = filter as Predicate<ST>;

            foreach (ST source in left)
            {
                foreach (var item in GetDescendants<ST>(source, selector, predicate))
                {
                    result.Add(item);
                }
            }

            return result;
        }

        public static void RemoveNode<LT>(
            IList<LT> left,
            LT right,
            Predicate<LT> predicate = null
        ) where LT : BSTree<LT>
        {
            if (left == null || right == null) return;

            // The loop runs over a snapshot, so Remove does not break the enumeration. A node that
            // fails the predicate is skipped together with its whole subtree, and a removed node's
            // subtree is not searched.
            foreach (LT item in left.ToList())
            {
                if (predicate != null && !predicate(item)) continue;

                if (item.Equals(right))
                {
                    left.Remove(item);
                    continue;
                }

                if (item.Children != null)
                {
                    RemoveNode(item.Children, right, predicate);
                }
            }
        }

        public static void RemoveMatching<LT>(
            IList<LT> left,
            ObservableCollection<LT> right,
            Predicate<LT> predicate = null) where LT : BSTree<LT>
        {
            if (left == null || right == null) return;

            // The snapshot of right keeps the enumeration valid when right is itself a Children
            // collection inside the tree being edited.
            foreach (LT target in right.ToList())
            {
                RemoveNode(left, target, predicate);
            }
        }

        /// <summary>
        /// Linked becomes whether an equal element exists in targets, and linkCount counts the
        /// matches without being reset. A null targets returns early and leaves Linked unchanged.
        /// </summary>
        public static void GetIndex<ST>(
            ST source,
            object targets,
            ref int linkCount
        ) where ST : BSTree<ST>
        {
            if (source == null || targets == null) return;

            ST targetChildren = FindEquivalent(source, targets) as ST;

            source.Linked = targetChildren != null;

            if (targetChildren != null)
            {
                linkCount++;
            }
        }

        public static void IndexOfMatch<ST>(
            ObservableCollection<ST> sources,
            object targets,
            ref int linkCount
        ) where ST : BSTree<ST>
        {
            // Only the top-level items are checked, not their descendants: with 3 items, 2 of them
            // found and linkCount starting at 0, it ends at 2.
            if (sources == null) return;

            foreach (ST item in sources)
            {
                GetIndex(item, targets, ref linkCount);
            }
        }

        public static void GetPath<ST>(
            ST source,
            object targets,
            ref string perform
        ) where ST : BSTree<ST>
        {
            if (source == null || targets == null) return;

            // A non-empty perform limits updates to nodes whose runtime type name contains it.
            // perform itself is not changed.
            if (!string.IsNullOrEmpty(perform) && !source.GetType().Name.Contains(perform)) return;

            ST targetChildren = FindEquivalent(source, targets) as ST;
            string linkedName = GetPropertyName<ST, bool>(e => e.Linked);

            if (targetChildren != null)
            {
                // The match's Linked value is copied, and Equals with true turns a null or missing
                // value into false.
                SetPropertyValue(source, linkedName, Equals(GetPropertyValue(targetChildren, linkedName), true));
            }
            else
            {
                SetPropertyValue(source, linkedName, false);
            }
        }

        public static void BuildPath<ST>(
            ObservableCollection<ST> sources,
            object targets,
            ref string perform
        ) where ST : BSTree<ST>
        {
            if (sources == null) return;

            foreach (ST item in sources)
            {
                GetPath(item, targets, ref perform);
            }
        }

        public static void FindIndex<ST>(
            ST source,
            object Ltargets,
            object Rtargets,
            ref int linkCount
        ) where ST : BSTree<ST>
        {
            if (source == null) return;

            ObservableCollection<ST> sourceChildren = source.Children;

            if (sourceChildren == null) return;

            // An index loop is used because assigning to sourceChildren[i] inside a foreach over
            // an ObservableCollection would throw.
            for (int i = 0; i < sourceChildren.Count; i++)
            {
                ST item = sourceChildren[i];
                // Ltargets is searched before Rtargets. With Equals left as reference equality, a
                // match is the same object and nothing is swapped, so only an overridden Equals
                // leads to a replacement.
                ST target = (FindEquivalent(item, Ltargets) ?? FindEquivalent(item, Rtargets)) as ST;

                if (target != null && !ReferenceEquals(target, item))
                {
                    // The equal instance takes the slot and raises a Replace change; its Parent is
                    // not updated here.
                    sourceChildren[i] = target;
                    linkCount++;
                }

                // Recursion goes into whatever now fills the slot, so a swapped-in node's own
                // children are processed as well.
                FindIndex(sourceChildren[i], Ltargets, Rtargets, ref linkCount);
            }
        }

        public static void Visit<ST>(
            ST targetC,
            object targetA,
            object targetB,
            object targetC0
        )
            where ST : BSTree<ST>
        {
            if (targetC == null || targetC.Children == null) return;

            string parentName = GetPropertyName<ST, ST>(e => e.Parent);

            // Candidates are handled in the order targetA, targetB, targetC0. A null candidate, or
            // one that isn't an ST, is skipped.
            foreach (object candidate in new[] { targetA, targetB, targetC0 })
            {
                ST child = candidate as ST;
                if (child == null) continue;

                SetPropertyValue(child, parentName, targetC);

                // Contains uses Equals, so a child already present is not added again, although
                // its Parent is still set.
                if (!targetC.Children.Contains(child))
                {
                    targetC.Children.Add(child);
                }
            }
        }

        public static IEnumerable<T> GetDescendants<T>(
            T root,
            Func<T, IEnumerable<T>> childSelector,
            Predicate<T> filter)
            where T : BSTree<T>
        {
            if (root == null) yield break;

            // The filter only decides whether a node is yielded: the children of a rejected node
            // are still visited.
            if (filter == null || filter(root))
            {
                yield return root;
            }

            IEnumerable<T> children = childSelector(root);

            if (children == null) yield break;

            foreach (T child in children)
            {
                foreach (T descendant in GetDescendants(child, childSelector, filter))
                {
                    yield return descendant;
                }
            }
        }

        private static object GetPropertyValue<T>(T target, object propertyName)
        {
            if (target == null || propertyName == null) return null;

            // The public property is looked up on the runtime type, so members added by derived
            // node types are found; a missing name returns null.
            PropertyInfo propertyInfo = target.GetType().GetProperty(propertyName.ToString());

            return propertyInfo != null ? propertyInfo.GetValue(target) : null;
        }

        private static void SetPropertyValue<T>(T target, object propertyName, object value)
        {
            if (target == null || propertyName == null) return;

            PropertyInfo propertyInfo = target.GetType().GetProperty(propertyName.ToString());

            // Writes to a missing or read-only property are silently skipped.
            if (propertyInfo != null && propertyInfo.CanWrite)
            {
                propertyInfo.SetValue(target, value);
            }
        }

        private static string GetPropertyName<TSource, TProperty>(Expression<Func<TSource, TProperty>> expression)
        {
            // A body that is a plain member access such as e => e.Linked gives "Linked"; any other
            // body gives null, and then the property helpers return early.
            MemberExpression member = expression.Body as MemberExpression;

            return member != null ? member.Member.Name : null;
        }

        private static object FindEquivalent<ST>(ST target, object targets)
        {
            if (target == null || targets == null) return null;

            // If targets is a sequence of ST, the first element equal to target is returned;
            // otherwise targets itself is compared as one object, so a sequence of another element
            // type is compared as a whole.
            IEnumerable<ST> list = targets as IEnumerable<ST>;
            if (list != null)
            {
                return list.FirstOrDefault(e => Equals(e, target));
            }

            return Equals(targets, target) ? targets : null;
        }
    }
}

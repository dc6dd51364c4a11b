/*
 * Holds a named set of highlighting spans and rules. The constructor creates both lists empty, and
 * their setters are private. Callers therefore add to or clear the existing lists rather than
 * replace them, so references taken earlier stay current.
 */
using System;
using System.Collections.Generic;

namespace ICSharpCode.AvalonEdit.Highlighting
{
    [Serializable]
    public class HighlightingRuleSet
    {
        public HighlightingRuleSet()
        {
            this.Spans = new List<HighlightingSpan>();
            this.Rules = new List<HighlightingRule>();
        }

        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

        public IList<HighlightingSpan> Spans
        {
            get
            {
                return this.spans;
            }
            private set
            {
                this.spans = value;
            }
        }

        private string name;
        private IList<HighlightingSpan> spans;
        private IList<HighlightingRule> rules;

        public IList<HighlightingRule> Rules
        {
            get
            {
                return this.rules;
            }
            private set
            {
                this.rules = value;
            }
        }

        public override string ToString()
        {
            // Returns Name unchanged, which is null until a name is assigned.
            return this.Name;
        }
    }
}

/*
 * Wraps one child element of the timeline panel with its begin and end dates, layout rectangle,
 * row and column, and orders such items by end date. Both constructors also write the two dates
 * onto the child as the panel's attached begin and end date properties.
 */
using System;

namespace Timeline2
{
    internal partial class TimelinePanel : System.Windows.Controls.Panel, System.Windows.Controls.Primitives.IScrollInfo, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Sort
        /// </summary>
        internal sealed class TimelineItem : System.IComparable<TimelineItem>
        {
            internal TimelineItem(System.Windows.UIElement child, System.DateTime date, System.DateTime endDate)
            {
                this.Content = child;
                this.Date = date;
                this.EndDate2 = endDate;
                SetBeginDate(child, this.Date);
                SetEndDate(child, this.EndDate2);
            }

            /// <summary>
            /// Differs from the other constructor only in also setting Row; Column stays 0.
            /// </summary>
            internal TimelineItem(System.Windows.UIElement child, System.DateTime date, System.DateTime endDate, int index)
            {
                this.Content = child;
                this.Date = date;
                this.EndDate2 = endDate;
                this.Row = index;
                SetBeginDate(child, this.Date);
                SetEndDate(child, this.EndDate2);
            }

            private readonly int index;
            public readonly object Content;
            public readonly System.DateTime Date;
            public readonly System.DateTime EndDate2;
            public System.Windows.Rect Bounds;
            public int Row;
            public int Column;

            public override string ToString()
            {
                return this.Content + " - " + this.Bounds.ToString();
            }

            /// <summary>
            /// Compares end dates as OLE Automation day counts and treats gaps within 0.001 day
            /// (about 86 seconds) as equal; end dates one minute apart differ by about 0.00069 and
            /// return 0, two minutes apart differ by about 0.00139 and order the later one after.
            /// </summary>
            public int CompareTo(TimelinePanel.TimelineItem other)
            {
                var diffEndDate = EndDate2.ToOADate() - other.EndDate2.ToOADate();
                if (diffEndDate > 0.001)
                    return 1;
                else if (diffEndDate < -0.001)
                    return -1;
                else
                    return 0;
            }
        }
    }
}

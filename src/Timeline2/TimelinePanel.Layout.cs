using System;
using System.Collections.Generic;
using System.Windows;

namespace Timeline2
{
    internal partial class TimelinePanel : System.Windows.Controls.Panel, System.Windows.Controls.Primitives.IScrollInfo, System.ComponentModel.INotifyPropertyChanged
    {
        #region Layout

        /// <summary>
        /// Distance along the axis from BeginDate to the date: UnitSize for each UnitTimeSpan; 0 while
        /// UnitTimeSpan is not positive.
        /// </summary>
        private double ToAxis(System.DateTime date)
        {
            return UnitTimeSpan.Ticks > 0 ? (double)(date - BeginDate).Ticks / UnitTimeSpan.Ticks * UnitSize : 0.0;
        }

        /// <summary>
        /// Places each child along Orientation from its begin date to its end date (a child without a
        /// later end date keeps its desired length). Children are taken in their original order;
        /// each goes into the first row whose last child ends at or before its begin, so overlapping
        /// children stack in further rows. Rows are as thick as the thickest child; Stretch shares the
        /// available thickness among the rows, Hide leaves out the rows that do not fit in it.
        /// </summary>
        protected override System.Windows.Size MeasureOverride(System.Windows.Size availableSize)
        {
            bool horizontal = Orientation == System.Windows.Controls.Orientation.Horizontal;
            double available = horizontal ? availableSize.Height : availableSize.Width;
            List<double> rowEnds = new List<double>();
            double rowSize = 0.0;
            double length = Math.Max(0.0, ToAxis(EndDate));
            items = new List<TimelinePanel.TimelineItem>();
            foreach (UIElement child in InternalChildren)
            {
                if (child == null)
                    continue;
                TimelinePanel.TimelineItem item = new TimelinePanel.TimelineItem(child, GetBeginDate(child), GetEndDate(child));
                child.Measure(new System.Windows.Size(double.PositiveInfinity, double.PositiveInfinity));
                double begin = ToAxis(item.Date);
                double size = item.EndDate2 > item.Date ? Math.Max(0.0, ToAxis(item.EndDate2) - begin) : (horizontal ? child.DesiredSize.Width : child.DesiredSize.Height);
                item.Row = rowEnds.FindIndex(end => end <= begin);
                if (item.Row < 0)
                {
                    item.Row = rowEnds.Count;
                    rowEnds.Add(0.0);
                }
                rowEnds[item.Row] = begin + size;
                item.Column = items.Count;
                item.Bounds = new Rect(begin, 0.0, size, 0.0);
                rowSize = Math.Max(rowSize, horizontal ? child.DesiredSize.Height : child.DesiredSize.Width);
                length = Math.Max(length, begin + size);
                items.Add(item);
            }
            if (OlBehavior == OverlapBehavior.Stretch && rowEnds.Count > 0 && !double.IsInfinity(available))
                rowSize = available / rowEnds.Count;
            foreach (TimelinePanel.TimelineItem item in items)
            {
                Rect axis = item.Bounds;
                if (OlBehavior == OverlapBehavior.Hide && (item.Row + 1) * rowSize > available)
                    item.Bounds = Rect.Empty;
                else
                    item.Bounds = horizontal ? new Rect(axis.X, item.Row * rowSize, axis.Width, rowSize) : new Rect(item.Row * rowSize, axis.X, rowSize, axis.Width);
            }
            extent = horizontal ? new System.Windows.Size(length, rowEnds.Count * rowSize) : new System.Windows.Size(rowEnds.Count * rowSize, length);
            viewport = availableSize;
            measuredSize = new System.Windows.Size(double.IsInfinity(availableSize.Width) ? extent.Width : availableSize.Width, double.IsInfinity(availableSize.Height) ? extent.Height : availableSize.Height);
            return measuredSize;
        }

        /// <summary>
        /// Arranges each child at its measured bounds moved by the scroll offset; hidden children get
        /// an empty rectangle.
        /// </summary>
        protected override System.Windows.Size ArrangeOverride(System.Windows.Size finalSize)
        {
            foreach (TimelinePanel.TimelineItem item in items ?? new List<TimelinePanel.TimelineItem>())
            {
                ((UIElement)item.Content).Arrange(item.Bounds.IsEmpty ? new Rect() : new Rect(item.Bounds.X - offset.X, item.Bounds.Y - offset.Y, item.Bounds.Width, item.Bounds.Height));
            }
            return finalSize;
        }

        #endregion
    }
}

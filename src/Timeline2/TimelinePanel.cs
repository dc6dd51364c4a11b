/*
 * Defines a WPF panel that lays children out on a time axis and does its own scrolling through
 * IScrollInfo. Panel settings (begin and end dates, time span and size per unit, orientation,
 * overlap behavior) are dependency properties that invalidate measure when changed. Each child
 * carries its own begin and end dates as attached properties that invalidate the parent's measure.
 * Line, page and wheel commands all go through SetHorizontalOffset and SetVerticalOffset, which
 * clamp the stored offset against the extent and the rendered size and then request a new measure
 * pass.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Timeline2
{
    internal partial class TimelinePanel : System.Windows.Controls.Panel, System.Windows.Controls.Primitives.IScrollInfo, System.ComponentModel.INotifyPropertyChanged
    {
        #region INotifypropertyChanged

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The null-conditional invoke makes raising the event with no subscribers a no-op.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region Properties

        /// <summary>
        /// Defaults to TimeSpan.Zero until set.
        /// </summary>
        public System.TimeSpan UnitTimeSpan
        {
            get { return (System.TimeSpan)GetValue((DependencyProperty)UnitTimeSpanProperty); }
            set { base.SetValue((DependencyProperty)UnitTimeSpanProperty, value); }
        }

        /// <summary>
        /// Defaults to 0.0 until set.
        /// </summary>
        public double UnitSize
        {
            get { return (double)GetValue((DependencyProperty)UnitSizeProperty); }
            set { base.SetValue((DependencyProperty)UnitSizeProperty, value); }
        }

        #region Date
        /// <summary>
        /// Panel-wide begin date, stored in StartDateProperty; distinct from the per-child attached
        /// BeginDateProperty read by GetBeginDate.
        /// </summary>
        public System.DateTime BeginDate
        {
            get { return (System.DateTime)GetValue((DependencyProperty)StartDateProperty); }
            set
            {
                SetValue((DependencyProperty)StartDateProperty, value);
            }
        }

        /// <summary>
        /// Panel-wide end date, stored in ReferenceDateProperty; distinct from the per-child
        /// attached EndDateProperty.
        /// </summary>
        public System.DateTime EndDate
        {
            get { return (System.DateTime)GetValue((DependencyProperty)ReferenceDateProperty); }
            set
            {
                SetValue((DependencyProperty)ReferenceDateProperty, value);
            }
        }
        #endregion

        /// <summary>
        /// The registered default is default(OverlapBehavior), which is 0 and matches none of the
        /// named members (Stretch = 1, Hide = 2, None = 3) until a value is assigned.
        /// </summary>
        public OverlapBehavior OlBehavior
        {
            get { return (TimelinePanel.OverlapBehavior)GetValue((DependencyProperty)OverlapBehaviorProperty); }
            set
            {
                SetValue((DependencyProperty)OverlapBehaviorProperty, value);
            }
        }

        public bool KeepOriginalOrderForOverlap
        {
            get { return true; }
            set
            {
            }
        }

        /// <summary>
        /// Shares StackPanel's Orientation property through AddOwner, with Horizontal as the
        /// default on this panel.
        /// </summary>
        public System.Windows.Controls.Orientation Orientation
        {
            get { return (System.Windows.Controls.Orientation)GetValue((DependencyProperty)OrientationProperty); }
            set { SetValue((DependencyProperty)OrientationProperty, value); }
        }

        #endregion

        #region Member variable

        private bool canHorizontallyScroll;
        private bool canVerticallyScroll;

        /// <summary>
        /// Current scroll position; X and Y are written only through the clamping setters below.
        /// </summary>
        private System.Windows.Vector offset;
        private System.Windows.Size viewport;

        private System.Windows.Vector previousOffset;
        private object scrollOwner;

        private List<TimelinePanel.TimelineItem> items;

        private System.Windows.Size measuredSize;
        /// <summary>
        /// Total scrollable size; ExtentWidth and ExtentHeight report it, and the offset setters
        /// use it as the upper bound.
        /// </summary>
        private System.Windows.Size extent;
        #endregion

        #region Dependency Properties

        /// <summary>
        /// Begin Date
        /// </summary>
        public static readonly object StartDateProperty;
        /// <summary>
        /// End Date
        /// </summary>
        public static readonly object ReferenceDateProperty;
        /// <summary>
        /// These fields are typed object, so every accessor casts them back to DependencyProperty
        /// before use.
        /// </summary>
        public static readonly object OverlapBehaviorProperty;
        public static readonly object KeepOriginalOrderForOverlapProperty;
        public static readonly object OrientationProperty;
        public static readonly object UnitTimeSpanProperty;
        public static readonly object UnitSizeProperty;
        public static readonly object EndDateProperty;
        public static readonly object BeginDateProperty;

        #endregion

        #region Constructor

        /// <summary>
        /// Every panel-level property is registered with AffectsMeasure, so setting any of them
        /// schedules a new measure pass.
        /// </summary>
        static TimelinePanel()
        {
            {
                StartDateProperty = System.Windows.DependencyProperty.Register(Bootstrap2.ResourceDecryptor.DecryptString(28246), typeof(System.DateTime), typeof(TimelinePanel), new FrameworkPropertyMetadata(System.DateTime.MinValue, FrameworkPropertyMetadataOptions.AffectsMeasure));
                ReferenceDateProperty = System.Windows.DependencyProperty.Register(Bootstrap2.ResourceDecryptor.DecryptString(28268), typeof(System.DateTime), typeof(TimelinePanel), new FrameworkPropertyMetadata(System.DateTime.MinValue, FrameworkPropertyMetadataOptions.AffectsMeasure));
                OverlapBehaviorProperty = System.Windows.DependencyProperty.Register(Bootstrap2.ResourceDecryptor.DecryptString(28286), typeof(TimelinePanel.OverlapBehavior), typeof(TimelinePanel), new FrameworkPropertyMetadata(default(OverlapBehavior), FrameworkPropertyMetadataOptions.AffectsMeasure));
                KeepOriginalOrderForOverlapProperty = System.Windows.DependencyProperty.Register(Bootstrap2.ResourceDecryptor.DecryptString(28310), typeof(bool), typeof(TimelinePanel), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsMeasure));
                // Reuses the existing StackPanel property instead of registering a new one,
                // overriding only the owner metadata for this type.
                OrientationProperty = System.Windows.Controls.StackPanel.OrientationProperty.AddOwner(typeof(TimelinePanel), new FrameworkPropertyMetadata(System.Windows.Controls.Orientation.Horizontal, FrameworkPropertyMetadataOptions.AffectsMeasure));
                UnitTimeSpanProperty = System.Windows.DependencyProperty.Register(Bootstrap2.ResourceDecryptor.DecryptString(28368), typeof(System.TimeSpan), typeof(TimelinePanel), new FrameworkPropertyMetadata(System.TimeSpan.Zero, FrameworkPropertyMetadataOptions.AffectsMeasure));
                UnitSizeProperty = System.Windows.DependencyProperty.Register(Bootstrap2.ResourceDecryptor.DecryptString(28396), typeof(double), typeof(TimelinePanel), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsMeasure));
                // The two attached date properties use AffectsParentMeasure, so changing a child's
                // date re-measures the panel that holds it; unset dates read as DateTime.MinValue.
                EndDateProperty = System.Windows.DependencyProperty.RegisterAttached(Bootstrap2.ResourceDecryptor.DecryptString(28416), typeof(System.DateTime), typeof(TimelinePanel), new FrameworkPropertyMetadata(System.DateTime.MinValue, FrameworkPropertyMetadataOptions.AffectsParentMeasure));
                BeginDateProperty = System.Windows.DependencyProperty.RegisterAttached(Bootstrap2.ResourceDecryptor.DecryptString(28428), typeof(System.DateTime), typeof(TimelinePanel), new FrameworkPropertyMetadata(System.DateTime.MinValue, FrameworkPropertyMetadataOptions.AffectsParentMeasure));
                // Overriding the default style key lets a theme style keyed by this type apply to
                // the panel.
                FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(TimelinePanel), new FrameworkPropertyMetadata(typeof(TimelinePanel)));
            }
        }

        /// <summary>
        /// The element is cast to DependencyObject, so a non-dependency object throws
        /// InvalidCastException and null throws NullReferenceException.
        /// </summary>
        public static DateTime GetBeginDate(object element)
        {
            return (DateTime)((DependencyObject)element).GetValue((DependencyProperty)BeginDateProperty);
        }

        public static void SetBeginDate(object element, DateTime value)
        {
            ((DependencyObject)element).SetValue((DependencyProperty)BeginDateProperty, value);
        }

        public static DateTime GetEndDate(object element)
        {
            return (DateTime)((DependencyObject)element).GetValue((DependencyProperty)EndDateProperty);
        }

        public static void SetEndDate(object element, DateTime value)
        {
            ((DependencyObject)element).SetValue((DependencyProperty)EndDateProperty, value);
        }
        #endregion

        #region This is a Scrollbar
        public bool CanHorizontallyScroll
        {
            get
            {
                return true;
            }
            set
            {

            }
        }

        public bool CanVerticallyScroll
        {
            get
            {
                return true;
            }
            set
            {

            }
        }

        public double ExtentHeight
        {
            get
            {
                return extent.Height;
            }
        }

        public double ExtentWidth
        {
            get
            {
                return extent.Width;
            }
        }

        public double HorizontalOffset
        {
            get
            {
                return offset.X;
            }
        }

        /// <summary>
        /// Line commands move by a fixed 16 units in either direction, still subject to clamping.
        /// </summary>
        public void LineLeft()
        {
            SetHorizontalOffset(offset.X - 16);
        }

        public void LineUp()
        {
            SetVerticalOffset(offset.Y - 16);
        }

        public void LineDown()
        {
            SetVerticalOffset(offset.Y + 16);
        }

        public void LineRight()
        {
            {
                SetHorizontalOffset(offset.X + 16);
            }
        }

        /// <summary>
        /// When part of the visual's rectangle lies outside the rendered area, scrolls so that it
        /// starts at the top left corner; returns the rectangle in the panel's coordinates.
        /// </summary>
        public Rect MakeVisible(Visual visual, Rect rectangle)
        {
            Rect bounds = visual.TransformToAncestor(this).TransformBounds(rectangle);
            // With a RenderSize of 200 by 100 and bounds at (150, 20) of size 80 by 30, the right
            // edge 230 exceeds 200, so the offsets grow by 150 and 20.
            if (!new Rect(RenderSize).Contains(bounds))
            {
                SetHorizontalOffset(offset.X + bounds.X);
                SetVerticalOffset(offset.Y + bounds.Y);
                // The rectangle is then reported at the panel origin with its size unchanged.
                bounds.Location = new Point();
            }
            return bounds;
        }

        /// <summary>
        /// Wheel input scrolls a whole page at a time rather than a line.
        /// </summary>
        public void MouseWheelDown()
        {
            PageDown();
        }

        public void MouseWheelLeft()
        {
            PageLeft();
        }

        public void MouseWheelRight()
        {
            PageRight();
        }

        public void MouseWheelUp()
        {
            PageUp();
        }

        /// <summary>
        /// Moves down by one full rendered height, at most to the end of the extent.
        /// </summary>
        public void PageDown()
        {
            {
                SetVerticalOffset(offset.Y + RenderSize.Height);
            }
        }

        /// <summary>
        /// Steps by the full rendered width, never below 0.
        /// </summary>
        public void PageLeft()
        {
            SetHorizontalOffset(offset.X - RenderSize.Width);
        }

        public void PageRight()
        {
            SetHorizontalOffset(offset.X + RenderSize.Width);
        }

        /// <summary>
        /// Moves up by one rendered height, at most to the top.
        /// </summary>
        public void PageUp()
        {
            SetVerticalOffset(offset.Y - RenderSize.Height);
        }

        public ScrollViewer ScrollOwner
        {
            get
            {
                return null;
            }
            set
            {

            }
        }

        /// <summary>
        /// The offsets stay between 0 and the part of the extent past the rendered size.
        /// </summary>
        public void SetHorizontalOffset(double offset)
        {
            // The parameter shadows the field, hence this.offset; with an extent width of 1000 and
            // a rendered width of 300 the maximum is 700, so 800 becomes 700 and -20 becomes 0; if
            // the extent is narrower than the rendered width the Min goes negative and Max pins
            // the offset at 0.
            this.offset.X = Math.Max(0, Math.Min(offset, extent.Width - RenderSize.Width));
            // Invalidating measure makes the next measure pass see the new offset.
            InvalidateMeasure();
        }

        public void SetVerticalOffset(double offset)
        {
            // Same clamp as the horizontal case, using extent height and rendered height.
            this.offset.Y = Math.Max(0, Math.Min(offset, extent.Height - RenderSize.Height));
            InvalidateMeasure();
        }

        public double VerticalOffset
        {
            get
            {
                return offset.Y;
            }
        }

        public double ViewportHeight
        {
            get
            {
                // Reports the parent's rendered height, not this panel's, and 0 when the parent is
                // missing or not a FrameworkElement; the offset clamps use this panel's own
                // RenderSize instead.
                var parent = this.Parent as FrameworkElement;
                return parent != null ? parent.RenderSize.Height : 0.0;
            }
        }

        public double ViewportWidth
        {
            get
            {
                // Same rule as ViewportHeight, using the parent's rendered width.
                var parent = this.Parent as FrameworkElement;
                return parent != null ? parent.RenderSize.Width : 0.0;
            }
        }
        #endregion
    }
}

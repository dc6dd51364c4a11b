/*
 * Builds the collapsed "..." marker for folded regions and keeps the text views this generator is
 * attached to registered with the current folding manager. The generator holds its own list of
 * views. Assigning a new manager moves that list from the old manager's view list to the new one,
 * and attach or detach calls update both lists. GetFirstInterestedOffset reports the next folded
 * start, and ConstructElement then builds a marker running from that offset to the folding's end.
 * The marker draws as small text, or as an invisible run of the same length when a containing
 * folding is open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.TextFormatting;
using System.Windows.Threading;

using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Rendering;

namespace ICSharpCode.AvalonEdit.Folding
{
	/// <summary>
	/// Element generator that produces "..." elements for folded <see cref="FoldingSection"/>s.
	/// </summary>
	public sealed class FoldingElementGenerator : VisualLineElementGenerator, ITextViewConnect
	{
		/// <summary>
		/// Views this generator is attached to, kept so they can be handed to whichever manager is
		/// assigned later.
		/// </summary>
		readonly List<TextView> textViews = new List<TextView>();
		
		FoldingManager foldingManager;
		/// <summary>
		/// Gets/Sets the folding manager from which the foldings should be shown.
		/// </summary>
		public FoldingManager FoldingManager {
			get { return foldingManager; }
			set {
				// Reassigning the same manager is skipped, so its view list is not emptied and
				// refilled.
				if (foldingManager != value)
				{
					if (foldingManager != null)
						foreach (TextView view in textViews)
							foldingManager.textViews.Remove(view);
					foldingManager = value;
					if (foldingManager != null)
						foldingManager.textViews.AddRange(textViews);
				}
			}
		}
		
		void ITextViewConnect.AddToTextView(TextView textView)
		{
			if (textView != null) {
				textViews.Add(textView);
				if (foldingManager != null)
					foldingManager.textViews.Add(textView);
			}
		}
		
		void ITextViewConnect.RemoveFromTextView(TextView textView)
		{
			if (textView != null) {
				textViews.Remove(textView);
				if (foldingManager != null)
					foldingManager.textViews.Remove(textView);
			}
		}
		
		/// <inheritdoc/>
		public override void StartGeneration(ITextRunConstructionContext context)
		{
			base.StartGeneration(context);
		}

		/// <inheritdoc/>
		public override int GetFirstInterestedOffset(int startOffset)
		{
			// With no manager set, -1 is returned, so no folding elements are produced.
			return foldingManager != null ? foldingManager.GetNextFoldedFoldingStart(startOffset) : -1;
		}

		/// <inheritdoc/>
		public override VisualLineElement ConstructElement(int offset)
		{
			// The marker covers the whole folded section.
			FoldingSection fs = foldingManager != null ? foldingManager.GetFoldedFolding(offset) : null;
			// Example: a folding ending at 120 with a marker at 100 gives an element that replaces
			// 20 document characters with "...".
			return fs != null ? new FoldingMarkerElement(this, TextBrush, fs.EndOffset - offset) : null;
		}

		/// <summary>
		/// Gets the default brush for folding marker text.
		/// This field is read-only.
		/// </summary>
		public static readonly Brush DefaultTextBrush = Brushes.Gray;

		/// <summary>
		/// Gets/Sets the text brush used for the text below folding sections.
		/// </summary>
		public static Brush TextBrush { get; set; } = DefaultTextBrush;

		private sealed class FoldingMarkerElement : FormattedTextElement
		{
			readonly FoldingElementGenerator generator;
			internal object Tag;
			
			public FoldingMarkerElement(FoldingElementGenerator generator, Brush textBrush, int documentLength)
				: base("...", documentLength)
			{
				this.generator = generator;
				this.TextRunProperties.SetForegroundBrush(textBrush);
				// The marker text is drawn two units smaller than the size it would otherwise
				// inherit.
				this.TextRunProperties.SetFontRenderingEmSize(this.TextRunProperties.FontRenderingEmSize - 2);
			}
			
			public override TextRun CreateTextRun(int startVisualColumn, ITextRunConstructionContext context)
			{
				bool allVisibleLinesFolded = true;
				// Offset just past the visual line's last document line, including its line
				// delimiter.
				int end = context.VisualLine.LastDocumentLine.Offset + context.VisualLine.LastDocumentLine.TotalLength;
				foreach (FoldingSection fs in this.generator.foldingManager.GetFoldingsContaining(this.StartOffset))
				{
					if (!fs.IsFolded)
						allVisibleLinesFolded = false;
					// A containing folding that ends before the line does shrinks the element to
					// that end. For example, with the start at 100, a folding ending at 130 and
					// the line ending at 200, DocumentLength becomes 30. If several match, the
					// last one enumerated wins.
					if (fs.EndOffset < end)
						this.DocumentLength = fs.EndOffset - this.StartOffset;
				}
				// If any containing folding is open, nothing visible is drawn, but the run still
				// consumes the element's document length.
				if (allVisibleLinesFolded)
				{
					ReturnToken returnToken = null;
					if (this.generator.foldingManager != null)
					{
						// Folding errors are suppressed only while the base run is built, and the
						// finally block returns the token even if that build throws.
						returnToken = this.generator.foldingManager.DisableFoldingErrors();
					}
					try
					{
						return base.CreateTextRun(startVisualColumn, context);
					}
					finally
					{
						if (returnToken != null) returnToken.Return();
					}
				}
				else
					return new InvisibleTextRun { ElementLength = this.DocumentLength };
			}
			
			protected internal override void OnMouseDown(MouseButtonEventArgs e)
			{
				// Only a left-button double-click unfolds. Error suppression is held until every
				// containing folded section has been opened.
				if (e.ClickCount == 2 && e.ChangedButton == MouseButton.Left)
				{
					ReturnToken returnToken = this.generator.foldingManager.DisableFoldingErrors();
					try
					{
						foreach (FoldingSection fs in this.generator.foldingManager.GetFoldingsContaining(this.StartOffset))
						{
							if (fs.IsFolded)
								fs.IsFolded = false;
						}
					}
					finally
					{
						returnToken.Return();
					}
				}
			}
		}
		
		private sealed class FoldingTextRun : FormattedTextRun
		{
			internal DispatcherTimer owner;

			public FoldingTextRun(
				VisualLineElement element,
				TextRunProperties properties)
				: base(element, properties)
			{
				// One-millisecond timer on the current dispatcher. On its first tick it turns the
				// run's text black and stops itself, and each Draw starts it again.
				owner = new DispatcherTimer(TimeSpan.FromMilliseconds(1), DispatcherPriority.Normal, delegate
				{
					this.TextRunProperties.SetForegroundBrush(Brushes.Black);
					owner.Stop();
				}, Dispatcher.CurrentDispatcher);
			}

			public override void Draw(DrawingContext drawingContext, Point origin, bool rightToLeft, bool sideways)
			{
				base.Draw(drawingContext, origin, rightToLeft, sideways);
				owner.Start();
			}
		}
	}
}

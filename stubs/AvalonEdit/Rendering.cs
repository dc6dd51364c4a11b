// Stand-in for the AvalonEdit editor library (ICSharpCode.AvalonEdit.Rendering): only the members the program's files use.
using System.Globalization;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.TextFormatting;
using ICSharpCode.AvalonEdit.Document;

namespace ICSharpCode.AvalonEdit.Rendering
{
    /// <summary>
    /// The element that shows the document's lines.
    /// </summary>
    public class TextView : FrameworkElement
    {
    }

    /// <summary>
    /// Implemented by objects that are told when they are added to or removed from a text view.
    /// </summary>
    public interface ITextViewConnect
    {
        void AddToTextView(TextView textView);

        void RemoveFromTextView(TextView textView);
    }

    /// <summary>
    /// What a generator sees while a visual line is built.
    /// </summary>
    public interface ITextRunConstructionContext
    {
        VisualLine VisualLine { get; }
    }

    /// <summary>
    /// A line as shown; it may span several document lines when text is folded.
    /// </summary>
    public class VisualLine
    {
        public VisualLine(DocumentLine lastDocumentLine)
        {
            LastDocumentLine = lastDocumentLine;
        }

        public DocumentLine LastDocumentLine { get; private set; }
    }

    /// <summary>
    /// Creates elements that replace parts of the document in a visual line.
    /// </summary>
    public abstract class VisualLineElementGenerator
    {
        public virtual void StartGeneration(ITextRunConstructionContext context)
        {
        }

        /// <summary>
        /// First offset from startOffset on where this generator makes an element, or -1 for none.
        /// </summary>
        public abstract int GetFirstInterestedOffset(int startOffset);

        public abstract VisualLineElement ConstructElement(int offset);
    }

    /// <summary>
    /// A piece of a visual line covering DocumentLength characters of the document.
    /// </summary>
    public abstract class VisualLineElement
    {
        protected VisualLineElement(int visualLength, int documentLength)
        {
            VisualLength = visualLength;
            DocumentLength = documentLength;
            TextRunProperties = new VisualLineElementTextRunProperties();
        }

        public VisualLineElementTextRunProperties TextRunProperties { get; private set; }

        /// <summary>
        /// Document offset where the element starts.
        /// </summary>
        public int StartOffset { get; internal set; }

        public int VisualLength { get; private set; }

        public int DocumentLength { get; protected set; }

        public abstract TextRun CreateTextRun(int startVisualColumn, ITextRunConstructionContext context);

        protected internal virtual void OnMouseDown(MouseButtonEventArgs e)
        {
        }
    }

    /// <summary>
    /// Text run properties whose brush and size can be changed.
    /// </summary>
    public class VisualLineElementTextRunProperties : TextRunProperties
    {
        static readonly Typeface defaultTypeface = new Typeface("Consolas");
        Brush foregroundBrush = Brushes.Black;
        double fontRenderingEmSize = 13;

        public void SetForegroundBrush(Brush foregroundBrush)
        {
            this.foregroundBrush = foregroundBrush;
        }

        public void SetFontRenderingEmSize(double fontRenderingEmSize)
        {
            this.fontRenderingEmSize = fontRenderingEmSize;
        }

        public override Brush ForegroundBrush { get { return foregroundBrush; } }

        public override double FontRenderingEmSize { get { return fontRenderingEmSize; } }

        public override double FontHintingEmSize { get { return fontRenderingEmSize; } }

        public override Brush BackgroundBrush { get { return null; } }

        public override CultureInfo CultureInfo { get { return CultureInfo.CurrentCulture; } }

        public override TextDecorationCollection TextDecorations { get { return null; } }

        public override TextEffectCollection TextEffects { get { return null; } }

        public override Typeface Typeface { get { return defaultTypeface; } }
    }

    /// <summary>
    /// An element that shows a fixed text instead of the document text it covers.
    /// </summary>
    public class FormattedTextElement : VisualLineElement
    {
        internal readonly string text;

        public FormattedTextElement(string text, int documentLength)
            : base(1, documentLength)
        {
            this.text = text;
        }

        public override TextRun CreateTextRun(int startVisualColumn, ITextRunConstructionContext context)
        {
            return new FormattedTextRun(this, TextRunProperties);
        }
    }

    /// <summary>
    /// Draws an element's text as one embedded object, using the element's current brush.
    /// </summary>
    public class FormattedTextRun : TextEmbeddedObject
    {
        readonly VisualLineElement element;
        readonly TextRunProperties properties;

        public FormattedTextRun(VisualLineElement element, TextRunProperties properties)
        {
            this.element = element;
            this.properties = properties;
        }

        public VisualLineElementTextRunProperties TextRunProperties { get { return element.TextRunProperties; } }

        FormattedText CreateFormattedText()
        {
            FormattedTextElement formatted = element as FormattedTextElement;
            return new FormattedText(formatted != null ? formatted.text : string.Empty, properties.CultureInfo, FlowDirection.LeftToRight,
                properties.Typeface, properties.FontRenderingEmSize, TextRunProperties.ForegroundBrush, 1.0);
        }

        public override CharacterBufferReference CharacterBufferReference { get { return new CharacterBufferReference(); } }

        public override int Length { get { return element.VisualLength; } }

        public override TextRunProperties Properties { get { return properties; } }

        public override LineBreakCondition BreakBefore { get { return LineBreakCondition.BreakPossible; } }

        public override LineBreakCondition BreakAfter { get { return LineBreakCondition.BreakPossible; } }

        public override bool HasFixedSize { get { return true; } }

        public override TextEmbeddedObjectMetrics Format(double remainingParagraphWidth)
        {
            FormattedText formattedText = CreateFormattedText();
            return new TextEmbeddedObjectMetrics(formattedText.WidthIncludingTrailingWhitespace, formattedText.Height, formattedText.Baseline);
        }

        public override Rect ComputeBoundingBox(bool rightToLeft, bool sideways)
        {
            FormattedText formattedText = CreateFormattedText();
            return new Rect(0, -formattedText.Baseline, formattedText.WidthIncludingTrailingWhitespace, formattedText.Height);
        }

        public override void Draw(DrawingContext drawingContext, Point origin, bool rightToLeft, bool sideways)
        {
            FormattedText formattedText = CreateFormattedText();
            drawingContext.DrawText(formattedText, new Point(origin.X, origin.Y - formattedText.Baseline));
        }
    }

    /// <summary>
    /// Covers ElementLength characters without showing anything.
    /// </summary>
    public class InvisibleTextRun : TextEmbeddedObject
    {
        static readonly TextRunProperties properties = new VisualLineElementTextRunProperties();

        public int ElementLength { get; set; }

        public override CharacterBufferReference CharacterBufferReference { get { return new CharacterBufferReference(); } }

        public override int Length { get { return ElementLength; } }

        public override TextRunProperties Properties { get { return properties; } }

        public override LineBreakCondition BreakBefore { get { return LineBreakCondition.BreakPossible; } }

        public override LineBreakCondition BreakAfter { get { return LineBreakCondition.BreakPossible; } }

        public override bool HasFixedSize { get { return true; } }

        public override TextEmbeddedObjectMetrics Format(double remainingParagraphWidth)
        {
            return new TextEmbeddedObjectMetrics(0, 0, 0);
        }

        public override Rect ComputeBoundingBox(bool rightToLeft, bool sideways)
        {
            return Rect.Empty;
        }

        public override void Draw(DrawingContext drawingContext, Point origin, bool rightToLeft, bool sideways)
        {
        }
    }
}

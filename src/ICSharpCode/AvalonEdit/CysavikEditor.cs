namespace ICSharpCode.AvalonEdit
{
    /// <summary>
    /// The program's own editor control, built on <see cref="TextEditor"/>.
    /// </summary>
    public class CysavikEditor : TextEditor
    {
    }
}

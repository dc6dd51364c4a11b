namespace Cysavik.Enums
{
    /// <summary>
    /// Kind of the message shown in the status bar.
    /// </summary>
    internal enum StatusType
    {
        READY,
        WARNING,
        ERROR
    }
}

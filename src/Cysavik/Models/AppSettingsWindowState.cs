namespace Cysavik.Models
{
    /// <summary>
    /// State of the main window as the settings keep it. The members and values are those of the
    /// WPF WindowState, so a cast converts between them and the saved XML keeps the same member
    /// names; being a plain enum, it lets the settings load where WPF is not present.
    /// </summary>
    public enum AppSettingsWindowState
    {
        Normal,
        Minimized,
        Maximized
    }
}

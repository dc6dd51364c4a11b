namespace Cysavik.Kernel
{
    /// <summary>
    /// 脚本语言：无脚本、C# 脚本、C 脚本（本地引擎）
    /// </summary>
    public enum BSScriptLanguage
    {
        None,
        CSharp,
        CScript
    }

    /// <summary>
    /// 测试方案类型。图标选择按成员名称匹配 BS_BSCASE 与 BS_CASESUITE。
    /// </summary>
    public enum BSCaseType
    {
        BS_BSCASE,
        BS_CASESUITE
    }

    /// <summary>
    /// 匹配模式：完美、模糊
    /// </summary>
    public enum BSCaseMode
    {
        Perfect,
        Fuzzy
    }

    /// <summary>
    /// 方案匹配结果
    /// </summary>
    public enum BSCaseMatchResult
    {
        NoMatch,
        Matched
    }

    /// <summary>
    /// 通讯流类型
    /// </summary>
    public enum BSStreamType
    {
        Serial,
        WebSocket
    }

    /// <summary>
    /// 信号数据格式
    /// </summary>
    public enum BSSignalFormat
    {
        Text,
        Hex
    }

    /// <summary>
    /// 方案移动方向
    /// </summary>
    public enum BSCasePosition
    {
        Up,
        Down
    }

    /// <summary>
    /// The numbers equal System.Windows.MessageBoxResult, because the two are cast across.
    /// </summary>
    public enum BSMessageBoxResult
    {
        None = 0,
        OK = 1,
        Cancel = 2,
        Yes = 6,
        No = 7
    }

    /// <summary>
    /// The numbers equal System.Windows.MessageBoxButton.
    /// </summary>
    public enum BSMessageBoxButton
    {
        OK = 0,
        OKCancel = 1,
        YesNoCancel = 3,
        YesNo = 4
    }

    /// <summary>
    /// The numbers equal System.Windows.MessageBoxImage.
    /// </summary>
    public enum BSMessageBoxImage
    {
        None = 0,
        Hand = 16,
        Stop = 16,
        Error = 16,
        Question = 32,
        Exclamation = 48,
        Warning = 48,
        Asterisk = 64,
        Information = 64
    }

    /// <summary>
    /// The numbers equal System.Windows.ResizeMode.
    /// </summary>
    public enum BSResizeMode
    {
        NoResize = 0,
        CanMinimize = 1,
        CanResize = 2,
        CanResizeWithGrip = 3
    }
}

namespace Cysavik.Kernel
{
    /// <summary>
    /// 案例打印分隔符：无
    /// </summary>
    public class BSCasePrintSeperator
    {
    }

    /// <summary>
    /// 空行
    /// </summary>
    public class BSCasePrintSeperatorEmptyLine : BSCasePrintSeperator
    {
    }

    /// <summary>
    /// 短线
    /// </summary>
    public class BSCasePrintSeperatorShortLine : BSCasePrintSeperator
    {
    }

    /// <summary>
    /// 长线
    /// </summary>
    public class BSCasePrintSeperatorLongLine : BSCasePrintSeperator
    {
    }

    /// <summary>
    /// 一对一
    /// </summary>
    public class BSCasePrintSeperatorOne2One : BSCasePrintSeperator
    {
    }

    /// <summary>
    /// 一对二
    /// </summary>
    public class BSCasePrintSeperatorOne2Two : BSCasePrintSeperator
    {
    }

    /// <summary>
    /// 一对三
    /// </summary>
    public class BSCasePrintSeperatorOne2Three : BSCasePrintSeperator
    {
    }

    /// <summary>
    /// 自定义
    /// </summary>
    public class BSCasePrintSeperatorCustom : BSCasePrintSeperator
    {
    }
}

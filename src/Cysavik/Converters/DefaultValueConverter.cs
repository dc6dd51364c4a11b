/*
 * Lets a text box edit a nullable int or double. Values go to the view as text, with null shown as
 * an empty string. Text comes back parsed into the nullable type the binding asks for, or as null
 * when it cannot be parsed or the target is another type.
 */
using System;
using System.Windows.Data;

namespace Cysavik.Converters
{
    // 用于支持可空类型的双向绑定的值转换器（IValueConverter）
    // 这个类的主要目的是在绑定表达式中处理空值，并在设置绑定值时将字符串转换为可空类型
    // 这样可以避免在绑定可空类型时出现错误的情况，并允许用户输入任何字符
    internal sealed class DefaultValueConverter : IValueConverter
    {
        // 将绑定值转换为目标类型的值。
        object IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // 如果绑定值为null
            if (value == null)
                return string.Empty; // 返回字符串String.Empty。
            return value.ToString(); // 返回转换值的字符串表示形式。
        }

        // 将目标类型的绑定值转换为源值。
        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // 如果源类型为
            if (targetType == typeof(int?)) // 可空整数
            {
                int v; // 临时变量
                // 能解析出整数
                if (int.TryParse(value.ToString(), out v))
                    return v; // 返回转换值的值。
            }

            // This is also reached after a failed int parse, but for an int? target this test is
            // false, so "3.5" bound to int? ends as null rather than being rounded.
            if (targetType == typeof(double?)) // 可空浮点
            {
                double v; // 临时变量
                // 能解析出浮点数
                if (double.TryParse(value.ToString(), out v))
                    return v; // 返回转换值的值。
            }
            return null;
        }
    }
}

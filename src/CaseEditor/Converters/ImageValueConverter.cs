using System;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows;
using DevExpress.Xpf.Editors.Helpers;

namespace CaseEditor.Converters
{
    class ImageValueConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // With a single bound value, only the badge is returned; this is null when the value
            // is not a string or is not a known status.
            if (values.Length == 1)
            {
                return GetOverlayImage(values[0] as string);
            }
            else
            {
                // With two or more values, values[0] is the base icon; anything else (such as the
                // unset value before the binding resolves) counts as no icon. Values beyond index 1
                // are ignored.
                ImageSource imgSrc0 = values[0] as ImageSource;
                ImageSource imgSrc = GetOverlayImage(values[1] as string);
                
                // An unknown status leaves the base icon unchanged, and no drawing is built; with
                // no base icon the badge alone is shown.
                if (null == imgSrc || null == imgSrc0)
                    return imgSrc0 ?? imgSrc;

                DrawingGroup drawingGourp = new DrawingGroup();

                // The base icon fills 16x16 at the origin. The 8x8 badge sits at -7,-7, so the
                // group's bounds become about 23x23 (from -7 to 16 on each axis).
                drawingGourp.Children.Add(new ImageDrawing(imgSrc0, new Rect(0, 0, 16, 16)));
                drawingGourp.Children.Add(new ImageDrawing(imgSrc, new Rect(-7, -7, 8, 8)));

                return new DrawingImage(drawingGourp);
            }
        }

        public object[] ConvertBack(object a, Type[] b, object c, System.Globalization.CultureInfo d)
        {
            return null;
        }

        internal static ImageSource GetOverlayImage(string a)
        {
            ImageSource b = null;

            // Matching is case-sensitive. A null or unrecognised string falls to the default
            // branch and yields null.
            switch (a)
            {
                case "Error":
                    b = ImageLoadHelper.GetImageFromPackUri("pack://application:,,,/Res/Error8.png", System.Reflection.Assembly.GetExecutingAssembly());
                    break;
                case "Warning":
                    b = ImageLoadHelper.GetImageFromPackUri("pack://application:,,,/Res/Warning8.png", System.Reflection.Assembly.GetExecutingAssembly());
                    break;
                case "Tip":
                    b = ImageLoadHelper.GetImageFromPackUri("pack://application:,,,/Res/tool16.png", System.Reflection.Assembly.GetExecutingAssembly());
                    break;
                case "Info":
                    b = ImageLoadHelper.GetImageFromPackUri("pack://application:,,,/Res/fault-start16.png", System.Reflection.Assembly.GetExecutingAssembly());
                    break;
                default:
                    //do nothing
                    break;
            }

            return b;
        }
    }
}

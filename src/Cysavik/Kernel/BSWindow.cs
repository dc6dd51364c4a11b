/*
 * Code-behind of the script pop-up window: OK and Cancel set DialogResult, the close button closes
 * without setting it, and pressing on the title bar drags the window.
 */
using System.Windows;
using System.Windows.Input;

namespace Cysavik.Kernel
{
    /// <summary>
    /// 脚本弹出窗口：标题、内容边距和关闭/确定/取消按钮的可见性（在 Show 之前设置）；圆角和阴影不绘制
    /// </summary>
    public partial class BSWindow : Window
    {
        public BSWindow()
        {
            InitializeComponent();
        }

        public double CornerRadius { get; set; }

        public double BlurRadius { get; set; }

        public Thickness ContentMargin { get; set; }

        public Visibility CloseButtonVisible { get; set; }

        public Visibility OKButtonVisible { get; set; }

        public Visibility CancelButtonVisible { get; set; }

        void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            // WPF allows setting DialogResult only on a window opened with ShowDialog, where it
            // also closes the window; on a window opened with Show it throws.
            DialogResult = true;
        }

        void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        // 按住标题栏拖动窗口
        void Title_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove needs the left button to be down, which holds here because it runs from the
            // MouseLeftButtonDown handler.
            DragMove();
        }
    }
}

using System.Windows;

namespace Cysavik.Kernel
{
    /// <summary>
    /// 脚本弹出窗口：圆角、阴影、内容边距和关闭/确定/取消按钮的可见性
    /// </summary>
    public class BSWindow : Window
    {
        public double CornerRadius { get; set; }

        public double BlurRadius { get; set; }

        public Thickness ContentMargin { get; set; }

        public Visibility CloseButtonVisible { get; set; }

        public Visibility OKButtonVisible { get; set; }

        public Visibility CancelButtonVisible { get; set; }
    }
}

/*
 * Extension methods on BSCaseContext that put UI in front of the user: a message box, non-modal
 * and modal BSWindow hosts for a content type, open and save file dialogs, and a parameter entry
 * dialog. Each method wraps its UI work in a lambda passed to context.UIInvoke and hands back
 * whatever that lambda returns. Every window and dialog is given context.ParentWindow as its
 * owner. Overloads without a resize mode forward to the fuller overload with
 * BSResizeMode.CanResize.
 */
using Cysavik.Kernel;
using System;
using System.Windows;
using DevExpress.Xpf.Grid;
using System.Windows.Markup;
using System.Security.Cryptography;
using DevExpress.Xpf.Docking;
using System.Windows.Controls;
using DevExpress.Xpf.Editors;
using System.Windows.Media.Animation;
using System.Xml.Serialization;
using System.Windows.Controls.Primitives;
using System.Runtime.CompilerServices;

namespace Cysavik.Views
{
    /// <summary>
    /// Stateless helpers; the only shared inputs are the context's ParentWindow, Logger and
    /// UIInvoke.
    /// </summary>
    public static class BSCaseContextExtensions
    {
        #region 弹窗

        /// <summary>
        /// NoInlining keeps the JIT from merging this method into its callers, so it keeps its own
        /// stack frame; the same attribute is on every method here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static BSMessageBoxResult ShowMessageBox(this BSCaseContext context, string title, string messageBoxText, BSMessageBoxButton button, BSMessageBoxImage icon)
        {
            // Any exception while showing the box is swallowed here and turned into a None result
            // instead of reaching the caller.
            try
            {
                return context.UIInvoke(() =>
                {
                    // The enum casts map by numeric value, so BSMessageBoxButton,
                    // BSMessageBoxImage and BSMessageBoxResult must line up value for value with
                    // the WPF MessageBoxButton, MessageBoxImage and MessageBoxResult enums.
                    return (BSMessageBoxResult)MessageBox.Show(context.ParentWindow, messageBoxText, title, (MessageBoxButton)button, (MessageBoxImage)icon);
                });
            }
            catch (Exception ex)
            {
                // An extension method can be called on a null context, in which case
                // context.UIInvoke throws a NullReferenceException that lands here; there is then
                // no logger, so nothing is logged.
                if (context != null)
                    context.Logger.LogError("弹窗显示出错:" + ex);

                // Callers get None both on failure and, as WPF defines it, when the box returns no
                // result, so None cannot tell the two apart.
                return BSMessageBoxResult.None;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ShowWindow(this BSCaseContext context, string title, Type contentType)
        {
            // Shorthand for a resizable, non-modal window.
            context.ShowWindow(title, contentType, BSResizeMode.CanResize);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ShowWindow(this BSCaseContext context, string title, Type contentType, BSResizeMode resizeMode)
        {
            context.UIInvoke(() =>
            {
                // Activator.CreateInstance(Type) needs a public parameterless constructor on
                // contentType; otherwise it throws, and this method does not catch the exception.
                var view = new BSWindow() { Content = Activator.CreateInstance(contentType) };
                view.Title = title;
                view.SizeToContent = SizeToContent.WidthAndHeight;
                view.Owner = context.ParentWindow;
                view.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                view.CornerRadius = 4;
                view.ShowInTaskbar = false;
                view.WindowStyle = WindowStyle.None;
                // BSResizeMode is cast by numeric value, so it must match the WPF ResizeMode
                // values.
                view.ResizeMode = (ResizeMode)resizeMode;
                // A non-modal window shows only its close button, because there is no caller
                // waiting for an OK or Cancel answer.
                view.CloseButtonVisible = Visibility.Visible;
                view.OKButtonVisible = Visibility.Collapsed;
                view.CancelButtonVisible = Visibility.Collapsed;
                view.BlurRadius = 8;
                view.ContentMargin = new Thickness(3, 36, 3, 3);

                // Show does not block, so the method returns as soon as the window is open and
                // reports nothing about how it is closed.
                view.Show();
            });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ShowWindow(this BSCaseContext context, string title, Type contentType, object[] contentArgs)
        {
            // Same as the constructor-arguments overload below, with resizing allowed.
            context.ShowWindow(title, contentType, contentArgs, BSResizeMode.CanResize);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ShowWindow(this BSCaseContext context, string title, Type contentType, object[] contentArgs, BSResizeMode resizeMode)
        {
            context.UIInvoke(() =>
            {
                // The constructor is chosen by matching contentArgs to the parameter types; a null
                // array selects the parameterless constructor, and an array with no matching
                // constructor throws.
                var view = new BSWindow() { Content = Activator.CreateInstance(contentType, contentArgs) };
                view.Title = title;
                view.SizeToContent = SizeToContent.WidthAndHeight;
                view.Owner = context.ParentWindow;
                view.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                view.CornerRadius = 4;
                view.ShowInTaskbar = false;
                view.WindowStyle = WindowStyle.None;
                view.ResizeMode = (ResizeMode)resizeMode;
                view.CloseButtonVisible = Visibility.Visible;
                view.OKButtonVisible = Visibility.Collapsed;
                view.CancelButtonVisible = Visibility.Collapsed;
                view.BlurRadius = 8;
                view.ContentMargin = new Thickness(3, 36, 3, 3);

                view.Show();
            });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool ShowDialog(this BSCaseContext context, string title, Type contentType)
        {
            // Shorthand for a resizable modal dialog.
            return context.ShowDialog(title, contentType, BSResizeMode.CanResize);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool ShowDialog(this BSCaseContext context, string title, Type contentType, BSResizeMode resizeMode)
        {
            return context.UIInvoke(() =>
            {
                var view = new BSWindow() { Content = Activator.CreateInstance(contentType) };
                view.Title = title;
                view.SizeToContent = SizeToContent.WidthAndHeight;
                view.Owner = context.ParentWindow;
                view.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                view.CornerRadius = 4;
                view.ShowInTaskbar = false;
                view.WindowStyle = WindowStyle.None;
                view.ResizeMode = (ResizeMode)resizeMode;
                // Modal dialogs swap the close button for OK and Cancel, so the result comes from
                // the buttons.
                view.CloseButtonVisible = Visibility.Collapsed;
                view.OKButtonVisible = Visibility.Visible;
                view.CancelButtonVisible = Visibility.Visible;
                view.BlurRadius = 8;
                view.ContentMargin = new Thickness(3, 36, 3, 3);

                // ShowDialog blocks and returns a nullable bool; only an explicit true gives true,
                // while false or null (closed without a result) both give false.
                return view.ShowDialog() == true;
            });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool ShowDialog(this BSCaseContext context, string title, Type contentType, object[] contentArgs)
        {
            // Forwards with resizing allowed.
            return context.ShowDialog(title, contentType, contentArgs, BSResizeMode.CanResize);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool ShowDialog(this BSCaseContext context, string title, Type contentType, object[] contentArgs, BSResizeMode resizeMode)
        {
            return context.UIInvoke(() =>
            {
                var view = new BSWindow() { Content = Activator.CreateInstance(contentType, contentArgs) };
                view.Title = title;
                view.SizeToContent = SizeToContent.WidthAndHeight;
                view.Owner = context.ParentWindow;
                view.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                view.CornerRadius = 4;
                view.ShowInTaskbar = false;
                view.WindowStyle = WindowStyle.None;
                view.ResizeMode = (ResizeMode)resizeMode;
                view.CloseButtonVisible = Visibility.Collapsed;
                view.OKButtonVisible = Visibility.Visible;
                view.CancelButtonVisible = Visibility.Visible;
                view.BlurRadius = 8;
                view.ContentMargin = new Thickness(3, 36, 3, 3);

                // As in the parameterless overload, anything other than an explicit true result
                // yields false.
                return view.ShowDialog() == true;
            });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ShowOpenFileDialog(this BSCaseContext context, string title, string filter)
        {
            return context.UIInvoke(() =>
            {
                // The Microsoft.Win32 dialog is used here, not a WPF control, and it is shown with
                // the parent window as owner.
                var dlg = new Microsoft.Win32.OpenFileDialog();
                dlg.Title = title;
                // A null or empty filter leaves the dialog's default filter in place instead of
                // assigning an empty one.
                if (!string.IsNullOrEmpty(filter))
                    dlg.Filter = filter;
                // A cancelled or dismissed dialog returns null, so callers must check for null
                // before using the path.
                if (true == dlg.ShowDialog(context.ParentWindow))
                    return dlg.FileName;
                else
                    return null;
            });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ShowSaveFileDialog(this BSCaseContext context, string title, string filter)
        {
            return context.UIInvoke(() =>
            {
                // Same flow as the open dialog; a filter such as "Text|*.txt" is applied only when
                // non-empty.
                var dlg = new Microsoft.Win32.SaveFileDialog();
                dlg.Title = title;
                if (!string.IsNullOrEmpty(filter))
                    dlg.Filter = filter;
                if (true == dlg.ShowDialog(context.ParentWindow))
                    return dlg.FileName;
                else
                    return null;
            });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string[] ShowParameterDialog(this BSCaseContext context, string title, string[] paramNames)
        {
            return context.UIInvoke(() =>
            {
                // The editor receives the names first; GetParamValues is read from this same
                // instance after the dialog closes.
                var view = new BSParameterEditor() { ParamNames = paramNames };
                // Unlike the other windows, this one is centred on the screen, not on its owner,
                // and it can never be resized.
                var winContent = new BSWindow() { Content = view, Owner = context.ParentWindow, Title = title, WindowStartupLocation = WindowStartupLocation.CenterScreen };
                winContent.SizeToContent = SizeToContent.WidthAndHeight;
                winContent.CornerRadius = 4;
                winContent.ShowInTaskbar = false;
                winContent.WindowStyle = WindowStyle.None;
                winContent.ResizeMode = ResizeMode.NoResize;
                winContent.CloseButtonVisible = Visibility.Collapsed;
                winContent.OKButtonVisible = Visibility.Visible;
                winContent.CancelButtonVisible = Visibility.Visible;
                winContent.BlurRadius = 8;
                winContent.ContentMargin = new Thickness(3, 36, 3, 3);

                // Values are returned only when the dialog ends with a true result; on Cancel or
                // close the caller gets null, not an empty array.
                if (true == winContent.ShowDialog())
                    return view.GetParamValues();
                else
                    return null;
            });
        }
        #endregion
    }
}

using System;

namespace Cysavik
{
    /// <summary>
    /// A command that runs a method; WPF asks again whether it can run whenever the command
    /// manager suggests it (DevExpress's DelegateCommand, under the name the variable view uses).
    /// </summary>
    internal class RelayCommand : DevExpress.Mvvm.DelegateCommand
    {
        public RelayCommand(Action execute, Func<bool> canExecute) : base(execute, canExecute)
        {
        }
    }
}

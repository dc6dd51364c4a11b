namespace Calculator
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Threading;
    internal class CalculatorControl : Control, INotifyPropertyChanged
    {
        private bool isNewEntry;
        private object lastOperand;
        private PropertyChangedEventHandler propertyChanged;
        private bool hasResult;
        private decimal memory;

        /// <summary>
        /// Until assigned, this field is 0, which is PendingOperation.Add, not None.
        /// </summary>
        private PendingOperation pendingOperation;
        /// <summary>
        /// Readonly means this dictionary is never replaced after construction. It holds one
        /// DispatcherTimer per Button.
        /// </summary>
        private readonly Dictionary<Button, DispatcherTimer> buttonTimers;

        public static readonly object DisplayTextProperty;
        public static readonly object MemoryProperty;
        public static readonly object PrecisionProperty;
        public static readonly object ValueProperty;
        public static readonly object OperationProperty;
        public static readonly object ButtonCommandProperty;

        /// <summary>
        /// The constructor is private, so only code inside this class can create an instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private CalculatorControl()
        {
        }

        public static CalculatorControl Instance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CanAcceptInput()
        {
            return true;
        }

        /// <summary>
        /// Explicit add and remove accessors replace the compiler-made backing field, so these
        /// accessors alone decide where handlers are kept.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
            }
        }

        /// <summary>
        /// Protected virtual, and the class is internal, so only subclasses in this assembly can
        /// override it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnPropertyChanged(string propertyName)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeButtonTimers()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetActiveButtonNames()
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnButtonTimerElapsed(object o, System.Timers.ElapsedEventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static CalculatorKey ToCalculatorKey(object o)
        {
            // default(CalculatorKey) is Add (0), not None.
            return default(CalculatorKey);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ApplyKey(object o, CalculatorKey value)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void OnKeyPropertyChanged(object o, DependencyPropertyChangedEventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void OnKeyChanged(object o, CalculatorKey newKey, CalculatorKey oldKey)
        {
        }

        public string DisplayText
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void OnDisplayTextPropertyChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnDisplayTextChanged(string oldValue, string newValue)
        {
        }

        public decimal Memory
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(decimal);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public int Precision
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return 0;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        /// <summary>
        /// Nullable, so having no value is kept apart from a value of zero.
        /// </summary>
        public decimal? Value
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void OnValuePropertyChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnValueChanged(decimal? oldValue, decimal? newValue)
        {
        }

        /// <summary>
        /// WPF calls this after the control template is applied. Named template parts can only be
        /// looked up from this point on.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnApplyTemplate()
        {
        }

        /// <summary>
        /// This receives composed text, typed characters, rather than raw key presses, so keys that
        /// type nothing never reach it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnTextInput(TextCompositionEventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnButtonMouseDown(object sender, MouseButtonEventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnTimerTick(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void UpdateValue(decimal? value)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Calculate()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CalculateValue(decimal? displayText)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Calculate(PendingOperation newOperation)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Calculate(PendingOperation currentOperation, PendingOperation newOperation)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private decimal GetOperand(PendingOperation operation)
        {
            return default(decimal);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateDisplayText()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleDigitKey(CalculatorKey key)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleMemoryKey(CalculatorKey key)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleOperationKey(CalculatorKey key)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleFunctionKey(CalculatorKey key)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleEqualKey(CalculatorKey key)
        {
        }

        /// <summary>
        /// Handlers get the old and new values boxed as object, not as decimal?, so they must cast
        /// before using them.
        /// </summary>
        public event RoutedPropertyChangedEventHandler<object> ValueChanged
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnButtonCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
        }

        /// <summary>
        /// Members are listed and numbered alphabetically, so inserting a new key in alphabetical
        /// order would renumber every key after it. Adding it at the end keeps the existing
        /// numbers.
        /// </summary>
        internal enum CalculatorKey : int
        {
            Add = 0,
            Back = 1,
            Cancel = 2,
            Clear = 3,
            Decimal = 4,
            Divide = 5,
            Eight = 6,
            Equal = 7,
            Five = 8,
            Four = 9,
            Fraction = 10,
            MAdd = 11,
            MC = 12,
            MR = 13,
            MS = 14,
            MSub = 15,
            Multiply = 16,
            Negate = 17,
            Nine = 18,
            /// <summary>
            /// None is 19, not 0, so default(CalculatorKey) and an unassigned CalculatorKey field
            /// are Add, not None.
            /// </summary>
            None = 19,
            One = 20,
            Percent = 21,
            Seven = 22,
            Six = 23,
            Sqrt = 24,
            Subtract = 25,
            Three = 26,
            Two = 27,
            Zero = 28,
        }

        /// <summary>
        /// Only 0, 1, 7 and 8 have names. Casting any other int, such as 2 to 6, gives an unnamed
        /// value that no member matches.
        /// </summary>
        internal enum PendingOperation : int
        {
            Add = 0,
            Subtract = 1,
            None = 7,
            Clear = 8,
        }
    }
}

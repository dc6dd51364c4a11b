/*
 * A WPF calculator control that keeps one shared instance and turns key presses into arithmetic on
 * decimal values. Template buttons send a routed command whose parameter names a key, and typed
 * characters are mapped to keys. Both paths set the Operation dependency property, whose change
 * callback sends the key to a digit, operation, memory, function or equal handler and then resets
 * it to None. The handlers share the entry flags, the left operand and the pending operation.
 * Operands are always parsed back from DisplayText, and each new Value raises PropertyChanged and
 * ValueChanged.
 */
namespace Calculator
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Threading;
    internal class CalculatorControl : Control, INotifyPropertyChanged
    {
        /// <summary>
        /// True when the next digit must start a new number instead of extending the display.
        /// UpdateValue sets it after every calculated value, and a successful digit clears it.
        /// </summary>
        private bool isNewEntry;
        /// <summary>
        /// Boxed decimal left operand waiting for the next entry, or null when no operation is
        /// pending. Calculate and Percent read it only as a decimal.
        /// </summary>
        private object lastOperand;
        private PropertyChangedEventHandler propertyChanged;
        /// <summary>
        /// Set by Equal so that a following digit discards the finished calculation. An operation
        /// key clears it so the result can be chained instead.
        /// </summary>
        private bool hasResult;
        private decimal memory;

        /// <summary>
        /// Operation waiting for its right operand. None (7) sits above the four arithmetic values,
        /// so Calculate's range test excludes it.
        /// </summary>
        private PendingOperation pendingOperation;
        /// <summary>
        /// Maps each template button to the timer that restores its opacity. It is filled only for
        /// keys that have a PART_ button.
        /// </summary>
        private readonly Dictionary<Button, DispatcherTimer> buttonTimers;
        private RoutedPropertyChangedEventHandler<object> valueChanged;
        /// <summary>
        /// An entry (typed or a function's result) follows the last operation key.
        /// </summary>
        private bool hasOperand;
        /// <summary>
        /// Lazily created by Instance; the constructor is private, so no other instance is made.
        /// </summary>
        private static CalculatorControl instance;

        public static readonly DependencyProperty DisplayTextProperty;
        public static readonly DependencyProperty MemoryProperty;
        public static readonly DependencyProperty PrecisionProperty;
        public static readonly DependencyProperty ValueProperty;
        /// <summary>
        /// The key being applied; it goes back to None once the key is handled, so the same key
        /// can be applied again.
        /// </summary>
        public static readonly DependencyProperty OperationProperty;
        /// <summary>
        /// The command of every button in the template; its parameter names the key, e.g. "Seven".
        /// </summary>
        public static readonly RoutedCommand ButtonCommandProperty;

        /// <summary>
        /// Overriding DefaultStyleKey makes the themed style for this type, which holds the button
        /// template, apply. The registered defaults start the display at "0", Value at 0, Memory at
        /// 0, Precision at 10 and Operation at None.
        /// </summary>
        static CalculatorControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CalculatorControl), new FrameworkPropertyMetadata(typeof(CalculatorControl)));
            DisplayTextProperty = DependencyProperty.Register("DisplayText", typeof(string), typeof(CalculatorControl), new PropertyMetadata("0", OnDisplayTextPropertyChanged));
            MemoryProperty = DependencyProperty.Register("Memory", typeof(decimal), typeof(CalculatorControl), new PropertyMetadata(0m));
            PrecisionProperty = DependencyProperty.Register("Precision", typeof(int), typeof(CalculatorControl), new PropertyMetadata(10));
            ValueProperty = DependencyProperty.Register("Value", typeof(decimal?), typeof(CalculatorControl), new PropertyMetadata(0m, OnValuePropertyChanged));
            OperationProperty = DependencyProperty.Register("Operation", typeof(CalculatorKey), typeof(CalculatorControl), new PropertyMetadata(CalculatorKey.None, OnKeyPropertyChanged));
            ButtonCommandProperty = new RoutedCommand("ButtonCommand", typeof(CalculatorControl));
        }

        /// <summary>
        /// Starts with isNewEntry set so the first digit replaces the initial "0". The command
        /// binding catches ButtonCommand raised by buttons inside the template as it bubbles up to
        /// this control.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private CalculatorControl()
        {
            buttonTimers = new Dictionary<Button, DispatcherTimer>();
            pendingOperation = PendingOperation.None;
            isNewEntry = true;
            CommandBindings.Add(new CommandBinding(ButtonCommandProperty, OnButtonCommandExecuted));
        }

        /// <summary>
        /// Creates the instance on the first read and returns the same one afterwards.
        /// </summary>
        public static CalculatorControl Instance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return instance ?? (instance = new CalculatorControl());
            }
        }

        /// <summary>
        /// OnTextInput checks this before taking a typed key; it returns true here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CanAcceptInput()
        {
            return true;
        }

        public event PropertyChangedEventHandler PropertyChanged
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                propertyChanged += value;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                propertyChanged -= value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnPropertyChanged(string propertyName)
        {
            propertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// One timer per template button named PART_&lt;key&gt;; a pressed or typed key dims its
        /// button until the timer ticks.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeButtonTimers()
        {
            // OnApplyTemplate can run again with a new template, so the old button map is dropped
            // before the new parts are looked up.
            buttonTimers.Clear();
            foreach (CalculatorKey key in Enum.GetValues(typeof(CalculatorKey)))
            {
                // Walks every key name, so a key without a matching PART_ button gets no timer.
                if (GetTemplateChild("PART_" + key) is Button button)
                {
                    // 150 ms is how long a pressed button stays dimmed; OnTimerTick stops the
                    // timer after its first tick.
                    DispatcherTimer timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(150) };
                    timer.Tick += OnTimerTick;
                    button.PreviewMouseLeftButtonDown += OnButtonMouseDown;
                    buttonTimers[button] = timer;
                }
            }
        }

        /// <summary>
        /// Comma-joined names of the buttons whose timers are running, that is the buttons still
        /// dimmed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetActiveButtonNames()
        {
            return string.Join(",", buttonTimers.Where(pair => pair.Value.IsEnabled).Select(pair => pair.Key.Name));
        }

        /// <summary>
        /// System.Timers raises Elapsed off the UI thread, so the tick is queued on the Dispatcher
        /// with the same sender, letting OnTimerTick find the button.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnButtonTimerElapsed(object o, System.Timers.ElapsedEventArgs e)
        {
            Dispatcher.BeginInvoke(new EventHandler(OnTimerTick), o, EventArgs.Empty);
        }

        /// <summary>
        /// A key from a command parameter: the key itself or its name; anything else is None.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static CalculatorKey ToCalculatorKey(object o)
        {
            CalculatorKey key;
            // Enum.TryParse also takes numeric strings, so IsDefined rejects one such as "99" that
            // has no member. A null or unknown string, or any other type, gives None, which
            // OnKeyChanged ignores.
            return o is CalculatorKey ? (CalculatorKey)o : Enum.TryParse(o as string, out key) && Enum.IsDefined(typeof(CalculatorKey), key) ? key : CalculatorKey.None;
        }

        /// <summary>
        /// The work happens in the Operation change callback, so setting the property is enough to
        /// apply a key.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ApplyKey(object o, CalculatorKey value)
        {
            ((DependencyObject)o).SetValue(OperationProperty, value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void OnKeyPropertyChanged(object o, DependencyPropertyChangedEventArgs e)
        {
            OnKeyChanged(o, (CalculatorKey)e.NewValue, (CalculatorKey)e.OldValue);
        }

        /// <summary>
        /// Keys are grouped by handler; the switch lists the operation, memory, function and equal
        /// keys, and the rest go to the digit handler.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void OnKeyChanged(object o, CalculatorKey newKey, CalculatorKey oldKey)
        {
            CalculatorControl control = (CalculatorControl)o;
            // Resetting Operation to None at the end fires this callback again, and this return
            // keeps that reset from doing anything.
            if (newKey == CalculatorKey.None)
            {
                return;
            }
            switch (newKey)
            {
                case CalculatorKey.Add:
                case CalculatorKey.Subtract:
                case CalculatorKey.Multiply:
                case CalculatorKey.Divide:
                    control.HandleOperationKey(newKey);
                    break;
                case CalculatorKey.MAdd:
                case CalculatorKey.MC:
                case CalculatorKey.MR:
                case CalculatorKey.MS:
                case CalculatorKey.MSub:
                    control.HandleMemoryKey(newKey);
                    break;
                case CalculatorKey.Back:
                case CalculatorKey.Cancel:
                case CalculatorKey.Clear:
                case CalculatorKey.Fraction:
                case CalculatorKey.Negate:
                case CalculatorKey.Percent:
                case CalculatorKey.Sqrt:
                    control.HandleFunctionKey(newKey);
                    break;
                case CalculatorKey.Equal:
                    control.HandleEqualKey(newKey);
                    break;
                // Digits and Decimal reach this branch.
                default:
                    control.HandleDigitKey(newKey);
                    break;
            }
            // A dependency property callback fires only when the value changes, so without this
            // reset a second press of the same key, such as 7 then 7, would be ignored.
            control.SetValue(OperationProperty, CalculatorKey.None);
        }

        public string DisplayText
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (string)GetValue(DisplayTextProperty);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                SetValue(DisplayTextProperty, value);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void OnDisplayTextPropertyChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ((CalculatorControl)sender).OnDisplayTextChanged((string)e.OldValue, (string)e.NewValue);
        }

        /// <summary>
        /// Only relays the change to PropertyChanged for bindings on DisplayText.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnDisplayTextChanged(string oldValue, string newValue)
        {
            OnPropertyChanged(nameof(DisplayText));
        }

        public decimal Memory
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (decimal)GetValue(MemoryProperty);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                SetValue(MemoryProperty, value);
            }
        }

        /// <summary>
        /// Decimals shown after a calculation (0 to 28).
        /// </summary>
        public int Precision
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (int)GetValue(PrecisionProperty);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                SetValue(PrecisionProperty, value);
            }
        }

        public decimal? Value
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (decimal?)GetValue(ValueProperty);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                SetValue(ValueProperty, value);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void OnValuePropertyChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ((CalculatorControl)sender).OnValueChanged((decimal?)e.OldValue, (decimal?)e.NewValue);
        }

        /// <summary>
        /// Raises both notifications with the old and new values boxed; null means the display
        /// shows "Error".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnValueChanged(decimal? oldValue, decimal? newValue)
        {
            OnPropertyChanged(nameof(Value));
            valueChanged?.Invoke(this, new RoutedPropertyChangedEventArgs<object>(oldValue, newValue));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The buttons exist only after the template is applied, so their timers are built
            // here.
            InitializeButtonTimers();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnTextInput(TextCompositionEventArgs e)
        {
            int index = "0123456789.+-*/%=\r\b\u001b".IndexOf(e.Text.Length == 1 ? e.Text[0] : '?');
            if (index < 0 || !CanAcceptInput())
            {
                base.OnTextInput(e);
                return;
            }
            // The array is aligned position by position with the character string: twenty entries,
            // with '=' and Enter both giving Equal, Backspace giving Back and Escape giving Clear.
            // Key enum values are alphabetical, so the digits are mapped here by position, not by
            // number.
            CalculatorKey key = new[]
            {
                CalculatorKey.Zero, CalculatorKey.One, CalculatorKey.Two, CalculatorKey.Three, CalculatorKey.Four,
                CalculatorKey.Five, CalculatorKey.Six, CalculatorKey.Seven, CalculatorKey.Eight, CalculatorKey.Nine,
                CalculatorKey.Decimal, CalculatorKey.Add, CalculatorKey.Subtract, CalculatorKey.Multiply, CalculatorKey.Divide,
                CalculatorKey.Percent, CalculatorKey.Equal, CalculatorKey.Equal, CalculatorKey.Back, CalculatorKey.Clear
            }[index];
            // A typed key dims its button as a click would; a key with no button in the template
            // is still applied.
            Button button = buttonTimers.Keys.FirstOrDefault(b => b.Name == "PART_" + key);
            if (button != null)
            {
                // OnButtonMouseDown reads only the sender, so null event args are enough.
                OnButtonMouseDown(button, null);
            }
            ApplyKey(this, key);
            e.Handled = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnButtonMouseDown(object sender, MouseButtonEventArgs e)
        {
            Button button = (Button)sender;
            // The button stays at 0.6 opacity until its timer ticks.
            button.Opacity = 0.6;
            buttonTimers[button].Start();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnTimerTick(object sender, EventArgs e)
        {
            // Finds the one button whose timer raised the tick, stops that timer so it fires once,
            // and restores full opacity.
            foreach (KeyValuePair<Button, DispatcherTimer> pair in buttonTimers.Where(pair => pair.Value == sender))
            {
                pair.Value.Stop();
                pair.Key.Opacity = 1;
            }
        }

        /// <summary>
        /// Shows a calculated value; null (after an error such as division by zero) shows "Error".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void UpdateValue(decimal? value)
        {
            // Formatting the display from Value keeps both in step. A null value shows "Error",
            // which GetOperand later reads as 0.
            Value = value;
            UpdateDisplayText();
            // A shown result counts as an operand for the next operation key, but the next digit
            // replaces it instead of appending.
            isNewEntry = true;
            hasOperand = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Calculate()
        {
            // Equal finishes with no new operation, so lastOperand becomes null and
            // pendingOperation None.
            Calculate(PendingOperation.None);
            hasResult = true;
        }

        /// <summary>
        /// Keeps Value on the number being typed, without reformatting the display.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CalculateValue(decimal? displayText)
        {
            Value = displayText;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Calculate(PendingOperation newOperation)
        {
            Calculate(pendingOperation, newOperation);
        }

        /// <summary>
        /// Applies the pending operation to the left operand and the entry, then waits for the
        /// next entry with newOperation. Two operation keys in a row only replace the operation.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Calculate(PendingOperation currentOperation, PendingOperation newOperation)
        {
            try
            {
                // The pending operation is applied only when there is a left operand, the
                // operation is one of the four (0 to 3) and an entry was made since the last
                // operation key. Otherwise the display number itself is the result. Example: 2 + 3
                // * gives Binary('+', 2, 3) at the * key, and 2 + * only switches to *.
                decimal result = lastOperand != null && currentOperation <= PendingOperation.Divide && hasOperand
                    ? CalculatorMath.Binary(Sign(currentOperation), (decimal)lastOperand, GetOperand(currentOperation))
                    : GetOperand(currentOperation);
                // The result is kept as the left operand only when another operation will follow.
                lastOperand = newOperation == PendingOperation.None ? null : (object)result;
                pendingOperation = newOperation;
                UpdateValue(result);
                // Reset after UpdateValue, which sets it, so a second operation key in a row only
                // replaces the pending operation.
                hasOperand = false;
            }
            catch (ArithmeticException)
            {
                // Any ArithmeticException, such as DivideByZeroException or OverflowException,
                // clears the pending calculation and shows "Error".
                lastOperand = null;
                pendingOperation = PendingOperation.None;
                UpdateValue(null);
            }
        }

        private static char Sign(PendingOperation operation)
        {
            return operation <= PendingOperation.Divide ? "+-*/"[(int)operation] : '=';
        }

        /// <summary>
        /// The number on the display; "Error" counts as 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private decimal GetOperand(PendingOperation operation)
        {
            decimal value;
            // Parsed with the invariant culture, so '.' is always the decimal separator; text that
            // does not parse gives 0.
            return decimal.TryParse(DisplayText, NumberStyles.Number, CultureInfo.InvariantCulture, out value) ? value : 0m;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateDisplayText()
        {
            // Calculated values are formatted to Precision, while typed text is shown as typed.
            DisplayText = Value.HasValue ? CalculatorMath.Format(Value.Value, Precision) : "Error";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleDigitKey(CalculatorKey key)
        {
            // A new entry, or one after Equal, starts from "0" so the first digit replaces it.
            string text = isNewEntry || hasResult ? "0" : DisplayText;
            // After Equal, a digit starts a new calculation, so the finished one is dropped.
            if (hasResult)
            {
                lastOperand = null;
                pendingOperation = PendingOperation.None;
                hasResult = false;
            }
            if (key == CalculatorKey.Decimal)
            {
                // A second decimal point is ignored; on a new entry the result is "0.".
                text = text.Contains(".") ? text : text + ".";
            }
            else
            {
                string digit = Array.IndexOf(new[] { CalculatorKey.Zero, CalculatorKey.One, CalculatorKey.Two, CalculatorKey.Three, CalculatorKey.Four, CalculatorKey.Five, CalculatorKey.Six, CalculatorKey.Seven, CalculatorKey.Eight, CalculatorKey.Nine }, key).ToString();
                // The digit is the key's position in this array. "0" is replaced ("0" + 5 gives
                // "5"), "-0" keeps its sign ("-5"), and anything else is appended ("12" + 3 gives
                // "123").
                text = text == "0" ? digit : text == "-0" ? "-" + digit : text + digit;
            }
            decimal value;
            // A number longer than decimal holds is not taken.
            if (decimal.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out value))
            {
                isNewEntry = false;
                hasOperand = true;
                DisplayText = text;
                CalculateValue(value);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleMemoryKey(CalculatorKey key)
        {
            switch (key)
            {
                // MR shows memory as a calculated value, so it can serve as the next operand.
                case CalculatorKey.MC: Memory = 0; break;
                case CalculatorKey.MR: UpdateValue(Memory); break;
                // MS, M+ and M- read the display number and set isNewEntry, so the next digit
                // starts a new number.
                case CalculatorKey.MS: Memory = GetOperand(pendingOperation); isNewEntry = true; break;
                case CalculatorKey.MAdd: Memory += GetOperand(pendingOperation); isNewEntry = true; break;
                case CalculatorKey.MSub: Memory -= GetOperand(pendingOperation); isNewEntry = true; break;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleOperationKey(CalculatorKey key)
        {
            // Clearing this keeps a result shown by Equal as the first operand of a chained
            // calculation.
            hasResult = false;
            // Any key other than Add, Subtract or Multiply maps to Divide; only the four operation
            // keys reach here.
            Calculate(key == CalculatorKey.Add ? PendingOperation.Add : key == CalculatorKey.Subtract ? PendingOperation.Subtract : key == CalculatorKey.Multiply ? PendingOperation.Multiply : PendingOperation.Divide);
        }

        /// <summary>
        /// Back removes the last typed character, Cancel clears the entry, Clear clears the whole
        /// calculation; the others replace the entry by a function of it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleFunctionKey(CalculatorKey key)
        {
            // The display number is read once, before any case changes the display.
            decimal entry = GetOperand(pendingOperation);
            try
            {
                switch (key)
                {
                    case CalculatorKey.Back:
                        // A calculated value is not edited, only a number being typed.
                        if (!isNewEntry)
                        {
                            // Example: "12" becomes "1", "-5" becomes "-" and then "0", and a
                            // single character becomes "0".
                            string text = DisplayText.Length <= 1 ? "0" : DisplayText.Substring(0, DisplayText.Length - 1);
                            DisplayText = text == "-" ? "0" : text;
                            CalculateValue(GetOperand(pendingOperation));
                        }
                        break;
                    case CalculatorKey.Cancel:
                        // Cancel clears only the entry; lastOperand and pendingOperation stay, so
                        // the calculation continues with a new number.
                        UpdateValue(0);
                        break;
                    case CalculatorKey.Clear:
                        // Clear resets every part of the calculation.
                        lastOperand = null;
                        pendingOperation = PendingOperation.None;
                        hasResult = false;
                        UpdateValue(0);
                        break;
                    case CalculatorKey.Negate:
                        // A calculated value is negated and reformatted, while a number being
                        // typed only has its leading "-" toggled as text. Example: "12" becomes
                        // "-12" and "0" becomes "-0", which the next digit turns into "-d".
                        if (isNewEntry)
                        {
                            UpdateValue(-entry);
                        }
                        else
                        {
                            DisplayText = DisplayText.StartsWith("-") ? DisplayText.Substring(1) : "-" + DisplayText;
                            CalculateValue(-entry);
                        }
                        break;
                    case CalculatorKey.Percent:
                        // Passes the sign of the pending operation ('=' when none) and the left
                        // operand, or 0 when there is none, together with the entry.
                        UpdateValue(CalculatorMath.Percent(Sign(pendingOperation), lastOperand as decimal? ?? 0m, entry));
                        break;
                    case CalculatorKey.Sqrt:
                        UpdateValue(CalculatorMath.Sqrt(entry));
                        break;
                    case CalculatorKey.Fraction:
                        UpdateValue(CalculatorMath.Reciprocal(entry));
                        break;
                }
            }
            catch (ArithmeticException)
            {
                // An error shows "Error" but keeps lastOperand and pendingOperation.
                UpdateValue(null);
            }
            catch (ArgumentOutOfRangeException)
            {
                UpdateValue(null);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleEqualKey(CalculatorKey key)
        {
            // Equal applies the pending operation with no new one and marks a finished result.
            Calculate();
        }

        public event RoutedPropertyChangedEventHandler<object> ValueChanged
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                valueChanged += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                valueChanged -= value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnButtonCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // A parameter that names no key becomes None, which does nothing.
            ApplyKey(this, ToCalculatorKey(e.Parameter));
            // Moves keyboard focus to the control after a click so typed keys reach OnTextInput.
            Focus();
        }

        /// <summary>
        /// Values follow alphabetical order, not digit order, with None among them; code that needs
        /// a digit uses an explicit array.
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
        /// Only 0 to 3, 7 and 8 have names. Casting any other int, such as 4 to 6, gives an unnamed
        /// value that no member matches.
        /// </summary>
        internal enum PendingOperation : int
        {
            Add = 0,
            Subtract = 1,
            Multiply = 2,
            Divide = 3,
            None = 7,
            Clear = 8,
        }
    }
}

namespace Calculator
{
    using System;
    using System.Globalization;
    /// <summary>
    /// The arithmetic behind CalculatorControl, kept apart from WPF. Operations are named by their
    /// sign: '+', '-', '*', '/'.
    /// </summary>
    internal static class CalculatorMath
    {
        /// <summary>
        /// Division by zero throws DivideByZeroException, a result out of decimal range OverflowException.
        /// </summary>
        public static decimal Binary(char operation, decimal left, decimal right)
        {
            switch (operation)
            {
                case '+': return left + right;
                case '-': return left - right;
                case '*': return left * right;
                case '/': return left / right;
                default: return right;
            }
        }

        /// <summary>
        /// After '+' or '-' the percent is taken of the left operand (200 + 10% adds 20); otherwise
        /// it is the entry divided by 100.
        /// </summary>
        public static decimal Percent(char operation, decimal left, decimal entry)
        {
            return operation == '+' || operation == '-' ? left * entry / 100 : entry / 100;
        }

        public static decimal Sqrt(decimal value)
        {
            if (value < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(value), "No square root of a negative number.");
            }
            return (decimal)Math.Sqrt((double)value);
        }

        public static decimal Reciprocal(decimal value)
        {
            return 1 / value;
        }

        /// <summary>
        /// The value rounded to precision decimals, without trailing zeros.
        /// </summary>
        public static string Format(decimal value, int precision)
        {
            return Math.Round(value, precision).ToString("0." + new string('#', precision), CultureInfo.InvariantCulture);
        }
    }
}

/*
 * A TextBox that accepts only numeric input. Each keystroke is checked against a pattern built
 * from MaxDigits, DecimalPlaces and AllowNegative, and is dropped if it does not fit. Every
 * assignment to Text is parsed and reformatted to the configured decimal places, and text that
 * does not parse becomes zero.
 */
using System;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.ComponentModel;

namespace App.Storage
{
    internal class NumericTextBox : TextBox
    {
        private int _decimals;
        private int _maxDigits;
        private bool _allowNegative;

        public bool AllowNegative
        {
            get { return _allowNegative; }
            set { _allowNegative = value; }
        }

        public int DecimalPlaces
        {
            get { return _decimals; }
            set
            {
                _decimals = value;
                // Reassigning Text runs the overriding setter, so the current content is
                // reformatted with the new number of decimals.
                Text = base.Text;
            }
        }

        public int MaxDigits
        {
            get { return _maxDigits; }
            set
            {
                _maxDigits = value;
                Text = base.Text; // Force verify
            }
        }

        public override String Text
        {
            get { return base.Text; }
            set
            {
                double d;

                // Text that does not parse, such as an empty string, becomes 0, which shows as
                // "0.00" when there are two decimals.
                if (!double.TryParse(value, out d))
                    d = 0;
                base.Text = Double2String(d);
            }
        }

        // Key validations.
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Handle control characters.
            if (e.KeyChar < ' ')
            {
                // Control characters such as backspace skip the pattern check.
                base.OnKeyPress(e);
                return;
            }

            // Allow characters only in the appropriate positions.
            String text = Text.Substring(0, SelectionStart) +
                e.KeyChar +
                Text.Substring(SelectionStart + SelectionLength);
            // The text to check is what the box would hold after the key replaces the current
            // selection.
            String rx;
            if (DecimalPlaces == 0)
                rx = AllowNegative ? "^[-]{0,1}[0-9]{0,MAX}$" : "^[0-9]{0,MAX}$";
            else
                rx = AllowNegative ? "^[-]{0,1}[0-9]{0,MAX}[.]{0,1}[0-9]{0,DEC}$" : "^[0-9]{0,MAX}[.]{0,1}[0-9]{0,DEC}$";
            // For example, MaxDigits 5 and DecimalPlaces 2 without negatives give
            // "^[0-9]{0,5}[.]{0,1}[0-9]{0,2}$", so "12345.67" is accepted and a third decimal
            // digit is refused.
            rx = rx.Replace("MAX", MaxDigits.ToString());
            rx = rx.Replace("DEC", DecimalPlaces.ToString());
            if (!Regex.IsMatch(text, rx, RegexOptions.RightToLeft))
                e.Handled = true;

            base.OnKeyPress(e);
        }

        protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
        {
            Text = base.Text; // Force verify

            base.OnValidating(e);
        }

        // Custom formatting
        private String Double2String(double d)
        {
            String format = "0";

            // With zero decimals the format "0" rounds to a whole number, and with three decimals
            // it becomes "0.000".
            if (_decimals > 0)
                format += "." + new string('0', _decimals);

            return d.ToString(format);
        }
    }
}

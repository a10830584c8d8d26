using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Input;

namespace Agilent.ModularInstruments.Common.Sfp
{
    /// <summary>
    /// The buttons of a NumericEntry that change its value.
    /// </summary>
    public enum SpecialButtons
    {
        MinButton,
        DownButton,
        ZeroButton,
        UpButton,
        MaxButton
    }

    /// <summary>
    /// The text box of a NumericEntry: shows its value in the display units, turns typed text back
    /// into a value and carries out its buttons.
    /// </summary>
    public class EntryTextBox : TextBox
    {
        #region Instance Variables

        private const string PER_DIV = "/div";

        private NumericEntry mNumericEntry;
        private List<UnitMultiplier> mUnitList = new List<UnitMultiplier>();
        private UnitMultiplier mDisplayUnits;
        private int mDigits = 3;
        private bool mShowAllDigits;
        private bool mIsPerDiv;

        #endregion

        #region Properties

        /// <summary>
        /// The units a typed value may name.
        /// </summary>
        public List<UnitMultiplier> UnitList
        {
            get { return mUnitList; }
            set { mUnitList = value; }
        }

        /// <summary>
        /// The unit the value is shown in; without one the number is shown alone.
        /// </summary>
        public UnitMultiplier DisplayUnits
        {
            get { return mDisplayUnits; }
            set
            {
                mDisplayUnits = value;
                Refresh();
            }
        }

        /// <summary>
        /// The most decimal places shown.
        /// </summary>
        public int Digits
        {
            get { return mDigits; }
            set
            {
                mDigits = value;
                Refresh();
            }
        }

        /// <summary>
        /// When true, trailing zeros are kept so that Digits decimal places are always shown.
        /// </summary>
        public bool ShowAllDigits
        {
            get { return mShowAllDigits; }
            set
            {
                mShowAllDigits = value;
                Refresh();
            }
        }

        /// <summary>
        /// When true, "/div" follows the unit name.
        /// </summary>
        public bool IsPerDiv
        {
            get { return mIsPerDiv; }
            set
            {
                mIsPerDiv = value;
                Refresh();
            }
        }

        public double Resolution { get; set; }

        public double PreferredIncrement { get; set; }

        /// <summary>
        /// When true, and no PreferredIncrement is set, the up and down buttons step by one
        /// display unit.
        /// </summary>
        public bool PreferUnitStep { get; set; }

        #endregion

        #region Public Methods

        public void SetNumericEntry(NumericEntry numericEntry)
        {
            mNumericEntry = numericEntry;
            Refresh();
        }

        public void FormatEntry(double value)
        {
            Text = FormatValue(value);
        }

        /// <summary>
        /// The text of a limit for the tooltip; an unbounded limit gives an empty string.
        /// </summary>
        public string FormatToolTipEntry(double value)
        {
            if (value == Double.MinValue || value == Double.MaxValue)
            {
                return String.Empty;
            }
            return FormatValue(value);
        }

        public void ProcessButton(SpecialButtons button)
        {
            switch (button)
            {
                case SpecialButtons.MinButton:
                    mNumericEntry.Value = mNumericEntry.Min;
                    break;
                case SpecialButtons.MaxButton:
                    mNumericEntry.Value = mNumericEntry.Max;
                    break;
                case SpecialButtons.ZeroButton:
                    mNumericEntry.Value = 0.0;
                    break;
                case SpecialButtons.UpButton:
                    mNumericEntry.Value = mNumericEntry.Value + GetStep();
                    break;
                case SpecialButtons.DownButton:
                    mNumericEntry.Value = mNumericEntry.Value - GetStep();
                    break;
            }
            // The value may be unchanged, as when it is clamped at a limit, so it is shown again.
            Refresh();
        }

        #endregion

        #region Event Handlers

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                CommitText();
                e.Handled = true;
            }
            else if (e.Key == Key.Escape)
            {
                Refresh();
                e.Handled = true;
            }
            else
            {
                base.OnKeyDown(e);
            }
        }

        protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnLostKeyboardFocus(e);
            CommitText();
        }

        #endregion

        #region Private Methods

        private void Refresh()
        {
            if (mNumericEntry != null)
            {
                FormatEntry(mNumericEntry.Value);
            }
        }

        private double DisplayMultiplier
        {
            get { return mDisplayUnits != null ? mDisplayUnits.Multiplier : 1.0; }
        }

        private string FormatNumber(double value, CultureInfo culture)
        {
            string format = mShowAllDigits ? "F" + mDigits : "0." + new string('#', mDigits);
            return (value / DisplayMultiplier).ToString(format, culture);
        }

        private string FormatValue(double value)
        {
            string text = FormatNumber(value, CultureInfo.CurrentCulture);
            if (mDisplayUnits != null)
            {
                text += " " + mDisplayUnits.Name;
                if (mIsPerDiv)
                {
                    text += PER_DIV;
                }
            }
            return text;
        }

        /// <summary>
        /// Sets the entry's value from the typed text, a number optionally followed by a unit of
        /// UnitList; text that does not parse puts the current value back.
        /// </summary>
        private void CommitText()
        {
            if (mNumericEntry == null)
            {
                return;
            }
            string text = Text.Trim();
            if (text.EndsWith(PER_DIV, StringComparison.OrdinalIgnoreCase))
            {
                text = text.Substring(0, text.Length - PER_DIV.Length).TrimEnd();
            }

            double multiplier = DisplayMultiplier;
            UnitMultiplier typedUnit = null;
            foreach (UnitMultiplier unit in mUnitList)
            {
                if (text.EndsWith(unit.Name, StringComparison.OrdinalIgnoreCase)
                    && (typedUnit == null || unit.Name.Length > typedUnit.Name.Length))
                {
                    typedUnit = unit;
                }
            }
            if (typedUnit != null)
            {
                text = text.Substring(0, text.Length - typedUnit.Name.Length).TrimEnd();
                multiplier = typedUnit.Multiplier;
            }

            double number;
            if (Double.TryParse(text, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out number))
            {
                mNumericEntry.Value = number * multiplier;
            }
            Refresh();
        }

        /// <summary>
        /// The step of the up and down buttons: PreferredIncrement, else one display unit when
        /// PreferUnitStep, else Resolution, else one step of the last decimal place shown.
        /// </summary>
        private double GetStep()
        {
            if (PreferredIncrement > 0)
            {
                return PreferredIncrement;
            }
            if (PreferUnitStep)
            {
                return DisplayMultiplier;
            }
            if (Resolution > 0)
            {
                return Resolution;
            }
            string shown = FormatNumber(mNumericEntry.Value, CultureInfo.InvariantCulture);
            int point = shown.IndexOf('.');
            int places = point < 0 ? 0 : shown.Length - point - 1;
            return Math.Pow(10, -places) * DisplayMultiplier;
        }

        #endregion
    }
}

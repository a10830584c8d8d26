/*
 * Implements a numeric input control around mEntryTextBox, an EntryTextBox that does the
 * formatting, unit handling and button stepping this class forwards to it. Value is a dependency
 * property coerced into [Min, Max]; each change reformats the text box, sets the flag read by
 * HasChanged and raises EditListener with EDIT_END. The step buttons and mouse wheel either hand
 * the step to the text box, when their increment is zero, or step Value in decimal arithmetic and
 * clamp it. Changing Min or Max pulls the current Value back inside the new bound.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Collections.Generic;

namespace Agilent.ModularInstruments.Common.Sfp
{
    /// <summary>
    /// Interaction logic for NumericEntry.xaml
    /// </summary>
    public partial class NumericEntry : UserControl
    {
        #region Dependency Properties

        /// <summary>
        /// Default 0.0; the coerce callback clamps each incoming value before the change callback
        /// sees it.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value",
            typeof(double),
            typeof(NumericEntry),
            new UIPropertyMetadata(0.0, new PropertyChangedCallback(ValueChangeCallback), new CoerceValueCallback(ValueCoerceCallback)));

        /// <summary>
        /// Defaults of Double.MinValue and Double.MaxValue leave the range effectively open until a
        /// caller sets it.
        /// </summary>
        public static readonly DependencyProperty MinProperty = DependencyProperty.Register(
            "Min",
            typeof(double),
            typeof(NumericEntry),
            new UIPropertyMetadata(Double.MinValue, new PropertyChangedCallback(MinChangeCallback)));

        public static readonly DependencyProperty MaxProperty = DependencyProperty.Register(
            "Max",
            typeof(double),
            typeof(NumericEntry),
            new UIPropertyMetadata(Double.MaxValue, new PropertyChangedCallback(MaxChangeCallback)));

        #endregion

        #region Instance Variables

        /// <summary>
        /// Values passed to EditListener; this class raises only EDIT_END, after each Value change.
        /// </summary>
        public const int EDIT_BEGIN = 0;
        public const int EDIT_END = 1;

        /// <summary>
        /// Set by ValueChangeCallback and cleared when HasChanged is read.
        /// </summary>
        private bool mHasChanged = false;
        /// <summary>
        /// When true, the Value setter calls SetValue even if the new value equals the current one.
        /// </summary>
        private bool mForceUpdate = false;

        #endregion

        #region Events

        public delegate void EditChangedEventHandler(int editState);
        public event EditChangedEventHandler EditListener = null;

        #endregion

        #region Constructor

        public NumericEntry()
        {
            // Must come first: the named XAML parts, including mEntryTextBox, are assigned by
            // InitializeComponent.
            InitializeComponent();
            // Cross link numeric entry to its text box
            mEntryTextBox.SetNumericEntry(this);
        }

        #endregion

        #region Event Handlers

        private void OnMinButtonClick(object sender, RoutedEventArgs e)
        {
            // Min, zero and max buttons are always handled by the text box; only up and down have
            // a local stepping mode.
            mEntryTextBox.ProcessButton(SpecialButtons.MinButton);
        }

        private void OnDownButtonClick(object sender, RoutedEventArgs e)
        {
            // An increment of zero, the default for this auto-property, lets the text box choose
            // the step.
            if (UpDownButtonIncrement == 0)
            {
                mEntryTextBox.ProcessButton(SpecialButtons.DownButton);
            }
            else
            {
                // Decimal arithmetic avoids binary rounding, e.g. 0.3 - 0.1 gives exactly 0.2
                // rather than 0.19999999999999998. Min is compared as a double, because its default
                // of Double.MinValue lies outside the decimal range.
                Value = Math.Max((double)((decimal)Value - (decimal)UpDownButtonIncrement), Min);
            }
        }

        private void OnZeroButtonClick(object sender, RoutedEventArgs e)
        {
            mEntryTextBox.ProcessButton(SpecialButtons.ZeroButton);
        }

        private void OnUpButtonClick(object sender, RoutedEventArgs e)
        {
            if (UpDownButtonIncrement == 0)
            {
                mEntryTextBox.ProcessButton(SpecialButtons.UpButton);
            }
            else
            {
                // Same decimal stepping as the down button, capped at Max as a double, since the
                // default Max of Double.MaxValue overflows decimal.
                Value = Math.Min((double)((decimal)Value + (decimal)UpDownButtonIncrement), Max);
            }
        }

        private void OnMaxButtonClick(object sender, RoutedEventArgs e)
        {
            mEntryTextBox.ProcessButton(SpecialButtons.MaxButton);
        }

        private void OnMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // A negative Delta steps down and a positive one steps up; a Delta of zero does
            // neither and leaves the event unhandled.
            if (e.Delta < 0)
            {
                if (MouseWheelIncrement == 0)
                {
                    mEntryTextBox.ProcessButton(SpecialButtons.DownButton);
                }
                else
                {
                    // For example, Value 1.0 and MouseWheelIncrement 0.25 give 0.75; with Min at
                    // 0.9 the result is raised to 0.9. The decimal casts throw OverflowException
                    // for NaN or values beyond the decimal range.
                    Value = Math.Max((double)((decimal)Value - (decimal)MouseWheelIncrement), Min);
                }
                // Marking the event handled stops it bubbling to ancestors, so an enclosing scroll
                // viewer does not scroll as well.
                e.Handled = true;
            }
            if (e.Delta > 0)
            {
                if (MouseWheelIncrement == 0)
                {
                    mEntryTextBox.ProcessButton(SpecialButtons.UpButton);
                }
                else
                {
                    Value = Math.Min((double)((decimal)Value + (decimal)MouseWheelIncrement), Max);
                }
                e.Handled = true;
            }
        }

        private void OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Matches by type name, so any source whose class name contains "Text" selects all;
            // double-clicks elsewhere, such as on the buttons, pass on unhandled.
            if (e.OriginalSource.GetType().Name.Contains("Text"))
            {
                mEntryTextBox.SelectAll();
                e.Handled = true;
            }
        }


        private void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            FrameworkElement element = sender as FrameworkElement;
            if (element != null && e.HeightChanged)
            {
                FrameworkElement parent = element.Parent as FrameworkElement;
                if (parent != null)
                {
                    // Ties the sized element's width to its parent's height at a 1 : 1.25 ratio,
                    // e.g. a parent 25 high gives a width of 20; only height changes trigger it.
                    element.Width = (parent.ActualHeight / 1.25);
                }
            }
        }

        #endregion

        #region Properties

        public bool HasMinButton
        {
            get { return mMinButton.Visibility == Visibility.Visible; }
            set { mMinButton.Visibility = value? Visibility.Visible : Visibility.Collapsed; }
        }

        public bool HasMaxButton
        {
            get { return mMaxButton.Visibility == Visibility.Visible; }
            set { mMaxButton.Visibility = value ? Visibility.Visible : Visibility.Collapsed; }
        }

        public bool HasZeroButton
        {
            get { return mZeroButton.Visibility == Visibility.Visible; }
            set { mZeroButton.Visibility = value ? Visibility.Visible : Visibility.Collapsed; }
        }

        public bool HasSmallButtons
        {
            get { return mSmallButtons.Visibility == Visibility.Visible; }
            set 
            {
                // The small-button panel and the separate up and down buttons are mutually
                // exclusive: showing one collapses the other.
                if (value)
                {
                    mSmallButtons.Visibility = Visibility.Visible;
                    mUpBtn.Visibility = Visibility.Collapsed;
                    mDownBtn.Visibility = Visibility.Collapsed;
                }
                else
                {
                    mSmallButtons.Visibility = Visibility.Collapsed;
                    mUpBtn.Visibility = Visibility.Visible;
                    mDownBtn.Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// This and the pass-through properties below hold no state here; they read and write the
        /// matching property on mEntryTextBox.
        /// </summary>
        public List<UnitMultiplier> UnitList
        {
            get { return mEntryTextBox.UnitList; }
            set { mEntryTextBox.UnitList = value; }
        }

        public bool ShowAllDigits
        {
            get { return mEntryTextBox.ShowAllDigits; }
            set { mEntryTextBox.ShowAllDigits = value; } 
        }

        public int Digits
        {
            get { return mEntryTextBox.Digits; }
            set { mEntryTextBox.Digits = value; } 
        }

        public double Resolution
        {
            get { return mEntryTextBox.Resolution; }
            set { mEntryTextBox.Resolution = value; }
        }

        /// <summary>
        /// Step for the up and down buttons; zero hands stepping to the text box.
        /// </summary>
        public double UpDownButtonIncrement
        {
            get;
            set;
        }

        /// <summary>
        /// Step for the mouse wheel, with the same zero rule as UpDownButtonIncrement.
        /// </summary>
        public double MouseWheelIncrement
        {
            get;
            set;
        }

        public double PreferredIncrement
        {
            get { return mEntryTextBox.PreferredIncrement; }
            set { mEntryTextBox.PreferredIncrement = value; }
        }

        public bool PreferUnitStep
        {
            get { return mEntryTextBox.PreferUnitStep; }
            set { mEntryTextBox.PreferUnitStep = value; }
        }
        
        public UnitMultiplier DisplayUnits
        {
            get { return mEntryTextBox.DisplayUnits; }
            set { mEntryTextBox.DisplayUnits = value; }
        }

        public bool IsPerDiv
        {
            get { return mEntryTextBox.IsPerDiv; }
            set { mEntryTextBox.IsPerDiv = value; }
        }

        public bool HasChanged
        {
            // Read-and-reset: returns whether Value changed since the last read and clears the
            // flag, so a second read straight after returns false.
            get 
            {
                bool result = mHasChanged;
                mHasChanged = false;
                return result;
            }    
        }

        public string FieldName
        {
            get;
            set;
        }

        public bool IsForceUpdate
        {
            get { return mForceUpdate; }
            set { mForceUpdate = value; }
        }

        #endregion

        #region Public Methods

        public void Refresh()
        {
            // Reformats the text from the current Value without setting it, so HasChanged and
            // EditListener are not touched.
            mEntryTextBox.FormatEntry(this.Value);
        }

        #endregion

        public double Value
        {
            get { return (double)GetValue(ValueProperty); } 
            set 
            {
                
                // Skips SetValue for an unchanged value unless IsForceUpdate is set; WPF bindings
                // and styles set the dependency property directly and never pass through this
                // setter.
                if (IsForceUpdate || value != (double)GetValue(ValueProperty))
                {
                    
                    SetValue(ValueProperty, value); 
                }
            }
        }

        private static void ValueChangeCallback(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            double newValue = (double)e.NewValue;
            NumericEntry numInput = source as NumericEntry;
            if (numInput != null)
            {
                // Formats the coerced value, which can differ from what the caller requested.
                numInput.mEntryTextBox.FormatEntry(newValue);
                // Goes through the wrapper with a value equal to the current one, so SetValue is
                // skipped unless IsForceUpdate is set.
                numInput.Value = newValue;
                numInput.mHasChanged = true;
                if (numInput.EditListener != null)
                    numInput.EditListener(EDIT_END);
            }
        }

        private static object ValueCoerceCallback(DependencyObject sender, object data)
        {
            // Clamps into [Min, Max]: with Min 0 and Max 10, a request of 12 becomes 10 and -3
            // becomes 0. Max is tested first, so if Min exceeds Max any value above Max ends at
            // Max.
            double value = (double)data;
            NumericEntry numericEntry = sender as NumericEntry;
            if (numericEntry != null)
            {
                if (value > numericEntry.Max)
                {
                    value = numericEntry.Max;
                }
                else if (value < numericEntry.Min)
                {
                    value = numericEntry.Min;
                }
            }
            return value;
        }

        public double Min
        {
            get { return (double)GetValue(MinProperty); }
            set { SetValue(MinProperty, value); }
        }

        private static void MinChangeCallback(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            double newValue = (double)e.NewValue;
            NumericEntry numInput = source as NumericEntry;
            if (numInput != null)
            {
                // Value is not re-coerced automatically when Min changes, so a Value below the new
                // minimum is raised here; that assignment runs coercion and the change callback,
                // reformatting the text and raising EditListener.
                if (numInput.Value < newValue)
                {
                    numInput.Value = newValue;
                }
            }
        }

        public double Max
        {
            get { return (double)GetValue(MaxProperty); }
            set { SetValue(MaxProperty, value); }
        }

        private static void MaxChangeCallback(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            double newValue = (double)e.NewValue;
            NumericEntry numInput = source as NumericEntry;
            if (numInput != null)
            {
                // Mirrors MinChangeCallback: a Value above the new maximum is lowered to it.
                if (numInput.Value > newValue)
                {
                    numInput.Value = newValue;
                }
            }
        }

        private void MinMaxToolTipToolTipOpening(object sender, System.Windows.Controls.ToolTipEventArgs e)
        {
            // Any sender other than an EntryTextBox leaves the tooltip unchanged.
            EntryTextBox entryTB = sender as EntryTextBox;
            if (entryTB != null)
            {
                string minStr = entryTB.FormatToolTipEntry(this.Min);
                string maxStr = entryTB.FormatToolTipEntry(this.Max);
                // An empty formatted bound is left out of the text, e.g. only Min formatting as
                // "0" gives "Minimum = 0"; with both empty the tooltip is removed.
                if (String.IsNullOrEmpty(minStr))
                {
                    if (String.IsNullOrEmpty(maxStr))
                    {
                        entryTB.ToolTip = null;
                    }
                    else
                    {
                        entryTB.ToolTip = String.Format("Maximum = {0}", maxStr);
                    }
                }
                else
                {
                    if (String.IsNullOrEmpty(maxStr))
                    {
                        entryTB.ToolTip = String.Format("Minimum = {0}", minStr);
                    }
                    else
                    {
                        entryTB.ToolTip = String.Format("Minimum = {0} and Maximum = {1}", minStr, maxStr);
                    }
                }
            }
        }
    }
}

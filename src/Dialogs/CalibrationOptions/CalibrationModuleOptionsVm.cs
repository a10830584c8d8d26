/*
 * Holds one module's calibration settings while the user edits them. The constructor clears the
 * driver's pending settings, then copies the driver's current values into local fields. Each
 * editable setter compares its new value with the driver's live value and marks the model dirty on
 * a difference, which enables Apply. Apply pushes the four values to the driver and commits them
 * with the current passphrase. The passphrase command sets a new passphrase, then commits with the
 * old one, and shows a coloured result message.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace Agilent.ModularInstruments.Common.Sfp.Dialogs.CalibrationOptions
{
    public class CalibrationModuleOptionsVm : CommonProperties
    {
        /// <summary>
        /// Set only by the editable setters and cleared only by a successful Apply. Editing a value
        /// and then restoring it leaves the flag set: changing the interval from 365 to 30 and back
        /// to 365 keeps Apply enabled.
        /// </summary>
        private bool mIsDirty;
        private readonly ICalibrationOptionsWrapper mDriver;
        private RelayCommand mChangeCommand;
        private RelayCommand mApplyCommand;
        
        public CalibrationModuleOptionsVm(ICalibrationOptionsWrapper driver)
        {
            mDriver = driver;
            // Runs before InitParameters, so the values read next come from a driver state with no
            // pending edits.
            mDriver.CalibrationClearSettings();
            InitParameters();
        }

        /// <summary>
        /// Uses the setters, but each value equals the driver's value it was read from, so mIsDirty
        /// stays false after construction.
        /// </summary>
        private void InitParameters()
        {
            ModuleName = mDriver.SelectedCalModule;
            EnableModulePeriodicCal = mDriver.CalibrationEnableModulePeriodicCal;
            EnableModuleCalWarnings = mDriver.CalibrationEnableModuleCalWarnings;
            ModuleCalDueReminder = mDriver.CalibrationModuleCalDueReminder;
            ModuleCalInterval = mDriver.CalibrationModuleCalInterval;
        }


        private string mModuleName;
        public string ModuleName
        {
            get { return mModuleName; }
            // Fills the three title strings from the module name. None of these setters raises a
            // change notification, so the view sees these values only when the binding first reads
            // them.
            set 
            { 
                mModuleName = value;
                DialogTitle = value;
                GroupBoxStatusTitle = value;
                GroupBoxOptionsTitle = value;
            }
        }

        public bool IsModuleAvailable { get; set; }

        /// <summary>
        /// These three read-only values are fetched from the driver on every read and are never
        /// cached.
        /// </summary>
        public string ModuleCalStatus { get { return mDriver.CalibrationModuleCalStatus; } }

        public string ModuleCalDueDate { get { return mDriver.CalibrationModuleCalDueDate; } }

        public string ModuleVerifyDate { get { return mDriver.CalibrationModuleCalVerifyDate; } }

        private bool mEnablePeriodicCal;
        public bool EnableModulePeriodicCal
        {
            get { return mEnablePeriodicCal; }
            set
            {
                // The comparison is against the driver's current value, not the previous local
                // value, so a repeated assignment of an unchanged value never marks the model
                // dirty.
                if(value != mDriver.CalibrationEnableModulePeriodicCal)
                    mIsDirty = true;
                mEnablePeriodicCal = value;
                OnPropertyChanged("EnableModulePeriodicCal");
            }
        }

        private bool mEnableModuleCalWarnings;
        public bool EnableModuleCalWarnings
        {
            get { return mEnableModuleCalWarnings; }
            set
            {
                if(value != mDriver.CalibrationEnableModuleCalWarnings)
                    mIsDirty = true;
                mEnableModuleCalWarnings = value;
                OnPropertyChanged("EnableModuleCalWarnings");
            }
        }

        private int mCalDueReminder;
        public int ModuleCalDueReminder
        {
            get { return mCalDueReminder; }
            set
            {
                if(value != mDriver.CalibrationModuleCalDueReminder)
                    mIsDirty = true;
                mCalDueReminder = value;
                OnPropertyChanged("ModuleCalDueReminder");
            }
        }

        /// <summary>
        /// The entry limits are passed straight through from the driver on each read.
        /// </summary>
        public int ModuleCalDueReminderMin { get { return mDriver.ModuleDueReminderMin; } } 

        public int ModuleCalDueReminderMax { get { return mDriver.ModuleCalDueReminderMax; } } 

        public int ModuleCalIntervalMin { get { return mDriver.ModuleCalIntervalMin; } }

        public int ModuleCalIntervalMax { get { return mDriver.ModuleCalIntervalMax; } }

        private int mModuleCalInterval;
        public int ModuleCalInterval
        {
            get { return mModuleCalInterval; }
            set
            {
                if(value != mDriver.CalibrationModuleCalInterval)
                    mIsDirty = true;
                mModuleCalInterval = value;
                OnPropertyChanged("ModuleCalInterval");
            }
        }

        private string mGroupStatusTitle;
        public string GroupBoxStatusTitle
        {
            get { return mGroupStatusTitle; }
            set
            {
                // For example, setting "X" stores "X - Calibration Status". The getter returns the
                // formatted text, not the raw name.
                mGroupStatusTitle = string.Format("{0} - Calibration Status", value);
            }
        }

        private string mGroupTitle;
        public string GroupBoxOptionsTitle
        {
            get{ return mGroupTitle;}
            set
            {
                mGroupTitle = string.Format("{0} - Calibration Preferences", value);
            }
        }

        private string mDialogTitle;
        public string DialogTitle
        {
            get { return mDialogTitle; }
            set
            {
                mDialogTitle = string.Format("{0} - Calibration Information and Preferences", value);
            }
        }

        /// <summary>
        /// The command is created on first access and reused afterwards. Its enabled state comes
        /// from CanChangePassPhrase.
        /// </summary>
        public ICommand ChangePassPhraseCommand
        {
            get
            {
                if (mChangeCommand == null)
                    mChangeCommand = new RelayCommand(() => ChangePassPhrase(), () => CanChangePassPhrase);

                return mChangeCommand;
            }
        }

        public bool CanChangePassPhrase
        {
            get
            {
                // Both new entries must be non-empty and match exactly, with case counted. "abc"
                // and "ABC" give false.
                if (string.IsNullOrEmpty(NewCalPassPhrase) || string.IsNullOrEmpty(NewCalPassPhrase2))
                    return false;
                if (NewCalPassPhrase.Equals(NewCalPassPhrase2))
                    return true;
                return false;
            }
        }

        private void ChangePassPhrase()
        {
            try
            {
                // The new passphrase is set first. The commit on the next line must then succeed
                // with the old passphrase for the change to take effect.
                mDriver.CalibrationModulePassphrase(ModuleName, NewCalPassPhrase);
                mDriver.CalibrationWriteSettings(ModuleName, CalPassPhrase);
                PasswordChangeMessage = "Password Changed!";
                PasswordMessageVisibility = System.Windows.Visibility.Visible;
                // TryFindResource returns null when the key is missing, and the as cast gives null
                // when the resource is not a Brush.
                PasswordMessageColor = Application.Current.TryFindResource("GreenIndicatorBrush") as Brush;
            }
            catch (Exception)
            {
                // Any exception from either driver call ends up here, and every one of them is
                // reported as a wrong old password.
                PasswordChangeMessage = "Incorrect old password";
                PasswordMessageVisibility = System.Windows.Visibility.Visible;
                PasswordMessageColor = Application.Current.TryFindResource("OrangeIndicatorBrush") as Brush;
            }
        }

        public ICommand ApplyCommand
        {
            get
            {
                if (mApplyCommand == null)
                    mApplyCommand = new RelayCommand(() => Apply(), () => CanApply);

                return mApplyCommand;
            }
        }

        /// <summary>
        /// Apply is enabled exactly while unsaved edits exist.
        /// </summary>
        public bool CanApply
        {
            get
            {
                return mIsDirty;
            }
        }


        public void Apply()
        {
            try
            {
                // IsBusy is reset in the finally block, so it clears whether the commit succeeds
                // or throws.
                IsBusy = true;
                mDriver.CalibrationEnableModulePeriodicCal = EnableModulePeriodicCal;
                mDriver.CalibrationEnableModuleCalWarnings = EnableModuleCalWarnings;
                mDriver.CalibrationModuleCalDueReminder = ModuleCalDueReminder;
                mDriver.CalibrationModuleCalInterval = ModuleCalInterval;
                // The local values are assigned to the driver before this call. This call commits
                // them, and a wrong CalPassPhrase makes it throw.
                mDriver.CalibrationWriteSettings(ModuleName, CalPassPhrase);
                OnPropertyChanged("EnableModulePeriodicCal");
                OnPropertyChanged("EnableModuleCalWarnings");
                OnPropertyChanged("ModuleCalInterval");
                // This is reached only when nothing above threw. On failure the flag stays set, so
                // the user can retry Apply.
                mIsDirty = false;
                PasswordMessageVisibility = Visibility.Collapsed;
            }
            catch (Exception)
            {
                // The four values may already be assigned to the driver at this point. Only the
                // commit and the clearing of the dirty flag are skipped.
                PasswordChangeMessage = "Incorrect password";
                PasswordMessageVisibility = System.Windows.Visibility.Visible;
                PasswordMessageColor = Application.Current.TryFindResource("OrangeIndicatorBrush") as Brush;
            }
            finally
            {
                IsBusy = false;
            }
            
        }

        /// <summary>
        /// These passphrase properties raise no change notification. CanChangePassPhrase reads
        /// their current values whenever the command asks.
        /// </summary>
        public string NewCalPassPhrase { get; set; }

        public string NewCalPassPhrase2 { get; set; }

        public string CalPassPhrase { get; set; }

        private string mPasswordChangeMessage;
        public string PasswordChangeMessage
        {
            get { return mPasswordChangeMessage; }
            set
            {
                mPasswordChangeMessage = value;
                OnPropertyChanged("PasswordChangeMessage");
            }
        }

        private Brush mPasswordMessageColor;
        public Brush PasswordMessageColor
        {
            get { return mPasswordMessageColor; }
            set
            {
                mPasswordMessageColor = value;
                OnPropertyChanged("PasswordMessageColor");
            }
        }

        /// <summary>
        /// Starts as Visible, the default enum value, until a password result sets it or a
        /// successful Apply collapses it.
        /// </summary>
        private Visibility mPasswordMessageVisibility;
        public Visibility PasswordMessageVisibility
        {
            get { return mPasswordMessageVisibility; }
            set
            {
                mPasswordMessageVisibility = value;
                OnPropertyChanged("PasswordMessageVisibility");
            }
        }
    }
}

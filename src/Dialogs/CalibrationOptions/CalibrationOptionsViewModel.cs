/*
 * Backs the calibration options dialog by reading instrument settings from an
 * ICalibrationOptionsWrapper, holding edited copies, and writing them back on Apply. The
 * constructor clears the driver's pending settings and loads the four editable values. Each setter
 * marks the dialog dirty when its value differs from the driver's, and that flag enables Apply.
 * Apply and the passphrase change both end with CalibrationWriteSettings using the current
 * passphrase, and any exception from either becomes a message in the password area. The module
 * list is built once from the driver, and its due dates are refreshed in place after the module
 * dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace Agilent.ModularInstruments.Common.Sfp.Dialogs.CalibrationOptions
{
	public class CalibrationOptionsViewModel : CommonProperties
	{
		/// <summary>
		/// Becomes true once any editable value is set to something other than the driver's value
		/// and stays true even if the value is changed back, e.g. an interval of 365 changed to 180
		/// and back to 365 still leaves Apply enabled; only a successful Apply clears it.
		/// </summary>
		private bool mIsDirty;
		private ReadOnlyCollection<ModuleItem> mModules;
		private readonly ICalibrationOptionsWrapper mDriver;
		private RelayCommand mChangeCommand;
		private RelayCommand mApplyCommand;
		private RelayCommand mCopyCommand;
		private RelayCommandEx mModuleStatusCommand;
		private bool mEnablePeriodicCal;
		private bool mEnableInstrumentCalWarnings;
		private int mCalDueReminder;
		private int mInstrumentCalInterval;
		private string mPasswordChangeMessage;
		private Brush mPasswordMessageColor;
		private Visibility mPasswordMessageVisibility;

		public CalibrationOptionsViewModel(ICalibrationOptionsWrapper driver, Dispatcher dispatcher)
		{
			mDriver = driver;
			//Call an init method that resets any settings.
			mDriver.CalibrationClearSettings();
			Dispatcher = dispatcher;
			//Hide the password message region
			PasswordMessageVisibility = Visibility.Collapsed;
			// The passphrase fields start empty, so the change command stays disabled until both
			// new entries are filled in.
			CalPassPhrase = string.Empty;
			NewCalPassPhrase = string.Empty;
			NewCalPassPhrase2 = string.Empty;
			// The values go through the setters, which compare against the same driver values, so
			// loading leaves mIsDirty false.
			InitParameters();
		}

		private void InitParameters()
		{
			EnablePeriodicCal = mDriver.CalibrationInstrumentEnablePeriodicCal;
			EnableInstrumentCalWarnings = mDriver.CalibrationInstrumentEnableCalWarnings;
			CalDueReminder = mDriver.CalibrationInstrumentCalDueReminder;
			InstrumentCalInterval = mDriver.CalibrationInstrumentCalInterval;
		}

		public Window OwnerWindow { get; set; }

		/// <summary>
		/// Read-Only Property
		/// </summary>
		public string InstrumentId
		{
			get { return mDriver.CalibrationInstrumentId; }
		}

		/// <summary>
		/// Read-Only Property
		/// </summary>
		public string InstrumentStatus
		{
			get { return mDriver.CalibrationInstrumentStatus; }
		}

		/// <summary>
		/// Read-Only Property
		/// </summary>
		public string InstrumentDueDate
		{
			get { return mDriver.CalibrationInstrumentDueDate; }
		}

		public string InstrumentVerifyDate
		{
			get
			{
				// A null or empty date from the driver is shown as "n/a".
				string dateStr = mDriver.CalibrationInstrumentVerifyDate;
				if (string.IsNullOrEmpty(dateStr))
				{
					dateStr = "n/a";
				}
				return dateStr;
			}
		}

		public bool EnablePeriodicCal
		{
			get { return mEnablePeriodicCal; }
			set
			{
				// The driver is read on each set, so the comparison is against the value last
				// written to the driver, not the one loaded at start.
				if (value != mDriver.CalibrationInstrumentEnablePeriodicCal)
				{
					mIsDirty = true;
				}
				mEnablePeriodicCal = value;
				OnPropertyChanged("EnablePeriodicCal");
			}
		}

		public bool EnableInstrumentCalWarnings
		{
			get { return mEnableInstrumentCalWarnings; }
			set
			{
				if (value != mDriver.CalibrationInstrumentEnableCalWarnings)
				{
					mIsDirty = true;
				}
				mEnableInstrumentCalWarnings = value;
				OnPropertyChanged("EnableInstrumentCalWarnings");
			}
		}

		public int CalDueReminder
		{
			get { return mCalDueReminder; }
			set
			{
				if (value != mDriver.CalibrationInstrumentCalDueReminder)
				{
					mIsDirty = true;
				}
				mCalDueReminder = value;
				OnPropertyChanged("CalDueReminder");
			}
		}

		public int CalDueReminderMin
		{
			get { return mDriver.CalibrationInstrumentCalDueReminderMin; }
		}

		public int CalDueReminderMax
		{
			get { return mDriver.CalibrationInstrumentCalDueReminderMax; }
		}

		public int CalIntervalMin
		{
			get { return mDriver.CalibrationInstrumentCalIntervalMin; }
		}

		public int CalIntervalMax
		{
			get { return mDriver.CalibrationInstrumentCalIntervalMax; }
		}

		public int InstrumentCalInterval
		{
			get { return mInstrumentCalInterval; }
			set
			{
				if (value != mDriver.CalibrationInstrumentCalInterval)
				{
					mIsDirty = true;
				}
				mInstrumentCalInterval = value;
				OnPropertyChanged("InstrumentCalInterval");
			}
		}

		/// <summary>
		/// These plain properties raise no change notification.
		/// </summary>
		public string NewCalPassPhrase { get; set; }
		public string NewCalPassPhrase2 { get; set; }
		public string CalPassPhrase { get; set; }

		public string PasswordChangeMessage
		{
			get { return mPasswordChangeMessage; }
			set
			{
				mPasswordChangeMessage = value;
				OnPropertyChanged("PasswordChangeMessage");
			}
		}

		public Brush PasswordMessageColor
		{
			get { return mPasswordMessageColor; }
			set
			{
				mPasswordMessageColor = value;
				OnPropertyChanged("PasswordMessageColor");
			}
		}

		public Visibility PasswordMessageVisibility
		{
			get { return mPasswordMessageVisibility; }
			set
			{
				mPasswordMessageVisibility = value;
				OnPropertyChanged("PasswordMessageVisibility");
			}
		}

		public ModuleItem SelectedModule { get; set; }

		public ICommand ChangePassPhraseCommand
		{
			get
			{
				if (mChangeCommand == null)
				{
					mChangeCommand = new RelayCommand(ChangePassPhrase, () => CanChangePassPhrase);
				}
				return mChangeCommand;
			}
		}

		public bool CanChangePassPhrase
		{
			get
			{
				// Both new entries must be non-empty and match exactly, compared case-sensitively
				// by ordinal value.
				if (string.IsNullOrEmpty(NewCalPassPhrase) || string.IsNullOrEmpty(NewCalPassPhrase2)) return false;
				if (NewCalPassPhrase.Equals(NewCalPassPhrase2)) return true;
				return false;
			}
		}

		private void ChangePassPhrase()
		{
			try
			{
				// The new passphrase is staged on the driver and takes effect through a settings
				// write authenticated with the old passphrase held in CalPassPhrase.
				mDriver.CalibrationPassphrase = NewCalPassPhrase;
				mDriver.CalibrationWriteSettings(CalPassPhrase);
				PasswordChangeMessage = "Password Changed!";
				PasswordMessageVisibility = Visibility.Visible;
				PasswordMessageColor = Application.Current.TryFindResource("GreenIndicatorBrush") as Brush;
			}
			catch (Exception)
			{
				// Any exception, not only a rejected passphrase, is shown as a wrong old password.
				PasswordChangeMessage = "Incorrect old password";
				PasswordMessageVisibility = Visibility.Visible;
				PasswordMessageColor = Application.Current.TryFindResource("OrangeIndicatorBrush") as Brush;
			}
		}


		public ICommand ApplyCommand
		{
			get
			{
				if (mApplyCommand == null)
				{
					mApplyCommand = new RelayCommand(Apply, () => CanApply);
				}
				return mApplyCommand;
			}
		}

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
				IsBusy = true;
				mDriver.CalibrationInstrumentEnablePeriodicCal = EnablePeriodicCal;
				mDriver.CalibrationInstrumentEnableCalWarnings = EnableInstrumentCalWarnings;
				mDriver.CalibrationInstrumentCalDueReminder = CalDueReminder;
				mDriver.CalibrationInstrumentCalInterval = InstrumentCalInterval;
				//Issue a call to write the settings that calls the driver functions
				//then finalizes them all with a Calibration Settings Write
				mDriver.CalibrationWriteSettings(CalPassPhrase);
				// Status and due date are re-read from the driver after the write, and the four
				// edited values are announced again so bound controls refresh.
				OnPropertyChanged("InstrumentStatus");
				OnPropertyChanged("InstrumentDueDate");
				OnPropertyChanged("EnablePeriodicCal");
				OnPropertyChanged("EnableInstrumentCalWarnings");
				OnPropertyChanged("CalDueReminder");
				OnPropertyChanged("InstrumentCalInterval");
				// Clearing the flag only after the write succeeded disables Apply until the next
				// change.
				mIsDirty = false;

				//Hide the password message region if results are positive
				PasswordMessageVisibility = Visibility.Collapsed;
			}
			catch (Exception)
			{
				// On failure mIsDirty stays true, so Apply remains available for a retry with
				// another passphrase.
				PasswordChangeMessage = "Incorrect password";
				PasswordMessageVisibility = Visibility.Visible;
				PasswordMessageColor = Application.Current.TryFindResource("OrangeIndicatorBrush") as Brush;
			}
			finally
			{
				// IsBusy is reset whether the write succeeded or threw.
				IsBusy = false;
			}
		}

		public ICommand CopyCommand
		{
			get
			{
				if (mCopyCommand == null)
				{
					mCopyCommand = new RelayCommand(DoCopy, () => CanCopy);
				}
				return mCopyCommand;
			}
		}


		public bool CanCopy
		{
			get { return true; }
		}

		public void DoCopy()
		{
			Clipboard.SetText(InstrumentId);
		}


		public ICommand ModuleStatusCommand
		{
			get
			{
				return mModuleStatusCommand ?? (mModuleStatusCommand = new RelayCommandEx(ModuleDetails, CanModuleDetails));
			}
		}

		public bool CanModuleDetails()
		{
			return true;
		}

		public void ModuleDetails(object parameter)
		{
			if (parameter == null) return;
			// The string form of the parameter names the module the module dialog will show.
			mDriver.SelectedCalModule = parameter.ToString();
			var view = new CalibrationModuleOptionsView(mDriver);
			view.Owner = OwnerWindow;
			// ShowDialog blocks until the module dialog closes, so the refresh below sees any
			// changes made in it.
			view.ShowDialog();

			//check to see if any of the module due dates need updating due to changes in the module options
			foreach (var module in mModules)
			{
				// mModules is filled by the first read of Modules; only the item matching the
				// selected module has its due date read again.
				if (module.ModuleName == mDriver.SelectedCalModule)
				{
					module.ModuleDueDate = GetModuleDueDate(module.ModuleName);
				}
			}
		}

		private string GetModuleDueDate(string name)
		{
			try
			{
				// Any exception while reading a due date yields "n/a" instead.
				return mDriver.CalibrationModuleDueDate(name);
			}
			catch
			{
				return "n/a";
			}
		}

		public ReadOnlyCollection<ModuleItem> Modules
		{
			get
			{
				// Built on the first read and reused afterwards; later updates change the items,
				// not the collection.
				if (mModules == null) CreateModulesData();
				return mModules;
			}
		}

		private void CreateModulesData()
		{
			var modList = new List<ModuleItem>();
			foreach (var mod in mDriver.ModuleNames)
			{
				// Every module starts out available, with its due date read from the driver.
				var item = new ModuleItem
				{
					ModuleDueDate = GetModuleDueDate(mod),
					ModuleName = mod,
					ModuleAvailability = true
				};
				modList.Add(item);
			}
			mModules = new ReadOnlyCollection<ModuleItem>(modList);
		}
	}

	/// <summary>
	/// List item wrapper for Modules
	/// </summary>
	public class ModuleItem : System.ComponentModel.INotifyPropertyChanged
	{
		private string mModuleName;
		private string mModuleDueDate;
		private bool mModuleAvailability;

		/// <summary>
		/// Each setter raises PropertyChanged on every assignment, whether or not the value
		/// changed.
		/// </summary>
		public string ModuleName
		{
			get { return mModuleName; }
			set
			{
				mModuleName = value;
				OnPropertyChanged("ModuleName");
			}
		}
		public string ModuleDueDate
		{
			get { return mModuleDueDate; }
			set
			{
				mModuleDueDate = value;
				OnPropertyChanged("ModuleDueDate");
			}
		}
		public bool ModuleAvailability
		{
			get { return mModuleAvailability; }
			set
			{
				mModuleAvailability = value;
				OnPropertyChanged("ModuleAvailability");
			}
		}

		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		private void OnPropertyChanged(string propertyName)
		{
			// The handler is copied to a local so an unsubscribe between the null check and the
			// call cannot leave a null delegate.
			var eh = PropertyChanged;
			if (eh != null) eh(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
		}
	}
}

/*
 * Implements ICalibrationOptionsWrapper with fixed range limits and a few values held in memory.
 * The Min and Max getters return the constants below, which CalibrationOptionsViewModel reads
 * through CalDueReminderMin and the similar properties. The module settings and the selected
 * module name are plain auto-properties that store whatever they are given.
 */
using System;
using System.Collections.Generic;

namespace Agilent.ModularInstruments.Common.Sfp.Dialogs.CalibrationOptions
{
	public class CalibrationOptionsWrapper : ICalibrationOptionsWrapper
	{
		/// <summary>
		/// Limits returned for the instrument due reminder, 1 to 1000, and interval, 1 to 10000;
		/// the module constants below repeat the same values.
		/// </summary>
		protected const int CALIBRATION_DUE_REMINDER_MIN = 1;
		protected const int CALIBRATION_DUE_REMINDER_MAX = 1000;
		protected const int CALIBRATION_INTERVAL_MIN = 1;
		protected const int CALIBRATION_INTERVAL_MAX = 10000;
		protected const int MODULE_CAL_DUE_REMINDER_MIN = 1;
		protected const int MODULE_CAL_DUE_REMINDER_MAX = 1000;
		protected const int MODULE_CAL_INTERVAL_MIN = 1;
		protected const int MODULE_CAL_INTERVAL_MAX = 10000;

		/// <summary>
		/// CalibrationOptionsViewModel.ModuleDetails sets this to the chosen module's name before
		/// it opens the module dialog.
		/// </summary>
		public string SelectedCalModule { get; set; }

		public void CalibrationWriteSettings(string model, string passphrase)
		{
			throw new NotImplementedException();
		}

		public void CalibrationModulePassphrase(string model, string passphrase)
		{
			throw new NotImplementedException();
		}

		public int ModuleDueReminderMin
		{
			get { return MODULE_CAL_DUE_REMINDER_MIN; }
		}

		public int ModuleCalDueReminderMax
		{
			get { return MODULE_CAL_DUE_REMINDER_MAX; }
		}

		/// <summary>
		/// Stored as given; nothing here checks it against the module minimum and maximum.
		/// </summary>
		public int CalibrationModuleCalDueReminder { get; set; }

		public int ModuleCalIntervalMin
		{
			get { return MODULE_CAL_INTERVAL_MIN; }
		}

		public int ModuleCalIntervalMax
		{
			get { return MODULE_CAL_INTERVAL_MAX; }

		}

		public int CalibrationModuleCalInterval { get; set; }
		public bool CalibrationEnableModuleCalWarnings { get; set; }
		public bool CalibrationEnableModulePeriodicCal { get; set; }

		public string CalibrationModuleCalVerifyDate
		{
			get { throw new NotImplementedException(); }
		}

		public string CalibrationModuleCalStatus
		{
			get { throw new NotImplementedException(); }
		}

		public string CalibrationModuleCalDueDate
		{
			get { throw new NotImplementedException(); }
		}

		public string CalibrationInstrumentId
		{
			get { throw new NotImplementedException(); }
		}

		public string CalibrationInstrumentStatus
		{
			get { throw new NotImplementedException(); }
		}

		public string CalibrationInstrumentDueDate
		{
			get { throw new NotImplementedException(); }
		}

		public string CalibrationInstrumentVerifyDate
		{
			get { throw new NotImplementedException(); }
		}

		public bool CalibrationInstrumentEnablePeriodicCal
		{
			get { throw new NotImplementedException(); }
			set { throw new NotImplementedException(); }
		}

		public bool CalibrationInstrumentEnableCalWarnings
		{
			get { throw new NotImplementedException(); }
			set { throw new NotImplementedException(); }
		}

		public int CalibrationInstrumentCalDueReminder
		{
			get
			{
				throw new NotImplementedException();
			}
			set
			{
				throw new NotImplementedException();
			}
		}

		/// <summary>
		/// The body is empty, so the call made by the view model's constructor leaves all values as
		/// they are.
		/// </summary>
		public void CalibrationClearSettings()
		{
			//not implemented
		}

		public int CalibrationInstrumentCalDueReminderMin
		{
			get { return CALIBRATION_DUE_REMINDER_MIN; }
		}

		public int CalibrationInstrumentCalDueReminderMax
		{
			get { return CALIBRATION_DUE_REMINDER_MAX; }
		}

		public int CalibrationInstrumentCalIntervalMin
		{
			get { return CALIBRATION_INTERVAL_MIN; }
		}

		public int CalibrationInstrumentCalIntervalMax
		{
			get { return CALIBRATION_INTERVAL_MAX; }
		}

		public int CalibrationInstrumentCalInterval
		{
			get
			{
				throw new NotImplementedException();
			}
			set
			{
				throw new NotImplementedException();
			}
		}

		public string CalibrationPassphrase
		{
			set
			{
				throw new NotImplementedException();
			}
		}

		public void CalibrationWriteSettings(string passphrase)
		{
			throw new NotImplementedException();
		}

		public string CalibrationModuleDueDate(string name)
		{
			throw new NotImplementedException();
		}

		public List<string> ModuleNames
		{
			get { throw new NotImplementedException(); }
		}
	}
}

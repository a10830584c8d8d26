// Stand-in for the instrument driver, a device these machines lack. It implements the driver
// interfaces of the calibration options dialogs and of the module replacement wizard over
// settings held in memory: setters stage values, CalibrationWriteSettings commits them when given
// the current passphrase, and CalibrationClearSettings drops them.
using System;
using System.Collections.Generic;
using Agilent.ModularInstruments.Common.Sfp.Dialogs.CalibrationOptions;
using Agilent.ModularInstruments.Common.Sfp.Dialogs.HardwareServiceWizard;

namespace InstrumentStandIn
{
    /// <summary>
    /// A simulated instrument with its modules. It reuses the limits of CalibrationOptionsWrapper
    /// and its module values, which stage the settings of the selected module.
    /// </summary>
    public class SimulatedInstrument : CalibrationOptionsWrapper, ICalibrationOptionsWrapper, IHardwareServiceWrapper
    {
        /// <summary>
        /// The calibration settings of the instrument or of one module.
        /// </summary>
        private class CalibrationSettings
        {
            public DateTime CalibrationDate;
            public bool EnablePeriodicCal = true;
            public bool EnableCalWarnings = true;
            public int CalDueReminder = 30;
            public int CalInterval = 365;
            public string Passphrase;
            public string SerialNumber;

            public DateTime DueDate
            {
                get { return CalibrationDate.AddDays(CalInterval); }
            }

            public string Status
            {
                get
                {
                    double daysLeft = (DueDate - DateTime.Today).TotalDays;
                    if (daysLeft < 0)
                    {
                        return "Calibration overdue";
                    }
                    return daysLeft <= CalDueReminder ? "Calibration due soon" : "Calibrated";
                }
            }

            public CalibrationSettings Copy()
            {
                return (CalibrationSettings)MemberwiseClone();
            }
        }

        private readonly string mInstrumentId;
        private CalibrationSettings mInstrument;
        private CalibrationSettings mStagedInstrument;
        private readonly List<string> mModuleNames = new List<string>();
        private readonly Dictionary<string, CalibrationSettings> mModules = new Dictionary<string, CalibrationSettings>();
        private readonly Dictionary<string, string> mStagedModulePassphrases = new Dictionary<string, string>();

        public SimulatedInstrument(string instrumentId, DateTime calibrationDate, string passphrase)
        {
            mInstrumentId = instrumentId;
            mInstrument = new CalibrationSettings { CalibrationDate = calibrationDate, Passphrase = passphrase };
            CalibrationClearSettings();
        }

        /// <summary>
        /// Adds a module with the instrument's passphrase and the default settings.
        /// </summary>
        public void AddModule(string name, string serialNumber, DateTime calibrationDate)
        {
            mModuleNames.Add(name);
            mModules[name] = new CalibrationSettings { CalibrationDate = calibrationDate, Passphrase = mInstrument.Passphrase, SerialNumber = serialNumber };
        }

        #region Instrument

        public new string CalibrationInstrumentId { get { return mInstrumentId; } }

        public new string CalibrationInstrumentStatus { get { return mInstrument.Status; } }

        public new string CalibrationInstrumentDueDate { get { return mInstrument.DueDate.ToShortDateString(); } }

        public new string CalibrationInstrumentVerifyDate { get { return mInstrument.CalibrationDate.ToShortDateString(); } }

        public new bool CalibrationInstrumentEnablePeriodicCal
        {
            get { return mStagedInstrument.EnablePeriodicCal; }
            set { mStagedInstrument.EnablePeriodicCal = value; }
        }

        public new bool CalibrationInstrumentEnableCalWarnings
        {
            get { return mStagedInstrument.EnableCalWarnings; }
            set { mStagedInstrument.EnableCalWarnings = value; }
        }

        public new int CalibrationInstrumentCalDueReminder
        {
            get { return mStagedInstrument.CalDueReminder; }
            set { mStagedInstrument.CalDueReminder = value; }
        }

        public new int CalibrationInstrumentCalInterval
        {
            get { return mStagedInstrument.CalInterval; }
            set { mStagedInstrument.CalInterval = value; }
        }

        public new string CalibrationPassphrase
        {
            set { mStagedInstrument.Passphrase = value; }
        }

        public new void CalibrationWriteSettings(string passphrase)
        {
            CheckPassphrase(mInstrument, passphrase);
            mInstrument = mStagedInstrument.Copy();
        }

        /// <summary>
        /// Drops the staged values: the instrument's, and those of the selected module, which are
        /// read again from the module.
        /// </summary>
        public new void CalibrationClearSettings()
        {
            mStagedInstrument = mInstrument.Copy();
            mStagedModulePassphrases.Clear();
            CalibrationSettings module;
            if (SelectedCalModule != null && mModules.TryGetValue(SelectedCalModule, out module))
            {
                CalibrationEnableModulePeriodicCal = module.EnablePeriodicCal;
                CalibrationEnableModuleCalWarnings = module.EnableCalWarnings;
                CalibrationModuleCalDueReminder = module.CalDueReminder;
                CalibrationModuleCalInterval = module.CalInterval;
            }
        }

        #endregion

        #region Modules

        public new List<string> ModuleNames { get { return new List<string>(mModuleNames); } }

        /// <summary>
        /// Throws KeyNotFoundException for a module the instrument does not hold.
        /// </summary>
        public new string CalibrationModuleDueDate(string name)
        {
            return mModules[name].DueDate.ToShortDateString();
        }

        public new string CalibrationModuleCalStatus { get { return mModules[SelectedCalModule].Status; } }

        public new string CalibrationModuleCalDueDate { get { return CalibrationModuleDueDate(SelectedCalModule); } }

        public new string CalibrationModuleCalVerifyDate { get { return mModules[SelectedCalModule].CalibrationDate.ToShortDateString(); } }

        public new void CalibrationModulePassphrase(string model, string passphrase)
        {
            mStagedModulePassphrases[model] = passphrase;
        }

        /// <summary>
        /// Commits the staged values of the selected module, and a staged passphrase of the module.
        /// </summary>
        public new void CalibrationWriteSettings(string model, string passphrase)
        {
            CalibrationSettings module = mModules[model];
            CheckPassphrase(module, passphrase);
            module.EnablePeriodicCal = CalibrationEnableModulePeriodicCal;
            module.EnableCalWarnings = CalibrationEnableModuleCalWarnings;
            module.CalDueReminder = CalibrationModuleCalDueReminder;
            module.CalInterval = CalibrationModuleCalInterval;
            string newPassphrase;
            if (mStagedModulePassphrases.TryGetValue(model, out newPassphrase))
            {
                module.Passphrase = newPassphrase;
                mStagedModulePassphrases.Remove(model);
            }
        }

        #endregion

        #region IHardwareServiceWrapper

        /// <summary>
        /// Succeeds only for a module of the instrument whose serial number is oldSerialNumber.
        /// </summary>
        public bool WriteSerialNumber(string moduleNumber, string newSerialNumber, string oldSerialNumber)
        {
            CalibrationSettings module;
            if (!mModules.TryGetValue(moduleNumber, out module) || module.SerialNumber != oldSerialNumber)
            {
                return false;
            }
            module.SerialNumber = newSerialNumber;
            return true;
        }

        #endregion

        /// <summary>
        /// No passphrase given counts as the empty one.
        /// </summary>
        private static void CheckPassphrase(CalibrationSettings settings, string passphrase)
        {
            if ((passphrase ?? String.Empty) != settings.Passphrase)
            {
                throw new UnauthorizedAccessException("Incorrect passphrase");
            }
        }
    }
}

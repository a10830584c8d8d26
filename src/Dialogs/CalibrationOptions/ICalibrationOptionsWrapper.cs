using System.Collections.Generic;

namespace Agilent.ModularInstruments.Common.Sfp.Dialogs.CalibrationOptions
{
    /// <summary>
    /// The instrument driver's calibration settings as the calibration options dialogs use them.
    /// Setters stage a value; CalibrationWriteSettings commits the staged values with the current
    /// passphrase and CalibrationClearSettings drops them.
    /// </summary>
    public interface ICalibrationOptionsWrapper
    {
        #region Instrument

        string CalibrationInstrumentId { get; }
        string CalibrationInstrumentStatus { get; }
        string CalibrationInstrumentDueDate { get; }
        string CalibrationInstrumentVerifyDate { get; }
        bool CalibrationInstrumentEnablePeriodicCal { get; set; }
        bool CalibrationInstrumentEnableCalWarnings { get; set; }
        int CalibrationInstrumentCalDueReminder { get; set; }
        int CalibrationInstrumentCalDueReminderMin { get; }
        int CalibrationInstrumentCalDueReminderMax { get; }
        int CalibrationInstrumentCalInterval { get; set; }
        int CalibrationInstrumentCalIntervalMin { get; }
        int CalibrationInstrumentCalIntervalMax { get; }

        /// <summary>
        /// Stages a new instrument passphrase, committed by the next CalibrationWriteSettings.
        /// </summary>
        string CalibrationPassphrase { set; }

        void CalibrationWriteSettings(string passphrase);

        void CalibrationClearSettings();

        #endregion

        #region Modules

        List<string> ModuleNames { get; }

        /// <summary>
        /// The module that the module settings below refer to.
        /// </summary>
        string SelectedCalModule { get; set; }

        string CalibrationModuleDueDate(string name);
        string CalibrationModuleCalStatus { get; }
        string CalibrationModuleCalDueDate { get; }
        string CalibrationModuleCalVerifyDate { get; }
        bool CalibrationEnableModulePeriodicCal { get; set; }
        bool CalibrationEnableModuleCalWarnings { get; set; }
        int CalibrationModuleCalDueReminder { get; set; }
        int ModuleDueReminderMin { get; }
        int ModuleCalDueReminderMax { get; }
        int CalibrationModuleCalInterval { get; set; }
        int ModuleCalIntervalMin { get; }
        int ModuleCalIntervalMax { get; }

        void CalibrationModulePassphrase(string model, string passphrase);

        void CalibrationWriteSettings(string model, string passphrase);

        #endregion
    }
}

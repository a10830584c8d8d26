/*
 * Builds a simulated instrument with three modules and opens the library's calibration options
 * dialog, module replacement wizard and connection dialogs on it. The constructor fills the
 * instrument's modules and the wizard's module list in one loop, so their names and serial numbers
 * match. Each button hands this shared state to a modal dialog that this window owns.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Agilent.ModularInstruments.Common.Sfp;
using Agilent.ModularInstruments.Common.Sfp.Dialogs.CalibrationOptions;
using Agilent.ModularInstruments.Common.Sfp.Dialogs.HardwareServiceWizard.Models;
using Agilent.ModularInstruments.Common.Sfp.Dialogs.HardwareServiceWizard.Views;
using Agilent.ModularInstruments.Common.Sfp.Ivi;
using InstrumentStandIn;

namespace Example
{
    /// <summary>
    /// Shows the library's controls and opens its dialogs on the simulated instrument.
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// The instrument and every module added to it get this passphrase, and
        /// CalibrationWriteSettings throws UnauthorizedAccessException for any other.
        /// </summary>
        private const string PASSPHRASE = "cal";
        /// <summary>
        /// A multiplier of 1.0 shows the interval as a plain count of days.
        /// </summary>
        private static readonly UnitMultiplier UNIT_DAY = new UnitMultiplier("Days", 1.0);

        /// <summary>
        /// Calibrated 340 days ago with the default 365-day interval, it is due in 25 days, within
        /// the 30-day reminder, so it starts as "Calibration due soon".
        /// </summary>
        private readonly SimulatedInstrument mInstrument = new SimulatedInstrument("SIM-0001", DateTime.Today.AddDays(-340), PASSPHRASE);
        private readonly List<ModuleItemInfo> mModules = new List<ModuleItemInfo>();

        public MainWindow()
        {
            InitializeComponent();
            IntervalEntry.UnitList = new List<UnitMultiplier> { UNIT_DAY };
            IntervalEntry.DisplayUnits = UNIT_DAY;

            foreach (int i in new[] { 1, 2, 3 })
            {
                // Module i was calibrated 100·i days ago, so modules 1 to 3 are due in 265, 165
                // and 65 days and show "Calibrated".
                mInstrument.AddModule("Module" + i, "AB0000000" + i, DateTime.Today.AddDays(-100 * i));
                // The name and serial number match the module added above, so WriteSerialNumber's
                // old-serial check can pass.
                mModules.Add(new ModuleItemInfo
                {
                    ModuleName = "Module" + i,
                    SerialNumber = "AB0000000" + i,
                    ManufacturingNumber = "MN-00" + i,
                    HostIdentifier = "PC-HOST,MACHINE-" + i,
                    LicenseUpdate = i != 2
                });
            }
            Messages.ShowMessage(string.Format("The simulated instrument's calibration passphrase is \"{0}\".", PASSPHRASE));
        }

        private void CalibrationOptionsClick(object sender, RoutedEventArgs e)
        {
            new CalibrationOptionsView(mInstrument) { Owner = this }.ShowDialog();
        }

        private void ReplaceModuleClick(object sender, RoutedEventArgs e)
        {
            new CoreReplacementWizardDialog(mInstrument, mModules) { Owner = this }.ShowDialog();
        }

        private void OpenConnectionClick(object sender, RoutedEventArgs e)
        {
            var dialog = new OpenLogicalNameDialog(new AgilentIviConfigStore()) { Owner = this };
            // ShowDialog returns a nullable bool, so only true reports a name; false or null does
            // nothing.
            if (dialog.ShowDialog() == true)
            {
                Messages.ShowMessage("Opening " + dialog.LogicalName);
            }
        }

        private void DeleteConnectionClick(object sender, RoutedEventArgs e)
        {
            var dialog = new DeleteLogicalNameDialog(new AgilentIviConfigStore()) { Owner = this };
            if (dialog.ShowDialog() == true)
            {
                Messages.ShowMessage("Deleting " + dialog.LogicalName);
            }
        }
    }
}

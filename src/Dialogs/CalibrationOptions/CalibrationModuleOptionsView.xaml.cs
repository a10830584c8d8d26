/*
 * Builds the calibration options dialog. It creates the view model from the given driver wrapper
 * and sets it as the DataContext, then sets up the due-reminder and interval entries to show three
 * digits, with days as their only unit.
 */
using System.Collections.Generic;
using System.Windows;

namespace Agilent.ModularInstruments.Common.Sfp.Dialogs.CalibrationOptions
{
    /// <summary>
    /// Interaction logic for CalibrationModuleOptionsView.xaml
    /// </summary>
    public partial class CalibrationModuleOptionsView : BaseDialog
    {
        /// <summary>
        /// One shared unit instance serves as both the only list entry and the display unit of both
        /// entries.
        /// </summary>
        public static readonly UnitMultiplier UNIT_DAY = new UnitMultiplier("Days", 1.0);
      
        public CalibrationModuleOptionsView(ICalibrationOptionsWrapper driver)
        {
            // Runs first so the named entry controls exist before their properties are set.
            InitializeComponent();
            var vm = new CalibrationModuleOptionsVm(driver);
            DataContext = vm;

            CalDueReminderEntry.Digits = 3;
            CalDueReminderEntry.FieldName = "Due";
            CalDueReminderEntry.UnitList = new List<UnitMultiplier>() { UNIT_DAY };
            CalDueReminderEntry.DisplayUnits = UNIT_DAY;
            InstrumentCalIntervalEntry.Digits = 3;
            InstrumentCalIntervalEntry.FieldName = "Days";
            InstrumentCalIntervalEntry.UnitList = new List<UnitMultiplier>() { UNIT_DAY };
            InstrumentCalIntervalEntry.DisplayUnits = UNIT_DAY;

        }
    }
}

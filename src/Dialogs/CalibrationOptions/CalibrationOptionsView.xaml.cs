/*
 * Hosts the calibration options dialog, creating its view model from a driver wrapper and setting
 * both day-count entries to three digits with a single Days unit.
 */
using System.Collections.Generic;

namespace Agilent.ModularInstruments.Common.Sfp.Dialogs.CalibrationOptions
{
	/// <summary>
	/// Interaction logic for CalibrationOptionsView.xaml
	/// </summary>
	public partial class CalibrationOptionsView : BaseDialog
	{
		/// <summary>
		/// A multiplier of 1.0 means entered values are kept as plain day counts.
		/// </summary>
		public static readonly UnitMultiplier UNIT_DAY = new UnitMultiplier("Days", 1.0);

		public CalibrationOptionsView()
		{
			InitializeComponent();
		}

		public CalibrationOptionsView(ICalibrationOptionsWrapper driver)
		{
			// The DataContext is set before InitializeComponent, so bindings created while the
			// XAML loads already find the view model.
			var viewModel = new CalibrationOptionsViewModel(driver, Dispatcher);
			this.DataContext = viewModel;

			InitializeComponent();

			//initialize two NumericEntry's
			CalDueReminderEntry.Digits = 3;
			CalDueReminderEntry.FieldName = "Due";
			CalDueReminderEntry.UnitList = new List<UnitMultiplier> { UNIT_DAY };
			CalDueReminderEntry.DisplayUnits = UNIT_DAY;

			InstrumentCalIntervalEntry.Digits = 3;
			InstrumentCalIntervalEntry.FieldName = "Days";
			InstrumentCalIntervalEntry.UnitList = new List<UnitMultiplier> { UNIT_DAY };
			InstrumentCalIntervalEntry.DisplayUnits = UNIT_DAY;

			// The view model uses this window as owner of the module dialog it opens.
			viewModel.OwnerWindow = this;
		}
	}
}

/*
 * Drives the module replacement wizard through its Next, Back and Cancel commands and the
 * properties of whichever page is current, as its dialog would. Every test starts from a fresh
 * wizard on the select-module page. The instrument and the module list describe three modules, and
 * Module2 is the only one without a license update. The helpers cast CurrentPage to the page type
 * that step expects, so they must be called in page order. Results are read from CoreReplData,
 * which carries the status message and the chosen module's numbers across pages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Agilent.ModularInstruments.Common.Sfp.Dialogs.HardwareServiceWizard.Models;
using Agilent.ModularInstruments.Common.Sfp.Dialogs.HardwareServiceWizard.ViewModels;
using InstrumentStandIn;
using Xunit;

namespace Sfp.Tests
{
    /// <summary>
    /// The module replacement wizard driven through its commands, as its dialog drives it.
    /// </summary>
    public class ReplacementWizardTests
    {
        private const string VALID_SERIAL = "AB12345678";

        private readonly ReplacementWizardVm mWizard;

        /// <summary>
        /// xUnit builds a new instance for each test, so no test sees another test's choices or
        /// page position.
        /// </summary>
        public ReplacementWizardTests()
        {
            var instrument = new SimulatedInstrument("INSTR-1", DateTime.Today, "cal");
            var modules = new List<ModuleItemInfo>();
            // For i = 3 this gives the name "Module3", the serial "XY00000003", the manufacturing
            // number "MN3" and the host identifier "PC3,M3".
            foreach (int i in new[] { 1, 2, 3 })
            {
                instrument.AddModule("Module" + i, "XY0000000" + i, DateTime.Today);
                modules.Add(new ModuleItemInfo
                {
                    ModuleName = "Module" + i,
                    SerialNumber = "XY0000000" + i,
                    ManufacturingNumber = "MN" + i,
                    HostIdentifier = "PC" + i + ",M" + i,
                    LicenseUpdate = i != 2
                });
            }
            mWizard = new ReplacementWizardVm(instrument, modules);
        }

        private void Next()
        {
            mWizard.MoveNextCommand.Execute(null);
        }

        private void Back()
        {
            mWizard.MovePreviousCommand.Execute(null);
        }

        private void ChooseModule(string name)
        {
            // The cast throws if the wizard is not on the select-module page, so a test that calls
            // this at the wrong step fails at once.
            var page = (SelectModuleViewModel)mWizard.CurrentPage;
            // Single throws unless exactly one listed module has the name; Module2 can only be
            // chosen after ShowAllModels is set.
            page.SelectedModule = page.ModulesList.Single(module => module.ModuleName == name);
        }

        private void EnterSerial(string serialNumber, string reSerialNumber)
        {
            var page = (SerialNumViewModel)mWizard.CurrentPage;
            page.SerialNumber = serialNumber;
            page.ReSerialNumber = reSerialNumber;
        }

        /// <summary>
        /// Leaves the wizard on the redeem page, with Module1 chosen and VALID_SERIAL entered
        /// twice.
        /// </summary>
        private void ReachRedeemPageWithModule1()
        {
            ChooseModule("Module1");
            Next();
            EnterSerial(VALID_SERIAL, VALID_SERIAL);
            Next();
        }

        [Fact]
        public void NextRefusesWithNoModuleChosen()
        {
            // Executing Next while CanExecute is false must leave the page unchanged, and Back is
            // refused on the first page.
            Assert.False(mWizard.MoveNextCommand.CanExecute(null));
            Next();
            Assert.IsType<SelectModuleViewModel>(mWizard.CurrentPage);
            Assert.False(mWizard.MovePreviousCommand.CanExecute(null));
        }

        [Fact]
        public void ModuleListHoldsLicenseUpdateModulesUnlessShowAll()
        {
            var page = (SelectModuleViewModel)mWizard.CurrentPage;
            Assert.Equal(new[] { "Module1", "Module3" }, page.ModulesList.Select(m => m.ModuleName));

            page.ShowAllModels = true;
            Assert.Equal(new[] { "Module1", "Module2", "Module3" }, page.ModulesList.Select(m => m.ModuleName));
        }

        /// <summary>
        /// Each case leaves the wizard on the serial page with its own message: a repeat that
        /// differs, a lower-case prefix, or a missing first entry. The messages are compared
        /// character for character.
        /// </summary>
        [Theory]
        [InlineData(VALID_SERIAL, "AB12345679", "Serial numbers did not match")]
        [InlineData("ab12345678", "ab12345678", "Serial #  should be in 'XX12345678' format.")]
        [InlineData(null, VALID_SERIAL, "Serial number cannot be empty")]
        public void SerialPageRefusesBadSerials(string serialNumber, string reSerialNumber, string message)
        {
            ChooseModule("Module1");
            Next();
            EnterSerial(serialNumber, reSerialNumber);

            Next();

            Assert.IsType<SerialNumViewModel>(mWizard.CurrentPage);
            Assert.Equal(message, mWizard.CoreReplData.StatusMessage);
        }

        [Fact]
        public void ValidSerialMovesOnWithTheModulesNumbers()
        {
            ChooseModule("Module3");
            Next();
            // Moving to the serial page reports the chosen module in the status message.
            Assert.Equal("Selected Module: Module3", mWizard.CoreReplData.StatusMessage);
            EnterSerial(VALID_SERIAL, VALID_SERIAL);

            Next();

            var redeem = Assert.IsType<RedeemViewModel>(mWizard.CurrentPage);
            // The old serial number and the manufacturing number come from the module list entry
            // for Module3, not from what was typed.
            Assert.Equal("XY00000003", mWizard.CoreReplData.OldSerialNumber);
            Assert.Equal("MN3", mWizard.CoreReplData.ManufacturingNumber);
            Assert.Equal("Module3", redeem.ModuleNumber);
            Assert.Equal(VALID_SERIAL, redeem.NewSerialNumber);
            // The host identifier "PC3,M3" splits into its PC and machine parts.
            Assert.Equal("PC3", redeem.HostIdPcPart);
            Assert.Equal("M3", redeem.HostIdMachinePart);
        }

        [Fact]
        public void BackThenNextKeepsTheChoice()
        {
            ReachRedeemPageWithModule1();

            Back();
            Back();
            // Two steps back from the redeem page return to the very same first page object.
            Assert.Same(mWizard.Pages[0], mWizard.CurrentPage);
            Next();

            // Moving forward again keeps both the chosen module and the serial number typed
            // before.
            var page = Assert.IsType<SerialNumViewModel>(mWizard.CurrentPage);
            Assert.Equal("Module1", mWizard.CoreReplData.ModuleNumber);
            Assert.Equal(VALID_SERIAL, page.SerialNumber);
        }

        [Fact]
        public void ChoosingAnotherModuleClearsTheSerials()
        {
            ReachRedeemPageWithModule1();
            Back();
            Back();

            ChooseModule("Module3");
            Next();

            var page = Assert.IsType<SerialNumViewModel>(mWizard.CurrentPage);
            Assert.Equal("Module3", mWizard.CoreReplData.ModuleNumber);
            // After the module changes, both serial fields are reset to empty strings, not null.
            Assert.Equal(string.Empty, page.SerialNumber);
            Assert.Equal(string.Empty, page.ReSerialNumber);
        }

        [Fact]
        public void WritePageRefusesNextBeforeAWrite()
        {
            ReachRedeemPageWithModule1();
            // The redeem page is followed by one more page before the write page, so two more Next
            // calls are needed.
            Next();
            Next();

            var page = Assert.IsType<WriteSerialViewModel>(mWizard.CurrentPage);
            Assert.True(mWizard.IsOnLastPage);
            Assert.Equal("XY00000001", page.OldSerialNumber);
            Assert.True(page.WriteCommand.CanExecute(null));
            // With no write done yet, Next is refused on the last page while Write and Cancel stay
            // available.
            Assert.False(mWizard.MoveNextCommand.CanExecute(null));
            Assert.True(mWizard.CancelCommand.CanExecute(null));
        }

        [Fact]
        public void CancelAsksToClose()
        {
            bool closed = false;
            mWizard.RequestClose += (sender, e) => closed = true;

            mWizard.CancelCommand.Execute(null);

            Assert.True(closed);
            // Cancel both raises RequestClose and drops the shared replacement data.
            Assert.Null(mWizard.CoreReplData);
        }
    }
}

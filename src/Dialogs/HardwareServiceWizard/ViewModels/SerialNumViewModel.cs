using System;
using System.Text.RegularExpressions;

using Agilent.ModularInstruments.Common.Sfp.Dialogs.HardwareServiceWizard.Models;

namespace Agilent.ModularInstruments.Common.Sfp.Dialogs.HardwareServiceWizard.ViewModels
{
    /// <summary>
    /// ViewModel for the serial number page
    /// DataContext for SerialNumView
    /// </summary>
    public class SerialNumViewModel : WizardPageViewModelBase
    {
        // Gets a reference to the CoreReplModel Data Model 
        private readonly CoreReplModel mCoreReplModel = null;

        #region constructor
        public SerialNumViewModel(CoreReplModel coreRepl):
            base(coreRepl)
        {
            mCoreReplModel = coreRepl;
        }
        #endregion
        #region properties
        // For XAML Layer
        public string SerialNumber 
        {
            // Reads and writes go straight to the shared model, so the value survives leaving the
            // page and coming back.
            get{return mCoreReplModel.NewSerialNumber;}

            set
            {
                // Pushes the content of the set method to the data model
                mCoreReplModel.NewSerialNumber = value;

                // Any edit to either field clears IsLicenseInstalled. A serial restored from the
                // module then no longer counts as installed once it has been changed.
                OnPropertyChanged("SerialNumber");

                // Ensures that IsLicenseInstalled is set to false if a new license
                // is entered
                mCoreReplModel.IsLicenseInstalled = false;
            }
        }
        /// <summary>
        /// Used for verifying that the serial number wasn't mistyped
        /// </summary>
        public string ReSerialNumber 
        {
            get{return mCoreReplModel.ReSerialNumber;}
            set
            {
                mCoreReplModel.ReSerialNumber = value;
                OnPropertyChanged("ReSerialNumber");
                mCoreReplModel.IsLicenseInstalled = false;
            }
        }


        // For XAML Layer
        public override string DisplayName { get { return "Serial Number"; } }

        // For XAML Layer
        public override string PageHeaderDisplayName { get { return "Enter the Serial Number"; } }
        #endregion

        #region IsValidSerialNumber
        /// <summary>
        /// Used to determine if the serial number is valid or not and if that the correct
        /// length has been inputted
        /// </summary>
        /// <param name="input">The value that will be set when the user enteres serial #</param>
        private static bool IsValidSerialNumber(string input)
        {
            // Format is 2 letters followed by 8 digits
            string boards = @"^\w{2}\d{8}$";

            // Format is 8 digits
            string digitMatcher = @"(.*[0-9]){8}";

            // Format is 2 letters
            string letterMatcher = @"(.*[A-Z]){2}";


            // Evaluates whether the input is exclusively 2 letters at the start followed
            // by exactly 8 digits
            bool check = Regex.IsMatch(input, boards);

            
            // These two checks narrow the anchored pattern, because \w and \d also accept
            // lowercase letters, underscores and non-ASCII digits. The last eight characters must
            // be digits, so the two uppercase letters can only be the first two characters. For
            // example, "AB12345678" passes, while "ab12345678" and "A_12345678" fail.
            bool contains = Regex.IsMatch(input, digitMatcher);
            contains &= Regex.IsMatch(input, letterMatcher);

            // returns true if both pieces are satisfied
            return (check && contains);
        }
        #endregion

        #region IsValid
        /// <summary>
        /// Determines if the data validation on this page has been completed or not
        /// </summary>
        /// <returns>Returns true if valid; false otherwise</returns>
        internal override bool IsValid()
        {
            // The user has tabbed to this page or clicked a button to go back to this page
            mCoreReplModel.IsBacktoSelectPage = true;
            // Reaching this check marks that the serial page has been evaluated, and the select
            // page restores its choice from that mark. Regex.IsMatch throws on null, so null is
            // handled here first. An empty string is not caught here and fails the format check
            // instead.
            if (SerialNumber is null || ReSerialNumber is null)
            {
                mCoreReplModel.StatusMessage
                    = "Serial number cannot be empty";
                return false;
            }
            
            // Executes if both serial #s are legal and match
            if (IsValidSerialNumber(SerialNumber) is true && IsValidSerialNumber(ReSerialNumber) is true)
            {
                // Equals is ordinal and case-sensitive.
                if (ReSerialNumber.Equals(SerialNumber) is true)
                {
                    mCoreReplModel.NewSerialNumber = SerialNumber;
                    mCoreReplModel.ReSerialNumber = ReSerialNumber;
                    // This needs a module already selected in the model. The select page stores it
                    // before Next can leave that page.
                    mCoreReplModel.OldSerialNumber = mCoreReplModel.SelectedModule.SerialNumber;
                    mCoreReplModel.ManufacturingNumber = mCoreReplModel.SelectedModule.ManufacturingNumber;
                    mCoreReplModel.StatusMessage
                        = String.Format("Serial Number Entered: {0}", SerialNumber);
                    return true;
                }
                else 
                    mCoreReplModel.StatusMessage 
                        = "Serial numbers did not match";
            }
            else if (!IsValidSerialNumber(SerialNumber) || !IsValidSerialNumber(ReSerialNumber))
                mCoreReplModel.StatusMessage
                    = "Serial #  should be in 'XX12345678' format.";
            
            return false;
        }
        #endregion
    }
}

/*
 * Sets up the shared logical-name dialog to pick an existing IVI configuration store entry to
 * open, with an Open button and a read-only description.
 */
using System.Linq;

namespace Agilent.ModularInstruments.Common.Sfp.Ivi {
    public class OpenLogicalNameDialog : LogicalNameDialog {
        
        public OpenLogicalNameDialog(AgilentIviConfigStore configStore)
            : this(configStore
            , "Open Instrument Connection"
            , "Select the name of the Instrument Connection to open from the IVI Configuration Store." ) {

         
        }

        /// <summary>
        /// The one-argument constructor passes its default title and prompt here.
        /// </summary>
        public OpenLogicalNameDialog(AgilentIviConfigStore configStore, string title, string prompt )
            : base( configStore ) {
            Title = title;
            OkButton.Content = "Open";
            InstructionsTextBlock.Text = prompt;
            DescriptionTextBox.IsReadOnly = true;

            // No new logical names may be added
            LogicalNameComboBox.IsEditable = false;
        }
      
    }
}

/*
 * Sets up the shared logical-name dialog to delete an entry from the IVI configuration store. The
 * user can only pick an existing name, the description is read-only, and pressing Delete first
 * asks for confirmation.
 */
using Agilent.ModularInstruments.Sfp.Ui.Util;
using System.Linq;

namespace Agilent.ModularInstruments.Common.Sfp.Ivi {
    public class DeleteLogicalNameDialog : LogicalNameDialog  {
        
      public DeleteLogicalNameDialog(AgilentIviConfigStore configStore )
         : this(configStore
         , "Delete Instrument Connection"
         , "Select the name of the Instrument Connection to delete from the IVI Configuration Store."  ) {
      }

      public DeleteLogicalNameDialog(AgilentIviConfigStore configStore, string title, string prompt )
         : base( configStore ) {
         Title = title;
         OkButton.Content = "Delete";
         InstructionsTextBlock.Text = prompt;
         DescriptionTextBox.IsReadOnly = true;
            
        // no new names may be added
         LogicalNameComboBox.IsEditable = false; 
         
      }

 


      /// <summary>
      /// Shows a Yes/No message naming the selected entry. It returns true only when the message
      /// box reports OK; any other result cancels the delete.
      /// </summary>
      protected override bool Confirm() {
         string prompt = string.Format("Are you sure you want to delete '{0}'?", LogicalName);
         return InfoMessage.CloseAction.OK == InfoMessage.ShowMessage("Confirm Delete", prompt, InfoMessage.ButtonType.YesNo, this);        
      }
   }
}

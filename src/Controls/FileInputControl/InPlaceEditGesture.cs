using System;
using System.Windows;
using System.Windows.Input;

namespace Agilent.ModularInstruments.Common.Sfp.Controls.FileInputControl
{
    /// <summary>
    /// Runs an action when the left mouse button is clicked on an element, such as to begin
    /// editing the text that the element shows.
    /// </summary>
    public class InPlaceEditGesture
    {
        private readonly Action mAction;

        public InPlaceEditGesture(UIElement element, Action action)
        {
            mAction = action;
            element.MouseLeftButtonUp += ElementMouseLeftButtonUp;
        }

        private void ElementMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            mAction();
            e.Handled = true;
        }
    }
}

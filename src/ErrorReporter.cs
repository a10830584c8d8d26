using System;
using System.Windows;

namespace Agilent.ModularInstruments.Common.Sfp
{
    /// <summary>
    /// Tells the user of an error and keeps its details in the trace output.
    /// </summary>
    public static class ErrorReporter
    {
        public static void ReportError(string message, Exception error)
        {
            Debug.PrintException(error);
            MessageBox.Show(message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
        }
    }
}

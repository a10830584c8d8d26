using System;
using System.Diagnostics;

namespace Agilent.ModularInstruments.Common.Sfp
{
    /// <summary>
    /// Diagnostic output of the library.
    /// </summary>
    public static class Debug
    {
        /// <summary>
        /// Writes the exception, with its stack trace, to the trace output.
        /// </summary>
        public static void PrintException(Exception exception)
        {
            Trace.WriteLine(exception.ToString());
        }
    }
}

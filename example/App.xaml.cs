using System;
using System.IO;
using System.Windows;
using IviConfigServer;

namespace Example
{
    /// <summary>
    /// A host application of the library. Unless IVI_CONFIG_STORE names a store file, the
    /// connection dialogs read the one shipped beside the program.
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            if (Environment.GetEnvironmentVariable(IviConfigStore.STORE_VARIABLE) == null)
            {
                Environment.SetEnvironmentVariable(IviConfigStore.STORE_VARIABLE, Path.Combine(AppContext.BaseDirectory, "ConfigStore.xml"));
            }
            base.OnStartup(e);
        }
    }
}

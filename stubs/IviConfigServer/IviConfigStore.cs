// Stand-in for the IVI configuration server, the shared components that keep the IVI
// configuration store, which these machines lack. It reads the logical names and their
// descriptions from an XML store file whose path the IVI_CONFIG_STORE environment variable gives:
//   <IviConfigStore>
//     <LogicalName Name="MyScope" Description="Oscilloscope on the bench" />
//   </IviConfigStore>
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace IviConfigServer
{
    /// <summary>
    /// The logical names of an IVI configuration store file.
    /// </summary>
    public class IviConfigStore
    {
        public const string STORE_VARIABLE = "IVI_CONFIG_STORE";

        private readonly List<IviLogicalName> mLogicalNames = new List<IviLogicalName>();

        /// <summary>
        /// The store file that the IVI_CONFIG_STORE environment variable names.
        /// </summary>
        public static string DefaultLocation
        {
            get { return Environment.GetEnvironmentVariable(STORE_VARIABLE); }
        }

        public IList<IviLogicalName> LogicalNames
        {
            get { return mLogicalNames; }
        }

        /// <summary>
        /// Reads the logical names of the store file at path, in the order they stand there.
        /// </summary>
        public void Load(string path)
        {
            XDocument store = XDocument.Load(path);
            foreach (XElement element in store.Root.Elements("LogicalName"))
            {
                mLogicalNames.Add(new IviLogicalName((string)element.Attribute("Name"), (string)element.Attribute("Description") ?? ""));
            }
        }
    }

    /// <summary>
    /// One logical name of the store and its description.
    /// </summary>
    public class IviLogicalName
    {
        public IviLogicalName(string name, string description)
        {
            Name = name;
            Description = description;
        }

        public string Name { get; private set; }

        public string Description { get; private set; }
    }
}

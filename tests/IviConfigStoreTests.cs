/*
 * Checks that the config-store wrapper lists the logical names of a store file in file order,
 * gives each one's description, and lists none when the root holds no LogicalName elements. Each
 * test writes its own store text through OpenStore, which points IVI_CONFIG_STORE at a temporary
 * file before the wrapper is built.
 */
using System;
using System.IO;
using Agilent.ModularInstruments.Common.Sfp.Ivi;
using IviConfigServer;
using Xunit;

namespace Sfp.Tests
{
    /// <summary>
    /// The config-store wrapper that the connection dialogs list, over store files the tests write.
    /// </summary>
    public class IviConfigStoreTests
    {
        private static AgilentIviConfigStore OpenStore(string content)
        {
            // The file is deleted in the finally block before any assertion runs, so these tests
            // only pass if the wrapper reads the whole store while it is being constructed.
            string path = Path.GetTempFileName();
            File.WriteAllText(path, content);
            // The variable is set for the whole process and is not restored, so the last test to
            // run leaves it pointing at a deleted file.
            Environment.SetEnvironmentVariable(IviConfigStore.STORE_VARIABLE, path);
            try
            {
                return new AgilentIviConfigStore();
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void LogicalNamesAndDescriptionsComeBackAsWritten()
        {
            AgilentIviConfigStore store = OpenStore(
                "<IviConfigStore>" +
                "<LogicalName Name=\"Scope1\" Description=\"Oscilloscope on the bench\" />" +
                "<LogicalName Name=\"Dmm\" Description=\"Multimeter\" />" +
                "</IviConfigStore>");

            // The expected order is the order of the elements in the file, so "Scope1" comes
            // before "Dmm".
            Assert.Equal(new[] { "Scope1", "Dmm" }, store.LogicalNames);
            Assert.Equal("Oscilloscope on the bench", store.GetDescription("Scope1"));
            Assert.Equal("Multimeter", store.GetDescription("Dmm"));
        }

        [Fact]
        public void StoreWithoutLogicalNamesGivesNone()
        {
            AgilentIviConfigStore store = OpenStore("<IviConfigStore />");

            Assert.Empty(store.LogicalNames);
        }
    }
}

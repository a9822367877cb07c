/*
 * Checks that GramLocSettings values survive a round trip through an ini file: a fresh instance
 * reads defaults from a path with no file, changed values are written, and a second instance reads
 * them back.
 */
using System;
using System.IO;
using GramLoc;
using Xunit;

namespace GramlocTester.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void WrittenSettingsComeBackInTheNextRun()
        {
            // The new GUID name makes the file absent at the first read, so that read must yield
            // the defaults asserted below.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".ini");
            try
            {
                GramLocSettings first = new GramLocSettings { IniFilePath = path };
                first.ReadSettings();
                Assert.Equal("", first.ConnectString);
                Assert.Equal(GramLocSettings.DefaultIndexTableChar2, first.IndexTableChar2);
                Assert.Equal(-1, first.CommandTimeout);
                Assert.Equal(400, first.InsertTextMinimam);
                Assert.Equal(800, first.InsertTextMaximam);

                first.ConnectString = "Data Source=127.0.0.1,1433;User ID=user;Password=secret";
                first.IndexTableChar2 = "MyChar2";
                first.InsertTextMinimam = 10;
                first.InsertTextMaximam = 40;
                first.WriteSettings();

                GramLocSettings next = new GramLocSettings { IniFilePath = path };
                next.ReadSettings();
                Assert.Equal(first.ConnectString, next.ConnectString);
                Assert.Equal("MyChar2", next.IndexTableChar2);
                // CommandTimeout was never set, so it must keep its default of -1 after the write
                // and reread.
                Assert.Equal(-1, next.CommandTimeout);
                Assert.Equal(10, next.InsertTextMinimam);
                Assert.Equal(40, next.InsertTextMaximam);
            }
            finally
            {
                // This runs even when an assertion fails, and File.Delete does not throw if no
                // file was written.
                File.Delete(path);
            }
        }
    }
}

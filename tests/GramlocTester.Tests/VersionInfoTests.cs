using System.Windows.Forms;
using GramLoc;
using Xunit;

namespace GramlocTester.Tests
{
    public class VersionInfoTests
    {
        [Fact]
        public void VersionInfoShowsProductVersionCompanyAndCopyright()
        {
            using (DlgVersionInfo dlg = new DlgVersionInfo())
            {
                // The name and version are joined by two spaces.
                Assert.Equal(Application.ProductName + "  " + Application.ProductVersion, dlg.Controls.Find("lbProductVersion", false)[0].Text);
                Assert.Equal(Application.CompanyName, dlg.Controls.Find("lbCompanyName", false)[0].Text);
                Assert.Equal("Copyright © GramLoc", dlg.Controls.Find("lbCopyright", false)[0].Text);
            }
        }
    }
}

/*
 * Checks the window's title, button and checkbox texts and its empty grid before any scan. The
 * assembly attribute runs tests one at a time, because they share WMI_STANDIN_ROOT and the
 * DSHWConfig.xml file beside the test.
 */
using System.Windows.Forms;
using Xunit;

[assembly: Xunit.v3.Parallelization(Mode = Xunit.Sdk.ParallelMode.None)]

namespace DSHWInfo.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainFormWithNoArgumentOpensTheMainWindow()
        {
            using (var form = new MainForm(new string[0]))
            {
                form.Show();

                Assert.Equal("DSHWInfo - " + Application.ProductVersion, form.Text);
                Assert.Equal("SCAN", form.Controls["GetInfoBtn"].Text);
                Assert.Equal("XLSX EXPORT", form.Controls["XlsxExportBtn"].Text);
                Assert.Equal("Solo differenze", form.Controls["ckbSoloDifferenze"].Text);
                Assert.Equal(0, ((DataGridView)form.Controls["infoGridView"]).Rows.Count);
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MiniExcelLibs;
using Xunit;

namespace DSHWInfo.Tests
{
    public class MainFormTests
    {
        public MainFormTests() => TestSetup.Machine();

        /// <summary>
        /// Lists the rows the grid holds at the moment of the call, so the count follows the Solo
        /// differenze filter.
        /// </summary>
        static List<DataGridViewRow> Rows(MainForm form) => TestSetup.Grid(form).Rows.Cast<DataGridViewRow>().ToList();

        /// <summary>
        /// Convert.ToString gives an empty string for a null cell, which lets the tests find rows
        /// with no Riferimento by comparing with "".
        /// </summary>
        static string Cell(DataGridViewRow row, string column) => Convert.ToString(row.Cells[column].Value);

        [Fact]
        public void ScanWithoutConfigFillsTheGridAndSaysNoCodeCanBeGiven()
        {
            using (MainForm form = TestSetup.Scan(null))
            {
                Assert.Equal("File DSHWConfig.xml non trovato. Impossibile dare un codice di uscita", TestSetup.Label(form));
                var rows = Rows(form).Select(r => Cell(r, "Gruppo") + "/" + Cell(r, "Nome") + "=" + Cell(r, "Valore")).ToList();
                Assert.Contains("CPU/Name=Intel(R) Core(TM) i5-8250U CPU @ 1.60GHz", rows);
                Assert.Contains("OS/Caption=Microsoft Windows 10 Pro", rows);
                // 1080 is the width of the test command's Xvfb screen.
                Assert.Contains("VIDEO/CurrentHorizontalResolution=1080", rows);
                // No DRIVE rows appear in a scan without a config, while the scan with one in the
                // next test has them.
                Assert.DoesNotContain(rows, r => r.StartsWith("DRIVE"));
            }
        }

        [Fact]
        public void ScanWithConfigGivesTheCodeAndMarksTheShortfall()
        {
            using (MainForm form = TestSetup.Scan("OS/TotalVisibleMemorySize=16000000"))
            {
                Application.DoEvents();

                // Only the RAM digit is set, because the machine's 8000000 KB is below the
                // 16000000 asked for.
                Assert.Equal("ANALISI COMPLETATA - Codice restituito: 50100", TestSetup.Label(form));
                // Exactly one row has a reference value: the one that falls short, which is also
                // coloured yellow.
                DataGridViewRow shortfall = Assert.Single(Rows(form), r => Cell(r, "Riferimento") != "");
                Assert.Equal("TotalVisibleMemorySize", Cell(shortfall, "Nome"));
                Assert.Equal("16000000", Cell(shortfall, "Riferimento"));
                Assert.Equal(Color.Yellow, shortfall.DefaultCellStyle.BackColor);
                Assert.Contains(Rows(form), r => Cell(r, "Gruppo") == "DRIVE");
            }
        }

        [Fact]
        public void SoloDifferenzeShowsOnlyTheShortfallsThenAllRowsAgain()
        {
            using (MainForm form = TestSetup.Scan("OS/TotalVisibleMemorySize=16000000", "CPU/L2CacheSize=2048"))
            {
                // Counted before the filter is turned on, so the count after turning it off can be
                // compared.
                int all = Rows(form).Count;
                var box = (CheckBox)form.Controls["ckbSoloDifferenze"];

                box.Checked = true;
                // The two settings raised above the machine become the only rows; both sides are
                // sorted because the grid's order is not checked.
                Assert.Equal(new[] { "TotalVisibleMemorySize", "L2CacheSize" }.OrderBy(n => n), Rows(form).Select(r => Cell(r, "Nome")).OrderBy(n => n));

                box.Checked = false;
                Assert.Equal(all, Rows(form).Count);
            }
        }

        [Fact]
        public void XlsxExportWritesTheGridAndReplacesTheFile()
        {
            // The export writes sysExcel.xlsx in the current directory; deleting it first makes
            // the checks read this run's file.
            string file = Path.Combine(Environment.CurrentDirectory, "sysExcel.xlsx");
            File.Delete(file);
            var shown = new List<string>();
            // The export ends in a MessageBox: close it once it is shown.
            var closer = new Timer { Interval = 200 };
            // A Windows Forms timer ticks on the UI thread, so it still runs while the message
            // box's modal loop waits, and closes each open form titled MESSAGE.
            closer.Tick += (sender, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Text == "MESSAGE").ToList())
                {
                    shown.Add(box.Text);
                    box.Close();
                }
            };
            closer.Start();
            using (MainForm form = TestSetup.Scan("OS/TotalVisibleMemorySize=16000000"))
            {
                var export = (Button)form.Controls["XlsxExportBtn"];
                ((CheckBox)form.Controls["ckbSoloDifferenze"]).Checked = true;
                export.PerformClick();

                var sheet = MiniExcel.Query(file, useHeaderRow: true).Cast<IDictionary<string, object>>().ToList();
                Assert.Equal(new[] { "Gruppo", "Nome", "Riferimento", "Valore" }, sheet[0].Keys);
                // With the filter on, only the shortfall row is written, in column order: group
                // OS, the name, reference 16000000 and the machine's value 8000000.
                Assert.Equal("OS/TotalVisibleMemorySize/16000000/8000000", string.Join("/", Assert.Single(sheet).Values));

                ((CheckBox)form.Controls["ckbSoloDifferenze"]).Checked = false;
                export.PerformClick();

                // The second export replaces the file and holds every grid row.
                Assert.Equal(Rows(form).Count, MiniExcel.Query(file, useHeaderRow: true).Count());
            }
            closer.Dispose();
            // One message box per export.
            Assert.Equal(2, shown.Count);
        }
    }
}

/*
 * Each test sets up the made machine, scans with the passing config plus the given changes and
 * reads the resulting code from the status label, so one changed setting shows which digit its
 * rule sets.
 */
using System.Linq;
using Xunit;

namespace DSHWInfo.Tests
{
    // EvalueateSystem's rules, through SCAN: 5, then one digit each for OS, RAM, CPU, VIDEO.
    public class RuleTests
    {
        /// <summary>
        /// The code is the label's last word, as in "ANALISI COMPLETATA - Codice restituito:
        /// 50100".
        /// </summary>
        static string Code(params string[] config)
        {
            using (MainForm form = TestSetup.Scan(config))
                return TestSetup.Label(form).Split(' ').Last();
        }

        /// <summary>
        /// Each row fails one rule, for example OSType 18 against the machine's 36, or OSExclusion
        /// listing Pro, which the caption contains.
        /// </summary>
        [Theory]
        [InlineData("51000", "OS/OSType=18")]
        [InlineData("51000", "OS/OSExclusion=Home,Pro")]
        [InlineData("51000", "OS/BuildNumber=22000")]
        [InlineData("50100", "OS/TotalVisibleMemorySize=16000000")]
        [InlineData("50010", "CPU/AllowedArchitectures=6")]
        [InlineData("50010", "CPU/NumberOfLogicalProcessors=8")]
        [InlineData("50010", "CPU/L2CacheSize=2048")]
        [InlineData("50001", "VIDEO/CurrentHorizontalResolution=1920")]
        [InlineData("50001", "VIDEO/CurrentVerticalResolution=2160")]
        public void EachDigitIsSetByItsOwnShortfall(string code, string setting)
        {
            // Set here rather than in a constructor because the other theories call Machine with
            // their own arguments.
            TestSetup.Machine();
            Assert.Equal(code, Code(setting));
        }

        [Theory]
        [InlineData(4, "50000")]
        [InlineData(0, "50010")]
        public void CoresAreCheckedOnlyWithoutLogicalProcessors(int processors, string code)
        {
            // The made CPU has 4 cores, below the config's 8 NumberOfCores.
            TestSetup.Machine(processors: processors);
            Assert.Equal(code, Code());
        }

        [Theory]
        [InlineData("GenuineIntel", "Intel(R) Celeron(R) J4125 CPU @ 2.00GHz", "50010")]
        [InlineData("GenuineIntel", "Intel(R) Celeron(R) N4020 CPU @ 1.10GHz", "50000")]
        [InlineData("AuthenticAMD", "AMD Athlon 3000G", "50010")]
        [InlineData("AuthenticAMD", "AMD Athlon Gold 3150U", "50000")]
        [InlineData("AuthenticAMD", "Intel(R) Celeron(R) J4125 CPU @ 2.00GHz", "50000")]
        public void ExclusionsApplyToTheirManufacturerAndInclusionsUndoThem(string vendor, string model, string code)
        {
            // Celeron excludes the J4125 but Celeron(R) N restores the N4020; Athlon Gold likewise
            // restores the 3150U; an Intel model under the AMD vendor passes, so the Intel lists
            // do not apply to it.
            TestSetup.Machine(vendor, model);
            Assert.Equal(code, Code());
        }

        [Theory]
        [InlineData("0", "50001")]
        [InlineData("1", "50000")]
        public void SwappedResolutionsPassOnlyWhenChecked(string check, string code)
        {
            // The test command's screen is 1080x1920.
            TestSetup.Machine();
            // The reference asks for 1920x1080 against the 1080x1920 screen.
            Assert.Equal(code, Code("VIDEO/CurrentHorizontalResolution=1920", "VIDEO/CurrentVerticalResolution=1080", "VIDEO/CheckRisoluzioniScambiate=" + check));
        }

        [Fact]
        public void NonNumericValueGivesZero()
        {
            TestSetup.Machine();
            // A value that is not a number gives the code 0 instead of a 5-digit one.
            Assert.Equal("0", Code("CPU/L2CacheSize=1MB"));
        }
    }
}

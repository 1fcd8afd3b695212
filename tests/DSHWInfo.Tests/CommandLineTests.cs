/*
 * Each test copies the built DSHWInfo.exe and every .dll beside the test into a new temporary
 * folder, writes DSHWConfig.xml there unless config is null, runs the program under mono with that
 * folder as working directory, and compares its exit code. The made machine is set up in the
 * constructor through WMI_STANDIN_ROOT, and the child process gets that variable because
 * ProcessStartInfo starts from the current process's environment.
 */
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace DSHWInfo.Tests
{
    // DSHWInfo.exe run as a user runs it, in a folder of its own beside the config the test wrote.
    public class CommandLineTests
    {
        public CommandLineTests() => TestSetup.Machine();

        // A Linux shell sees only the low 8 bits of the exit code.
        static int Run(string argument, params string[] config)
        {
            string folder = TestSetup.Folder();
            foreach (string file in Directory.GetFiles(Application.StartupPath))
                if (file.EndsWith(".dll") || file.EndsWith("DSHWInfo.exe"))
                    File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
            // Run("-h", null) passes a null array rather than an array holding null, so that run
            // finds no config file.
            if (config != null)
                TestSetup.Config(folder, config);
            var start = new ProcessStartInfo("mono", "DSHWInfo.exe " + argument) { WorkingDirectory = folder, UseShellExecute = false };
            // Makes Mono ignore case and backslash differences when the program resolves file
            // paths.
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process process = Process.Start(start))
            {
                process.WaitForExit();
                return process.ExitCode;
            }
        }

        [Fact]
        public void HeadlessRunExitsWithTheEvaluationCode()
        {
            // 51010 & 0xFF is 66: the OS digit comes from build 22000 above the machine's 19045,
            // the CPU digit from 8 logical processors above its 4.
            Assert.Equal(51010 & 0xFF, Run("-h", "OS/BuildNumber=22000", "CPU/NumberOfLogicalProcessors=8"));
        }

        [Fact]
        public void HeadlessRunWithoutConfigExitsWith50000()
        {
            Assert.Equal(50000 & 0xFF, Run("-h", null));
        }

        [Theory]
        [InlineData("-f")]
        [InlineData("-x")]
        public void OtherArgumentsExitAtOnceWith50000WithoutReadingTheConfig(string argument)
        {
            // This config alone would give 50100, so 50000 (80 after masking) shows the config was
            // never read.
            Assert.Equal(50000 & 0xFF, Run(argument, "OS/TotalVisibleMemorySize=16000000"));
        }
    }
}

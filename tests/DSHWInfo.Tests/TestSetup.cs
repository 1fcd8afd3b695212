using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace DSHWInfo.Tests
{
    // A made machine for the WMI stand-in and a config that it passes, so that no test depends
    // on the machine it runs on (the screen is the test command's Xvfb screen, 1080x1920).
    static class TestSetup
    {
        static readonly string[] PassingConfig =
        {
            "OS/OSType=36", "OS/OSExclusion=Home", "OS/BuildNumber=19045", "OS/TotalVisibleMemorySize=8000000",
            "CPU/AllowedArchitectures=0,5,9,12", "CPU/NumberOfLogicalProcessors=4", "CPU/NumberOfCores=8",
            "CPU/NumberOfEnabledCore=8", "CPU/L2CacheSize=1024", "CPU/IntelExclusion=Celeron",
            "CPU/IntelInclusion=Celeron(R) N", "CPU/AmdExclusion=Athlon", "CPU/AmdInclusion=Athlon Gold",
            "VIDEO/CurrentHorizontalResolution=1080", "VIDEO/CurrentVerticalResolution=1920",
            "VIDEO/CheckRisoluzioniScambiate=0",
        };

        public static string Folder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "dshwinfo-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        // Points the WMI stand-in at a Windows 10 Pro PC with 4 logical processors.
        public static void Machine(string vendor = "GenuineIntel", string model = "Intel(R) Core(TM) i5-8250U CPU @ 1.60GHz", int processors = 4)
        {
            string root = Folder();
            Write(root, "proc/cpuinfo", string.Concat(Enumerable.Range(0, processors).Select(i => $"processor\t: {i}\n"))
                + $"vendor_id\t: {vendor}\nmodel name\t: {model}\ncpu cores\t: 4\n");
            Write(root, "proc/meminfo", "MemTotal:        8000000 kB\nMemFree:         4000000 kB\n");
            Write(root, "etc/os-release", "PRETTY_NAME=\"Microsoft Windows 10 Pro\"\nBUILD_ID=19045\n");
            Write(root, "sys/devices/system/cpu/cpu0/cache/index2/size", "1024K\n");
            Environment.SetEnvironmentVariable("WMI_STANDIN_ROOT", root);
        }

        // Writes DSHWConfig.xml in folder: the passing config with each "Gruppo/Nome=Valore" changed.
        public static void Config(string folder, params string[] changes)
        {
            var values = new Dictionary<string, string>();
            foreach (string setting in PassingConfig.Concat(changes))
                values[setting.Split('=')[0]] = setting.Substring(setting.IndexOf('=') + 1);
            var table = new DataTable("DSHWConfig") { Columns = { "Gruppo", "Nome", "Valore" } };
            foreach (var pair in values)
                table.Rows.Add(pair.Key.Split('/')[0], pair.Key.Split('/')[1], pair.Value);
            table.WriteXml(Path.Combine(folder, "DSHWConfig.xml"), XmlWriteMode.WriteSchema);
        }

        // The main window after a click on SCAN; changes == null scans with no DSHWConfig.xml.
        public static MainForm Scan(params string[] changes)
        {
            File.Delete(Path.Combine(Application.StartupPath, "DSHWConfig.xml"));
            if (changes != null)
                Config(Application.StartupPath, changes);
            var form = new MainForm(new string[0]);
            form.Show();
            ((Button)form.Controls["GetInfoBtn"]).PerformClick();
            return form;
        }

        public static string Label(MainForm form) => form.Controls["label1"].Text;

        public static DataGridView Grid(MainForm form) => (DataGridView)form.Controls["infoGridView"];

        static void Write(string root, string path, string text)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(root, path)));
            File.WriteAllText(Path.Combine(root, path), text);
        }
    }
}

// Stand-in for WMI (System.Management), which is a Windows service: a small working replacement
// with only the members DSHWInfo calls. It serves Win32_Processor, Win32_OperatingSystem and
// Win32_VideoController with the values of the machine it runs on, read from the Linux files
// below WMI_STANDIN_ROOT (default /), and the size of the X display's screen. A value the machine
// does not give is null, as WMI leaves it.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace System.Management
{
    public class PropertyData
    {
        internal PropertyData(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }

        public object Value { get; }
    }

    public class PropertyDataCollection : IEnumerable
    {
        private readonly List<PropertyData> _properties;

        internal PropertyDataCollection(IEnumerable<PropertyData> properties)
        {
            _properties = properties.ToList();
        }

        /// <summary>
        /// A name that is not in the list makes First throw InvalidOperationException in this stub,
        /// whereas System.Management throws ManagementException.
        /// </summary>
        public PropertyData this[string propertyName] => _properties.First(p => p.Name == propertyName);

        public IEnumerator GetEnumerator() => _properties.GetEnumerator();
    }

    public class ManagementObject
    {
        internal ManagementObject(PropertyDataCollection properties)
        {
            Properties = properties;
        }

        public PropertyDataCollection Properties { get; }

        public object this[string propertyName] => Properties[propertyName].Value;
    }

    public class ManagementObjectCollection : IEnumerable
    {
        private readonly List<ManagementObject> _objects;

        internal ManagementObjectCollection(List<ManagementObject> objects)
        {
            _objects = objects;
        }

        public IEnumerator GetEnumerator() => _objects.GetEnumerator();
    }

    public class ManagementClass
    {
        private readonly string _className;
        private List<KeyValuePair<string, object>> _values;

        public ManagementClass(string path)
        {
            // The path is taken as a bare class name: a path with a namespace matches no class,
            // and an unknown class gives no properties and one empty instance here, whereas WMI
            // throws ManagementException.
            _className = path;
        }

        // Read once for both the class definition and its instance.
        private List<KeyValuePair<string, object>> Values => _values ?? (_values = Machine.Read(_className));

        // The class definition: every property name, with no value.
        public PropertyDataCollection Properties =>
            new PropertyDataCollection(Values.Select(p => new PropertyData(p.Key, null)));

        // This machine is the one instance of each class.
        public ManagementObjectCollection GetInstances() =>
            new ManagementObjectCollection(new List<ManagementObject>
            {
                new ManagementObject(new PropertyDataCollection(Values.Select(p => new PropertyData(p.Key, p.Value))))
            });
    }

    public class ManagementObjectSearcher
    {
        private readonly string _className;

        // Only "select * from Class" queries are understood.
        public ManagementObjectSearcher(string queryString)
        {
            _className = queryString.Split(' ').Last();
        }

        public ManagementObjectCollection Get() => new ManagementClass(_className).GetInstances();
    }

    internal static class Machine
    {
        internal static List<KeyValuePair<string, object>> Read(string className)
        {
            var values = new List<KeyValuePair<string, object>>();
            switch (className)
            {
                case "Win32_Processor":
                    string[] cpuinfo = Lines("proc/cpuinfo");
                    int logical = cpuinfo.Count(l => Key(l, ':') == "processor");
                    object logicalProcessors = logical > 0 ? (object)(uint)logical : null;
                    string cores = Field(cpuinfo, "cpu cores", ':');
                    object coreCount = cores != null ? uint.Parse(cores) : logicalProcessors;
                    string l2 = Lines("sys/devices/system/cpu/cpu0/cache/index2/size").FirstOrDefault();
                    values.Add(Pair("Name", Field(cpuinfo, "model name", ':')));
                    values.Add(Pair("Manufacturer", Field(cpuinfo, "vendor_id", ':')));
                    values.Add(Pair("NumberOfLogicalProcessors", logicalProcessors));
                    values.Add(Pair("NumberOfCores", coreCount));
                    values.Add(Pair("NumberOfEnabledCore", coreCount));
                    values.Add(Pair("Architecture", ArchitectureNumber()));
                    values.Add(Pair("L2CacheSize", l2 == null ? null : (object)Kilobytes(l2)));
                    break;
                case "Win32_OperatingSystem":
                    string[] osRelease = Lines("etc/os-release");
                    string[] meminfo = Lines("proc/meminfo");
                    string build = Field(osRelease, "BUILD_ID", '=');
                    string total = Field(meminfo, "MemTotal", ':');
                    string free = Field(meminfo, "MemFree", ':');
                    values.Add(Pair("Caption", Field(osRelease, "PRETTY_NAME", '=')));
                    values.Add(Pair("BuildNumber", build != null && build.Length > 0 && build.All(char.IsDigit) ? build : null));
                    values.Add(Pair("OSType", (ushort)36)); // CIM's number for Linux
                    values.Add(Pair("TotalVisibleMemorySize", total == null ? null : (object)Kilobytes(total)));
                    values.Add(Pair("FreePhysicalMemory", free == null ? null : (object)Kilobytes(free)));
                    break;
                case "Win32_VideoController":
                    Drawing.Rectangle screen = Screen.PrimaryScreen.Bounds;
                    values.Add(Pair("CurrentHorizontalResolution", (uint)screen.Width));
                    values.Add(Pair("CurrentVerticalResolution", (uint)screen.Height));
                    break;
            }
            return values;
        }

        private static KeyValuePair<string, object> Pair(string name, object value) => new KeyValuePair<string, object>(name, value);

        private static string[] Lines(string relativePath)
        {
            string path = Path.Combine(Environment.GetEnvironmentVariable("WMI_STANDIN_ROOT") ?? "/", relativePath);
            return File.Exists(path) ? File.ReadAllLines(path) : new string[0];
        }

        private static string Key(string line, char separator)
        {
            int at = line.IndexOf(separator);
            return at > 0 ? line.Substring(0, at).Trim() : null;
        }

        // The value of the first "key: value" (or key=value) line with that key, or null.
        private static string Field(string[] lines, string key, char separator)
        {
            string line = lines.FirstOrDefault(l => Key(l, separator) == key);
            return line?.Substring(line.IndexOf(separator) + 1).Trim().Trim('"');
        }

        // "24643228 kB", "1024K" or "2M" in KB.
        private static ulong Kilobytes(string size)
        {
            string text = size.Trim();
            string digits = new string(text.TakeWhile(char.IsDigit).ToArray());
            string unit = text.Substring(digits.Length).Trim().ToUpperInvariant();
            return ulong.Parse(digits) * (unit.StartsWith("M") ? 1024UL : unit.StartsWith("G") ? 1024UL * 1024 : 1);
        }

        // Win32_Processor.Architecture's numbers.
        private static object ArchitectureNumber()
        {
            switch (RuntimeInformation.OSArchitecture)
            {
                case Architecture.X86: return (ushort)0;
                case Architecture.Arm: return (ushort)5;
                case Architecture.X64: return (ushort)9;
                case Architecture.Arm64: return (ushort)12;
                default: return null;
            }
        }
    }
}

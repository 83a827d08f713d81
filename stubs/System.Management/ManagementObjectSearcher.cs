// Stand-in for Windows' WMI (System.Management), which Mono does not implement; built off Windows only.
// It answers the four classes that keyregister.cs queries with one object whose properties come from
// what Linux tells of this machine, and an empty string for what it doesn't tell.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace System.Management
{
    public class ManagementObjectSearcher
    {
        private readonly string query;

        public ManagementObjectSearcher(string query)
        {
            this.query = query;
        }

        public ManagementObject[] Get()
        {
            var properties = new Dictionary<string, string>();
            // Only the last word of the query picks the class, and one object always comes back,
            // whereas WMI evaluates the whole WQL query and returns one object per instance.
            switch (query.Split(' ').Last())
            {
                case "Win32_DiskDrive":
                    var models = Directory.GetDirectories("/sys/block").Select(disk => disk + "/device/model");
                    properties["Model"] = Read(models.FirstOrDefault(File.Exists));
                    break;
                case "Win32_OperatingSystem":
                    properties["Caption"] = Field("/etc/os-release", "PRETTY_NAME=").Trim('"');
                    properties["SerialNumber"] = Read("/etc/machine-id");
                    properties["CSNAME"] = Environment.MachineName;
                    break;
                case "Win32_Processor":
                    properties["Name"] = Field("/proc/cpuinfo", "model name").Split(new[] { ':' }, 2).Last();
                    break;
                case "Win32_BaseBoard":
                    properties["Product"] = Read("/sys/class/dmi/id/board_name");
                    properties["Manufacturer"] = Read("/sys/class/dmi/id/board_vendor");
                    break;
            }
            return new[] { new ManagementObject(properties) };
        }

        private static string Read(string path)
        {
            return path != null && File.Exists(path) ? File.ReadAllText(path).Trim() : "";
        }

        private static string Field(string path, string name)
        {
            return Read(path).Split('\n').Where(line => line.StartsWith(name)).Select(line => line.Substring(name.Length)).FirstOrDefault() ?? "";
        }
    }

    public class ManagementObject
    {
        private readonly Dictionary<string, string> properties;

        internal ManagementObject(Dictionary<string, string> properties)
        {
            this.properties = properties;
        }

        public object this[string propertyName]
        {
            // A property name with no value gives an empty string here, whereas WMI's indexer
            // throws for an unknown property.
            get { return properties.TryGetValue(propertyName, out var value) ? value : ""; }
        }
    }
}

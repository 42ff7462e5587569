// Stand-in for WMI (System.Management), which Mono leaves unimplemented. Compiled into
// Registration where there is no WMI, it answers the two queries HardwareManager makes, from this
// machine: the volume serial of drive C: (here the first eight digits of the machine ID, there
// being no drive C:) and, for each processor socket in /proc/cpuinfo, its socket designation and
// an ID made of its vendor, family, model and stepping (or implementer, variant, part and revision).
using System.Collections.Generic;
using System.IO;

namespace System.Management
{
    public class ManagementObject
    {
        private Dictionary<string, object> properties = new Dictionary<string, object>();

        public ManagementObject(string path)
        {
        }

        internal ManagementObject(Dictionary<string, object> properties)
        {
            this.properties = properties;
        }

        public void Get()
        {
            string id = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id") : File.ReadAllText("/var/lib/dbus/machine-id");
            properties["VolumeSerialNumber"] = id.Trim().Substring(0, 8).ToUpperInvariant();
        }

        public object this[string propertyName]
        {
            get
            {
                object value;
                return properties.TryGetValue(propertyName, out value) ? value : null;
            }
        }
    }

    public class ManagementObjectCollection : List<ManagementObject>
    {
    }

    public class ManagementObjectSearcher
    {
        private static readonly string[] idKeys = { "vendor_id", "cpu family", "model", "stepping", "CPU implementer", "CPU variant", "CPU part", "CPU revision" };

        public ManagementObjectSearcher(string queryString)
        {
        }

        public ManagementObjectCollection Get()
        {
            ManagementObjectCollection processors = new ManagementObjectCollection();
            List<string> sockets = new List<string>();
            foreach (string block in File.ReadAllText("/proc/cpuinfo").Split(new string[] { "\n\n" }, StringSplitOptions.RemoveEmptyEntries))
            {
                Dictionary<string, string> fields = new Dictionary<string, string>();
                foreach (string line in block.Split('\n'))
                {
                    int colon = line.IndexOf(':');
                    if (colon > 0)
                        fields[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
                }
                string socket;
                if (!fields.ContainsKey("processor") || sockets.Contains(socket = fields.ContainsKey("physical id") ? fields["physical id"] : "0"))
                    continue;
                sockets.Add(socket);
                string id = "";
                foreach (string key in idKeys)
                    if (fields.ContainsKey(key))
                        id += fields[key];
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties["SocketDesignation"] = "CPU " + socket;
                properties["ProcessorId"] = id;
                processors.Add(new ManagementObject(properties));
            }
            return processors;
        }
    }
}

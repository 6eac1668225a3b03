// Stand-in: WMI (System.Management), which only throws under Mono. It answers the one query the
// program makes, "SELECT * FROM Win32_DiskDrive", with one object per disk of this machine whose
// SerialNumber comes from /sys/block/<disk>/serial or /sys/block/<disk>/device/serial.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace System.Management
{
    public class ManagementObjectSearcher
    {
        private readonly string _query;

        public ManagementObjectSearcher(string queryString) => _query = queryString;

        public IEnumerable<ManagementObject> Get()
        {
            if (!_query.EndsWith("Win32_DiskDrive", StringComparison.OrdinalIgnoreCase))
                throw new NotSupportedException("Only Win32_DiskDrive is answered here: " + _query);

            foreach (string disk in Directory.GetDirectories("/sys/block").OrderBy(d => d))
            {
                string? serialFile = new[] { Path.Combine(disk, "serial"), Path.Combine(disk, "device", "serial") }
                    .FirstOrDefault(File.Exists);
                string? serial = serialFile == null ? null : File.ReadAllText(serialFile).Trim();
                yield return new ManagementObject(new Dictionary<string, object?>
                {
                    ["DeviceID"] = "/dev/" + Path.GetFileName(disk),
                    ["SerialNumber"] = string.IsNullOrEmpty(serial) ? null : serial
                });
            }
        }
    }

    public class ManagementObject
    {
        private readonly Dictionary<string, object?> _properties;

        public ManagementObject(Dictionary<string, object?> properties) => _properties = properties;

        public object? this[string propertyName] => _properties.TryGetValue(propertyName, out var v) ? v : null;
    }
}

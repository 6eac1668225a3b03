// Stand-in: the Windows user's identity, whose SID Mono cannot give (WindowsIdentity.GetCurrent()
// throws there). Declared in the program's own compilation so that it stands in front of
// mscorlib's type. The SID is stable for this Linux user on this machine: it is built from
// /etc/machine-id and the user's uid.
using System.Globalization;
using System.IO;
using System.Linq;

namespace System.Security.Principal
{
    public sealed class WindowsIdentity : IDisposable
    {
        public SecurityIdentifier User { get; }

        private WindowsIdentity(SecurityIdentifier user) => User = user;

        public static WindowsIdentity GetCurrent()
        {
            string machineId = File.ReadAllText("/etc/machine-id").Trim();
            string uid = File.ReadAllLines("/proc/self/status")
                .First(l => l.StartsWith("Uid:"))
                .Split(new[] { '\t', ' ' }, StringSplitOptions.RemoveEmptyEntries)[1];
            // A machine's domain SID is S-1-5-21 and three 32-bit numbers; the user's RID follows.
            var parts = Enumerable.Range(0, 3)
                .Select(i => uint.Parse(machineId.Substring(i * 8, 8), NumberStyles.HexNumber));
            return new WindowsIdentity(new SecurityIdentifier($"S-1-5-21-{string.Join("-", parts)}-{1000 + int.Parse(uid)}"));
        }

        public void Dispose() { }
    }
}

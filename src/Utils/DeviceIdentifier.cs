using System;
using System.Linq;
using System.Net.NetworkInformation;

namespace PublicLibrary.Utils
{
    public class DeviceIdentifier
    {
        /// <summary>
        /// This machine's id, "{GUID}_" and 32 hex digits: MD5 digests of its network interfaces'
        /// MAC addresses and of those with the machine name, the same on every call.
        /// </summary>
        public static string Value()
        {
            string macs = string.Join(",", NetworkInterface.GetAllNetworkInterfaces()
                .Select(nic => nic.GetPhysicalAddress().ToString())
                .Where(mac => mac.Length > 0)
                .Distinct()
                .OrderBy(mac => mac, StringComparer.Ordinal));
            string guid = Guid.ParseExact(DesUtils.generateMd5Str(macs), "N").ToString("B").ToUpperInvariant();
            return guid + "_" + DesUtils.generateMd5Str(Environment.MachineName + "|" + macs);
        }
    }
}

/*
 * Takes the physical address of the first network interface that is up and not loopback. It
 * returns the UTF-8 bytes of that address's string form, which is hex digits with no separators.
 */
using System.Linq;
using System.Net.NetworkInformation;
using System.Text;

namespace Rallatro.Fingerprints
{
    internal class MacFingerprintFactory : IFingerprintFactory
    {
        public byte[] Get()
        {
            var macAddresses = NetworkInterface
                .GetAllNetworkInterfaces()
                .Where(nic => nic.OperationalStatus == OperationalStatus.Up && nic.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                .Select(nic => nic.GetPhysicalAddress().ToString());
                
            var mac = macAddresses.FirstOrDefault();

            return Encoding.UTF8.GetBytes(mac);
        }
    }
}

using System;
using System.Linq;
using System.Security.Cryptography;
using Xunit;

namespace Agent.Tests
{
    public class DeviceInfoTests
    {
        /// <summary>
        /// Builds a Win32_NetworkAdapter line whose MAC ends in the one-digit index. Status 2
        /// counts as connected; the second case of the first test shows an adapter with status 7
        /// passed over.
        /// </summary>
        static string Adapter(int index, int type, string caption, int status)
        {
            return "Win32_NetworkAdapter|Index=" + index + "|MACAddress=00:00:00:00:00:0" + index + "|Manufacturer=Example|AdapterTypeID=" + type +
                "|Caption=" + caption + "|NetConnectionStatus=" + status;
        }

        /// <summary>
        /// Builds the matching IPEnabled Win32_NetworkAdapterConfiguration line; more must start
        /// with '|' to add fields.
        /// </summary>
        static string Settings(int index, string ips, string more = "")
        {
            return "Win32_NetworkAdapterConfiguration|Index=" + index + "|IPEnabled=True|MACAddress=00:00:00:00:00:0" + index + "|IPAddress=" + ips + more;
        }

        static DeviceInfo Network(params string[] wmi)
        {
            Machine.Reset(5);
            Machine.Write("wmi.txt", wmi);
            return new DeviceInfo();
        }

        [Fact]
        public void TheMainAdapterIsReportedFirst()
        {
            // A type 9 adapter is the main one, before a connected wireless one after it; the adapters after it are reported too.
            DeviceInfo info = Network(Adapter(1, 0, "Ethernet", 2), Adapter(2, 9, "Wireless", 2), Adapter(3, 0, "Wireless 2", 2),
                Settings(1, "10.1.0.5,10.1.0.6", "|DefaultIPGateway=10.1.0.1|DNSServerSearchOrder=10.1.0.2,10.1.0.3|WINSPrimaryServer=10.1.0.4|WINSSecondaryServer=10.1.0.8"),
                Settings(2, "10.2.0.7", "|DefaultIPGateway=10.2.0.1|DNSServerSearchOrder=10.2.0.2|WINSPrimaryServer=10.2.0.3"),
                Settings(3, "10.3.0.9"));
            Assert.Equal("@10.2.0.7@10.1.0.5;10.1.0.6@10.3.0.9", info.IPAddress);
            // Adapter 3 has no DNS, WINS or gateway, so its part stays empty and each of these
            // strings ends in a bare '@'.
            Assert.Equal("@10.2.0.2@10.1.0.2;10.1.0.3@", info.LocDns);
            // The primary and secondary WINS servers of adapter 1 are joined with ';'.
            Assert.Equal("@10.2.0.3@10.1.0.4;10.1.0.8@", info.Wins);
            Assert.Equal("@10.2.0.1@10.1.0.1@", info.GateWay);

            // Without one, the last connected adapter named wireless.
            info = Network(Adapter(1, 0, "Wireless LAN", 7), Adapter(2, 0, "Ethernet", 2), Adapter(3, 0, "Mini Wireless", 2),
                Settings(1, "10.1.0.5"), Settings(2, "10.2.0.7"), Settings(3, "10.3.0.9"));
            // Adapter 1, with status 7, is not connected, so the connected Mini Wireless, adapter
            // 3, comes first and the others follow in order.
            Assert.Equal("@10.3.0.9@10.1.0.5@10.2.0.7", info.IPAddress);
        }

        [Fact]
        public void AnAdapterWithNoNewAddressIsSkippedWhole()
        {
            DeviceInfo info = Network(Adapter(1, 0, "Ethernet", 2), Adapter(2, 0, "Ethernet", 2), Adapter(3, 0, "Ethernet", 2),
                Settings(1, "10.0.0.1,0.0.0.0"),
                Settings(2, "10.0.0.1", "|DNSServerSearchOrder=10.0.0.99"),
                Settings(3, "10.0.0.1,10.0.0.3", "|DNSServerSearchOrder=10.0.0.53"));
            Assert.Equal("@10.0.0.1@10.0.0.3", info.IPAddress);
            // Adapter 1 has no DNS, which gives the empty part between the first two '@'.
            Assert.Equal("@@10.0.0.53", info.LocDns);
        }

        [Fact]
        public void TenEntriesAreReportedAtMostAcrossAdapters()
        {
            DeviceInfo info = Network(Adapter(1, 0, "Ethernet", 2), Adapter(2, 0, "Ethernet", 2), Adapter(3, 0, "Ethernet", 2),
                Settings(1, "10.0.1.1,10.0.1.2,10.0.1.3,10.0.1.4,10.0.1.5,10.0.1.6"),
                Settings(2, "10.0.2.1,10.0.2.2,10.0.2.3,10.0.2.4,10.0.2.5,10.0.2.6"),
                Settings(3, "10.0.3.1"));
            // The six addresses of adapter 1 and the first four of adapter 2 reach ten, so adapter
            // 3 is left out.
            Assert.Equal("@10.0.1.1;10.0.1.2;10.0.1.3;10.0.1.4;10.0.1.5;10.0.1.6@10.0.2.1;10.0.2.2;10.0.2.3;10.0.2.4", info.IPAddress);
        }

        [Fact]
        public void NoMatchingAdapterReportsNothing()
        {
            DeviceInfo info = Network("Win32_NetworkAdapter|Index=1|MACAddress=00:00:00:00:00:01|Manufacturer=Microsoft|AdapterTypeID=0|Caption=Loopback|NetConnectionStatus=2",
                "Win32_NetworkAdapter|Index=2|Manufacturer=Example|AdapterTypeID=0|Caption=Ethernet|NetConnectionStatus=2",
                Settings(1, "10.0.0.1"), Settings(2, "10.0.0.2"));
            // One adapter is Microsoft's and the other has no MAC address, so none qualifies and
            // all four fields are empty.
            Assert.Equal("", info.IPAddress + info.LocDns + info.Wins + info.GateWay);
        }

        [Fact]
        public void AProvisionedMachineReportsTheTpmsValues()
        {
            Machine.Reset(5, "[OtherInfo]", "HaveProvision=True", "HWID=ABCDEF123456");
            DeviceInfo info = new DeviceInfo();

            // A provisioned machine reports the MAC-derived id, not the HWID in the config, and
            // the TPM's boot tick 3.
            Assert.Equal(Machine.MacHwid, info.HardwareID);
            Assert.Equal(3, info.BootTick);
            // Bits 6, 4, 2 and 0 of each byte of the SHA1 of PubKey's 256 bytes from offset 28.
            byte[] hash = new SHA1Managed().ComputeHash(Enumerable.Repeat((byte)0x77, 256).ToArray());
            // For a hash byte 0xB5, bits 6, 4, 2 and 0 are 0, 1, 1 and 1, giving the hex digit 7;
            // the 20 hash bytes give 20 digits.
            Assert.Equal(string.Concat(hash.Select(b => ((b >> 3 & 8) | (b >> 2 & 4) | (b >> 1 & 2) | (b & 1)).ToString("x"))), info.SpecialNum);

            Machine.Delete("TPM.ini");
            info = new DeviceInfo();
            // Without TPM.ini the boot tick becomes 1, the special number is empty and the
            // hardware id is the fixed value asserted.
            Assert.Equal(1, info.BootTick);
            Assert.Equal("", info.SpecialNum);
            Assert.Equal("00000000002L", info.HardwareID);
        }

        [Fact]
        public void AnUnprovisionedMachineReportsItsStoredHardwareId()
        {
            Machine.Reset(5, "[OtherInfo]", "HWID=ABCDEF123456");
            DeviceInfo info = new DeviceInfo();

            // Without HaveProvision the config's HWID is used as it stands, with boot tick 0 and
            // special number NOPN.
            Assert.Equal("ABCDEF123456", info.HardwareID);
            Assert.Equal(0, info.BootTick);
            Assert.Equal("NOPN", info.SpecialNum);
        }

        [Theory]
        [InlineData("112233445566", "112233445566")]
        [InlineData("short", Machine.MacHwid)]
        [InlineData(null, "00000000002L")]
        public void AnUnprovisionedMachineWithoutAHardwareIdTakesTheTpmsOrTheMacs(string hwidInTPM, string expected)
        {
            // Neither the config's HWID=12345 nor the TPM's 000000000000 is reported. 112233445566
            // in m_hwidInTPM is taken, "short" falls back to the MAC-derived id, and null gives
            // the fixed value.
            Machine.Reset(5, "[OtherInfo]", "HWID=12345");
            new IniFiles(Machine.PathOf("TPM.ini")).WriteString("TPM", "HWID", "000000000000");
            FormTCAgent.m_hwidInTPM = hwidInTPM;

            Assert.Equal(expected, new DeviceInfo().HardwareID);
            // Except for null, the chosen id is written back to both AgentConfig.ini and TPM.ini.
            if (hwidInTPM != null)
            {
                Assert.Equal(expected, new IniFiles(Machine.PathOf("AgentConfig.ini")).ReadString("OtherInfo", "HWID", ""));
                Assert.Equal(expected, new IniFiles(Machine.PathOf("TPM.ini")).ReadString("TPM", "HWID", ""));
            }
        }

        [Fact]
        public void TheIdentityComesFromWmiAndTheConnectedNetwork()
        {
            Machine.Reset(5);
            DeviceInfo info = new DeviceInfo();

            Assert.Equal("SN0001234", info.serialNumber);
            Assert.Equal("4C4C4544-0042-3510", info.UUID);
            Assert.Equal("Example Boards", info.Manufacturer);
            Assert.Equal("2.0", info.systemVersion);
            Assert.Equal("SchoolNet", info.strSSID);

            // strSSID is read again on each access, so deleting wlan.txt empties it on the same
            // instance.
            Machine.Delete("wlan.txt");
            Assert.Equal("", info.strSSID);
        }

        [Fact]
        public void TheProxyIsTheAutoConfigUrlBeforeAManualProxy()
        {
            Machine.Reset(5);
            Machine.InternetSetting("AutoConfigURL", "http://wpad.school.test/proxy.pac");
            Machine.InternetSetting("ProxyServer", "proxy.school.test:8080");
            Machine.InternetSetting("ProxyEnable", "1");
            try
            {
                // The auto-config URL wins over the manual proxy. Without it, ProxyServer is used
                // while ProxyEnable is 1; with ProxyEnable 0 the proxy is empty.
                Assert.Equal("http://wpad.school.test/proxy.pac", new DeviceInfo().Proxy);
                Machine.InternetSetting("AutoConfigURL", "");
                Assert.Equal("proxy.school.test:8080", new DeviceInfo().Proxy);
                Machine.InternetSetting("ProxyEnable", "0");
                Assert.Equal("", new DeviceInfo().Proxy);
            }
            finally
            {
                // The settings are cleared even when an assert fails, so later tests do not see
                // this proxy.
                Machine.InternetSetting("AutoConfigURL", "");
                Machine.InternetSetting("ProxyServer", "");
                Machine.InternetSetting("ProxyEnable", "0");
            }
        }
    }
}

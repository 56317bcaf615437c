using System;
using System.IO;
using Microsoft.Win32;
using Xunit;

// The tests share the files next to the program (AgentConfig.ini, wmi.txt, wlan.txt, TPM.ini).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Agent.Tests
{
    /// <summary>
    /// Writes the machine the agent and its host stand-ins read, next to the test assembly.
    /// </summary>
    static class Machine
    {
        public const string Mac = "00:1A:2B:3C:4D:5E";
        public const string MacHwid = "001A2B3C4D5E";
        const string InternetSettings = "Software\\Microsoft\\Windows\\CurrentVersion\\Internet Settings";

        public static string PathOf(string name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name);
        }

        public static void Write(string name, params string[] lines)
        {
            File.WriteAllLines(PathOf(name), lines);
        }

        public static void Delete(string name)
        {
            File.Delete(PathOf(name));
        }

        /// <summary>
        /// Sets (or, for null, deletes) a value of the user's Internet Settings through a key of its
        /// own: under Mono, once the agent closes its key, another open key of that path is unusable.
        /// </summary>
        public static void InternetSetting(string name, object value, RegistryValueKind kind = RegistryValueKind.String)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(InternetSettings))
            {
                if (value == null)
                {
                    key.DeleteValue(name, false);
                }
                else
                {
                    key.SetValue(name, value, kind);
                }
            }
        }

        public static object InternetSetting(string name)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(InternetSettings))
            {
                return key.GetValue(name);
            }
        }

        /// <summary>
        /// AgentConfig.ini with these lines, and a laptop with a wired and a wireless adapter, a
        /// connected WLAN and a TPM holding indexCount NV indexes.
        /// </summary>
        public static void Reset(int indexCount, params string[] config)
        {
            Write("AgentConfig.ini", config);
            Write("wmi.txt",
                "Win32_NetworkAdapter|Index=1|MACAddress=" + Mac + "|Manufacturer=Example|AdapterTypeID=0|Caption=Ethernet|NetConnectionStatus=2",
                "Win32_NetworkAdapter|Index=2|MACAddress=00:1B:77:8A:9C:0D|Manufacturer=Example|AdapterTypeID=9|Caption=Wireless|NetConnectionStatus=2",
                "Win32_NetworkAdapterConfiguration|Index=1|IPEnabled=True|MACAddress=" + Mac + "|IPAddress=10.1.0.5|DefaultIPGateway=10.1.0.1|DNSServerSearchOrder=10.1.0.2",
                "Win32_NetworkAdapterConfiguration|Index=2|IPEnabled=True|MACAddress=00:1B:77:8A:9C:0D|IPAddress=10.2.0.7|DefaultIPGateway=10.2.0.1|DNSServerSearchOrder=10.2.0.2|WINSPrimaryServer=10.2.0.3",
                "Win32_ComputerSystemProduct|IdentifyingNumber= SN0001234 |UUID=4C4C4544-0042-3510|Version=2.0",
                "Win32_BaseBoard|Manufacturer=Example Boards");
            Write("wlan.txt", "Wireless|GuestNet|", "Wireless|SchoolNet|connected");
            Write("TPM.ini", "[TPM]", "HWID=" + MacHwid, "BootTick=3", "PubKey=" + new string('7', 568), "IndexCount=" + indexCount);
        }
    }
}

// Stand-in for the native WLAN API (NativeWifi). The available networks come from wlan.txt in
// the program's folder, one a line: Interface|SSID|connected (the third field empty when the
// network is not connected). Without wlan.txt the client cannot be created, as with no WLAN
// service.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace NativeWifi
{
    public static class Wlan
    {
        public struct Dot11Ssid
        {
            public uint SSIDLength;
            public byte[] SSID;
        }

        [Flags]
        public enum WlanAvailableNetworkFlags
        {
            Connected = 0x00000001
        }

        /// <summary>
        /// The options of GetAvailableNetworkList; the agent passes none.
        /// </summary>
        [Flags]
        public enum WlanGetAvailableNetworkFlags
        {
        }

        public struct WlanAvailableNetwork
        {
            public Dot11Ssid dot11Ssid;
            public WlanAvailableNetworkFlags flags;
        }
    }

    public class WlanClient
    {
        private List<WlanInterface> m_interfaces = new List<WlanInterface>();

        public WlanClient()
        {
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "wlan.txt");
            if (!File.Exists(file))
            {
                throw new InvalidOperationException("The WLAN service is not running.");
            }
            foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
            {
                string[] fields = line.Split('|');
                if (fields.Length < 3)
                {
                    continue;
                }
                WlanInterface wlanIface = m_interfaces.Find(i => i.Name == fields[0]);
                if (wlanIface == null)
                {
                    wlanIface = new WlanInterface(fields[0]);
                    m_interfaces.Add(wlanIface);
                }
                Wlan.WlanAvailableNetwork network = new Wlan.WlanAvailableNetwork();
                // The SSID array holds only the encoded name, not the fixed 32 bytes of the native
                // structure.
                network.dot11Ssid.SSID = Encoding.UTF8.GetBytes(fields[1]);
                network.dot11Ssid.SSIDLength = (uint)network.dot11Ssid.SSID.Length;
                if (fields[2].Trim().Length > 0)
                {
                    network.flags = Wlan.WlanAvailableNetworkFlags.Connected;
                }
                wlanIface.Networks.Add(network);
            }
        }

        public WlanInterface[] Interfaces
        {
            get
            {
                return m_interfaces.ToArray();
            }
        }

        public class WlanInterface
        {
            internal string Name;
            internal List<Wlan.WlanAvailableNetwork> Networks = new List<Wlan.WlanAvailableNetwork>();

            internal WlanInterface(string name)
            {
                Name = name;
            }

            /// <summary>
            /// The flags are ignored, and the list is the one read from wlan.txt when the client
            /// was created, not a fresh scan.
            /// </summary>
            public Wlan.WlanAvailableNetwork[] GetAvailableNetworkList(Wlan.WlanGetAvailableNetworkFlags flags)
            {
                return Networks.ToArray();
            }
        }
    }
}

/*
 * Collects identity and network details of the local Windows machine and returns each one as a
 * string. The constructor runs two WMI adapter queries and reads the proxy settings once, so
 * IPAddress, GateWay, LocDns, Wins and Proxy describe the machine as it was when the object was
 * built. Most other properties query WMI, the wireless API, OtherInfo or the TPM object each time
 * they are read. Network values are joined per adapter, with NEWNICFLAG before each adapter and
 * SPLITFLAG between values, and the main adapter comes first. The TPM-backed values depend on
 * OtherInfo.HaveProvision and on whether the TPMCtrl object could be created.
 */
#region using

using System;
using System.Management;
using System.Collections;
using System.Windows.Forms;
using NativeWifi;
using System.Security.Cryptography;
using System.Text;
using System.Net;
#endregion

namespace Agent
{
	public class DeviceInfo
	{
        #region variable define

        /// <summary>
        /// Marks the start of each adapter's group in the joined network strings, including
        /// adapters that add no values, so callers can tell adapters apart by position.
        /// </summary>
        public const string NEWNICFLAG = "@";
        /// <summary>
        /// Separates values that belong to the same adapter inside one NEWNICFLAG group.
        /// </summary>
        public const string SPLITFLAG = ";";

        /// <summary>
        /// Caps the number of values in one joined string; the count runs across all adapters, not
        /// per adapter.
        /// </summary>
        private const int MAXRECCOUNT = 10;
        /// <summary>
        /// NetConnectionStatus value that counts as connected when a wireless adapter is picked as
        /// the main adapter.
        /// </summary>
        private const UInt16 NETCONNED = 2;
        /// <summary>
        /// IP value that is dropped while reading addresses, so an adapter holding only this value
        /// is skipped as if it had none.
        /// </summary>
        private const string EMPTYIP = "0.0.0.0";
        /// <summary>
        /// Returned by SpecialNum when OtherInfo reports no provision, which lets callers tell that
        /// case apart from the empty string returned when no TPM object exists.
        /// </summary>
        private const string TPMNOPN = "NOPN";

        /// <summary>
        /// One proxy entry; GetProxyList always leaves portNumber empty, so Proxy returns the
        /// server text alone for these entries.
        /// </summary>
        private struct ProxyInfo
        {
            public string server;
            public string portNumber;
        }

        /// <summary>
        /// Address data for one WMI adapter configuration; an instance is only stored if at least
        /// one new, non-empty IP was found for it.
        /// </summary>
        private class NetworkInterfaceInfo
        {
            public System.Collections.ArrayList ip;
            public System.Collections.ArrayList gateway;
            public System.Collections.ArrayList dns;
            public System.Collections.ArrayList wins;

            /// <summary>
            /// Set when the adapter's MAC matches the main adapter chosen in the first query; such
            /// entries are inserted at the front of m_ipInfoList.
            /// </summary>
            public bool mainAdapterFlag;

            public NetworkInterfaceInfo()
            {
                ip = new ArrayList();
                gateway = new ArrayList();
                dns = new ArrayList();
                wins = new ArrayList();

                mainAdapterFlag = false;
            }
        }

        //OS version
        public struct struct_OsVersionInformation
        {
            public int dwOSVersionInfoSize;
            public int dwMajorVersion;
            public int dwMinorVersion;
            public int dwBuildNumber;
            public int dwPlatformID;
        }

        /// <summary>
        /// Holds NetworkInterfaceInfo objects in output order, with the main adapter at index 0; it
        /// is filled once by the constructor and only read afterwards.
        /// </summary>
        System.Collections.ArrayList m_ipInfoList;
        // Proxy List
        System.Collections.ArrayList m_proxyList;
        // STUDENT ID
        static private string m_studentId;
        // TPM
        private TPMCtrl m_objTpmCtrl;

        #endregion define

        #region init

        /// <summary>
        /// The order matters: adapters and proxies are read first, and a TPM failure only logs and
        /// leaves m_objTpmCtrl null, so construction still succeeds without a TPM.
        /// </summary>
        public DeviceInfo()
        {
            GetNetworkAdapterList();
            GetProxyList();
            try
            {
                // Later readers handle a null TPM object differently: SpecialNum returns an empty
                // string, while HardwareID and BootTick end in their catch fallbacks.
                m_objTpmCtrl = new TPMCtrl();
            }
            catch (Exception e)
            {
                FormTCAgent.WriteLog("Not create TPM object");
                FormTCAgent.WriteLog(e.Message);
                m_objTpmCtrl = null;
            }      
        }

        #endregion init

        #region private functions

        /// <summary>
        /// Works in two passes: the first query gathers adapter indexes and picks a main adapter
        /// MAC, and the second reads IP configuration only for those indexes. An exception in
        /// either pass silently ends that pass and keeps whatever it had collected so far.
        /// </summary>
        private void GetNetworkAdapterList()
        {
            String strCommand;
            ManagementObjectSearcher query;
            string mainAdapterMAC = "";
            bool mainTypeFound = false;

            // Recreated on every call, so IsExistIp only sees adapters added during this scan.
            m_ipInfoList = new System.Collections.ArrayList();
            System.Collections.ArrayList indexArray = new ArrayList();
            //find adapter index
            try
            {
                // Only adapters that have a MAC address and whose manufacturer is not 'Microsoft'
                // are kept; their Index values drive the second query.
                strCommand = "SELECT * FROM Win32_NetworkAdapter " + 
                    " WHERE ((MACAddress Is Not NULL) AND (Manufacturer <> 'Microsoft'))";
                query = new ManagementObjectSearcher(strCommand);
                foreach (ManagementObject oReturn in query.Get())
                {
                    // Every matching adapter's index is collected, including the one chosen as
                    // main, before the main-adapter checks run.
                    indexArray.Add(oReturn["Index"]);

                    //save main adapter index
                    if (!mainTypeFound && (UInt16)oReturn["AdapterTypeID"] == 9)
                    {
                        // The first type-9 adapter fixes the main MAC, and mainTypeFound stops
                        // both later type-9 matches and wireless matches from replacing it.
                        mainAdapterMAC = (string)oReturn["MACAddress"];
                        mainTypeFound = true;
                       // Skips the caption and status reads for this adapter, since it is already
                       // the main one.
                       continue;
                    }

                    // A null Caption or NetConnectionStatus would make these casts throw, which
                    // ends the whole first pass through the empty catch.
                    string caption = (string)oReturn["Caption"];
                    caption = caption.ToUpper();
                    UInt16 status = (UInt16)oReturn["NetConnectionStatus"];
                    // A connected wireless adapter only becomes the main adapter if no type-9
                    // adapter is found. Each later match overwrites mainAdapterMAC, so the
                    // last connected wireless adapter wins.
                    if ((caption.IndexOf("WIRELESS") >= 0) && (status == NETCONNED) && !mainTypeFound)
                    {
                        mainAdapterMAC = (string)oReturn["MACAddress"];
                    }
                }
            }
            catch
            {
            }

            //find ip info
            try
            {
                // Builds one query that ORs the collected indexes, for example indexes 3 and 7
                // give "... AND (Index=3 OR Index=7)", so that all adapters are fetched in one
                // call.
                strCommand = "SELECT * FROM Win32_NetworkAdapterConfiguration WHERE IPEnabled = 'TRUE' AND (Index=";
                for (int i = 0; i < indexArray.Count; i++)
                {
                    if (i == 0)
                    {
                        strCommand += indexArray[i].ToString();
                    }
                    else
                    {
                        strCommand = strCommand + " OR Index=" + indexArray[i].ToString();
                    }
                }
                strCommand += ")";

                // Only configurations with IP enabled are returned, so adapters without IP from
                // the first pass never reach m_ipInfoList.
                query = new ManagementObjectSearcher(strCommand);
                foreach (ManagementObject oReturn in query.Get())
                {
                    NetworkInterfaceInfo niInfo = new NetworkInterfaceInfo();
                    string mac = (string)oReturn["MACAddress"];
                    // mainAdapterMAC stays empty when no main adapter was found; in that case no
                    // entry is flagged and the list keeps WMI's order.
                    if (mainAdapterMAC.CompareTo(mac) == 0)
                    {
                        niInfo.mainAdapterFlag = true;
                    }
                    int ipNum = 0;

                    //IP
                    String[] strIpArray;
                    strIpArray = (String[])oReturn["IPAddress"];
                    // IPAddress can be null for a configuration, so the array is checked before it
                    // is walked.
                    if ((strIpArray != null) && (strIpArray.Length > 0))
                    {
                        foreach (string ip in strIpArray)
                        {
                            // IsExistIp only compares against adapters already stored, so an
                            // address shared with an earlier adapter is shown once, under the
                            // first adapter that has it.
                            if ((ip.CompareTo(EMPTYIP) != 0) && (!IsExistIp(ip)))
                            {
                                niInfo.ip.Add(ip);
                                ipNum++;
                            }
                        }
                    }

                    // Adapters that end up with no new IP are dropped before their gateway, DNS
                    // and WINS data is read.
                    if (ipNum == 0)
                    {
                        continue;
                    }

                    //Gateway
                    String[] strGateArray;
                    strGateArray = (String[])oReturn["DefaultIPGateway"];
                    if ((strGateArray != null) && (strGateArray.Length > 0))
                    {
                        foreach (string gate in strGateArray)
                        {
                            niInfo.gateway.Add(gate);
                        }
                    }

                    //DNS
                    String[] strDNSArray;
                    strDNSArray = (String[])oReturn["DNSServerSearchOrder"];
                    if ((strDNSArray != null) && (strDNSArray.Length > 0))
                    {
                        foreach (string dns in strDNSArray)
                        {
                            niInfo.dns.Add(dns);
                        }
                    }

                    //Wins
                    string winsPrimary;
                    winsPrimary = (String)oReturn["WINSPrimaryServer"];
                    if (winsPrimary != null)
                    {
                        niInfo.wins.Add(winsPrimary);
                    }

                    string winsSecondary;
                    winsSecondary = (String)oReturn["WINSSecondaryServer"];
                    if (winsSecondary != null)
                    {
                        niInfo.wins.Add(winsSecondary);
                    }

                    // Putting the main adapter at index 0 makes it the first NEWNICFLAG group in
                    // every joined string; if two entries matched, the later one ends up first.
                    if (niInfo.mainAdapterFlag)
                    {
                        m_ipInfoList.Insert(0, niInfo);
                    }
                    else
                    {
                        m_ipInfoList.Add(niInfo);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Stores at most one entry: a non-empty auto-config URL takes priority over a manually
        /// enabled proxy server. Any exception leaves the list empty, and Proxy then returns "".
        /// </summary>
        private void GetProxyList()
        {
            m_proxyList = new ArrayList();

            try
            {
                ProxyServerInfo proxyInfo = new ProxyServerInfo();
                // An empty AutoConfigURL means no script is configured, so the manual proxy
                // setting is checked next.
                if (proxyInfo.AutoConfigURL.CompareTo("") != 0)
                {
                    ProxyInfo tmpProxyInfo;
                    tmpProxyInfo.server = proxyInfo.AutoConfigURL;
                    tmpProxyInfo.portNumber = "";
                    m_proxyList.Add(tmpProxyInfo);
                }
                else if (proxyInfo.ProxyEnable)
                {
                    ProxyInfo tmpProxyInfo;
                    tmpProxyInfo.server = proxyInfo.ProxyServer;
                    tmpProxyInfo.portNumber = "";
                    m_proxyList.Add(tmpProxyInfo);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Does a linear scan over every stored adapter's IP list and returns true on the first
        /// exact string match.
        /// </summary>
        bool IsExistIp(string strCurrentIp)
        {
            foreach (NetworkInterfaceInfo niInfo in m_ipInfoList)
            {
                foreach (string ip in niInfo.ip)
                {
                    if (strCurrentIp.CompareTo(ip) == 0)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        #endregion private functions

        #region public functions

        public string IPAddress
        {
            get
            {
                string ipAddress = "";
                int recCount = 0;
                foreach (NetworkInterfaceInfo niInfo in m_ipInfoList)
                {
                    // The marker is added even when the adapter holds no values, so an empty group
                    // shows as "@" followed directly by the next "@".
                    ipAddress += NEWNICFLAG;

                    foreach (string ip in niInfo.ip)
                    {
                        // The string is never empty at this point, so the check comes down to
                        // whether this is the first value in the current group, which needs no
                        // separator.
                        if ((ipAddress.Length > 0) && (ipAddress.Substring(ipAddress.Length - 1) != NEWNICFLAG))
                        {
                            ipAddress += SPLITFLAG;
                        }
                        ipAddress += ip;

                        recCount++;
                        // Returning here skips every later adapter's marker as well as its values.
                        if (recCount >= MAXRECCOUNT)
                        {
                            return ipAddress;
                        }
                    }
                }
                return ipAddress;
            }
        }

        /// <summary>
        /// Joins DNS servers with the same grouping and ten-value cap as IPAddress; an adapter with
        /// no DNS servers adds only its "@" marker.
        /// </summary>
        public string LocDns
        {
            get
            {
                string locDns = "";
                int recCount = 0;
                foreach (NetworkInterfaceInfo niInfo in m_ipInfoList)
                {
                    locDns += NEWNICFLAG;

                    foreach (string dns in niInfo.dns)
                    {
                        if ((locDns.Length > 0) && (locDns.Substring(locDns.Length - 1) != NEWNICFLAG))
                        {
                            locDns += SPLITFLAG;
                        }
                        locDns += dns;

                        recCount++;
                        if (recCount >= MAXRECCOUNT)
                        {
                            return locDns;
                        }
                    }
                }
                return locDns;
            }
        }

        /// <summary>
        /// Joins primary and then secondary WINS servers per adapter, using the same format and cap
        /// as IPAddress.
        /// </summary>
        public string Wins
        {
            get
            {
                string wins = "";
                int recCount = 0;
                foreach (NetworkInterfaceInfo niInfo in m_ipInfoList)
                {
                    wins += NEWNICFLAG;

                    foreach (string wins_server in niInfo.wins)
                    {
                        if ((wins.Length > 0) && (wins.Substring(wins.Length - 1) != NEWNICFLAG))
                        {
                            wins += SPLITFLAG;
                        }
                        wins += wins_server;

                        recCount++;
                        if (recCount >= MAXRECCOUNT)
                        {
                            return wins;
                        }
                    }
                }
                return wins;
            }
        }

        /// <summary>
        /// Returns the stored server or auto-config URL, followed by ";port" only when a non-empty
        /// port is present; with no entry it returns "".
        /// </summary>
        public string Proxy
        {
            get
            {
                string proxy = "";

                // The list holds at most one entry, so only the first item is read.
                if (m_proxyList.Count > 0)
                {
                    proxy += ((ProxyInfo)this.m_proxyList[0]).server;
                    string portNumber = ((ProxyInfo)this.m_proxyList[0]).portNumber;
                    if ((portNumber != null) && (portNumber.CompareTo("") != 0))
                    {
                        proxy += SPLITFLAG;
                        proxy += portNumber;
                    }
                }
                return proxy;
            }
        }

        /// <summary>
        /// The cached value lives in a static field, so one instance's setter changes what every
        /// DeviceInfo instance returns.
        /// </summary>
        public string StudentID
        {
            get
            {
                string id;

                // A null or empty cache falls back to the value stored through OtherInfo, which is
                // read again on every call until the setter fills the cache.
                if ((m_studentId == null) || (m_studentId.Length == 0))
                {
                    OtherInfo otherInfo = new OtherInfo();
                    id = otherInfo.StudentID;
                }
                else
                {
                    id = m_studentId;
                }

                return id;
            }

            // The cache is updated before the value is persisted, so a failed OtherInfo write is
            // ignored and the getter still returns the new value.
            set
            {
                m_studentId = value;

                try
                {
                    OtherInfo otherInfo = new OtherInfo();
                    otherInfo.StudentID = m_studentId;
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Without provision, the HWID stored in OtherInfo is used, and it is repaired first when
        /// it is not 12 characters after trimming. With provision, the value is read from the TPM
        /// object with NUL characters removed. Any exception returns a fixed fallback string.
        /// </summary>
        public string HardwareID
        {
            get
            {
                string tmpHwid;

                try
                {
                    OtherInfo otherInfo = new OtherInfo();
                    // HaveProvision selects the source: OtherInfo storage when it is false, the
                    // TPM object created in the constructor when it is true.
                    if (!otherInfo.HaveProvision)
                    {
                        if (otherInfo.HWID.Trim().Length != 12)
                        {
                            //Residence is not normal, read HWID from TPM then write to OtherInfo 
                            string hwidInTPM = FormTCAgent.m_hwidInTPM;
                            // The HWID held by FormTCAgent is only accepted when it is exactly 12
                            // characters after trimming; it is then written back to both OtherInfo
                            // and the TPM.
                            if (hwidInTPM.Trim().Length == 12)
                            {
                                otherInfo.HWID = hwidInTPM;
                                FormTCAgent.WriteHWIDToTPM(otherInfo.HWID);
                                FormTCAgent.WriteLog("HWID in TPM:" + hwidInTPM);
                            }
                            else
                            {
                                //Residence is not normal, can't read HWID from TPM, get it from MAC.
                                FormTCAgent.WriteLog("Length of HWID in TPM error. Get it from MAC.");
                                // A fresh TPMCtrl is built here rather than using m_objTpmCtrl,
                                // and its HWID is saved to both stores so the next call finds a
                                // 12-character value.
                                TPMCtrl tpmCtrl = new TPMCtrl();
                                otherInfo.HWID = tpmCtrl.HWID;
                                FormTCAgent.WriteHWIDToTPM(otherInfo.HWID);
                                FormTCAgent.WriteLog("Get HWID from MAC:" + otherInfo.HWID);
                            }   
                        }

                        tmpHwid = otherInfo.HWID;
                    }
                    else
                    {
                        // If the constructor left m_objTpmCtrl null, this access throws and the
                        // catch below supplies the fallback value.
                        tmpHwid = m_objTpmCtrl.HWID.Replace("\0", "");
                    }
                }
                catch (Exception e)
                {
                    FormTCAgent.WriteLog(e.Message);
                    tmpHwid = "00000000002L";
                }

                return tmpHwid;
            }
        }

        /// <summary>
        /// Joins default gateways per adapter, using the same "@" and ";" format and ten-value cap
        /// as IPAddress.
        /// </summary>
        public string GateWay
        {
            get
            {
                string gateWay = "";
                int recCount = 0;
                foreach (NetworkInterfaceInfo niInfo in m_ipInfoList)
                {
                    gateWay += NEWNICFLAG;

                    foreach (string strGateWay in niInfo.gateway)
                    {
                        if ((gateWay.Length > 0) && (gateWay.Substring(gateWay.Length - 1) != NEWNICFLAG))
                        {
                            gateWay += SPLITFLAG;
                        }
                        gateWay += strGateWay;

                        recCount++;
                        if (recCount >= MAXRECCOUNT)
                        {
                            return gateWay;
                        }
                    }
                }
                return gateWay;
            }
        }

        /// <summary>
        /// Gives 0 without provision, the TPM object's value with provision, and 1 when anything
        /// throws, including a null TPM object, so callers can tell the three cases apart.
        /// </summary>
        public int BootTick
        {
            get
            {
                int bootTick;

                try
                {
                    OtherInfo otherInfo = new OtherInfo();
                    if (!otherInfo.HaveProvision)
                    {
                        bootTick = 0;
                    }
                    else
                    {
                        bootTick = m_objTpmCtrl.Bootick;
                    }
                }
                catch
                {
                    bootTick = 1;
                }

                return bootTick;
            }
        }

        /// <summary>
        /// Returns the local host name from the DNS class, or "" if the lookup throws.
        /// </summary>
        public string HostName
        {
            get
            {
                //Local host name
                string hostName = "";
                try
                {
                    hostName = System.Net.Dns.GetHostName();
                }
                catch
                {
                    hostName = "";
                }
                
                return hostName;
            }
        }

        //Used wifi ssid
        private static string GetStringForSSID(Wlan.Dot11Ssid ssid)
        {
            // Decodes only the first SSIDLength bytes of the fixed buffer as ASCII, so bytes
            // outside ASCII turn into '?'.
            return Encoding.ASCII.GetString(ssid.SSID, 0, (int)ssid.SSIDLength);
        }

        /// <summary>
        /// Walks every wireless interface and returns the SSID of the network flagged as connected;
        /// returns "" when none is connected or the wireless API throws.
        /// </summary>
        public string strSSID
        {
            get
            {
                string strSSID = "";
                try
                {
                    WlanClient client = new WlanClient();
                    foreach (WlanClient.WlanInterface wlanIface in client.Interfaces)
                    {
                        // Lists all available networks
                        Wlan.WlanAvailableNetwork[] networks = wlanIface.GetAvailableNetworkList(0);
                        foreach (Wlan.WlanAvailableNetwork network in networks)
                        {
                            // Tests the Connected bit with a mask, because other flag bits may be
                            // set on the same network.
                            if ((network.flags & Wlan.WlanAvailableNetworkFlags.Connected) == Wlan.WlanAvailableNetworkFlags.Connected)
                            {
                                strSSID = GetStringForSSID(network.dot11Ssid);
                                // The break only leaves the network loop of this interface, so a
                                // connected network on a later interface overwrites the earlier
                                // SSID.
                                break;
                            }
                        }
                    }
                }
                catch
                {
                    strSSID = "";
                }
                return strSSID;
            }
        }

        //Get OS version
        public string OSVersion
        {
            // Maps the platform and version numbers to a fixed name, and returns "" for any
            // combination not listed or on an exception.
            get
            {
                string strOsVersion = "";

                try
                {
                    OperatingSystem os = Environment.OSVersion;
                    switch (os.Platform)
                    {
                        case PlatformID.Win32Windows:
                            int minorV = os.Version.Minor;
                            switch (minorV)
                            {
                                case 0:
                                    strOsVersion = "Windows 95";
                                    break;
                                case 10:
                                    strOsVersion = "Windows 98";
                                    break;
                                case 90:
                                    strOsVersion = "Windows Me";
                                    break;
                            }
                            break;

                        // On NT, major 5 with minor 0 gives "Windows 2000" and any other minor
                        // gives "Windows XP"; major values other than 3 to 6 give "".
                        case PlatformID.Win32NT:
                            switch (os.Version.Major)
                            {
                                case 3:
                                    strOsVersion = "Windows NT 3.51";
                                    break;
                                case 4:
                                    strOsVersion = "Windows NT 4.0";
                                    break;
                                case 5:
                                    if (os.Version.Minor == 0)
                                    {
                                        strOsVersion = "Windows 2000";
                                    }
                                    else
                                    {
                                        strOsVersion = "Windows XP";
                                    }
                                    break;
                                // Minor 1 gives "Windows 7"; every other minor under major 6, such
                                // as 0 or 2, gives "Windows Vista".
                                case 6:
                                    if (os.Version.Minor == 1)
                                    {
                                        strOsVersion = "Windows 7";
                                    }
                                    else
                                    {
                                        strOsVersion = "Windows Vista";
                                    }
                                    break;
                            }
                            break;
                    }
                }
                catch
                {
                    strOsVersion = "";
                }

                return strOsVersion;
            }
        }

        //Agent Version
        public static string agentVersion 
        { 
            get
            {
                string tmpVer = System.Windows.Forms.Application.ProductVersion;
                //Pad the last part to three digits
                char[] delimiter = { '.' };
                String[] strSplit = tmpVer.Split(delimiter);

                // Versions that do not have exactly four parts, for example "1.2.3", give "".
                if (4 == strSplit.Length)
                {
                    // Any empty part, or a fourth part longer than three characters such as
                    // "1.2.3.1234", also gives "".
                    if (0 < strSplit[0].Length && 0 < strSplit[1].Length && 0 < strSplit[2].Length && (3 >= strSplit[3].Length && 0 < strSplit[3].Length))
                    {
                        if (1 == strSplit[3].Length)
                        {
                            strSplit[3] = "00" + strSplit[3];
                        }
                        else if (2 == strSplit[3].Length)
                        {
                            strSplit[3] = "0" + strSplit[3];
                        }

                        // A fourth part that already has three characters passes through this join
                        // unchanged.
                        tmpVer = String.Join(".", strSplit);
                    }
                    else
                    {
                        tmpVer = "";
                    }
                }
                else
                {
                    tmpVer = "";
                }

                return tmpVer; 
            }
        }

        //For TC update    
        public string serialNumber
        {
            // Reads IdentifyingNumber from the first Win32_ComputerSystemProduct instance that has
            // one, trimmed and logged; returns "" when no instance has it or the query throws.
            get
            {
                string pcNum = "";
                try
                {
                    FormTCAgent.WriteLog("-----Record Win32_ComputerSystemProduct info.------");

                    SelectQuery mysq = new SelectQuery("Select * From Win32_ComputerSystemProduct");
                    ManagementObjectSearcher searcher = new ManagementObjectSearcher(mysq);
                    // The loop stops at the first non-null value, so later instances are never
                    // read.
                    foreach (ManagementObject reObj in searcher.Get())
                    {
                        if (reObj["IdentifyingNumber"] != null)
                        {
                            pcNum = reObj["IdentifyingNumber"].ToString();
                            pcNum = pcNum.Trim();
                            FormTCAgent.WriteLog("SerialNumber in SystemProduct:" + pcNum);
                            break;
                        }
                    }
                }
                catch (Exception err)
                {
                    FormTCAgent.WriteLog("Error while get SerialNumber:" + err.Message);
                }

                return pcNum;
            }
        }

        //For TC update    
        public string systemVersion
        {
            // Reads the Version property from the same WMI class as serialNumber, with the same
            // first-non-null rule and the same "" fallback.
            get
            {
              string SysVersion = "";
                try
                {
                    FormTCAgent.WriteLog("-----Record ComputerSystemProduct info.------");

                    SelectQuery mysq = new SelectQuery("Select * From Win32_ComputerSystemProduct");
                    ManagementObjectSearcher searcher = new ManagementObjectSearcher(mysq);
                    foreach (ManagementObject reObj in searcher.Get())
                    {
                        if (reObj["Version"] != null)
                        {
                            SysVersion = reObj["Version"].ToString();
                            SysVersion = SysVersion.Trim();
                            FormTCAgent.WriteLog("Version:" + SysVersion);
                            break;
                        }
                    }
                }
                catch (Exception err)
                {
                    FormTCAgent.WriteLog("Error while get Version in system info:" + err.Message);
                }

               return SysVersion;
            }
        }

        //For TC update    
        public string UUID
        {
            // Reads the UUID property from the same WMI class, with the same first-non-null rule
            // and the same "" fallback.
            get
            {
                string UUID = "";
                try
                {
                    FormTCAgent.WriteLog("-----Record ComputerSystemProduct info.------");

                    SelectQuery mysq = new SelectQuery("Select * From Win32_ComputerSystemProduct");
                    ManagementObjectSearcher searcher = new ManagementObjectSearcher(mysq);
                    foreach (ManagementObject reObj in searcher.Get())
                    {
                        if (reObj["UUID"] != null)
                        {
                            UUID = reObj["UUID"].ToString();
                            UUID = UUID.Trim();
                            FormTCAgent.WriteLog("UUID:" + UUID);
                            break;
                        }
                    }
                }
                catch (Exception err)
                {
                    FormTCAgent.WriteLog("Error while get UUID:" + err.Message);
                }

                return UUID;
            }
        }

        //For TC update    
        public string Manufacturer
        {
            // Reads the baseboard Manufacturer from the first Win32_BaseBoard instance that has
            // one, returning "" on none or on failure.
            get
            {
                string strManufacturer = "";
                try
                {
                    FormTCAgent.WriteLog("-----------Record Win32_BaseBoard info.----------");
                    SelectQuery mysq = new SelectQuery("Select * From Win32_BaseBoard");
                    ManagementObjectSearcher searcher = new ManagementObjectSearcher(mysq);
                    foreach (ManagementObject reObj in searcher.Get())
                    {
                        if (reObj["Manufacturer"] != null)
                        {
                            strManufacturer = reObj["Manufacturer"].ToString();
                            strManufacturer = strManufacturer.Trim();
                            FormTCAgent.WriteLog("Manufacturer:" + strManufacturer);
                            break;
                        }
                    }
                }
                catch (System.Exception err)
                {
                    FormTCAgent.WriteLog("Error while get Manufacturer:" + err.Message);
                }

                return strManufacturer;
            }
        }

        //Get special number by sign TPMID.
        public string SpecialNum
        {
            // Returns TPMNOPN without provision and "" when no TPM object exists. Otherwise it
            // hashes 256 bytes of the TPM public key with SHA1 and turns each digest byte into one
            // hex digit. Nothing here is wrapped in a try, so exceptions reach the caller.
            get
            {
                string strSpecialNum;

                OtherInfo otherInfo = new OtherInfo();
                if (!otherInfo.HaveProvision)
                {
                    // OtherInfo is checked before the TPM object, so without provision the TPM is
                    // never touched even when it exists.
                    strSpecialNum = TPMNOPN;
                    return strSpecialNum;
                }

                if(m_objTpmCtrl != null)
                {
                    // Copies public key bytes 28 through 283, so PubKey must hold at least 284
                    // bytes; a shorter key throws IndexOutOfRangeException to the caller.
                    byte[] tmpData = new byte[256];
                    for (int i = 0; i < 256; i++)
                    {
                        tmpData[i] = m_objTpmCtrl.PubKey[28 + i];
                    }

                    byte[] byteHash = SHA1Hash(tmpData);

                    strSpecialNum = "";
                    for (int i = 0; i < byteHash.Length; i++)
                    {
                        // Builds a 4-bit value from bits 6, 4, 2 and 0 of each byte and writes it
                        // as one hex digit. For example, 0x55 (01010101) gives "1111", written as
                        // "f", and 0xAA gives "0000", written as "0". The output therefore has one
                        // character per byte of byteHash.
                        string bin1 = (byteHash[i] >> 6 & 1).ToString() + (byteHash[i] >> 4 & 1).ToString() + 
                            (byteHash[i] >> 2 & 1).ToString() + (byteHash[i] & 1).ToString();
                        strSpecialNum += string.Format("{0:x}", Convert.ToInt32(bin1, 2));
                    }

                    return strSpecialNum;
                }

                // Reached only when provision is present but the constructor failed to create the
                // TPM object.
                strSpecialNum = "";
                return strSpecialNum;
            }
        }

        #region hash with SHA1

        /// <summary>
        /// Returns the 20-byte SHA1 digest of data2hash, so SpecialNum is always 20 hex characters.
        /// </summary>
        private static byte[] SHA1Hash(byte[] data2hash)
        {
            // A new SHA1Managed is created on each call, so nothing is shared between calls.
            SHA1Managed hash = new SHA1Managed();
            return hash.ComputeHash(data2hash);
        }

        #endregion hash with SHA1


        #endregion public functions.
    }
}

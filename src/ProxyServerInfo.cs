/*
 * Reads the current user's proxy settings from the Internet Settings key under HKEY_CURRENT_USER.
 * The constructor makes sure that key exists. Each property getter reopens the key through
 * GetValue, which also writes a default back when the requested value is empty.
 */
using System;
using Microsoft.Win32;

namespace Agent
{
    public class ProxyServerInfo
    {
        //USER defined constants
        private const string REG_SUB_KEY = "Software\\Microsoft\\Windows\\CurrentVersion\\Internet Settings";

        public ProxyServerInfo()
        {
            try
            {
                // Any failure in this block, such as being refused write access, is swallowed, so
                // construction never throws.
                RegistryKey regkey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(REG_SUB_KEY, true);
                if (regkey == null)
                {
                    Registry.CurrentUser.CreateSubKey(REG_SUB_KEY).Close();
                    regkey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(REG_SUB_KEY, true);
                }
                regkey.Close();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Opens the key writable because an empty ProxyEnable, ProxyServer or AutoConfigURL is
        /// written back: "0" for ProxyEnable, an empty string for the other two. Any other name
        /// simply returns the empty string.
        /// </summary>
        private string GetValue(string strKey)
        {
            RegistryKey regkey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(REG_SUB_KEY, true);
            string strValue = regkey.GetValue(strKey, "").ToString();
            if (strValue == null || strValue.Length == 0)
            {
                if (strKey.CompareTo("ProxyEnable") == 0)
                {
                    regkey.SetValue(strKey, "0");
                    strValue = "0";
                }
                if (strKey.CompareTo("ProxyServer") == 0)
                {
                    regkey.SetValue(strKey, "");
                    strValue = "";
                }
                if (strKey.CompareTo("AutoConfigURL") == 0)
                {
                    regkey.SetValue(strKey, "");
                    strValue = "";
                }
            }
            regkey.Close();

            return strValue;
        }
                
        public bool ProxyEnable
        {
            get
            {
                string retPrxyEnbl = GetValue("ProxyEnable");
                // Only the exact text "1" counts as enabled; "0", empty or any other value gives
                // false.
                if (retPrxyEnbl == "1")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public string ProxyServer
        {
            get
            {
                return GetValue("ProxyServer");
            }
        }

        public string AutoConfigURL
        {
            get
            {
                return GetValue("AutoConfigURL");
            }
        }
    }
}

// Stand-in for the TPM chip, which these machines lack. Its values are kept in TPM.ini, section
// [TPM], in the program's folder: HWID (the hardware id stored in the chip), BootTick, PubKey
// (hex) and IndexCount. Without TPM.ini there is no TPM.
using System;
using System.Globalization;
using System.IO;
using System.Management;

namespace Agent
{
    public class TPMCtrl
    {
        private const string TPM_SECTION = "TPM";

        private IniFiles m_ini;

        public TPMCtrl()
        {
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TPM.ini");
            if (!File.Exists(file))
            {
                throw new InvalidOperationException("No TPM found.");
            }
            m_ini = new IniFiles(file);
        }

        /// <summary>
        /// The hardware id derived from the MAC address of the machine's first network adapter
        /// that has one: its 12 hex digits.
        /// </summary>
        public string HWID
        {
            get
            {
                ManagementObjectSearcher query = new ManagementObjectSearcher("SELECT * FROM Win32_NetworkAdapter WHERE MACAddress IS NOT NULL");
                foreach (ManagementObject adapter in query.Get())
                {
                    return ((string)adapter["MACAddress"]).Replace(":", "").Replace("-", "").ToUpper();
                }
                throw new InvalidOperationException("No network adapter has a MAC address.");
            }
        }

        public string StoredHWID
        {
            get
            {
                return m_ini.ReadString(TPM_SECTION, "HWID", "");
            }
            set
            {
                m_ini.WriteString(TPM_SECTION, "HWID", value);
            }
        }

        public int Bootick
        {
            get
            {
                return m_ini.ReadInteger(TPM_SECTION, "BootTick", 0);
            }
        }

        public byte[] PubKey
        {
            get
            {
                string hex = m_ini.ReadString(TPM_SECTION, "PubKey", "");
                byte[] key = new byte[hex.Length / 2];
                for (int i = 0; i < key.Length; i++)
                {
                    key[i] = byte.Parse(hex.Substring(2 * i, 2), NumberStyles.HexNumber);
                }
                return key;
            }
        }

        /// <summary>
        /// The number of NV indexes defined in the chip; 0 without a TPM.
        /// </summary>
        public static int GetIndexCount()
        {
            try
            {
                return new TPMCtrl().m_ini.ReadInteger(TPM_SECTION, "IndexCount", 0);
            }
            catch (InvalidOperationException)
            {
                return 0;
            }
        }
    }
}

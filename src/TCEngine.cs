using System;
using System.Globalization;

namespace Agent
{
    public class TCEngine
    {
        public delegate void ShowDownloadMsgDelegate(byte[] upgradePacket);

        /// <summary>
        /// Set while the reboot prompt must show no buttons; FormReboot clears it.
        /// </summary>
        public static bool m_bHideButton = false;

        /// <summary>
        /// The lease the device holds: its expiration date (DateTime.MinValue when none is stored)
        /// and its count (0 when none is stored).
        /// </summary>
        public void GetExpirationInfo(out DateTime expirationDate, out int nofExpireDays)
        {
            OtherInfo info = new OtherInfo();
            if (!DateTime.TryParse(info.LastDate, CultureInfo.InvariantCulture, DateTimeStyles.None, out expirationDate))
            {
                expirationDate = DateTime.MinValue;
            }
            if (!int.TryParse(info.LastTimes, out nofExpireDays))
            {
                nofExpireDays = 0;
            }
        }
    }
}

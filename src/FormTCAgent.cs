using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace Agent
{
    /// <summary>
    /// The agent's main form: the log and the state shared by one run.
    /// </summary>
    public class FormTCAgent : Form
    {
        /// <summary>
        /// False until the agent version has been checked; the first exchange of a run only
        /// checks it.
        /// </summary>
        public static bool m_showedDownload = false;

        /// <summary>
        /// The hardware id stored in the TPM, read at start.
        /// </summary>
        public static string m_hwidInTPM;

        /// <summary>
        /// Appends a dated line to TCAgent.log in the program's folder.
        /// </summary>
        public static void WriteLog(string strLog)
        {
            string logFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TCAgent.log");
            File.AppendAllText(logFile, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + " " + strLog + Environment.NewLine);
        }

        public static void WriteHWIDToTPM(string hwid)
        {
            try
            {
                TPMCtrl tpmCtrl = new TPMCtrl();
                tpmCtrl.StoredHWID = hwid;
            }
            catch (Exception e)
            {
                WriteLog("Write HWID to TPM failed: " + e.Message);
            }
        }
    }
}

/*
 * Moves the CA certificate path and server address out of a TCServer.ini on the system drive into
 * AgentConfig.ini in the program's base directory. The constructor opens both files, and
 * CopyCACertInfo then copies each value and blanks it in the source. A second call therefore finds
 * nothing to copy and leaves the destination unchanged.
 */
using System;
using System.Collections.Generic;

namespace Agent
{
    public class CACertInfo
    {
        private const string TCSERVER_PATH = @"\Documents and Settings\All Users\Application Data\DALNENIX";
        private const string TCSERVER_FILENAME = @"\TCServer.ini";
        private const string TCSERVER_CACERTPATH_SECTION = "CA cert path";
        private const string TCSERVER_CAPATH_VALUE = "CA_Path";
        private const string TCSERVER_SERVERADR_SECTION = "Server ADR";
        private const string TCSERVER_SERVERADR_VALUE = "Server_ADR";


        private IniFiles m_iniSource;
        private IniFiles m_iniDest;

        public CACertInfo()
        {
            try
            {
	            // Keeps only the first two characters of the system directory, the drive letter
	            // and colon. For example, C:\Windows\system32 becomes C:, so the source file path
	            // is built from that drive root.
	            string r = System.Environment.SystemDirectory.Trim();
	            r = r.Remove(2, r.Length - 2);
	            string tcsvrfilepath = r + TCSERVER_PATH;
	            tcsvrfilepath += TCSERVER_FILENAME;

                m_iniSource = new IniFiles(tcsvrfilepath, false);
                
                string exepath = System.AppDomain.CurrentDomain.BaseDirectory;
                exepath += "AgentConfig.ini";

                m_iniDest = new IniFiles(exepath);
            }
            catch
            {
                throw;
            }

        }

        public void CopyCACertInfo()
        {
            CopyCACertPath();
            CopyServerADR();
        }

        private void CopyCACertPath()
        {
            string path = m_iniSource.ReadString(TCSERVER_CACERTPATH_SECTION,
                                                    TCSERVER_CAPATH_VALUE, "");
            // An empty string means the value is missing or was already moved, and the destination
            // keeps whatever it had.
            if (path.CompareTo("") != 0)
            {
                m_iniDest.WriteString("OtherInfo", "CARoot", path);
                // Blanking the source after the write makes each copy a one-time move.
                m_iniSource.WriteString(TCSERVER_CACERTPATH_SECTION, TCSERVER_CAPATH_VALUE, "");

            }
        }

        private void CopyServerADR()
        {
            string ServerADR = m_iniSource.ReadString(TCSERVER_SERVERADR_SECTION,TCSERVER_SERVERADR_VALUE, "");
            if (ServerADR.CompareTo("") != 0)
            {
                m_iniDest.WriteString("ServerInfo", "ServerAddress", ServerADR);
                m_iniSource.WriteString(TCSERVER_SERVERADR_SECTION, TCSERVER_SERVERADR_VALUE, "");
            }

        }
    }
}

/*
 * Runs one agent round from the command line and logs each step through FormTCAgent.WriteLog.
 * Copying the CA info and reading the TPM's hardware id each fail on their own: the failure is
 * logged and the round goes on, and the id goes to FormTCAgent.m_hwidInTPM. The server steps share
 * one try, so the first failure skips the remaining steps and ends in one of three catches. The
 * reboot prompt is shown only when the exchange returns a certificate kind other than NoCert.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;

namespace Agent
{
    static class Program
    {
        /// <summary>
        /// One round of the agent: settings, TPM, CA root, the version check and the certificate
        /// exchange with the server, the reboot prompt and the state. "push" as the first argument
        /// asks for a pushed certificate, anything else pulls one.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            FormTCAgent.WriteLog("Agent " + DeviceInfo.agentVersion + " started.");
            try
            {
                new CACertInfo().CopyCACertInfo();
                FormTCAgent.WriteLog("CA cert info copied.");
            }
            catch (Exception e)
            {
                FormTCAgent.WriteLog("Copy CA cert info failed: " + e.Message);
            }

            try
            {
                // When this read throws, m_hwidInTPM keeps its previous value, which is null at
                // start.
                FormTCAgent.m_hwidInTPM = new TPMCtrl().StoredHWID;
                FormTCAgent.WriteLog("HWID in TPM: " + FormTCAgent.m_hwidInTPM);
            }
            catch (Exception e)
            {
                FormTCAgent.WriteLog("Read HWID from TPM failed: " + e.Message);
            }

            ConnMgmt connMgmt = new ConnMgmt();
            // Shows the upgrade packet as text; trailing NUL bytes are cut so that padding does
            // not reach the message box.
            connMgmt.showDownloadMsg = delegate(byte[] upgradePacket)
            {
                string message = Encoding.UTF8.GetString(upgradePacket).TrimEnd('\0');
                FormTCAgent.WriteLog("New agent version: " + message);
                MessageBox.Show(message, "Agent");
            };
            FormTCAgent.WriteLog("Install CA root cert: " + connMgmt.InstallCARootCert());

            try
            {
                // The result of this first pull is dropped, and the next line logs it as the
                // version check. The certificate that is used comes from the second call below.
                connMgmt.DownloadPullCert();
                FormTCAgent.WriteLog("Agent version checked.");
                // Only an exact, case-sensitive "push" as the first argument selects push; no
                // arguments, or "Push", give a pull.
                bool push = args.Length > 0 && args[0] == "push";
                BootCert bootCert = push ? connMgmt.DownloadPushCert() : connMgmt.DownloadPullCert();
                // A null Cert is logged as 0 bytes.
                FormTCAgent.WriteLog((push ? "Push" : "Pull") + " cert: " + bootCert.CertKind + ", expires " + bootCert.ExpirationDate.ToString("yyyy-MM-dd") +
                    ", boot count " + bootCert.BootCount + ", " + (bootCert.Cert == null ? 0 : bootCert.Cert.Length) + " bytes.");

                // Only these two kinds are reported back to the server as applied; the other kinds
                // go straight to the prompt.
                if (bootCert.CertKind == CertKind.SharedSecret)
                {
                    connMgmt.SendSharedSecretUpdateSuccess();
                    FormTCAgent.WriteLog("Shared secret update reported.");
                }
                else if (bootCert.CertKind == CertKind.SpecialCert)
                {
                    connMgmt.SendSpecialCertUpdateSuccess();
                    FormTCAgent.WriteLog("Special cert update reported.");
                }

                if (bootCert.CertKind != CertKind.NoCert)
                {
                    DialogResult answer = new FormReboot().ShowDialog();
                    FormTCAgent.WriteLog("Reboot prompt: " + answer);
                    if (answer == DialogResult.OK)
                    {
                        try
                        {
                            // Restarts at once. When shutdown.exe cannot start, the failure is
                            // only logged and the round still reads the state.
                            ProcessStartInfo reboot = new ProcessStartInfo("shutdown.exe", "-r -t 0");
                            reboot.UseShellExecute = false;
                            Process.Start(reboot);
                        }
                        catch (Exception e)
                        {
                            FormTCAgent.WriteLog("Reboot failed: " + e.Message);
                        }
                    }
                }

                CurrentState state = connMgmt.GetCurrentState();
                FormTCAgent.WriteLog("State: student " + state.StudentId + ", stolen " + state.DeviceStolen + ", refused " + state.RefuseService + ".");
            }
            catch (ConnMgmtException e)
            {
                // The three catches log the exception and swallow it, so Main continues to its
                // closing log line.
                FormTCAgent.WriteLog("Round ended: " + e.Status);
            }
            catch (RefuseServiceException e)
            {
                FormTCAgent.WriteLog("Service refused: " + e.Reason);
            }
            catch (Exception e)
            {
                FormTCAgent.WriteLog("Round failed: " + e.Message);
            }
            FormTCAgent.WriteLog("Agent ended.");
        }
    }
}

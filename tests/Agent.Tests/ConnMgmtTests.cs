using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Xunit;

namespace Agent.Tests
{
    public class ConnMgmtTests : IClassFixture<ServerFixture>
    {
        private readonly ServerFixture m_server;
        /// <summary>
        /// The hardware-id field each request carries; it comes from the MAC-derived id that the
        /// constructor also places in FormTCAgent.m_hwidInTPM.
        /// </summary>
        private const string Device = "HWID=" + Machine.MacHwid;

        public ConnMgmtTests(ServerFixture server)
        {
            m_server = server;
            // xUnit builds a new instance for each test, but these static fields would carry over
            // from the test before. While m_showedDownload is false, the first DownloadPullCert
            // starts with the version check.
            FormTCAgent.m_showedDownload = false;
            FormTCAgent.m_hwidInTPM = Machine.MacHwid;
        }

        /// <summary>
        /// A connection to the stand-in, with these OtherInfo settings and answers.
        /// </summary>
        ConnMgmt Connect(int indexCount, string otherInfo, params string[] answers)
        {
            // The files are reset and the answers queued before the ConnMgmt is created. The
            // theory on the CA package shows indexCount changing the state and agentBT that are
            // sent.
            Machine.Reset(indexCount, "[ServerInfo]", "ServerAddress=localhost:" + m_server.Port, "[OtherInfo]", otherInfo);
            m_server.Answers(answers);
            return new ConnMgmt();
        }

        [Theory]
        [InlineData(1)]
        [InlineData(0)]
        public void TheFirstCallChecksTheAgentVersion(int download)
        {
            // The first call only checks the version, and the second goes on to the exchange. The
            // packet reaches showDownloadMsg only when the answer says Download=1.
            ConnMgmt conn = Connect(5, "HaveProvision=True", "[Version]", "Download=" + download, "Packet=Agent 1.1 is ready");
            List<string> packets = new List<string>();
            // Trailing NUL padding is trimmed from the packet bytes before the text is compared.
            conn.showDownloadMsg = packet => packets.Add(Encoding.UTF8.GetString(packet).TrimEnd('\0'));

            conn.DownloadPullCert();
            conn.DownloadPullCert();

            Assert.Equal(download == 1 ? new[] { "Agent 1.1 is ready" } : new string[0], packets);
            string[] requests = m_server.Requests();
            Assert.StartsWith("https checkAgentVersion " + Device + " | ip=@10.2.0.7@10.1.0.5 |", requests[0]);
            Assert.EndsWith("| agentVersion=" + DeviceInfo.agentVersion, requests[0]);
            Assert.StartsWith("https exchangeDataPreActiveHttps ", requests[1]);
        }

        [Fact]
        public void APullOverHttpsBringsTheCertificateAndTheState()
        {
            ConnMgmt conn = Connect(5, "HaveProvision=True",
                "[Exchange]", "Approved=1", "Refuse=0", "StudentID=S1001", "CertKind=2", "Expire=270630", "BootCount=70000", "Cert=normal boot cert");
            // With the download message marked as shown, DownloadPullCert skips the version check,
            // so the exchange is the single request checked below.
            FormTCAgent.m_showedDownload = true;
            // No state exists before the first pull, so asking for it fails with
            // ReturnDataInvalidation.
            Assert.Equal(ConnMgmtExceptionStatus.ReturnDataInvalidation, Assert.Throws<ConnMgmtException>(() => conn.GetCurrentState()).Status);

            BootCert cert = conn.DownloadPullCert();
            Assert.Equal(CertKind.NormalCert, cert.CertKind);
            // Expire=270630 is read as year, month and day: 27, 06, 30 gives 30 June 2027.
            Assert.Equal(new DateTime(2027, 6, 30), cert.ExpirationDate);
            Assert.Equal(70000, cert.BootCount);
            Assert.Equal("normal boot cert", Encoding.UTF8.GetString(cert.Cert));
            CurrentState state = conn.GetCurrentState();
            Assert.Equal("S1001", state.StudentId);
            Assert.True(state.Connected);
            Assert.True(state.RefuseService);

            string request = m_server.Requests().Single();
            // A pull sends reqKind=1 and the boot tick 3 that DeviceInfo reports for a provisioned
            // machine. The ip field puts each address after an '@'.
            Assert.StartsWith("https exchangeDataPreActiveHttps " + Device + " | agentBT=3 | reqKind=1 | ip=@10.2.0.7@10.1.0.5 |", request);
            Assert.Contains(" | SSID=SchoolNet | ", request);
            Assert.Contains(" | ownerSN=SN0001234 | manufacturer=Example Boards | ownerHWVersion=2.0 | owernUUID=4C4C4544-0042-3510", request);

            conn.DownloadPushCert();
            // A push sends the same request with reqKind=0, as the second line the server records.
            Assert.Contains(" | reqKind=0 | ", m_server.Requests()[1]);
        }

        [Fact]
        public void AnUnprovisionedDeviceFetchesItsProvisionPackageOverHttp()
        {
            ConnMgmt conn = Connect(5, "HaveProvision=False", "[Provision]", "Approved=1", "CertKind=1", "Cert=provision package");
            FormTCAgent.m_showedDownload = true;

            BootCert cert = conn.DownloadPullCert();
            Assert.Equal(CertKind.AutoProvisionPackage, cert.CertKind);
            Assert.Equal("provision package", Encoding.UTF8.GetString(cert.Cert));
            string request = m_server.Requests().Single();
            // Without a provision the package comes over plain HTTP with state=0, agentBT=0 and
            // packageTpye=1. The special number is NOPN, as DeviceInfo reports for an
            // unprovisioned machine.
            Assert.StartsWith("http exchangeDataHttpSN state=0 | " + Device + " | agentBT=0 | packageTpye=1 | ", request);
            Assert.Contains(" | ownerSpecialNum=NOPN | ", request);
        }

        /// <summary>
        /// With Trusted=0 the CA package comes over HTTP with packageTpye=2. Five indexes send
        /// state=0 and the boot tick 3; four send state=1 and agentBT=0. The version check, left on
        /// here, goes over HTTP too.
        /// </summary>
        [Theory]
        [InlineData(5, "state=0 | " + Device + " | agentBT=3 | packageTpye=2 | ")]
        [InlineData(4, "state=1 | " + Device + " | agentBT=0 | packageTpye=2 | ")]
        public void AnUntrustedServerSendsTheCAPackageOverHttp(int indexCount, string sent)
        {
            ConnMgmt conn = Connect(indexCount, "HaveProvision=True", "[TLS]", "Trusted=0", "[Provision]", "Approved=1", "CertKind=2", "Cert=ca package");

            conn.DownloadPullCert();
            BootCert cert = conn.DownloadPullCert();
            Assert.Equal(CertKind.CAPackage, cert.CertKind);
            Assert.Equal("ca package", Encoding.UTF8.GetString(cert.Cert));
            Assert.StartsWith("http checkAgentVersion ", m_server.Requests()[0]);
            Assert.StartsWith("http exchangeDataHttpSN " + sent, m_server.Requests().Last());
        }

        /// <summary>
        /// ErrCode 1, 0xFE and 0xFF map to ParameterError, Maintenance and WebServiceInnerError. A
        /// CertKind of 9 on the exchange, or an Approved of 7 on the provision answer, gives
        /// ReturnDataInvalidation.
        /// </summary>
        [Theory]
        [InlineData("HaveProvision=True", "[Exchange]", "ErrCode=1", ConnMgmtExceptionStatus.ParameterError)]
        [InlineData("HaveProvision=True", "[Exchange]", "ErrCode=0xFE", ConnMgmtExceptionStatus.Maintenance)]
        [InlineData("HaveProvision=True", "[Exchange]", "ErrCode=0xFF", ConnMgmtExceptionStatus.WebServiceInnerError)]
        [InlineData("HaveProvision=True", "[Exchange]", "CertKind=9", ConnMgmtExceptionStatus.ReturnDataInvalidation)]
        [InlineData("HaveProvision=False", "[Provision]", "Approved=7", ConnMgmtExceptionStatus.ReturnDataInvalidation)]
        public void AnAnswerInErrorEndsInItsStatus(string otherInfo, string section, string answer, ConnMgmtExceptionStatus status)
        {
            ConnMgmt conn = Connect(5, otherInfo, section, answer);
            FormTCAgent.m_showedDownload = true;

            Assert.Equal(status, Assert.Throws<ConnMgmtException>(() => conn.DownloadPullCert()).Status);
        }

        [Fact]
        public void AnInvalidBootTickIsRefused()
        {
            // Refuse=2 throws a RefuseServiceException for an invalid boot tick, and the state is
            // still marked as refused afterwards.
            ConnMgmt conn = Connect(5, "HaveProvision=True", "[Exchange]", "Refuse=2");
            FormTCAgent.m_showedDownload = true;

            Assert.Equal(RefuseServiceExceptionReason.BootTickInvalid, Assert.Throws<RefuseServiceException>(() => conn.DownloadPullCert()).Reason);
            Assert.True(conn.m_currentState.RefuseService);
        }

        [Fact]
        public void NoServerIsAConnectFailure()
        {
            // No fixture answers at the port FreePort gives, so the pull fails with
            // ConnectFailure.
            Machine.Reset(5, "[ServerInfo]", "ServerAddress=localhost:" + ServerFixture.FreePort(), "[OtherInfo]", "HaveProvision=True");

            Assert.Equal(ConnMgmtExceptionStatus.ConnectFailure, Assert.Throws<ConnMgmtException>(() => new ConnMgmt().DownloadPullCert()).Status);
        }

        [Fact]
        public void UpdateResultsReachTheServer()
        {
            ConnMgmt conn = Connect(5, "HaveProvision=True");

            conn.SendSharedSecretUpdateSuccess();
            conn.SendSpecialCertUpdateSuccess();
            // Each call sends one UpdateResult request over HTTPS: state=1 for the shared secret,
            // state=2 for the special certificate.
            Assert.Equal(new[] { "https UpdateResult " + Device + " | state=1", "https UpdateResult " + Device + " | state=2" }, m_server.Requests());
        }

        [Fact]
        public void TheCARootIsInstalledForTheUser()
        {
            // CARoot names the certificate file in the fixture's folder. A successful install puts
            // it in the current user's root store, which the test checks and then undoes.
            string caRoot = Path.Combine(m_server.Folder, "ca.crt");
            ConnMgmt conn = Connect(5, "CARoot=" + caRoot);

            Assert.True(conn.InstallCARootCert());
            X509Certificate2 ca = new X509Certificate2(caRoot);
            X509Store store = new X509Store(StoreName.Root, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);
            Assert.Contains(ca.Thumbprint, store.Certificates.Cast<X509Certificate2>().Select(c => c.Thumbprint));
            store.Remove(ca);

            // Once it has installed its CA root, the agent meets an untrusted server with a TrustFailure, not with HTTP.
            new IniFiles(Machine.PathOf("AgentConfig.ini")).WriteString("OtherInfo", "HaveProvision", "True");
            m_server.Answers("[TLS]", "Trusted=0", "[Provision]", "Approved=1", "CertKind=2", "Cert=ca package");
            Assert.Equal(ConnMgmtExceptionStatus.TrustFailure, Assert.Throws<ConnMgmtException>(() => conn.DownloadPullCert()).Status);
            // Unlike the HTTP fallback in the CA package theory, the server records no request
            // here.
            Assert.Empty(m_server.Requests());

            new IniFiles(Machine.PathOf("AgentConfig.ini")).WriteString("OtherInfo", "CARoot", "");
            // An empty CARoot makes InstallCARootCert return false.
            Assert.False(conn.InstallCARootCert());
        }

        [Fact]
        public void TheProxyGetsTheStoredUserAndPassword()
        {
            // ProxyPwd holds "s3cret" with the two hex digits of each byte swapped.
            Machine.Reset(5, "[ServerInfo]", "ServerAddress=agentserver.test:" + m_server.Port, "UseProxy=True", "ProxyAddress=localhost:" + m_server.Port,
                "ProxyUser=bob", "ProxyPwd=373336275647", "[OtherInfo]", "HaveProvision=False");
            m_server.Answers("[Proxy]", "User=bob", "Password=s3cret", "[Provision]", "Approved=1", "CertKind=0");

            ConnMgmt conn = new ConnMgmt();
            // The first call is the version check, since m_showedDownload is false; the second
            // brings the NoCert answer.
            conn.DownloadPullCert();
            Assert.Equal(CertKind.NoCert, conn.DownloadPullCert().CertKind);
            string[] requests = m_server.Requests();
            string[] calls = requests.Where(line => !line.StartsWith("proxy ")).ToArray();
            Assert.Equal(2, calls.Length);
            Assert.StartsWith("http checkAgentVersion ", calls[0]);
            Assert.StartsWith("http exchangeDataHttpSN ", calls[1]);
            // Each call is first sent without credentials, then again with them once the proxy asks.
            string proxy = "proxy http://agentserver.test:" + m_server.Port + "/axis/services/AgentDevice Proxy-Authorization: ";
            // Each proxy line is cut to what follows the header name, so "none" marks the first,
            // bare attempt of each call.
            Assert.Equal(new[] { "none", "user=bob password=s3cret", calls[0], "none", "user=bob password=s3cret", calls[1] },
                requests.Select(line => line.StartsWith(proxy) ? line.Substring(proxy.Length) : line));
        }

        [Fact]
        public void TheStartRunsARoundAgainstTheServer()
        {
            Machine.Reset(5, "[ServerInfo]", "ServerAddress=localhost:" + m_server.Port, "[OtherInfo]", "HaveProvision=True");
            m_server.Answers("[Version]", "Download=0", "[Exchange]", "Approved=1", "StudentID=S1001", "CertKind=0");
            // The old log is deleted so that only this run's lines can satisfy the checks.
            Machine.Delete("TCAgent.log");

            // Starts Agent.exe under mono and waits up to 120000 ms, two minutes, for it to exit
            // after its round.
            Assert.True(ServerFixture.Run("mono", "Agent.exe").WaitForExit(120000));
            string log = File.ReadAllText(Machine.PathOf("TCAgent.log"));
            Assert.Contains("No need download new version.", log);
            Assert.Contains("Pull cert: NoCert", log);
            Assert.Contains("State: student S1001", log);
        }
    }
}

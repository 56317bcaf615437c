/*
 * Talks to a remote agent-device web service: it checks the agent version, downloads boot
 * certificates and provisioning or CA packages, and parses the byte-packed replies into one shared
 * BootCert and CurrentState. DownloadPullCert and DownloadPushCert both go through DownloadCert,
 * which switches to the HTTP path in DownloadProvisionPacket when no provisioning exists yet, or
 * when HTTPS fails certificate trust before InstallCARootCert has succeeded. Both paths run a
 * one-time version check first, gated by FormTCAgent.m_showedDownload, so the certificate exchange
 * only happens on a later call. Each reply is walked with a running byte offset, and each field
 * goes to a Parse method that writes shared state or throws ConnMgmtException. Network failures go
 * through TransformException, and SetServerInfo rebuilds the URL, timeout and proxy before each
 * exchange.
 */
using System;
using System.Text;
using Agent.Classmate;
using System.Net;
using System.Management;
using Agent;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;

namespace Agent
{
    /// <summary>
    /// One instance keeps one service client, one BootCert and one CurrentState for its whole life;
    /// nothing resets them between calls, so a field a reply does not set keeps its value from an
    /// earlier call.
    /// </summary>
    public class ConnMgmt
	{
		/// <summary>
		/// Values of the first byte of every exchange reply; ParseErrcode has no case for
		/// NotApproved, so that value ends in ReturnDataInvalidation like any unknown byte.
		/// </summary>
		private enum Protocol_Errcode : byte
		{
			Successful = 0X00,
			HWIDError = 0X01,
			BootTickError = 0X02,
			CertKindError = 0X03,
			IPError = 0X04,
			DNSError = 0X05,
			WINSError = 0X06,
			GatewayError = 0X07,
			ProxyError = 0X08,
			LocalTimeError = 0X09,
            NotApproved = 0X0a,
			ServerInnerError = 0XFF,
			Maintenance = 0XFE
		}

		/// <summary>
		/// Values of the second byte of the HTTP provisioning reply; ParseApprovedFlag only checks
		/// that the byte is one of these two and stores nothing.
		/// </summary>
		private enum Protocol_ApprovedFlag : byte
		{
			NotApproved = 0X00,
			Approved = 0X01
		}

		/// <summary>
		/// Values of the third byte of the HTTPS reply; ParseRefuseFlag marks the service as
		/// refused for all three values.
		/// </summary>
		private enum Protocol_RefuseInfo : byte
		{
			BootTickRefuse = 0X00,
			BootTickEqual = 0X01,
			BootTickInvalidation = 0X02
		}

		/// <summary>
		/// Wire values read by ParseStolenFlag into CurrentState.DeviceStolen; any other byte is
		/// rejected as invalid return data.
		/// </summary>
		private enum Protocol_StolenInfo : byte
		{
			Normal = 0X00,
			Stolen = 0X01
		}

		/// <summary>
		/// Wire codes for the certificate kind byte; the HTTPS reply maps them one to one, while
		/// ParseHTTPCertKind gives codes 1 and 2 other meanings.
		/// </summary>
		private enum Protocol_CertKind : byte
		{
			NoCert = 0X00,
			SpecialBootCert = 0X01,
			NormalBootCert = 0X02,
			SharedSecret = 0X03,
			ServerPublicKey = 0X04,
            IntelPublicKey = 0X05,
			AutoProvisionPackage = 0X06,
			CAPackage = 0X07,
			Maintenance = 0XFE
		}

		/// <summary>
		/// Tells whether the 9-byte expiration block follows in the HTTPS reply.
		/// </summary>
		private enum Protocol_ExpireInfoExist : byte
		{
			NoExist = 0X00,
			Exist = 0X01
		}

        /// <summary>
        /// Integer codes sent by UpdateResult to report which update succeeded.
        /// </summary>
        private enum Protocol_UpdateResult:int
        {
            Fail = 0,
            SharedSecret = 1,
            SpecialCert = 2
        }
		/// <summary>
		/// Path appended when a server address is configured; the leading slash separates it from
		/// the host.
		/// </summary>
		private const string URLPOSTFIX = "/axis/services/AgentDevice";
		/// <summary>
		/// Used only when the configured server address is empty, so the URL becomes this path
		/// directly after the scheme.
		/// </summary>
		private const string URLBACKFIX = "axis/services/AgentDevice";
		/// <summary>
		/// Assigned to the service client's Timeout on every SetServerInfo call.
		/// </summary>
		private const int TIMEOUT = 60000;
        /// <summary>
        /// Passed as packettype to DownloadProvisionPacket and sent to the server unchanged; 1 asks
        /// for a provisioning packet and 2 for a CA package.
        /// </summary>
        public const int DOWNLOADKIND_PROVISION = 1; 
        public const int DOWNLOADKIND_CA = 2;
        /// <summary>
        /// Cast to int and sent as the certificate-kind argument of exchangeDataPreActiveHttps.
        /// </summary>
        public enum DownloadKind : int
        {
        PushCert = 0,
		PullCert = 1
        };

		/// <summary>
		/// Compared with TPMCtrl.GetIndexCount(); only an exact match sends TPMNormal and the real
		/// boot tick.
		/// </summary>
		public const int TPM_NVNum = 5;
        public const int TPMNormal = 0X00;
        public const int TPMDisable = 0X01;

		/// <summary>
		/// Values of the second byte of the checkAgentVersion reply; any other value is only
		/// logged.
		/// </summary>
		private const int DownloadNew = 0X01;
		private const int NODownload = 0X00;
		/// <summary>
		/// Service client whose Url, Timeout and Proxy are rewritten by SetServerInfo before each
		/// exchange.
		/// </summary>
		private Classmate.AgentDeviceService m_agentDeviceService;
		/// <summary>
		/// Public and shared with callers; Connected, RefuseService, DeviceStolen and StudentId are
		/// written while replies are parsed.
		/// </summary>
		public CurrentState m_currentState;
		/// <summary>
		/// Returned by both Download methods, so every caller gets this same instance, filled by
		/// the most recent reply.
		/// </summary>
		private BootCert m_bootCert;
		/// <summary>
		/// Set only by a successful InstallCARootCert; once true, an HTTPS trust failure is no
		/// longer answered with the HTTP download.
		/// </summary>
		private bool m_installCertFlag;
		/// <summary>
		/// Supplies the hardware ID, boot tick and network details sent with every request, and
		/// receives the parsed student ID.
		/// </summary>
		private DeviceInfo m_deviceInfo;
		/// <summary>
		/// Invoked with the upgrade packet when the version check reports a new agent.
		/// </summary>
		public TCEngine.ShowDownloadMsgDelegate showDownloadMsg;
        /// <summary>
        /// Sent as the special-number argument when no provisioning exists yet.
        /// </summary>
        const string TPMNOPN = "NOPN";



        /// <summary>
        /// Starts with the HTTPS URL (unless no server address is set) and installs MyPolicy for
        /// certificate checks.
        /// </summary>
        public ConnMgmt()
        {
            m_agentDeviceService = new Classmate.AgentDeviceService();
            m_currentState = new CurrentState();
            m_bootCert = new BootCert();
            m_installCertFlag = false;
            m_deviceInfo = new DeviceInfo();
            SetServerInfo(false);

            // ServicePointManager.CertificatePolicy is a static setting, so MyPolicy applies to
            // every HTTPS request the process makes, not just this client's.
            ServicePointManager.CertificatePolicy = new MyPolicy();

        }

		/// <summary>
		/// Runs the HTTPS exchange asking for a pull certificate; when the call only does the
		/// version check or provisioning, the returned BootCert may hold nothing new.
		/// </summary>
		public BootCert DownloadPullCert()// throws Exception
		{
			
			try
			{
               DownloadCert(DownloadKind.PullCert);
			}
			catch
			{
				throw;
			}
			
			return m_bootCert;
		}

		/// <summary>
		/// Same as DownloadPullCert but sends DownloadKind.PushCert (0) as the requested kind.
		/// </summary>
		public BootCert DownloadPushCert()// throws Exception
		{
			
			try
			{
                DownloadCert(DownloadKind.PushCert);
			}
			catch
			{
				throw;
			}
            
			return m_bootCert;
		}

		/// <summary>
		/// Usable only after a reply has carried a non-empty student ID; until then it throws
		/// ReturnDataInvalidation.
		/// </summary>
		public CurrentState GetCurrentState()// throws Exception
		{
			if (m_currentState.StudentId.Length == 0)
			{
				throw new ConnMgmtException(ConnMgmtExceptionStatus.ReturnDataInvalidation);
			}
			return m_currentState;
		}

		/// <summary>
		/// Callers pass a one-byte array; an empty array is accepted silently. Code 0 passes, 0xFF
		/// and 0xFE get their own statuses, codes 1 to 9 become ParameterError, and anything else
		/// (including 0x0a) becomes ReturnDataInvalidation.
		/// </summary>
		private void ParseErrcode(byte[] bzData)// throws Exception
		{
			if (bzData.Length > 0)
			{
				//contain Errcode infos
				switch ((Protocol_Errcode)bzData[0])
				{
					case Protocol_Errcode.Successful:
						break;
					case Protocol_Errcode.ServerInnerError:
						throw new ConnMgmtException(ConnMgmtExceptionStatus.WebServiceInnerError);
					case Protocol_Errcode.Maintenance:
                        throw new ConnMgmtException(ConnMgmtExceptionStatus.Maintenance); 
					case Protocol_Errcode.HWIDError:
					case Protocol_Errcode.BootTickError:
					case Protocol_Errcode.CertKindError:
					case Protocol_Errcode.IPError:
					case Protocol_Errcode.DNSError:
					case Protocol_Errcode.WINSError:
					case Protocol_Errcode.GatewayError:
					case Protocol_Errcode.ProxyError:
					case Protocol_Errcode.LocalTimeError:
						throw new ConnMgmtException(ConnMgmtExceptionStatus.ParameterError);
					default:
						throw new ConnMgmtException(ConnMgmtExceptionStatus.ReturnDataInvalidation);
				}
			}
		}

		/// <summary>
		/// Sets DeviceStolen from the first byte; an empty array leaves it unchanged.
		/// </summary>
		private void ParseStolenFlag(byte[] bzData)
		{
			if (bzData.Length > 0)
			{
				//contain Stolen infos
				switch ((Protocol_StolenInfo)bzData[0])
				{
					case Protocol_StolenInfo.Normal:
						m_currentState.DeviceStolen = false;
						return;
					case Protocol_StolenInfo.Stolen:
						m_currentState.DeviceStolen = true;
						return;
					default:
						throw new ConnMgmtException(ConnMgmtExceptionStatus.ReturnDataInvalidation);
				}
			}
		}

		/// <summary>
		/// Only validates the byte: 0 and 1 both return without storing anything, and other values
		/// throw.
		/// </summary>
		private void ParseApprovedFlag(byte[] bzData)
		{
			if (bzData.Length > 0)
			{
				switch ((Protocol_ApprovedFlag)bzData[0])
				{
					case Protocol_ApprovedFlag.NotApproved:
					case Protocol_ApprovedFlag.Approved:
						return;
					default:
						throw new ConnMgmtException(ConnMgmtExceptionStatus.ReturnDataInvalidation);
				}
			}
		}

		/// <summary>
		/// Every valid value sets RefuseService to true and none sets it back to false;
		/// BootTickInvalidation also throws RefuseServiceException, which stops the rest of the
		/// reply from being parsed.
		/// </summary>
		private void ParseRefuseFlag(byte[] bzData)// throws Exception
		{
			if (bzData.Length > 0)
			{
				//contain BootTick infos
				switch ((Protocol_RefuseInfo)bzData[0])
				{
					case Protocol_RefuseInfo.BootTickRefuse:
						m_currentState.RefuseService = true;
						return;
					case Protocol_RefuseInfo.BootTickEqual:
						m_currentState.RefuseService = true;
						return;
					case Protocol_RefuseInfo.BootTickInvalidation:
						m_currentState.RefuseService = true;
						throw new RefuseServiceException(RefuseServiceExceptionReason.BootTickInvalid);
					default:
						throw new ConnMgmtException(ConnMgmtExceptionStatus.ReturnDataInvalidation);
				}
			}
		}

		/// <summary>
		/// Decodes the bytes as UTF-8 into CurrentState.StudentId, which is what lets
		/// GetCurrentState succeed.
		/// </summary>
		private void ParseStudentId(byte[] bzData)
		{
			if (bzData.Length > 0)
			{
				m_currentState.StudentId = Encoding.UTF8.GetString(bzData);
				// An exception from the DeviceInfo.StudentID setter is swallowed, so CurrentState
				// still keeps the ID when storing it there fails.
				try
				{
					m_deviceInfo.StudentID = m_currentState.StudentId;
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Maps the HTTPS cert-kind byte to CertKind; the package codes 6 and 7 and the maintenance
		/// code are rejected here as invalid data.
		/// </summary>
		private void ParseCertKind(byte[] bzData)// throws Exception
		{
			if (bzData.Length > 0)
			{
				//contain certkind infos
				switch ((Protocol_CertKind)bzData[0])
				{
					case Protocol_CertKind.NoCert:
						m_bootCert.CertKind = CertKind.NoCert;
						return;
					case Protocol_CertKind.NormalBootCert:
						m_bootCert.CertKind = CertKind.NormalCert;
						return;
					case Protocol_CertKind.SharedSecret:
						m_bootCert.CertKind = CertKind.SharedSecret;
						return;
					case Protocol_CertKind.SpecialBootCert:
						m_bootCert.CertKind = CertKind.SpecialCert;
						return;
					case Protocol_CertKind.ServerPublicKey:
						m_bootCert.CertKind = CertKind.ServerPublicKey;
						return;
                    case Protocol_CertKind.IntelPublicKey:
                        m_bootCert.CertKind = CertKind.IntelPublicKey;
                        return;
					default:
						throw new ConnMgmtException(ConnMgmtExceptionStatus.ReturnDataInvalidation);
				}
			}
		}

        /// <summary>
        /// The HTTP reply reuses the wire codes: 1 means AutoProvisionPackage and 2 means
        /// CAPackage, and every other code except 0 throws.
        /// </summary>
        private void ParseHTTPCertKind(byte[] bzData)// throws Exception
        {
            if (bzData.Length > 0)
            {
                //contain certkind infos
                switch ((Protocol_CertKind)bzData[0])
                {
                    case Protocol_CertKind.NoCert:
                        m_bootCert.CertKind = CertKind.NoCert;
                        return;
                    case Protocol_CertKind.SpecialBootCert:
                        m_bootCert.CertKind = CertKind.AutoProvisionPackage;
                        return;
                    case Protocol_CertKind.NormalBootCert:
                        m_bootCert.CertKind = CertKind.CAPackage;
                        return;
                    default:
                        throw new ConnMgmtException(ConnMgmtExceptionStatus.ReturnDataInvalidation);
                }
            }
        }

		/// <summary>
		/// Returns false for an empty array or for NoExist, true for Exist, and throws for any
		/// other byte.
		/// </summary>
		private bool ParseExpireExistFlag(byte[] bzData)// throws Exception
		{
			bool flag = false;
			if (bzData.Length > 0)
			{
				switch ((Protocol_ExpireInfoExist)bzData[0])
				{
					case Protocol_ExpireInfoExist.Exist:
						flag = true;
						break;
					case Protocol_ExpireInfoExist.NoExist:
						flag = false;
						break;
					default:
						throw new ConnMgmtException(ConnMgmtExceptionStatus.ReturnDataInvalidation);
				}
			}
			return flag;
		}

		/// <summary>
		/// Expects at least 9 bytes: three pairs of ASCII digits for year, month and day, then a
		/// 3-byte big-endian boot count. A non-digit pair makes int.Parse throw FormatException,
		/// and an impossible day or month makes the DateTime constructor throw.
		/// </summary>
		private void ParseExpireInfo(byte[] bzData)
		{
			int i = 0;
			//get year from big endian encoding
			byte[] tmpYear = new byte[2];
			Array.Copy(bzData, i, tmpYear, 0, 2);
			// The two digits are an offset from 2000, so only years 2000 to 2099 can be expressed;
			// for example the ASCII bytes '0','7' parse to 7.
			int year = 2000 + int.Parse(Encoding.ASCII.GetString(tmpYear));
			i = i + 2;
			//get month from big endian encoding
			byte[] tmpMonth = new byte[2];
			Array.Copy(bzData, i, tmpMonth, 0, 2);
			int month = int.Parse(Encoding.ASCII.GetString(tmpMonth));
			i = i + 2;
			//get day from big endian encoding
			byte[] tmpDay = new byte[2];
			Array.Copy(bzData, i, tmpDay, 0, 2);
			int day = int.Parse(Encoding.ASCII.GetString(tmpDay));

			m_bootCert.ExpirationDate = new DateTime(year, month, day);
			i = i + 2;

			//get bootcount
			byte[] tmpBC = new byte[4];
			byte[] tmpBE = new byte[4];

			// Only 3 bytes are copied, so the fourth byte of the Int32 stays zero and the count
			// cannot exceed 16777215.
			Array.Copy(bzData, i, tmpBC, 0, 3);
			tmpBE[0] = tmpBC[2];
			tmpBE[1] = tmpBC[1];
			tmpBE[2] = tmpBC[0];
			// The bytes are reversed because BitConverter uses machine order; on a little-endian
			// machine bytes 00 01 02 become 02 01 00 00, which reads as 258.
			int bootcount = BitConverter.ToInt32(tmpBE, 0);
			m_bootCert.BootCount = bootcount;
		}

		/// <summary>
		/// Keeps the array reference itself; an empty array leaves the previous Cert in place.
		/// </summary>
		private void ParseCert(byte[] bzData)
		{
			if (bzData.Length > 0)
			{
				m_bootCert.Cert = bzData;
			}
		}


        /// <summary>
        /// Without provisioning it goes straight to the HTTP provisioning download. Otherwise the
        /// first call per session only checks the agent version, and later calls run the HTTPS
        /// exchange and parse its reply into m_bootCert and m_currentState.
        /// </summary>
        private void DownloadCert(DownloadKind certKind)
		{
            try
            {
				OtherInfo info = new OtherInfo();

				// No provisioning means the HTTPS exchange is skipped entirely in favour of the
				// HTTP provisioning packet.
				if ( ! info.HaveProvision ) {
					try { 
						DownloadProvisionPacket(DOWNLOADKIND_PROVISION);
					} catch(System.Exception ex)
					{
						throw(ex);
					}
				} else {
                    DateTime dateTimeNow = DateTime.Now;
                    // en-US is forced before formatting so the time separators and calendar in the
                    // timestamps sent to the server do not depend on the user's culture.
                    System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
                    string sNowDateTime = dateTimeNow.ToString("yyyy-MM-dd HH:mm:ss.fff");

					SetServerInfo(false);//Must be HTTPS, after a fallback to HTTP

					string credentialInfo;
					TCEngine tCEngine = new TCEngine();
					int nofExpireDays = 0;
					DateTime expirationDate;
					// The stored expiration date and remaining days are sent with the request; the
					// date is formatted in the same pattern as the current time.
					tCEngine.GetExpirationInfo(out expirationDate, out nofExpireDays);
					credentialInfo = expirationDate.ToString("yyyy-MM-dd HH:mm:ss.fff");
                    // While no version check has succeeded, this call does only the version check
                    // and no certificate exchange.
                    if (!FormTCAgent.m_showedDownload)
                    {
						string AgentVersion = DeviceInfo.agentVersion;
						byte[] credentialResult = m_agentDeviceService.checkAgentVersion(m_deviceInfo.HardwareID, m_deviceInfo.IPAddress, m_deviceInfo.LocDns, m_deviceInfo.Wins, m_deviceInfo.GateWay, m_deviceInfo.Proxy, sNowDateTime, m_deviceInfo.HostName, m_deviceInfo.strSSID, m_deviceInfo.OSVersion, AgentVersion);
						FormTCAgent.WriteLog("interface upload Version: " + AgentVersion);

						// A reply under 2 bytes or null is only logged, and m_showedDownload stays
						// false, so the next call checks again.
						if (credentialResult != null && credentialResult.Length >= 2)
                        {
							// Byte 0 is a length field and byte 1 the download flag; payload bytes
							// start at index 2.
							int upgradePacketLength = credentialResult[0];
							int downloadFlag = credentialResult[1];

							if (upgradePacketLength > 2 && downloadFlag == DownloadNew)
							{
								byte[] UpgradePacket = new byte[upgradePacketLength - 1];
								// Copies upgradePacketLength - 2 bytes from index 2; for a length
								// byte of 5 that is 3 bytes. A reply shorter than the length byte
								// claims makes Array.Copy throw.
								Array.Copy(credentialResult, 2, UpgradePacket, 0, upgradePacketLength - 2);

								showDownloadMsg(UpgradePacket);
							}
								   else if (downloadFlag == NODownload)
							{
								FormTCAgent.WriteLog("No need download new version.");
							}
								   else
							{
								FormTCAgent.WriteLog("downloadFlag is invalid.");
							}

							// Set after any reply of at least 2 bytes, whatever its flag, so the
							// next DownloadCert call proceeds to the certificate exchange.
							FormTCAgent.m_showedDownload = true;
                        }
                        else
                        {
                            FormTCAgent.WriteLog("Return value of check AgentVersion is null or length less than 2.");
                        }
                    }
                    //exchange nonce and get the certificate kind
                    else
                    {
						// Fresh DeviceInfo for the serial, UUID, manufacturer and system version
						// sent with the exchange and written to the log.
						DeviceInfo devinfo = new DeviceInfo();
						String strSerialNumber = devinfo.serialNumber;
						String strUUID = devinfo.UUID;
						String strManufacturer = devinfo.Manufacturer;
						String strSystemVersion = devinfo.systemVersion;

						String strspecialnumpuk = "";
						if(!info.HaveProvision) {
							strspecialnumpuk = TPMNOPN;
						} else {
							strspecialnumpuk = devinfo.SpecialNum;
							// The special number is sent and stored in OtherInfo only when it is
							// exactly 20 characters; otherwise an empty string is sent.
							if(20 == strspecialnumpuk.Length) {
								info.Special_Number = strspecialnumpuk;
							} else {
								strspecialnumpuk = "";
							}
						}

						// The reply layout is: byte 0 error code, byte 1 approval, byte 2 refuse
						// flag, byte 3 student ID length N, then N ID bytes, a cert-kind byte, an
						// expiry-present byte, an optional 9-byte expiry block, a 2-byte cert
						// length, and the cert bytes.
						byte[] certResult = m_agentDeviceService.exchangeDataPreActiveHttps(m_deviceInfo.HardwareID,
							m_deviceInfo.BootTick,
							(int)certKind,
							m_deviceInfo.IPAddress,
							m_deviceInfo.LocDns,
							m_deviceInfo.Wins,
							m_deviceInfo.GateWay,
							m_deviceInfo.Proxy,
							sNowDateTime,
							m_deviceInfo.HostName,
							m_deviceInfo.strSSID,
							m_deviceInfo.OSVersion,
							credentialInfo,
							nofExpireDays,
							strspecialnumpuk,
							strSerialNumber,
							strManufacturer,
							strSystemVersion,
							strUUID);
						FormTCAgent.WriteLog("HTTPS Connection: SN:" + strSerialNumber + ", Manufacturer:" + strManufacturer + ", System info Version:" + strSystemVersion + ", UUID:" + strUUID + ", Special Num:" + strspecialnumpuk);
						int byteoffset = 0;

						// Restores the configured culture that was replaced by en-US for
						// formatting; a culture of "en" leaves en-US in place.
						if (info.Culture != "en")
						{
							System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(info.Culture);
						}

						// Each later field is read only after checking the reply is long enough
						// for it, so a short reply ends in ReturnDataInvalidation instead of an
						// index error.
						if (certResult.Length == 0)
						{
							throw new ConnMgmtException(ConnMgmtExceptionStatus.ReturnDataInvalidation);
						}

						byteoffset = 0;

						/* 
					 * parse the result of each interface separately
					 */
						byte[] temp = new byte[1];

						Array.Copy(certResult, byteoffset, temp, 0, 1);
						// A non-zero error code throws here before any state is changed.
						ParseErrcode(temp);
                    
						byteoffset = 1;
						if (certResult.Length < 2)
						{
							throw new ConnMgmtException(ConnMgmtExceptionStatus.ReturnDataInvalidation);
						}
						temp = new byte[1];

						Array.Copy(certResult, byteoffset, temp, 0, 1);

						// Set once the reply has at least the error and approval bytes; byte 1
						// itself is copied but not interpreted.
						m_currentState.Connected = true;

	            
						byteoffset = 2;
	
						if (certResult.Length < 3)
						{
							throw new ConnMgmtException(ConnMgmtExceptionStatus.ReturnDataInvalidation);
						}
						temp = new byte[1];
						Array.Copy(certResult, byteoffset, temp, 0, 1);
						// Can throw RefuseServiceException after setting RefuseService, leaving
						// the rest of the reply unparsed.
						ParseRefuseFlag(temp);
						byteoffset = 3;
						if (certResult.Length < 4)
						{
							throw new ConnMgmtException(ConnMgmtExceptionStatus.ReturnDataInvalidation);
						}
						// Read from a single byte, so N is 0 to 255, and the reply must hold all N
						// bytes after offset 4.
						short studentIdLength = certResult[byteoffset];
						byteoffset = 4;
						if (studentIdLength < 0 || certResult.Length < (byteoffset + studentIdLength))
						{
							throw new ConnMgmtException(ConnMgmtExceptionStatus.ReturnDataInvalidation);
						}
						if (studentIdLength != 0)
						{
							temp = new byte[studentIdLength];
							Array.Copy(certResult, byteoffset, temp, 0, studentIdLength);
							ParseStudentId(temp);
						}
						// These two steps together advance the offset by exactly N, so with N = 3
						// the cert-kind byte is at index 7.
						byteoffset += studentIdLength - 1;
						byteoffset = byteoffset + 1;
						if (certResult.Length < byteoffset + 1)
						{
							throw new ConnMgmtException(ConnMgmtExceptionStatus.ReturnDataInvalidation);
						}
						temp = new byte[1];
						Array.Copy(certResult, byteoffset, temp, 0, 1);
						// Sets m_bootCert.CertKind, which decides whether the rest of the reply is
						// read.
						ParseCertKind(temp);

						//success 
						if (m_bootCert.CertKind == CertKind.NoCert)
						{
							// NoCert ends parsing here, leaving the earlier Cert, ExpirationDate
							// and BootCount in m_bootCert.
							return;
						}

	
						//success
						byteoffset = byteoffset + 1;
						if (certResult.Length < byteoffset + 1)
						{
							throw new ConnMgmtException(ConnMgmtExceptionStatus.ReturnDataInvalidation);
						}
						temp = new byte[1];
						Array.Copy(certResult, byteoffset, temp, 0, 1);
						// With N = 3 this flag is at index 8, so with expiry present the block is
						// 9 to 17 and the cert length 18 to 19.
						bool expireExist = ParseExpireExistFlag(temp);

						if (expireExist == true)
						{
							byteoffset = byteoffset + 1;
							if (certResult.Length < byteoffset + 9)
							{
								throw new ConnMgmtException(ConnMgmtExceptionStatus.ReturnDataInvalidation);
							}
							temp = new byte[9];
							Array.Copy(certResult, byteoffset, temp, 0, 9);
							ParseExpireInfo(temp);
							// Together with the shared increment below, this moves the offset past
							// all 9 expiry bytes.
							byteoffset = byteoffset + 8;
						}

						byteoffset = byteoffset + 1;
						if (certResult.Length < byteoffset + 2)
						{
							throw new ConnMgmtException(ConnMgmtExceptionStatus.ReturnDataInvalidation);
						}
						byte[] certLengthBytes = new byte[2];
						Array.Copy(certResult, byteoffset, certLengthBytes, 0, 2);
						// The length is read in machine byte order by BitConverter; on a
						// little-endian machine bytes 0x00 0x80 give -32768, which the next check
						// rejects.
						short certLength = BitConverter.ToInt16(certLengthBytes, 0);
						byteoffset += 2;
						// Zero or negative lengths, or more bytes claimed than the reply holds,
						// are treated as invalid data.
						if (certLength <= 0 || certResult.Length < byteoffset + certLength)
						{
							throw new ConnMgmtException(ConnMgmtExceptionStatus.ReturnDataInvalidation);
						}
						temp = new byte[certLength];
						Array.Copy(certResult, byteoffset, temp, 0, certLength);

						ParseCert(temp);
					}
				}
			} catch (WebException webEx) {
				// Restores the configured culture here, because the exception skipped the restore
				// on the normal path.
				OtherInfo cultureInfo = new OtherInfo();
				if (cultureInfo.Culture != "en")
				{
					System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(cultureInfo.Culture);
				}
				m_currentState.Connected = false;
				// A trust failure before a CA root was installed is not reported as an error; the
				// agent downloads a package over HTTP instead.
				if (webEx.Status == WebExceptionStatus.TrustFailure && !m_installCertFlag)
				{
					// The server answered the TLS handshake, so the connection counts as up even
					// though the certificate was not trusted.
					m_currentState.Connected = true;
					OtherInfo provisionInfo = new OtherInfo();
					// Without provisioning the provisioning packet is fetched; with it the CA
					// package is fetched, presumably for InstallCARootCert to use afterwards.
					if (!provisionInfo.HaveProvision)
					{
						try {
							DownloadProvisionPacket(DOWNLOADKIND_PROVISION);
						} catch(System.Exception ex)
						{
							throw(ex);
						}
					}
					else
					{
						try {
							DownloadProvisionPacket(DOWNLOADKIND_CA);
						} catch(System.Exception ex)
						{
							throw(ex);
						}
					}
				}
				else
				{
					// Always throws, so every other network failure leaves DownloadCert as a
					// ConnMgmtException.
					TransformException(webEx);
				}
            } catch (Exception except) {
                throw except;
            }

        }

        /// <summary>
        /// Plain-HTTP counterpart of the HTTPS exchange. The first call per session only checks the
        /// agent version and returns; later calls send the TPM state and device details, then parse
        /// an error byte, an approval byte, a package-kind byte and a length-prefixed package into
        /// m_bootCert.
        /// </summary>
        public void DownloadProvisionPacket(int packettype)
        {
            try {
                DateTime dateTimeNow = DateTime.Now;
        		// Same en-US formatting rule as in DownloadCert, restored after the exchange.
        		System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
                string sNowDateTime = dateTimeNow.ToString("yyyy-MM-dd HH:mm:ss.fff");

                //exchange nonce and get the certificate kind
                SetServerInfo(true);//Must be HTTP

				string credentialInfo;
				TCEngine tCEngine = new TCEngine();
				int nofExpireDays = 0;
				DateTime expirationDate;
				tCEngine.GetExpirationInfo(out expirationDate, out nofExpireDays);
				credentialInfo = expirationDate.ToString("yyyy-MM-dd HH:mm:ss.fff");

				// Read before the exchange; its comparison with TPM_NVNum chooses what is sent as
				// the TPM state and boot tick.
				int TPMFailureFlag = TPMCtrl.GetIndexCount();
			    
				// Unlike DownloadCert, this branch always returns, so no package is fetched on a
				// call that did the version check.
				if (!FormTCAgent.m_showedDownload)
				{
					string AgentVersion = DeviceInfo.agentVersion;
					FormTCAgent.WriteLog("Enter get version:" + AgentVersion);
					byte[] credentialResult = m_agentDeviceService.checkAgentVersion(m_deviceInfo.HardwareID, m_deviceInfo.IPAddress, m_deviceInfo.LocDns, m_deviceInfo.Wins, m_deviceInfo.GateWay, m_deviceInfo.Proxy, sNowDateTime, m_deviceInfo.HostName, m_deviceInfo.strSSID, m_deviceInfo.OSVersion, AgentVersion);
					FormTCAgent.WriteLog("interface upload Version: " + AgentVersion);

					if (credentialResult != null && credentialResult.Length >= 2)
					{
						int upgradePacketLength = credentialResult[0];
						int downloadFlag = credentialResult[1];

						if (upgradePacketLength > 2 && downloadFlag == DownloadNew)
						{
							byte[] UpgradePacket = new byte[upgradePacketLength - 1];
							Array.Copy(credentialResult, 2, UpgradePacket, 0, upgradePacketLength - 2);

							showDownloadMsg(UpgradePacket);
						}
                                else if (downloadFlag == NODownload)
						{
							FormTCAgent.WriteLog("No need download new version.");
						}
                                else
						{
							FormTCAgent.WriteLog("downloadFlag is invalid.");
						}

						FormTCAgent.m_showedDownload = true;
						
					}
					else
					{
                        FormTCAgent.WriteLog("Return value of check AgentVersion is null or length less than 2.");
					}
					// m_showedDownload is true only when the reply had at least 2 bytes, so a
					// failed check is repeated on the next call.
					return;     // No need to provision for updated version 
				}
					
				DeviceInfo devinfo = new DeviceInfo();
				String strSerialNumber = devinfo.serialNumber;
				String strUUID = devinfo.UUID;
				String strManufacturer = devinfo.Manufacturer;
				String strSystemVersion = devinfo.systemVersion;

				String strspecialnumpuk = "";
				OtherInfo info = new OtherInfo();
				if(!info.HaveProvision) {
					strspecialnumpuk = TPMNOPN;
				} else {
					strspecialnumpuk = devinfo.SpecialNum;
					// Same 20-character rule as in DownloadCert for sending and saving the special
					// number.
					if(20 == strspecialnumpuk.Length) {
						info.Special_Number = strspecialnumpuk;
					} else {
						strspecialnumpuk = "";
					}
				}

				byte[] provisionResult;
				// With a matching index count the real boot tick is sent with TPMNormal.
				if (TPMFailureFlag == TPM_NVNum)
				{
					TPMFailureFlag = TPMNormal;
					provisionResult =
						m_agentDeviceService.exchangeDataHttpSN(TPMFailureFlag, m_deviceInfo.HardwareID,
							m_deviceInfo.BootTick,
							packettype,
							m_deviceInfo.IPAddress,
							m_deviceInfo.LocDns,
							m_deviceInfo.Wins,
							m_deviceInfo.GateWay,
							m_deviceInfo.Proxy,
							sNowDateTime,
							m_deviceInfo.HostName,
							m_deviceInfo.strSSID,
							m_deviceInfo.OSVersion,
							credentialInfo,
							nofExpireDays,
							strspecialnumpuk,
							strSerialNumber,
							strManufacturer,
							strSystemVersion,
							strUUID);
				}
				else
				{
					// With any other count the request carries TPMDisable and a boot tick of 0.
					TPMFailureFlag = TPMDisable;
					FormTCAgent.WriteLog("TPM failure.");
					provisionResult =
						m_agentDeviceService.exchangeDataHttpSN(TPMFailureFlag, m_deviceInfo.HardwareID,
							0,
							packettype,
							m_deviceInfo.IPAddress,
							m_deviceInfo.LocDns,
							m_deviceInfo.Wins,
							m_deviceInfo.GateWay,
							m_deviceInfo.Proxy,
							sNowDateTime,
							m_deviceInfo.HostName,
							m_deviceInfo.strSSID,
							m_deviceInfo.OSVersion,
							credentialInfo,
							nofExpireDays,
							strspecialnumpuk,
							strSerialNumber,
							strManufacturer,
							strSystemVersion,
							strUUID);
				}
				FormTCAgent.WriteLog("HTTP Connection: SN:" + strSerialNumber + ", Manufacturer:" + strManufacturer + ", System info Version:" + strSystemVersion + ", UUID:" + strUUID + ", Special Num:" + strspecialnumpuk);
				int byteoffset = 0;

				/* 
				 * parse the result of each interface separately
				 */

				if (info.Culture != "en")
				{
					System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(info.Culture);
				}

				// The reply layout is: byte 0 error code, byte 1 approval, byte 2 package kind,
				// bytes 3 and 4 the package length, then the package from index 5.
				if (provisionResult.Length == 0)
				{
					throw new ConnMgmtException(ConnMgmtExceptionStatus.ReturnDataInvalidation);
				}

				byteoffset = 0;

				byte[] temp = new byte[1];

				Array.Copy(provisionResult, byteoffset, temp, 0, 1);
				ParseErrcode(temp);

				byteoffset = 1;
				if (provisionResult.Length < 2)
				{
					throw new ConnMgmtException(ConnMgmtExceptionStatus.ReturnDataInvalidation);
				}
				temp = new byte[1];

				Array.Copy(provisionResult, byteoffset, temp, 0, 1);
				// Throws for an approval byte other than 0 or 1; a valid value is not kept.
				ParseApprovedFlag(temp);

				// Set before the kind and length checks, so a malformed package still leaves the
				// state connected.
				m_currentState.Connected = true;

				byteoffset = 2;
				if (provisionResult.Length < 3)
				{
					throw new ConnMgmtException(ConnMgmtExceptionStatus.ReturnDataInvalidation);
				}

				temp = new byte[1];

				Array.Copy(provisionResult, byteoffset, temp, 0, 1);
				// Maps code 1 to AutoProvisionPackage and code 2 to CAPackage in
				// m_bootCert.CertKind.
				ParseHTTPCertKind(temp);
                
				// NoCert ends the call with the previous Cert left in m_bootCert.
				if (m_bootCert.CertKind == CertKind.NoCert)
				{
					return;
				}

					byteoffset = 3;
					if (provisionResult.Length < byteoffset + 2)
					{
						throw new ConnMgmtException(ConnMgmtExceptionStatus.ReturnDataInvalidation);
					}
					byte[] certLengthBytes = new byte[2];
					Array.Copy(provisionResult, byteoffset, certLengthBytes, 0, 2);
					// Machine byte order, as in the HTTPS reply; lengths of zero or below are
					// rejected next.
					short certLength = BitConverter.ToInt16(certLengthBytes, 0);
					byteoffset += 2;

					if (certLength <= 0 || provisionResult.Length < byteoffset + certLength)
					{
						throw new ConnMgmtException(ConnMgmtExceptionStatus.ReturnDataInvalidation);
					}
					temp = new byte[certLength];
					Array.Copy(provisionResult, byteoffset, temp, 0, certLength);

					ParseCert(temp);
            
			} catch (WebException webEx ) {
				// Marks the state disconnected and restores the culture before converting the
				// failure.
				m_currentState.Connected = false;
				OtherInfo info = new OtherInfo();
				if (info.Culture != "en")
				{
					System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(info.Culture);
				}
				// There is no HTTP fallback here; any network failure, trust failures included,
				// becomes a ConnMgmtException.
				TransformException(webEx);
			} catch (Exception except) {
				throw except;
			}
		}

		/// <summary>
		/// Maps each WebExceptionStatus to the ConnMgmtExceptionStatus of the same name and always
		/// throws, never returning normally.
		/// </summary>
		private void TransformException(WebException webEx)
		{
			ConnMgmtException ex;
			switch (webEx.Status)
			{
				case WebExceptionStatus.ConnectFailure:
					ex = new ConnMgmtException(ConnMgmtExceptionStatus.ConnectFailure);
					break;
				case WebExceptionStatus.ConnectionClosed:
					ex = new ConnMgmtException(ConnMgmtExceptionStatus.ConnectionClosed);
					break;
				case WebExceptionStatus.KeepAliveFailure:
					ex = new ConnMgmtException(ConnMgmtExceptionStatus.KeepAliveFailure);
					break;
				case WebExceptionStatus.MessageLengthLimitExceeded:
					ex = new ConnMgmtException(ConnMgmtExceptionStatus.MessageLengthLimitExceeded);
					break;
				case WebExceptionStatus.NameResolutionFailure:
					ex = new ConnMgmtException(ConnMgmtExceptionStatus.NameResolutionFailure);
					break;
				case WebExceptionStatus.Pending:
					ex = new ConnMgmtException(ConnMgmtExceptionStatus.Pending);
					break;
				case WebExceptionStatus.ProtocolError:
					ex = new ConnMgmtException(ConnMgmtExceptionStatus.ProtocolError);
					break;
				case WebExceptionStatus.ProxyNameResolutionFailure:
					ex = new ConnMgmtException(ConnMgmtExceptionStatus.ProxyNameResolutionFailure);
					break;
				case WebExceptionStatus.ReceiveFailure:
					ex = new ConnMgmtException(ConnMgmtExceptionStatus.ReceiveFailure);
					break;
				case WebExceptionStatus.RequestCanceled:
					ex = new ConnMgmtException(ConnMgmtExceptionStatus.RequestCanceled);
					break;
				case WebExceptionStatus.SecureChannelFailure:
					ex = new ConnMgmtException(ConnMgmtExceptionStatus.SecureChannelFailure);
					break;
				case WebExceptionStatus.SendFailure:
					ex = new ConnMgmtException(ConnMgmtExceptionStatus.SendFailure);
					break;
				case WebExceptionStatus.ServerProtocolViolation:
					ex = new ConnMgmtException(ConnMgmtExceptionStatus.ServerProtocolViolation);
					break;
				case WebExceptionStatus.Timeout:
					ex = new ConnMgmtException(ConnMgmtExceptionStatus.Timeout);
					break;
				case WebExceptionStatus.TrustFailure:
					ex = new ConnMgmtException(ConnMgmtExceptionStatus.TrustFailure);
					break;
				case WebExceptionStatus.UnknownError:
				// Statuses without their own case, such as a cache policy failure, are reported as
				// UnknownError.
				default:
					ex = new ConnMgmtException(ConnMgmtExceptionStatus.UnknownError);
					break;
			}
				throw ex;
		}

		/// <summary>
		/// Adds the certificate file whose path OtherInfo.CARoot holds to the current user's Root
		/// store. It returns false for an empty path or any exception, and true after adding it,
		/// which also switches off the HTTP fallback on trust failures.
		/// </summary>
		public bool InstallCARootCert()
        {
            bool bRlt;
			try
			{
				OtherInfo info = new OtherInfo();
				// An empty path is reported as failure without touching the store.
				if ( info.CARoot.Length == 0 ) {
					// CA root cert not exist. Note installation failure
					bRlt = false;
				} else {
					string certFilePath = info.CARoot;

					//in order to add the certificate to the store
					//the agent needs to have the proper privilege
					System.Security.Cryptography.X509Certificates.X509Store store = new System.Security.Cryptography.X509Certificates.X509Store(System.Security.Cryptography.X509Certificates.StoreName.Root, System.Security.Cryptography.X509Certificates.StoreLocation.CurrentUser);
					// Loading the file can throw for a missing or unreadable certificate; the
					// catch below turns that into false.
					System.Security.Cryptography.X509Certificates.X509Certificate2 rootCa = new System.Security.Cryptography.X509Certificates.X509Certificate2(certFilePath);

					//open the store
					store.Open(System.Security.Cryptography.X509Certificates.OpenFlags.ReadWrite);

					//add the sprecified certificate
					store.Add(rootCa);

					//close the store
					store.Close();

					//a trust failure now is not met with a fallback to HTTP
					m_installCertFlag = true;
					// The flag is set only after Add and Close succeed, so a failed install keeps
					// the HTTP fallback active.
					bRlt = true;
				}
 
            }
            catch (Exception)
            {
                // Any failure, including a denied store access, returns false, and
                // m_installCertFlag is left unchanged.
                bRlt = false;
            }
			return bRlt;
		}

		/// <summary>
		/// Reports code 1 for this hardware ID; exceptions from the service call reach the caller.
		/// </summary>
		public void SendSharedSecretUpdateSuccess()
		{
			m_agentDeviceService.UpdateResult(m_deviceInfo.HardwareID, (int)Protocol_UpdateResult.SharedSecret);
		}
		/// <summary>
		/// Reports code 2 for this hardware ID; like the method above it has no catch.
		/// </summary>
		public void SendSpecialCertUpdateSuccess()
		{
			m_agentDeviceService.UpdateResult(m_deviceInfo.HardwareID, (int)Protocol_UpdateResult.SpecialCert);
		}

		/// <summary>
		/// 设置当前使用的连接参数
		/// </summary>
        private void SetServerInfo(bool HttpConn)
        {
            // Reads the server settings again on every call, so later configuration changes take
            // effect on the next exchange.
            ServerInfo myServerInfo = new ServerInfo();

            if (HttpConn)
            {
                if (myServerInfo.ServerAddress != "")
                {
                    m_agentDeviceService.Url = "http://" + myServerInfo.ServerAddress + URLPOSTFIX;
                }
                else
                {
                    // With no server address both branches produce the same http URL with the path
                    // directly after the scheme, so HTTPS is requested only when an address is
                    // set.
                    m_agentDeviceService.Url = "http://" + myServerInfo.ServerAddress + URLBACKFIX;
                }
            }
            else
            {
                if (myServerInfo.ServerAddress != "")
                {
                    m_agentDeviceService.Url = "https://" + myServerInfo.ServerAddress + URLPOSTFIX;
                }
                else
                {
                    m_agentDeviceService.Url = "http://" + myServerInfo.ServerAddress + URLBACKFIX;
                }
            }

            m_agentDeviceService.Timeout = TIMEOUT;

            // The proxy is replaced only when one is enabled and has an address; otherwise the
            // client keeps whatever Proxy it had before.
            if (myServerInfo.UseProxy && myServerInfo.ProxyAddress.CompareTo("") != 0) 
            {
                // The second argument turns on bypass for local addresses, so local requests skip
                // the proxy.
                WebProxy wp = new WebProxy(myServerInfo.ProxyAddress, true);
                if (myServerInfo.ProxyUser.CompareTo("") != 0) 
                {
                    //加密串是解密前的字符串
                    string strPWD = RecoveryPWD(myServerInfo.ProxyPwd);
                    // Credentials are attached only when a user name is set; the stored password
                    // is decoded by RecoveryPWD first.
                    NetworkCredential networkCredential = new NetworkCredential(myServerInfo.ProxyUser,strPWD);
                    wp.Credentials = networkCredential;
                }
                m_agentDeviceService.Proxy = wp;
            }
        }

        //解密用户设置的代理服务器密码；
        //函数说明：
        //解密算法为：将接收到的字符串每两位作为一个16进制字节，高低4位互换后转换成字符，最后组合成解密后的字符串并返回；
        //参数说明：
        //strTransPWD：收到的加密字符串；

        private string RecoveryPWD(string strTransPWD)
        {
            // Turns the stored hex string back into the password by reading two hex digits at a
            // time and swapping the byte's nibbles.
            int index = 0;
            string strHex = "";
            int iAsc = 0;
            byte bOrgBit = 0;
            byte bHight4Bit = 0;
            byte bLow4Bit = 0;
            byte bXO = 0;
            string strRecoveryPWD = "";

            try
            {
                // A trailing odd character is ignored. Example: "16" gives byte 0x16, whose
                // nibbles swap to 0x61, which is 'a'.
                for (index = 0; index < strTransPWD.Length - 1; index += 2)
                {
                    //组装待转为整数的16进制字符串；
                    strHex = strTransPWD[index] + strTransPWD[index + 1].ToString();
                    //字符串转为整数，传输时和接收时固定用的时16进制；
                    iAsc = Convert.ToInt32(strHex, 16);
                    //整数转为一个字节，命名为原始字节；
                    bOrgBit = (byte)iAsc;
                    //原始位右移4位，得到原始位高4位，命名为高位；
                    bHight4Bit = (byte)(bOrgBit >> 4);
                    //原始位“与15”运算，得到原始位低4位，命名为低位；
                    bLow4Bit = (byte)(bOrgBit & 0x0f);
                    //高低位互换且低位先移动到高位运算，得到恢复字节；
                    bXO = (byte)(bLow4Bit << 4 | bHight4Bit);
                    //将原始字节，经转为字符，追加到恢复字符串末尾；
                    strRecoveryPWD = strRecoveryPWD + ((char)bXO);
                }
            }
            catch (Exception)
            {
            }

            // A bad hex pair throws inside the loop and is swallowed, so the result is only the
            // characters decoded before it; an empty or one-character input gives an empty string.
            return strRecoveryPWD;
        }
	}
}

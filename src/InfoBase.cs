/*
 * Holds the section and key names that derived settings classes pass to m_ini, so each name is
 * spelled in one place.
 */
using System;
using System.IO;

namespace Agent
{
	/// <summary>
	/// Base of the settings classes: the agent configuration file in the application's base
	/// directory, and the names of its sections and keys.
	/// </summary>
	public class InfoBase
	{
		/// <summary>
		/// Keys of the ServerInfo section: the server address and the proxy settings.
		/// </summary>
		protected const string SERVERINFO_SECTION = "ServerInfo";
		protected const string SERVERADDRESS_VALUE = "ServerAddress";
		protected const string PROXYADDRESS_VALUE = "ProxyAddress";
		protected const string PROXYUSER_VALUE = "ProxyUser";
		protected const string PROXYPWD_VALUE = "ProxyPwd";
		protected const string USEPROXY_VALUE = "UseProxy";

		/// <summary>
		/// Keys of the OtherInfo section: the remaining agent settings.
		/// </summary>
		protected const string OTHERINFO_SECTION = "OtherInfo";
		protected const string STUDENTID_VALUE = "StudentID";
		protected const string CAROOT_VALUE = "CARoot";
		protected const string CULTURE_VALUE = "Culture";
		protected const string LASTDATE_VALUE = "LastDate";
		protected const string LASTTIMES_VALUE = "LastTimes";
		protected const string RIGHTTOLEFT_VALUE = "RightToLeft";
		protected const string HAVEPROVISION_VALUE = "HaveProvision";
		protected const string ACTIVATED_VALUE = "Activated";
		protected const string ENABLE_VALUE = "Enable";
		protected const string HEARTBEATINTERVAL_VALUE = "Heartbeat_Interval";
		protected const string SPECIALNUM_VALUE = "Special_Number";
		protected const string HAVEINITTPM_VALUE = "HaveInitTPM";
		protected const string HWID_VALUE = "HWID";
		protected const string LISTENBROADCAST_VALUE = "ListenBroadcast";

		/// <summary>
		/// Each InfoBase opens its own IniFiles on the same path, and IniFiles reads the file again
		/// on every call, so a value written through one instance is seen by the others.
		/// </summary>
		protected IniFiles m_ini;

		public InfoBase()
		{
			// This constructor creates AgentConfig.ini empty when it is missing, so a first run
			// reads every default.
			m_ini = new IniFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AgentConfig.ini"));
		}
	}
}

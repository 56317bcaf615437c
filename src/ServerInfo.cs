/*
 * Exposes the server connection and proxy settings kept in SERVERINFO_SECTION of the store in
 * m_ini, which InfoBase supplies. Each getter reads its key with an empty or false default, and
 * each setter writes straight back. Nothing is cached, so the next read sees the latest write.
 * Every accessor rethrows errors from m_ini unchanged through a bare throw.
 */
using System;

namespace Agent
{
	public class ServerInfo : InfoBase
	{
		/// <summary>
		/// Server Infomation
		/// </summary>
		public ServerInfo()
		{
		}

		/// <summary>
		/// ServerAddress
		/// </summary>
		public string ServerAddress
		{
			get
			{
				try
				{
					// An empty string means no address has been stored, and this class does not
					// check the format of any address.
					return m_ini.ReadString(SERVERINFO_SECTION,SERVERADDRESS_VALUE,"");
				}
				catch(Exception e)
				{
	                throw;
				}
			}
			set
			{
				try
				{
					m_ini.WriteString(SERVERINFO_SECTION, SERVERADDRESS_VALUE, value);
				}
				catch(Exception e)
				{
	                throw;
				}
			}
		}

		/// <summary>
		/// ProxyAddress
		/// </summary>
		public string ProxyAddress
		{
			get
			{
				try
				{
					return m_ini.ReadString(SERVERINFO_SECTION,PROXYADDRESS_VALUE,"");
				}
				catch(Exception e)
				{
	                throw;
				}
			}
			set
			{
				try
				{
					m_ini.WriteString(SERVERINFO_SECTION, PROXYADDRESS_VALUE, value);
				}
				catch(Exception e)
				{
	                throw;
				}
			}
		}

		/// <summary>
		/// ProxyUser
		/// </summary>
		public string ProxyUser
		{
			get
			{
				try
				{
					return m_ini.ReadString(SERVERINFO_SECTION, PROXYUSER_VALUE, "");
				}
				catch(Exception e)
				{
	                throw;
				}
			}
			set
			{
				try
				{
					m_ini.WriteString(SERVERINFO_SECTION, PROXYUSER_VALUE, value);
				}
				catch(Exception e)
				{
	                throw;
				}
			}
		}

		/// <summary>
		/// ProxyPwd
		/// </summary>
		public string ProxyPwd
		{
			get
			{
				try
				{
					return m_ini.ReadString(SERVERINFO_SECTION, PROXYPWD_VALUE, "");
				}
				catch(Exception e)
				{
	                throw;
				}
			}
			set
			{
				try
				{
					m_ini.WriteString(SERVERINFO_SECTION, PROXYPWD_VALUE, value);
				}
				catch(Exception e)
				{
	                throw;
				}
			}
		}

		/// <summary>
		/// UseProxy
		/// </summary>
		public bool UseProxy
		{
			get
			{
				try
				{
					// UseProxy is stored separately from ProxyAddress, so the proxy fields may be
					// filled while this flag is still false.
					return m_ini.ReadBool(SERVERINFO_SECTION, USEPROXY_VALUE, false);
				}
				catch(Exception e)
				{
	                throw;
				}
			}
			set
			{
				try
				{
					m_ini.WriteBool(SERVERINFO_SECTION, USEPROXY_VALUE, value);
				}
				catch(Exception e)
				{
	                throw;
				}
			}
		}
	}
}

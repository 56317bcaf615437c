/*
 * Exposes one section of the settings store in m_ini, which InfoBase supplies, as typed
 * properties. Each getter reads its key with a fixed default and each setter writes it back, so
 * nothing is cached and every access goes through m_ini. Most accessors rethrow any failure.
 * LastDate, LastTimes and RightToLeft swallow failures instead, and the LastDate and LastTimes
 * getters also clear their key, so each stored value can be read only once.
 */
using System;

namespace Agent
{
	public class OtherInfo:InfoBase
	{
		/// <summary>
		/// OtherInfo
		/// </summary>
		public OtherInfo()
		{
		}

		/// <summary>
		/// StudentID
		/// </summary>
		public string StudentID
		{
			get
			{
				try
				{
					// A missing key yields an empty string. The catch below uses a bare throw, so
					// the caller gets the original exception and stack trace.
					return m_ini.ReadString(OTHERINFO_SECTION, STUDENTID_VALUE, "");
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
					m_ini.WriteString(OTHERINFO_SECTION, STUDENTID_VALUE, value);
				}
				catch(Exception e)
				{
	                throw;
				}
			}
		}

		/// <summary>
		/// caroot
		/// </summary>
		public string CARoot
		{
			get
			{
				try
				{
					return m_ini.ReadString(OTHERINFO_SECTION, CAROOT_VALUE, "");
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
					m_ini.WriteString(OTHERINFO_SECTION, CAROOT_VALUE, value);
				}
				catch(Exception e)
				{
	                throw;
				}
			}
		}

		/// <summary>
		/// culture
		/// </summary>
		public string Culture
		{
			get
			{
				try
				{
					// Culture falls back to "en" when the key is absent, unlike the other string
					// settings here, which default to empty.
					return m_ini.ReadString(OTHERINFO_SECTION, CULTURE_VALUE, "en");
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
					m_ini.WriteString(OTHERINFO_SECTION, CULTURE_VALUE, value);
				}
				catch(Exception e)
				{
	                throw;
				}
			}
		}

		/// <summary>
		/// LastDate
		/// </summary>
		public string LastDate
		{
			get
			{
				// Starting at empty means a failed read returns "" rather than throwing.
				string sValue = "";
				try
				{
					sValue = m_ini.ReadString(OTHERINFO_SECTION, LASTDATE_VALUE, "");
					// Reading consumes the value because the key is overwritten with "" right
					// after. A second get therefore returns "" until the setter stores something
					// new. If this write fails, the value already read is still returned, since
					// the catch below ignores the error.
					m_ini.WriteString(OTHERINFO_SECTION, LASTDATE_VALUE, "");
				}
				catch(Exception e)
				{
				}
				return sValue;
			}
			set
			{
				try
				{
					// Write errors are ignored here, so a caller cannot tell whether the value was
					// stored.
					m_ini.WriteString(OTHERINFO_SECTION, LASTDATE_VALUE, value);
				}
				catch(Exception e)
				{
				}
			}
		}
		
		/// <summary>
		/// LastTimes
		/// </summary>
		public string LastTimes
		{
			get
			{
				string sValue = "";
				try
				{
	                // LastTimes follows the same read-then-clear pattern as LastDate. The first
	                // get returns the stored text, and later gets return "" until LastTimes is set
	                // again.
	                sValue = m_ini.ReadString(OTHERINFO_SECTION, LASTTIMES_VALUE, "");
	                m_ini.WriteString(OTHERINFO_SECTION, LASTTIMES_VALUE, "");
	            }
	            catch (Exception) { }
				return sValue;
			}
			set
			{
				try
				{
					m_ini.WriteString(OTHERINFO_SECTION, LASTTIMES_VALUE, value);
				}
				catch(Exception)
				{
				}
			}
		}
		
		/// <summary>
		/// IsRightToLeft
		/// </summary>
		public bool RightToLeft
		{
			get
			{
				// RightToLeft has no setter, so it changes only when the store itself is edited.
				// Any read error yields false.
				bool bValue = false;
				try
				{
					bValue = m_ini.ReadBool(OTHERINFO_SECTION, RIGHTTOLEFT_VALUE, false);
				}
				catch(Exception)
				{
				}
				return bValue;
			}
		}
		
		/// <summary>
		/// HaveProvision
		/// </summary>
		public bool HaveProvision
		{
			get
			{
				try
				{
					// An absent flag reads as false, as it does for every boolean setting in this
					// class.
					return m_ini.ReadBool(OTHERINFO_SECTION, HAVEPROVISION_VALUE, false);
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
					m_ini.WriteBool(OTHERINFO_SECTION, HAVEPROVISION_VALUE, value);
				}
				catch(Exception e)
				{
	                throw;
				}
			}
		}

		/// <summary>
		/// Activated
		/// </summary>
		public bool Activated
		{
			get
			{
				try
				{
					return m_ini.ReadBool(OTHERINFO_SECTION, ACTIVATED_VALUE, false);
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
					m_ini.WriteBool(OTHERINFO_SECTION, ACTIVATED_VALUE, value);
				}
				catch(Exception e)
				{
	                throw;
				}
			}
		}

		/// <summary>
		/// Enable
		/// </summary>
		public bool Enable
		{
			get
			{
				try
				{
					return m_ini.ReadBool(OTHERINFO_SECTION, ENABLE_VALUE, false);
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
					m_ini.WriteBool(OTHERINFO_SECTION, ENABLE_VALUE, value);
				}
				catch(Exception e)
				{
	                throw;
				}
			}
		}

		/// <summary>
		/// Interval
		/// </summary>
		public int Heartbeat_Interval
		{
			get
			{
				try
				{
					// A missing key gives 0. No range check is made, so zero or negative intervals
					// reach callers exactly as stored.
					return m_ini.ReadInteger(OTHERINFO_SECTION,HEARTBEATINTERVAL_VALUE,0);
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
					m_ini.WriteInteger(OTHERINFO_SECTION, HEARTBEATINTERVAL_VALUE, value);
				}
				catch(Exception e)
				{
	                throw;
				}
			}
		}

		public string Special_Number
		{
			get
			{
				try
				{
					// Special_Number is plain text with an empty default, and it is read and
					// written without any parsing.
					return m_ini.ReadString(OTHERINFO_SECTION, SPECIALNUM_VALUE, "");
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
					m_ini.WriteString(OTHERINFO_SECTION, SPECIALNUM_VALUE, value);
				}
				catch(Exception e)
				{
	                throw;
				}
			}
		}

		/// <summary>
		/// haveinitTPM
		/// </summary>
		public bool HaveInitTPM
		{
			get
			{
				try
				{
					return m_ini.ReadBool(OTHERINFO_SECTION, HAVEINITTPM_VALUE, false);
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
					m_ini.WriteBool(OTHERINFO_SECTION, HAVEINITTPM_VALUE, value);
				}
				catch(Exception e)
				{
	                throw;
				}
			}
		}

		/// <summary>
		/// hardware id
		/// </summary>
		public string HWID
		{
			get
			{
				try
				{
					return m_ini.ReadString(OTHERINFO_SECTION, HWID_VALUE, "");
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
					m_ini.WriteString(OTHERINFO_SECTION, HWID_VALUE, value);
				}
				catch(Exception e)
				{
	                throw;
				}
			}
		}

		public bool ListenBroadcast
		{
			get
			{
				try
				{
					// ListenBroadcast stays false until some caller sets it, because the default
					// applies whenever the key is absent.
					return m_ini.ReadBool(OTHERINFO_SECTION, LISTENBROADCAST_VALUE, false);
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
					m_ini.WriteBool(OTHERINFO_SECTION, LISTENBROADCAST_VALUE, value);
				}
				catch(Exception e)
				{
	                throw;
				}
			}
		}
	}
}

/*
 * Checks the settings readers against files written next to the test assembly and against the
 * user's Internet Settings: IniFiles creation, case-insensitive lookup, defaults and in-place
 * writes, the one-time read of expiration info by TCEngine, the registry defaults of
 * ProxyServerInfo, and the move of CA and server values by CACertInfo.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using Microsoft.Win32;
using Xunit;

namespace Agent.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void IniFilesCreatesNoFileUntilAWriteAndGivesDefaults()
        {
            string file = Machine.PathOf("missing.ini");
            File.Delete(file);
            // With false the constructor leaves the file absent; the one-argument constructor
            // below creates it.
            IniFiles ini = new IniFiles(file, false);

            Assert.False(File.Exists(file));
            Assert.Equal("none", ini.ReadString("ServerInfo", "ServerAddress", "none"));
            Assert.Equal(7, ini.ReadInteger("OtherInfo", "Heartbeat_Interval", 7));

            ini.WriteString("ServerInfo", "ServerAddress", "server:443");
            Assert.Equal(new[] { "[ServerInfo]", "ServerAddress=server:443" }, File.ReadAllLines(file));

            File.Delete(Machine.PathOf("created.ini"));
            new IniFiles(Machine.PathOf("created.ini"));
            Assert.True(File.Exists(Machine.PathOf("created.ini")));
        }

        [Fact]
        public void IniFilesReadsAnyCaseAndGivesDefaultsForMissingOrUnparsableValues()
        {
            // Section and key differ in case from the lookups, and spaces surround the equals
            // sign; soon cannot be an integer and yes is not a bool, so those two reads return
            // their defaults.
            Machine.Write("rules.ini", "[serverinfo]", "SERVERADDRESS = server:443", "[OtherInfo]", "Heartbeat_Interval=soon", "Enable=yes", "Activated=true");
            IniFiles ini = new IniFiles(Machine.PathOf("rules.ini"));

            Assert.Equal("server:443", ini.ReadString("ServerInfo", "ServerAddress", ""));
            Assert.Equal("", ini.ReadString("ServerInfo", "ProxyAddress", ""));
            Assert.Equal(30, ini.ReadInteger("OtherInfo", "Heartbeat_Interval", 30));
            Assert.True(ini.ReadBool("OtherInfo", "Enable", true));
            Assert.True(ini.ReadBool("otherinfo", "ACTIVATED", false));
        }

        [Fact]
        public void IniFilesWriteKeepsEveryOtherLine()
        {
            Machine.Write("keep.ini", "; agent settings", "[ServerInfo]", "ServerAddress=old:443", "UseProxy=False", "", "[OtherInfo]", "Culture=en");
            IniFiles ini = new IniFiles(Machine.PathOf("keep.ini"));

            // Expected result: the existing key is rewritten in place under the name as given,
            // Port joins ServerInfo after its last key and before the blank line, and the missing
            // TPM section is appended at the end.
            ini.WriteString("serverinfo", "serveraddress", "new:443");
            ini.WriteInteger("ServerInfo", "Port", 8443);
            ini.WriteBool("TPM", "HaveInitTPM", true);

            Assert.Equal(new[] { "; agent settings", "[ServerInfo]", "serveraddress=new:443", "UseProxy=False", "Port=8443", "", "[OtherInfo]", "Culture=en", "[TPM]", "HaveInitTPM=True" },
                File.ReadAllLines(Machine.PathOf("keep.ini")));
            Assert.True(ini.ReadBool("TPM", "HaveInitTPM", false));
        }

        [Fact]
        public void LastDateAndLastTimesAreReadOnceAsTheExpirationInfo()
        {
            Machine.Reset(5, "[OtherInfo]", "LastDate=2027-06-30", "LastTimes=12");
            DateTime expirationDate;
            int nofExpireDays;

            new TCEngine().GetExpirationInfo(out expirationDate, out nofExpireDays);
            Assert.Equal(new DateTime(2027, 6, 30), expirationDate);
            Assert.Equal(12, nofExpireDays);

            // A second engine finds neither value, so the first read takes them out of the
            // settings.
            new TCEngine().GetExpirationInfo(out expirationDate, out nofExpireDays);
            Assert.Equal(DateTime.MinValue, expirationDate);
            Assert.Equal(0, nofExpireDays);
        }

        [Fact]
        public void ProxyServerInfoWritesItsDefaultsAndReadsOnlyOneAsEnabled()
        {
            foreach (string name in new[] { "ProxyEnable", "ProxyServer", "AutoConfigURL" })
            {
                // Deleting the values lets the constructor write its defaults: ProxyEnable as the
                // string 0 and an empty AutoConfigURL.
                Machine.InternetSetting(name, null);
            }
            ProxyServerInfo info = new ProxyServerInfo();

            Assert.False(info.ProxyEnable);
            Assert.Equal("", info.ProxyServer);
            Assert.Equal("", info.AutoConfigURL);
            Assert.Equal("0", Machine.InternetSetting("ProxyEnable"));
            Assert.Equal("", Machine.InternetSetting("AutoConfigURL"));

            Machine.InternetSetting("ProxyEnable", 1, RegistryValueKind.DWord);
            // The same instance sees each change, so the property reads the registry on each get;
            // a DWord 1 counts as enabled and a string 2 does not.
            Assert.True(info.ProxyEnable);
            Machine.InternetSetting("ProxyEnable", "2");
            Assert.False(info.ProxyEnable);
            // Restores the disabled state for later runs.
            Machine.InternetSetting("ProxyEnable", "0");
        }

        /// <summary>
        /// The constructor cannot run under Mono (Environment.SystemDirectory is empty there), so
        /// the object is built uninitialized and given its two files.
        /// </summary>
        [Fact]
        public void CopyCACertInfoMovesTheSharedValuesOnce()
        {
            Machine.Write("TCServer.ini", "[CA cert path]", "CA_Path=C:\\certs\\root.cer", "[Server ADR]", "Server_ADR=server:443");
            Machine.Write("dest.ini", "[OtherInfo]", "Culture=en");
            // Skipping the constructor leaves every field unset, so the two files are put into the
            // private fields by name.
            CACertInfo info = (CACertInfo)FormatterServices.GetUninitializedObject(typeof(CACertInfo));
            IniFiles source = new IniFiles(Machine.PathOf("TCServer.ini"), false);
            IniFiles dest = new IniFiles(Machine.PathOf("dest.ini"));
            typeof(CACertInfo).GetField("m_iniSource", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(info, source);
            typeof(CACertInfo).GetField("m_iniDest", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(info, dest);

            // The first copy writes CA_Path to CARoot and Server_ADR to ServerAddress, and blanks
            // both in the source.
            info.CopyCACertInfo();
            Assert.Equal("C:\\certs\\root.cer", dest.ReadString("OtherInfo", "CARoot", ""));
            Assert.Equal("server:443", dest.ReadString("ServerInfo", "ServerAddress", ""));
            Assert.Equal("", source.ReadString("CA cert path", "CA_Path", "none"));
            Assert.Equal("", source.ReadString("Server ADR", "Server_ADR", "none"));

            dest.WriteString("ServerInfo", "ServerAddress", "other:443");
            // With the source now empty, a second copy changes nothing: other:443 and the CA path
            // stay.
            info.CopyCACertInfo();
            Assert.Equal("C:\\certs\\root.cer", dest.ReadString("OtherInfo", "CARoot", ""));
            Assert.Equal("other:443", dest.ReadString("ServerInfo", "ServerAddress", ""));
        }
    }
}

namespace Agent.Classmate {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="AgentDeviceSoapBinding", Namespace="http://localhost/axis/services/AgentDevice")]
    public class AgentDeviceService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        private System.Threading.SendOrPostCallback exchangeDataOperationCompleted;
        private System.Threading.SendOrPostCallback UpdateResultOperationCompleted;
        private System.Threading.SendOrPostCallback exchangeDataHttpOperationCompleted;
        private System.Threading.SendOrPostCallback exchangeDataExOperationCompleted;
        private System.Threading.SendOrPostCallback exchangeDataWithSSIDOperationCompleted;
        private System.Threading.SendOrPostCallback exchangeDataHttpWithSSIDOperationCompleted;
        private System.Threading.SendOrPostCallback exchangeDataExWithSSIDOperationCompleted;
        private System.Threading.SendOrPostCallback exchangeDataCheckStateOperationCompleted;
        private System.Threading.SendOrPostCallback exchangeDataCheckStateWithSSIDOperationCompleted;
        private System.Threading.SendOrPostCallback exchangeDataHttpWithBCEDOperationCompleted;
        private System.Threading.SendOrPostCallback exchangeDataExWithBCEDOperationCompleted;
        private System.Threading.SendOrPostCallback checkAgentVersionOperationCompleted;
        private System.Threading.SendOrPostCallback exchangeDataPreActiveHttpsOperationCompleted;
        private System.Threading.SendOrPostCallback exchangeDataHttpSNOperationCompleted;
        private bool useDefaultCredentialsSetExplicitly;
        public AgentDeviceService() {
            this.Url = Agent.Properties.Settings.Default.Agent_Classmate_AgentDeviceService;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }

        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public event exchangeDataCompletedEventHandler exchangeDataCompleted;
        
        public event UpdateResultCompletedEventHandler UpdateResultCompleted;
        
        public event exchangeDataHttpCompletedEventHandler exchangeDataHttpCompleted;
        
        public event exchangeDataExCompletedEventHandler exchangeDataExCompleted;
        
        public event exchangeDataWithSSIDCompletedEventHandler exchangeDataWithSSIDCompleted;
        
        public event exchangeDataHttpWithSSIDCompletedEventHandler exchangeDataHttpWithSSIDCompleted;
        
        public event exchangeDataExWithSSIDCompletedEventHandler exchangeDataExWithSSIDCompleted;
        
        public event exchangeDataCheckStateCompletedEventHandler exchangeDataCheckStateCompleted;
        
        public event exchangeDataCheckStateWithSSIDCompletedEventHandler exchangeDataCheckStateWithSSIDCompleted;
        
        public event exchangeDataHttpWithBCEDCompletedEventHandler exchangeDataHttpWithBCEDCompleted;
        
        public event exchangeDataExWithBCEDCompletedEventHandler exchangeDataExWithBCEDCompleted;
        
        public event checkAgentVersionCompletedEventHandler checkAgentVersionCompleted;
        
        public event exchangeDataPreActiveHttpsCompletedEventHandler exchangeDataPreActiveHttpsCompleted;
        
        public event exchangeDataHttpSNCompletedEventHandler exchangeDataHttpSNCompleted;
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://agent.tcserver.intel.com", ResponseNamespace="http://localhost/axis/services/AgentDevice")]
        [return: System.Xml.Serialization.SoapElementAttribute("exchangeDataReturn", DataType="base64Binary")]
        public byte[] exchangeData(string HWID, int Boot_tick, int certKind, string ip, string dns, string wins, string gateway, string proxy, string localTime) {
            object[] results = this.Invoke("exchangeData", new object[] {
                        HWID,
                        Boot_tick,
                        certKind,
                        ip,
                        dns,
                        wins,
                        gateway,
                        proxy,
                        localTime});
            return ((byte[])(results[0]));
        }
        
        public System.IAsyncResult BeginexchangeData(string HWID, int Boot_tick, int certKind, string ip, string dns, string wins, string gateway, string proxy, string localTime, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("exchangeData", new object[] {
                        HWID,
                        Boot_tick,
                        certKind,
                        ip,
                        dns,
                        wins,
                        gateway,
                        proxy,
                        localTime}, callback, asyncState);
        }
        
        public byte[] EndexchangeData(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((byte[])(results[0]));
        }
        
        public void exchangeDataAsync(string HWID, int Boot_tick, int certKind, string ip, string dns, string wins, string gateway, string proxy, string localTime) {
            this.exchangeDataAsync(HWID, Boot_tick, certKind, ip, dns, wins, gateway, proxy, localTime, null);
        }
        
        public void exchangeDataAsync(string HWID, int Boot_tick, int certKind, string ip, string dns, string wins, string gateway, string proxy, string localTime, object userState) {
            if ((this.exchangeDataOperationCompleted == null)) {
                this.exchangeDataOperationCompleted = new System.Threading.SendOrPostCallback(this.OnexchangeDataOperationCompleted);
            }
            this.InvokeAsync("exchangeData", new object[] {
                        HWID,
                        Boot_tick,
                        certKind,
                        ip,
                        dns,
                        wins,
                        gateway,
                        proxy,
                        localTime}, this.exchangeDataOperationCompleted, userState);
        }
        
        private void OnexchangeDataOperationCompleted(object arg) {
            if ((this.exchangeDataCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.exchangeDataCompleted(this, new exchangeDataCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://agent.tcserver.intel.com", ResponseNamespace="http://localhost/axis/services/AgentDevice")]
        public void UpdateResult(string HWID, int state) {
            this.Invoke("UpdateResult", new object[] {
                        HWID,
                        state});
        }
        
        public System.IAsyncResult BeginUpdateResult(string HWID, int state, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UpdateResult", new object[] {
                        HWID,
                        state}, callback, asyncState);
        }
        
        public void EndUpdateResult(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        public void UpdateResultAsync(string HWID, int state) {
            this.UpdateResultAsync(HWID, state, null);
        }
        
        public void UpdateResultAsync(string HWID, int state, object userState) {
            if ((this.UpdateResultOperationCompleted == null)) {
                this.UpdateResultOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateResultOperationCompleted);
            }
            this.InvokeAsync("UpdateResult", new object[] {
                        HWID,
                        state}, this.UpdateResultOperationCompleted, userState);
        }
        
        private void OnUpdateResultOperationCompleted(object arg) {
            if ((this.UpdateResultCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateResultCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://agent.tcserver.intel.com", ResponseNamespace="http://localhost/axis/services/AgentDevice")]
        [return: System.Xml.Serialization.SoapElementAttribute("exchangeDataHttpReturn", DataType="base64Binary")]
        public byte[] exchangeDataHttp(string HWID, int agentBT, int packageTpye, string ip, string dns, string wins, string gateway, string proxy, string localTime, string deviceID) {
            object[] results = this.Invoke("exchangeDataHttp", new object[] {
                        HWID,
                        agentBT,
                        packageTpye,
                        ip,
                        dns,
                        wins,
                        gateway,
                        proxy,
                        localTime,
                        deviceID});
            return ((byte[])(results[0]));
        }

        public System.IAsyncResult BeginexchangeDataHttp(string HWID, int agentBT, int packageTpye, string ip, string dns, string wins, string gateway, string proxy, string localTime, string deviceID, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("exchangeDataHttp", new object[] {
                        HWID,
                        agentBT,
                        packageTpye,
                        ip,
                        dns,
                        wins,
                        gateway,
                        proxy,
                        localTime,
                        deviceID}, callback, asyncState);
        }
        
        public byte[] EndexchangeDataHttp(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((byte[])(results[0]));
        }
        
        public void exchangeDataHttpAsync(string HWID, int agentBT, int packageTpye, string ip, string dns, string wins, string gateway, string proxy, string localTime, string deviceID) {
            this.exchangeDataHttpAsync(HWID, agentBT, packageTpye, ip, dns, wins, gateway, proxy, localTime, deviceID, null);
        }
        
        public void exchangeDataHttpAsync(string HWID, int agentBT, int packageTpye, string ip, string dns, string wins, string gateway, string proxy, string localTime, string deviceID, object userState) {
            if ((this.exchangeDataHttpOperationCompleted == null)) {
                this.exchangeDataHttpOperationCompleted = new System.Threading.SendOrPostCallback(this.OnexchangeDataHttpOperationCompleted);
            }
            this.InvokeAsync("exchangeDataHttp", new object[] {
                        HWID,
                        agentBT,
                        packageTpye,
                        ip,
                        dns,
                        wins,
                        gateway,
                        proxy,
                        localTime,
                        deviceID}, this.exchangeDataHttpOperationCompleted, userState);
        }
        
        private void OnexchangeDataHttpOperationCompleted(object arg) {
            if ((this.exchangeDataHttpCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.exchangeDataHttpCompleted(this, new exchangeDataHttpCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://agent.tcserver.intel.com", ResponseNamespace="http://localhost/axis/services/AgentDevice")]
        [return: System.Xml.Serialization.SoapElementAttribute("exchangeDataExReturn", DataType="base64Binary")]
        public byte[] exchangeDataEx(string HWID, int Boot_tick, int certKind, string ip, string dns, string wins, string gateway, string proxy, string localTime, string deviceID) {
            object[] results = this.Invoke("exchangeDataEx", new object[] {
                        HWID,
                        Boot_tick,
                        certKind,
                        ip,
                        dns,
                        wins,
                        gateway,
                        proxy,
                        localTime,
                        deviceID});
            return ((byte[])(results[0]));
        }
        
        public System.IAsyncResult BeginexchangeDataEx(string HWID, int Boot_tick, int certKind, string ip, string dns, string wins, string gateway, string proxy, string localTime, string deviceID, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("exchangeDataEx", new object[] {
                        HWID,
                        Boot_tick,
                        certKind,
                        ip,
                        dns,
                        wins,
                        gateway,
                        proxy,
                        localTime,
                        deviceID}, callback, asyncState);
        }
        
        public byte[] EndexchangeDataEx(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((byte[])(results[0]));
        }
        
        public void exchangeDataExAsync(string HWID, int Boot_tick, int certKind, string ip, string dns, string wins, string gateway, string proxy, string localTime, string deviceID) {
            this.exchangeDataExAsync(HWID, Boot_tick, certKind, ip, dns, wins, gateway, proxy, localTime, deviceID, null);
        }
        
        public void exchangeDataExAsync(string HWID, int Boot_tick, int certKind, string ip, string dns, string wins, string gateway, string proxy, string localTime, string deviceID, object userState) {
            if ((this.exchangeDataExOperationCompleted == null)) {
                this.exchangeDataExOperationCompleted = new System.Threading.SendOrPostCallback(this.OnexchangeDataExOperationCompleted);
            }
            this.InvokeAsync("exchangeDataEx", new object[] {
                        HWID,
                        Boot_tick,
                        certKind,
                        ip,
                        dns,
                        wins,
                        gateway,
                        proxy,
                        localTime,
                        deviceID}, this.exchangeDataExOperationCompleted, userState);
        }
        
        private void OnexchangeDataExOperationCompleted(object arg) {
            if ((this.exchangeDataExCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.exchangeDataExCompleted(this, new exchangeDataExCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://agent.tcserver.intel.com", ResponseNamespace="http://localhost/axis/services/AgentDevice")]
        [return: System.Xml.Serialization.SoapElementAttribute("exchangeDataWithSSIDReturn", DataType="base64Binary")]
        public byte[] exchangeDataWithSSID(string HWID, int Boot_tick, int certKind, string ip, string dns, string wins, string gateway, string proxy, string localTime, string SSID, string OSversion) {
            object[] results = this.Invoke("exchangeDataWithSSID", new object[] {
                        HWID,
                        Boot_tick,
                        certKind,
                        ip,
                        dns,
                        wins,
                        gateway,
                        proxy,
                        localTime,
                        SSID,
                        OSversion});
            return ((byte[])(results[0]));
        }
        
        public System.IAsyncResult BeginexchangeDataWithSSID(string HWID, int Boot_tick, int certKind, string ip, string dns, string wins, string gateway, string proxy, string localTime, string SSID, string OSversion, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("exchangeDataWithSSID", new object[] {
                        HWID,
                        Boot_tick,
                        certKind,
                        ip,
                        dns,
                        wins,
                        gateway,
                        proxy,
                        localTime,
                        SSID,
                        OSversion}, callback, asyncState);
        }
        
        public byte[] EndexchangeDataWithSSID(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((byte[])(results[0]));
        }
        
        public void exchangeDataWithSSIDAsync(string HWID, int Boot_tick, int certKind, string ip, string dns, string wins, string gateway, string proxy, string localTime, string SSID, string OSversion) {
            this.exchangeDataWithSSIDAsync(HWID, Boot_tick, certKind, ip, dns, wins, gateway, proxy, localTime, SSID, OSversion, null);
        }
        
        public void exchangeDataWithSSIDAsync(string HWID, int Boot_tick, int certKind, string ip, string dns, string wins, string gateway, string proxy, string localTime, string SSID, string OSversion, object userState) {
            if ((this.exchangeDataWithSSIDOperationCompleted == null)) {
                this.exchangeDataWithSSIDOperationCompleted = new System.Threading.SendOrPostCallback(this.OnexchangeDataWithSSIDOperationCompleted);
            }
            this.InvokeAsync("exchangeDataWithSSID", new object[] {
                        HWID,
                        Boot_tick,
                        certKind,
                        ip,
                        dns,
                        wins,
                        gateway,
                        proxy,
                        localTime,
                        SSID,
                        OSversion}, this.exchangeDataWithSSIDOperationCompleted, userState);
        }
        
        private void OnexchangeDataWithSSIDOperationCompleted(object arg) {
            if ((this.exchangeDataWithSSIDCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.exchangeDataWithSSIDCompleted(this, new exchangeDataWithSSIDCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://agent.tcserver.intel.com", ResponseNamespace="http://localhost/axis/services/AgentDevice")]
        [return: System.Xml.Serialization.SoapElementAttribute("exchangeDataHttpWithSSIDReturn", DataType="base64Binary")]
        public byte[] exchangeDataHttpWithSSID(string HWID, int agentBT, int packageTpye, string ip, string dns, string wins, string gateway, string proxy, string localTime, string deviceID, string SSID, string OSversion) {
            object[] results = this.Invoke("exchangeDataHttpWithSSID", new object[] {
                        HWID,
                        agentBT,
                        packageTpye,
                        ip,
                        dns,
                        wins,
                        gateway,
                        proxy,
                        localTime,
                        deviceID,
                        SSID,
                        OSversion});
            return ((byte[])(results[0]));
        }
        
        public System.IAsyncResult BeginexchangeDataHttpWithSSID(string HWID, int agentBT, int packageTpye, string ip, string dns, string wins, string gateway, string proxy, string localTime, string deviceID, string SSID, string OSversion, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("exchangeDataHttpWithSSID", new object[] {
                        HWID,
                        agentBT,
                        packageTpye,
                        ip,
                        dns,
                        wins,
                        gateway,
                        proxy,
                        localTime,
                        deviceID,
                        SSID,
                        OSversion}, callback, asyncState);
        }
        
        public byte[] EndexchangeDataHttpWithSSID(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((byte[])(results[0]));
        }
        
        public void exchangeDataHttpWithSSIDAsync(string HWID, int agentBT, int packageTpye, string ip, string dns, string wins, string gateway, string proxy, string localTime, string deviceID, string SSID, string OSversion) {
            this.exchangeDataHttpWithSSIDAsync(HWID, agentBT, packageTpye, ip, dns, wins, gateway, proxy, localTime, deviceID, SSID, OSversion, null);
        }
        
        public void exchangeDataHttpWithSSIDAsync(string HWID, int agentBT, int packageTpye, string ip, string dns, string wins, string gateway, string proxy, string localTime, string deviceID, string SSID, string OSversion, object userState) {
            if ((this.exchangeDataHttpWithSSIDOperationCompleted == null)) {
                this.exchangeDataHttpWithSSIDOperationCompleted = new System.Threading.SendOrPostCallback(this.OnexchangeDataHttpWithSSIDOperationCompleted);
            }
            this.InvokeAsync("exchangeDataHttpWithSSID", new object[] {
                        HWID,
                        agentBT,
                        packageTpye,
                        ip,
                        dns,
                        wins,
                        gateway,
                        proxy,
                        localTime,
                        deviceID,
                        SSID,
                        OSversion}, this.exchangeDataHttpWithSSIDOperationCompleted, userState);
        }
        
        private void OnexchangeDataHttpWithSSIDOperationCompleted(object arg) {
            if ((this.exchangeDataHttpWithSSIDCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.exchangeDataHttpWithSSIDCompleted(this, new exchangeDataHttpWithSSIDCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://agent.tcserver.intel.com", ResponseNamespace="http://localhost/axis/services/AgentDevice")]
        [return: System.Xml.Serialization.SoapElementAttribute("exchangeDataExWithSSIDReturn", DataType="base64Binary")]
        public byte[] exchangeDataExWithSSID(string HWID, int Boot_tick, int certKind, string ip, string dns, string wins, string gateway, string proxy, string localTime, string deviceID, string SSID, string OSversion) {
            object[] results = this.Invoke("exchangeDataExWithSSID", new object[] {
                        HWID,
                        Boot_tick,
                        certKind,
                        ip,
                        dns,
                        wins,
                        gateway,
                        proxy,
                        localTime,
                        deviceID,
                        SSID,
                        OSversion});
            return ((byte[])(results[0]));
        }
        
        public System.IAsyncResult BeginexchangeDataExWithSSID(string HWID, int Boot_tick, int certKind, string ip, string dns, string wins, string gateway, string proxy, string localTime, string deviceID, string SSID, string OSversion, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("exchangeDataExWithSSID", new object[] {
                        HWID,
                        Boot_tick,
                        certKind,
                        ip,
                        dns,
                        wins,
                        gateway,
                        proxy,
                        localTime,
                        deviceID,
                        SSID,
                        OSversion}, callback, asyncState);
        }
        
        public byte[] EndexchangeDataExWithSSID(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((byte[])(results[0]));
        }
        
        public void exchangeDataExWithSSIDAsync(string HWID, int Boot_tick, int certKind, string ip, string dns, string wins, string gateway, string proxy, string localTime, string deviceID, string SSID, string OSversion) {
            this.exchangeDataExWithSSIDAsync(HWID, Boot_tick, certKind, ip, dns, wins, gateway, proxy, localTime, deviceID, SSID, OSversion, null);
        }
        
        public void exchangeDataExWithSSIDAsync(string HWID, int Boot_tick, int certKind, string ip, string dns, string wins, string gateway, string proxy, string localTime, string deviceID, string SSID, string OSversion, object userState) {
            if ((this.exchangeDataExWithSSIDOperationCompleted == null)) {
                this.exchangeDataExWithSSIDOperationCompleted = new System.Threading.SendOrPostCallback(this.OnexchangeDataExWithSSIDOperationCompleted);
            }
            this.InvokeAsync("exchangeDataExWithSSID", new object[] {
                        HWID,
                        Boot_tick,
                        certKind,
                        ip,
                        dns,
                        wins,
                        gateway,
                        proxy,
                        localTime,
                        deviceID,
                        SSID,
                        OSversion}, this.exchangeDataExWithSSIDOperationCompleted, userState);
        }
        
        private void OnexchangeDataExWithSSIDOperationCompleted(object arg) {
            if ((this.exchangeDataExWithSSIDCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.exchangeDataExWithSSIDCompleted(this, new exchangeDataExWithSSIDCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://agent.tcserver.intel.com", ResponseNamespace="http://localhost/axis/services/AgentDevice")]
        [return: System.Xml.Serialization.SoapElementAttribute("exchangeDataCheckStateReturn", DataType="base64Binary")]
        public byte[] exchangeDataCheckState(int state, string HWID, int agentBT, int packageTpye, string ip, string dns, string wins, string gateway, string proxy, string localTime, string deviceID, string SSID, string OSversion) {
            object[] results = this.Invoke("exchangeDataCheckState", new object[] {
                        state,
                        HWID,
                        agentBT,
                        packageTpye,
                        ip,
                        dns,
                        wins,
                        gateway,
                        proxy,
                        localTime,
                        deviceID,
                        SSID,
                        OSversion});
            return ((byte[])(results[0]));
        }
        
        public System.IAsyncResult BeginexchangeDataCheckState(int state, string HWID, int agentBT, int packageTpye, string ip, string dns, string wins, string gateway, string proxy, string localTime, string deviceID, string SSID, string OSversion, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("exchangeDataCheckState", new object[] {
                        state,
                        HWID,
                        agentBT,
                        packageTpye,
                        ip,
                        dns,
                        wins,
                        gateway,
                        proxy,
                        localTime,
                        deviceID,
                        SSID,
                        OSversion}, callback, asyncState);
        }
        
        public byte[] EndexchangeDataCheckState(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((byte[])(results[0]));
        }
        
        public void exchangeDataCheckStateAsync(int state, string HWID, int agentBT, int packageTpye, string ip, string dns, string wins, string gateway, string proxy, string localTime, string deviceID, string SSID, string OSversion) {
            this.exchangeDataCheckStateAsync(state, HWID, agentBT, packageTpye, ip, dns, wins, gateway, proxy, localTime, deviceID, SSID, OSversion, null);
        }
        
        public void exchangeDataCheckStateAsync(int state, string HWID, int agentBT, int packageTpye, string ip, string dns, string wins, string gateway, string proxy, string localTime, string deviceID, string SSID, string OSversion, object userState) {
            if ((this.exchangeDataCheckStateOperationCompleted == null)) {
                this.exchangeDataCheckStateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnexchangeDataCheckStateOperationCompleted);
            }
            this.InvokeAsync("exchangeDataCheckState", new object[] {
                        state,
                        HWID,
                        agentBT,
                        packageTpye,
                        ip,
                        dns,
                        wins,
                        gateway,
                        proxy,
                        localTime,
                        deviceID,
                        SSID,
                        OSversion}, this.exchangeDataCheckStateOperationCompleted, userState);
        }
        
        private void OnexchangeDataCheckStateOperationCompleted(object arg) {
            if ((this.exchangeDataCheckStateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.exchangeDataCheckStateCompleted(this, new exchangeDataCheckStateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://agent.tcserver.intel.com", ResponseNamespace="http://localhost/axis/services/AgentDevice")]
        [return: System.Xml.Serialization.SoapElementAttribute("exchangeDataCheckStateWithSSIDReturn", DataType="base64Binary")]
        public byte[] exchangeDataCheckStateWithSSID(int state, string HWID, int agentBT, int packageTpye, string ip, string dns, string wins, string gateway, string proxy, string localTime, string deviceID, string SSID, string OSversion) {
            object[] results = this.Invoke("exchangeDataCheckStateWithSSID", new object[] {
                        state,
                        HWID,
                        agentBT,
                        packageTpye,
                        ip,
                        dns,
                        wins,
                        gateway,
                        proxy,
                        localTime,
                        deviceID,
                        SSID,
                        OSversion});
            return ((byte[])(results[0]));
        }
        
        public System.IAsyncResult BeginexchangeDataCheckStateWithSSID(int state, string HWID, int agentBT, int packageTpye, string ip, string dns, string wins, string gateway, string proxy, string localTime, string deviceID, string SSID, string OSversion, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("exchangeDataCheckStateWithSSID", new object[] {
                        state,
                        HWID,
                        agentBT,
                        packageTpye,
                        ip,
                        dns,
                        wins,
                        gateway,
                        proxy,
                        localTime,
                        deviceID,
                        SSID,
                        OSversion}, callback, asyncState);
        }
        
        public byte[] EndexchangeDataCheckStateWithSSID(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((byte[])(results[0]));
        }
        
        public void exchangeDataCheckStateWithSSIDAsync(int state, string HWID, int agentBT, int packageTpye, string ip, string dns, string wins, string gateway, string proxy, string localTime, string deviceID, string SSID, string OSversion) {
            this.exchangeDataCheckStateWithSSIDAsync(state, HWID, agentBT, packageTpye, ip, dns, wins, gateway, proxy, localTime, deviceID, SSID, OSversion, null);
        }
        
        public void exchangeDataCheckStateWithSSIDAsync(int state, string HWID, int agentBT, int packageTpye, string ip, string dns, string wins, string gateway, string proxy, string localTime, string deviceID, string SSID, string OSversion, object userState) {
            if ((this.exchangeDataCheckStateWithSSIDOperationCompleted == null)) {
                this.exchangeDataCheckStateWithSSIDOperationCompleted = new System.Threading.SendOrPostCallback(this.OnexchangeDataCheckStateWithSSIDOperationCompleted);
            }
            this.InvokeAsync("exchangeDataCheckStateWithSSID", new object[] {
                        state,
                        HWID,
                        agentBT,
                        packageTpye,
                        ip,
                        dns,
                        wins,
                        gateway,
                        proxy,
                        localTime,
                        deviceID,
                        SSID,
                        OSversion}, this.exchangeDataCheckStateWithSSIDOperationCompleted, userState);
        }
        
        private void OnexchangeDataCheckStateWithSSIDOperationCompleted(object arg) {
            if ((this.exchangeDataCheckStateWithSSIDCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.exchangeDataCheckStateWithSSIDCompleted(this, new exchangeDataCheckStateWithSSIDCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://agent.tcserver.intel.com", ResponseNamespace="http://localhost/axis/services/AgentDevice")]
        [return: System.Xml.Serialization.SoapElementAttribute("exchangeDataHttpWithBCEDReturn", DataType="base64Binary")]
        public byte[] exchangeDataHttpWithBCED(int state, string HWID, int agentBT, int packageTpye, string ip, string dns, string wins, string gateway, string proxy, string localTime, string deviceID, string SSID, string OSversion, string ownerExpiraDate, int ownerBootCount) {
            object[] results = this.Invoke("exchangeDataHttpWithBCED", new object[] {
                        state,
                        HWID,
                        agentBT,
                        packageTpye,
                        ip,
                        dns,
                        wins,
                        gateway,
                        proxy,
                        localTime,
                        deviceID,
                        SSID,
                        OSversion,
                        ownerExpiraDate,
                        ownerBootCount});
            return ((byte[])(results[0]));
        }
        
        public System.IAsyncResult BeginexchangeDataHttpWithBCED(int state, string HWID, int agentBT, int packageTpye, string ip, string dns, string wins, string gateway, string proxy, string localTime, string deviceID, string SSID, string OSversion, string ownerExpiraDate, int ownerBootCount, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("exchangeDataHttpWithBCED", new object[] {
                        state,
                        HWID,
                        agentBT,
                        packageTpye,
                        ip,
                        dns,
                        wins,
                        gateway,
                        proxy,
                        localTime,
                        deviceID,
                        SSID,
                        OSversion,
                        ownerExpiraDate,
                        ownerBootCount}, callback, asyncState);
        }
        
        public byte[] EndexchangeDataHttpWithBCED(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((byte[])(results[0]));
        }
        
        public void exchangeDataHttpWithBCEDAsync(int state, string HWID, int agentBT, int packageTpye, string ip, string dns, string wins, string gateway, string proxy, string localTime, string deviceID, string SSID, string OSversion, string ownerExpiraDate, int ownerBootCount) {
            this.exchangeDataHttpWithBCEDAsync(state, HWID, agentBT, packageTpye, ip, dns, wins, gateway, proxy, localTime, deviceID, SSID, OSversion, ownerExpiraDate, ownerBootCount, null);
        }
        
        public void exchangeDataHttpWithBCEDAsync(int state, string HWID, int agentBT, int packageTpye, string ip, string dns, string wins, string gateway, string proxy, string localTime, string deviceID, string SSID, string OSversion, string ownerExpiraDate, int ownerBootCount, object userState) {
            if ((this.exchangeDataHttpWithBCEDOperationCompleted == null)) {
                this.exchangeDataHttpWithBCEDOperationCompleted = new System.Threading.SendOrPostCallback(this.OnexchangeDataHttpWithBCEDOperationCompleted);
            }
            this.InvokeAsync("exchangeDataHttpWithBCED", new object[] {
                        state,
                        HWID,
                        agentBT,
                        packageTpye,
                        ip,
                        dns,
                        wins,
                        gateway,
                        proxy,
                        localTime,
                        deviceID,
                        SSID,
                        OSversion,
                        ownerExpiraDate,
                        ownerBootCount}, this.exchangeDataHttpWithBCEDOperationCompleted, userState);
        }
        
        private void OnexchangeDataHttpWithBCEDOperationCompleted(object arg) {
            if ((this.exchangeDataHttpWithBCEDCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.exchangeDataHttpWithBCEDCompleted(this, new exchangeDataHttpWithBCEDCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://agent.tcserver.intel.com", ResponseNamespace="http://localhost/axis/services/AgentDevice")]
        [return: System.Xml.Serialization.SoapElementAttribute("exchangeDataExWithBCEDReturn", DataType="base64Binary")]
        public byte[] exchangeDataExWithBCED(string HWID, int Boot_tick, int certKind, string ip, string dns, string wins, string gateway, string proxy, string localTime, string deviceID, string SSID, string OSversion, string ownerExpiraDate, int ownerBootCount) {
            object[] results = this.Invoke("exchangeDataExWithBCED", new object[] {
                        HWID,
                        Boot_tick,
                        certKind,
                        ip,
                        dns,
                        wins,
                        gateway,
                        proxy,
                        localTime,
                        deviceID,
                        SSID,
                        OSversion,
                        ownerExpiraDate,
                        ownerBootCount});
            return ((byte[])(results[0]));
        }
        
        public System.IAsyncResult BeginexchangeDataExWithBCED(string HWID, int Boot_tick, int certKind, string ip, string dns, string wins, string gateway, string proxy, string localTime, string deviceID, string SSID, string OSversion, string ownerExpiraDate, int ownerBootCount, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("exchangeDataExWithBCED", new object[] {
                        HWID,
                        Boot_tick,
                        certKind,
                        ip,
                        dns,
                        wins,
                        gateway,
                        proxy,
                        localTime,
                        deviceID,
                        SSID,
                        OSversion,
                        ownerExpiraDate,
                        ownerBootCount}, callback, asyncState);
        }
        
        public byte[] EndexchangeDataExWithBCED(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((byte[])(results[0]));
        }
        
        public void exchangeDataExWithBCEDAsync(string HWID, int Boot_tick, int certKind, string ip, string dns, string wins, string gateway, string proxy, string localTime, string deviceID, string SSID, string OSversion, string ownerExpiraDate, int ownerBootCount) {
            this.exchangeDataExWithBCEDAsync(HWID, Boot_tick, certKind, ip, dns, wins, gateway, proxy, localTime, deviceID, SSID, OSversion, ownerExpiraDate, ownerBootCount, null);
        }
        
        public void exchangeDataExWithBCEDAsync(string HWID, int Boot_tick, int certKind, string ip, string dns, string wins, string gateway, string proxy, string localTime, string deviceID, string SSID, string OSversion, string ownerExpiraDate, int ownerBootCount, object userState) {
            if ((this.exchangeDataExWithBCEDOperationCompleted == null)) {
                this.exchangeDataExWithBCEDOperationCompleted = new System.Threading.SendOrPostCallback(this.OnexchangeDataExWithBCEDOperationCompleted);
            }
            this.InvokeAsync("exchangeDataExWithBCED", new object[] {
                        HWID,
                        Boot_tick,
                        certKind,
                        ip,
                        dns,
                        wins,
                        gateway,
                        proxy,
                        localTime,
                        deviceID,
                        SSID,
                        OSversion,
                        ownerExpiraDate,
                        ownerBootCount}, this.exchangeDataExWithBCEDOperationCompleted, userState);
        }
        
        private void OnexchangeDataExWithBCEDOperationCompleted(object arg) {
            if ((this.exchangeDataExWithBCEDCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.exchangeDataExWithBCEDCompleted(this, new exchangeDataExWithBCEDCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://agent.tcserver.intel.com", ResponseNamespace="http://localhost/axis/services/AgentDevice")]
        [return: System.Xml.Serialization.SoapElementAttribute("checkAgentVersionReturn", DataType="base64Binary")]
        public byte[] checkAgentVersion(string HWID, string ip, string dns, string wins, string gateway, string proxy, string localTime, string deviceID, string SSID, string OSversion, string agentVersion) {
            object[] results = this.Invoke("checkAgentVersion", new object[] {
                        HWID,
                        ip,
                        dns,
                        wins,
                        gateway,
                        proxy,
                        localTime,
                        deviceID,
                        SSID,
                        OSversion,
                        agentVersion});
            return ((byte[])(results[0]));
        }
        
        public System.IAsyncResult BegincheckAgentVersion(string HWID, string ip, string dns, string wins, string gateway, string proxy, string localTime, string deviceID, string SSID, string OSversion, string agentVersion, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("checkAgentVersion", new object[] {
                        HWID,
                        ip,
                        dns,
                        wins,
                        gateway,
                        proxy,
                        localTime,
                        deviceID,
                        SSID,
                        OSversion,
                        agentVersion}, callback, asyncState);
        }
        
        public byte[] EndcheckAgentVersion(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((byte[])(results[0]));
        }
        
        public void checkAgentVersionAsync(string HWID, string ip, string dns, string wins, string gateway, string proxy, string localTime, string deviceID, string SSID, string OSversion, string agentVersion) {
            this.checkAgentVersionAsync(HWID, ip, dns, wins, gateway, proxy, localTime, deviceID, SSID, OSversion, agentVersion, null);
        }
        
        public void checkAgentVersionAsync(string HWID, string ip, string dns, string wins, string gateway, string proxy, string localTime, string deviceID, string SSID, string OSversion, string agentVersion, object userState) {
            if ((this.checkAgentVersionOperationCompleted == null)) {
                this.checkAgentVersionOperationCompleted = new System.Threading.SendOrPostCallback(this.OncheckAgentVersionOperationCompleted);
            }
            this.InvokeAsync("checkAgentVersion", new object[] {
                        HWID,
                        ip,
                        dns,
                        wins,
                        gateway,
                        proxy,
                        localTime,
                        deviceID,
                        SSID,
                        OSversion,
                        agentVersion}, this.checkAgentVersionOperationCompleted, userState);
        }
        
        private void OncheckAgentVersionOperationCompleted(object arg) {
            if ((this.checkAgentVersionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.checkAgentVersionCompleted(this, new checkAgentVersionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://agent.tcserver.intel.com", ResponseNamespace="http://localhost/axis/services/AgentDevice")]
        [return: System.Xml.Serialization.SoapElementAttribute("exchangeDataPreActiveHttpsReturn", DataType="base64Binary")]
        public byte[] exchangeDataPreActiveHttps(string HWID, int agentBT, int reqKind, string ip, string dns, string wins, string gateway, string proxy, string localTime, string deviceID, string SSID, string OSversion, string ownerExpiraDate, int ownerBootCount, string ownerSpecialNum, string ownerSN, string manufacturer, string ownerHWVersion, string owernUUID) {
            object[] results = this.Invoke("exchangeDataPreActiveHttps", new object[] {
                        HWID,
                        agentBT,
                        reqKind,
                        ip,
                        dns,
                        wins,
                        gateway,
                        proxy,
                        localTime,
                        deviceID,
                        SSID,
                        OSversion,
                        ownerExpiraDate,
                        ownerBootCount,
                        ownerSpecialNum,
                        ownerSN,
                        manufacturer,
                        ownerHWVersion,
                        owernUUID});
            return ((byte[])(results[0]));
        }
        
        public System.IAsyncResult BeginexchangeDataPreActiveHttps(string HWID, int agentBT, int reqKind, string ip, string dns, string wins, string gateway, string proxy, string localTime, string deviceID, string SSID, string OSversion, string ownerExpiraDate, int ownerBootCount, string ownerSpecialNum, string ownerSN, string manufacturer, string ownerHWVersion, string owernUUID, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("exchangeDataPreActiveHttps", new object[] {
                        HWID,
                        agentBT,
                        reqKind,
                        ip,
                        dns,
                        wins,
                        gateway,
                        proxy,
                        localTime,
                        deviceID,
                        SSID,
                        OSversion,
                        ownerExpiraDate,
                        ownerBootCount,
                        ownerSpecialNum,
                        ownerSN,
                        manufacturer,
                        ownerHWVersion,
                        owernUUID}, callback, asyncState);
        }
        
        public byte[] EndexchangeDataPreActiveHttps(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((byte[])(results[0]));
        }
        
        public void exchangeDataPreActiveHttpsAsync(string HWID, int agentBT, int reqKind, string ip, string dns, string wins, string gateway, string proxy, string localTime, string deviceID, string SSID, string OSversion, string ownerExpiraDate, int ownerBootCount, string ownerSpecialNum, string ownerSN, string manufacturer, string ownerHWVersion, string owernUUID) {
            this.exchangeDataPreActiveHttpsAsync(HWID, agentBT, reqKind, ip, dns, wins, gateway, proxy, localTime, deviceID, SSID, OSversion, ownerExpiraDate, ownerBootCount, ownerSpecialNum, ownerSN, manufacturer, ownerHWVersion, owernUUID, null);
        }
        
        public void exchangeDataPreActiveHttpsAsync(string HWID, int agentBT, int reqKind, string ip, string dns, string wins, string gateway, string proxy, string localTime, string deviceID, string SSID, string OSversion, string ownerExpiraDate, int ownerBootCount, string ownerSpecialNum, string ownerSN, string manufacturer, string ownerHWVersion, string owernUUID, object userState) {
            if ((this.exchangeDataPreActiveHttpsOperationCompleted == null)) {
                this.exchangeDataPreActiveHttpsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnexchangeDataPreActiveHttpsOperationCompleted);
            }
            this.InvokeAsync("exchangeDataPreActiveHttps", new object[] {
                        HWID,
                        agentBT,
                        reqKind,
                        ip,
                        dns,
                        wins,
                        gateway,
                        proxy,
                        localTime,
                        deviceID,
                        SSID,
                        OSversion,
                        ownerExpiraDate,
                        ownerBootCount,
                        ownerSpecialNum,
                        ownerSN,
                        manufacturer,
                        ownerHWVersion,
                        owernUUID}, this.exchangeDataPreActiveHttpsOperationCompleted, userState);
        }
        
        private void OnexchangeDataPreActiveHttpsOperationCompleted(object arg) {
            if ((this.exchangeDataPreActiveHttpsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.exchangeDataPreActiveHttpsCompleted(this, new exchangeDataPreActiveHttpsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://agent.tcserver.intel.com", ResponseNamespace="http://localhost/axis/services/AgentDevice")]
        [return: System.Xml.Serialization.SoapElementAttribute("exchangeDataHttpSNReturn", DataType="base64Binary")]
        public byte[] exchangeDataHttpSN(int state, string HWID, int agentBT, int packageTpye, string ip, string dns, string wins, string gateway, string proxy, string localTime, string deviceID, string SSID, string OSversion, string ownerExpiraDate, int ownerBootCount, string ownerSpecialNum, string ownerSN, string manufacturer, string ownerHWVersion, string owernUUID) {
            object[] results = this.Invoke("exchangeDataHttpSN", new object[] {
                        state,
                        HWID,
                        agentBT,
                        packageTpye,
                        ip,
                        dns,
                        wins,
                        gateway,
                        proxy,
                        localTime,
                        deviceID,
                        SSID,
                        OSversion,
                        ownerExpiraDate,
                        ownerBootCount,
                        ownerSpecialNum,
                        ownerSN,
                        manufacturer,
                        ownerHWVersion,
                        owernUUID});
            return ((byte[])(results[0]));
        }
        
        public System.IAsyncResult BeginexchangeDataHttpSN(int state, string HWID, int agentBT, int packageTpye, string ip, string dns, string wins, string gateway, string proxy, string localTime, string deviceID, string SSID, string OSversion, string ownerExpiraDate, int ownerBootCount, string ownerSpecialNum, string ownerSN, string manufacturer, string ownerHWVersion, string owernUUID, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("exchangeDataHttpSN", new object[] {
                        state,
                        HWID,
                        agentBT,
                        packageTpye,
                        ip,
                        dns,
                        wins,
                        gateway,
                        proxy,
                        localTime,
                        deviceID,
                        SSID,
                        OSversion,
                        ownerExpiraDate,
                        ownerBootCount,
                        ownerSpecialNum,
                        ownerSN,
                        manufacturer,
                        ownerHWVersion,
                        owernUUID}, callback, asyncState);
        }
        
        public byte[] EndexchangeDataHttpSN(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((byte[])(results[0]));
        }
        
        public void exchangeDataHttpSNAsync(int state, string HWID, int agentBT, int packageTpye, string ip, string dns, string wins, string gateway, string proxy, string localTime, string deviceID, string SSID, string OSversion, string ownerExpiraDate, int ownerBootCount, string ownerSpecialNum, string ownerSN, string manufacturer, string ownerHWVersion, string owernUUID) {
            this.exchangeDataHttpSNAsync(state, HWID, agentBT, packageTpye, ip, dns, wins, gateway, proxy, localTime, deviceID, SSID, OSversion, ownerExpiraDate, ownerBootCount, ownerSpecialNum, ownerSN, manufacturer, ownerHWVersion, owernUUID, null);
        }
        
        public void exchangeDataHttpSNAsync(int state, string HWID, int agentBT, int packageTpye, string ip, string dns, string wins, string gateway, string proxy, string localTime, string deviceID, string SSID, string OSversion, string ownerExpiraDate, int ownerBootCount, string ownerSpecialNum, string ownerSN, string manufacturer, string ownerHWVersion, string owernUUID, object userState) {
            if ((this.exchangeDataHttpSNOperationCompleted == null)) {
                this.exchangeDataHttpSNOperationCompleted = new System.Threading.SendOrPostCallback(this.OnexchangeDataHttpSNOperationCompleted);
            }
            this.InvokeAsync("exchangeDataHttpSN", new object[] {
                        state,
                        HWID,
                        agentBT,
                        packageTpye,
                        ip,
                        dns,
                        wins,
                        gateway,
                        proxy,
                        localTime,
                        deviceID,
                        SSID,
                        OSversion,
                        ownerExpiraDate,
                        ownerBootCount,
                        ownerSpecialNum,
                        ownerSN,
                        manufacturer,
                        ownerHWVersion,
                        owernUUID}, this.exchangeDataHttpSNOperationCompleted, userState);
        }
        
        private void OnexchangeDataHttpSNOperationCompleted(object arg) {
            if ((this.exchangeDataHttpSNCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.exchangeDataHttpSNCompleted(this, new exchangeDataHttpSNCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
                
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    public delegate void exchangeDataCompletedEventHandler(object sender, exchangeDataCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class exchangeDataCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal exchangeDataCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public byte[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((byte[])(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    public delegate void UpdateResultCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    public delegate void exchangeDataHttpCompletedEventHandler(object sender, exchangeDataHttpCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class exchangeDataHttpCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal exchangeDataHttpCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public byte[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((byte[])(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    public delegate void exchangeDataExCompletedEventHandler(object sender, exchangeDataExCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class exchangeDataExCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal exchangeDataExCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public byte[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((byte[])(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    public delegate void exchangeDataWithSSIDCompletedEventHandler(object sender, exchangeDataWithSSIDCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class exchangeDataWithSSIDCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal exchangeDataWithSSIDCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public byte[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((byte[])(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    public delegate void exchangeDataHttpWithSSIDCompletedEventHandler(object sender, exchangeDataHttpWithSSIDCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class exchangeDataHttpWithSSIDCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal exchangeDataHttpWithSSIDCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public byte[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((byte[])(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    public delegate void exchangeDataExWithSSIDCompletedEventHandler(object sender, exchangeDataExWithSSIDCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class exchangeDataExWithSSIDCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal exchangeDataExWithSSIDCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public byte[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((byte[])(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    public delegate void exchangeDataCheckStateCompletedEventHandler(object sender, exchangeDataCheckStateCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class exchangeDataCheckStateCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal exchangeDataCheckStateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public byte[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((byte[])(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    public delegate void exchangeDataCheckStateWithSSIDCompletedEventHandler(object sender, exchangeDataCheckStateWithSSIDCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class exchangeDataCheckStateWithSSIDCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal exchangeDataCheckStateWithSSIDCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public byte[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((byte[])(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    public delegate void exchangeDataHttpWithBCEDCompletedEventHandler(object sender, exchangeDataHttpWithBCEDCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class exchangeDataHttpWithBCEDCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal exchangeDataHttpWithBCEDCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public byte[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((byte[])(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    public delegate void exchangeDataExWithBCEDCompletedEventHandler(object sender, exchangeDataExWithBCEDCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class exchangeDataExWithBCEDCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal exchangeDataExWithBCEDCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public byte[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((byte[])(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    public delegate void checkAgentVersionCompletedEventHandler(object sender, checkAgentVersionCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class checkAgentVersionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal checkAgentVersionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public byte[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((byte[])(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    public delegate void exchangeDataPreActiveHttpsCompletedEventHandler(object sender, exchangeDataPreActiveHttpsCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class exchangeDataPreActiveHttpsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal exchangeDataPreActiveHttpsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public byte[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((byte[])(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    public delegate void exchangeDataHttpSNCompletedEventHandler(object sender, exchangeDataHttpSNCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class exchangeDataHttpSNCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal exchangeDataHttpSNCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public byte[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((byte[])(this.results[0]));
            }
        }
    }
}

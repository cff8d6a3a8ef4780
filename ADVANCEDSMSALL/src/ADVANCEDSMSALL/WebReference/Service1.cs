#pragma warning disable 1591

namespace ADVANCEDSMSALL.WebReference {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="Service1Soap", Namespace="http://tempuri.org/")]
    public class Service1 : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback HelloWorldOperationCompleted;
        
        private System.Threading.SendOrPostCallback storevaluesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetStatusValueOperationCompleted;

        private System.Threading.SendOrPostCallback getsoftwarekeyOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        public Service1() {
            this.Url = global::ADVANCEDSMSALL.Properties.Settings.Default.Standard_SMS_All_WebReference_Service1;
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
        
        public event HelloWorldCompletedEventHandler HelloWorldCompleted;
        
        public event storevaluesCompletedEventHandler storevaluesCompleted;
        
        public event GetStatusValueCompletedEventHandler GetStatusValueCompleted;

        public event getsoftwarekeyCompletedEventHandler getsoftwarekeyCompleted;
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/HelloWorld", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string HelloWorld() {
            object[] results = this.Invoke("HelloWorld", new object[0]);
            return ((string)(results[0]));
        }
        
        public void HelloWorldAsync() {
            this.HelloWorldAsync(null);
        }
        
        public void HelloWorldAsync(object userState) {
            if ((this.HelloWorldOperationCompleted == null)) {
                this.HelloWorldOperationCompleted = new System.Threading.SendOrPostCallback(this.OnHelloWorldOperationCompleted);
            }
            this.InvokeAsync("HelloWorld", new object[0], this.HelloWorldOperationCompleted, userState);
        }
        
        private void OnHelloWorldOperationCompleted(object arg) {
            if ((this.HelloWorldCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.HelloWorldCompleted(this, new HelloWorldCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/storevalues", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void storevalues(string STATUS, string SOFTWARENAME, string DATE, string SOFTWAREKEY, string LISENCEKEY, string MACHINENAME, string VERSION, string SYSTEMNAME, string IPADDRESS, string LOCALIPADDRESS, string MACADDRESS, string PNP_DEVICEID, string CPUID, string BASEBOARDSERIALNUMBER, string BASEBOARDVERSIONNUMBER, string BASEBOARDPRODUCTNUMBER) {
            this.Invoke("storevalues", new object[] {
                        STATUS,
                        SOFTWARENAME,
                        DATE,
                        SOFTWAREKEY,
                        LISENCEKEY,
                        MACHINENAME,
                        VERSION,
                        SYSTEMNAME,
                        IPADDRESS,
                        LOCALIPADDRESS,
                        MACADDRESS,
                        PNP_DEVICEID,
                        CPUID,
                        BASEBOARDSERIALNUMBER,
                        BASEBOARDVERSIONNUMBER,
                        BASEBOARDPRODUCTNUMBER});
        }
        
        public void storevaluesAsync(string STATUS, string SOFTWARENAME, string DATE, string SOFTWAREKEY, string LISENCEKEY, string MACHINENAME, string VERSION, string SYSTEMNAME, string IPADDRESS, string LOCALIPADDRESS, string MACADDRESS, string PNP_DEVICEID, string CPUID, string BASEBOARDSERIALNUMBER, string BASEBOARDVERSIONNUMBER, string BASEBOARDPRODUCTNUMBER) {
            this.storevaluesAsync(STATUS, SOFTWARENAME, DATE, SOFTWAREKEY, LISENCEKEY, MACHINENAME, VERSION, SYSTEMNAME, IPADDRESS, LOCALIPADDRESS, MACADDRESS, PNP_DEVICEID, CPUID, BASEBOARDSERIALNUMBER, BASEBOARDVERSIONNUMBER, BASEBOARDPRODUCTNUMBER, null);
        }
        
        public void storevaluesAsync(string STATUS, string SOFTWARENAME, string DATE, string SOFTWAREKEY, string LISENCEKEY, string MACHINENAME, string VERSION, string SYSTEMNAME, string IPADDRESS, string LOCALIPADDRESS, string MACADDRESS, string PNP_DEVICEID, string CPUID, string BASEBOARDSERIALNUMBER, string BASEBOARDVERSIONNUMBER, string BASEBOARDPRODUCTNUMBER, object userState) {
            if ((this.storevaluesOperationCompleted == null)) {
                this.storevaluesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnstorevaluesOperationCompleted);
            }
            this.InvokeAsync("storevalues", new object[] {
                        STATUS,
                        SOFTWARENAME,
                        DATE,
                        SOFTWAREKEY,
                        LISENCEKEY,
                        MACHINENAME,
                        VERSION,
                        SYSTEMNAME,
                        IPADDRESS,
                        LOCALIPADDRESS,
                        MACADDRESS,
                        PNP_DEVICEID,
                        CPUID,
                        BASEBOARDSERIALNUMBER,
                        BASEBOARDVERSIONNUMBER,
                        BASEBOARDPRODUCTNUMBER}, this.storevaluesOperationCompleted, userState);
        }
        
        private void OnstorevaluesOperationCompleted(object arg) {
            if ((this.storevaluesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.storevaluesCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetStatusValue", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetStatusValue(string softkey) {
            object[] results = this.Invoke("GetStatusValue", new object[] {
                        softkey});
            return ((string)(results[0]));
        }
        
        public void GetStatusValueAsync(string softkey) {
            this.GetStatusValueAsync(softkey, null);
        }
        
        public void GetStatusValueAsync(string softkey, object userState) {
            if ((this.GetStatusValueOperationCompleted == null)) {
                this.GetStatusValueOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetStatusValueOperationCompleted);
            }
            this.InvokeAsync("GetStatusValue", new object[] {
                        softkey}, this.GetStatusValueOperationCompleted, userState);
        }
        
        private void OnGetStatusValueOperationCompleted(object arg) {
            if ((this.GetStatusValueCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetStatusValueCompleted(this, new GetStatusValueCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/getsoftwarekey", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string getsoftwarekey(string softwarekey) {
            object[] results = this.Invoke("getsoftwarekey", new object[] {
                        softwarekey});
            return ((string)(results[0]));
        }
        
        public void getsoftwarekeyAsync(string softwarekey) {
            this.getsoftwarekeyAsync(softwarekey, null);
        }
        
        public void getsoftwarekeyAsync(string softwarekey, object userState) {
            if ((this.getsoftwarekeyOperationCompleted == null)) {
                this.getsoftwarekeyOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetsoftwarekeyOperationCompleted);
            }
            this.InvokeAsync("getsoftwarekey", new object[] {
                        softwarekey}, this.getsoftwarekeyOperationCompleted, userState);
        }
        
        private void OngetsoftwarekeyOperationCompleted(object arg) {
            if ((this.getsoftwarekeyCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getsoftwarekeyCompleted(this, new getsoftwarekeyCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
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
    
    public delegate void HelloWorldCompletedEventHandler(object sender, HelloWorldCompletedEventArgs e);
    
    public delegate void storevaluesCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void GetStatusValueCompletedEventHandler(object sender, GetStatusValueCompletedEventArgs e);
    
    public delegate void getsoftwarekeyCompletedEventHandler(object sender, getsoftwarekeyCompletedEventArgs e);
    
    public partial class HelloWorldCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal HelloWorldCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    public partial class GetStatusValueCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetStatusValueCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    public partial class getsoftwarekeyCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal getsoftwarekeyCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
}

#pragma warning restore 1591

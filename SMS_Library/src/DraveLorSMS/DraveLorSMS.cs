namespace SMS_Library.DraveLorSMS {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.Data;

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.1432")]
    [System.Web.Services.WebServiceBindingAttribute(Name="Service1Soap", Namespace="http://tempuri.org/")]
    public partial class Service1 : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback insertUserSendDetailsOperationCompleted;

        private System.Threading.SendOrPostCallback getAdminDetailsOperationCompleted;

        private System.Threading.SendOrPostCallback getAdminPasswordOperationCompleted;
        
        /// <remarks/>
        public Service1() {
            this.Url = global::SMS_Library.Properties.Settings.Default.SMS_Library_DraveLorSMS_Service1;
        }
        
        /// <remarks/>
        public event InsertUserSendDetailsCompletedEventHandler InsertUserSendDetailsCompleted;

        /// <remarks/>
        public event getAdminDetailsCompletedEventHandler getAdminDetailsCompleted;

        /// <remarks/>
        public event getAdminPasswordCompletedEventHandler getAdminPasswordCompleted;
        
        /// <remarks/>
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/InsertUserSendDetails", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void InsertUserSendDetails(string UserName, string Password, string PhoneNo, string Message, char Status) {
            this.Invoke("InsertUserSendDetails", new object[] {
                        UserName,
                        Password,
                        PhoneNo,
                        Message,
                        Status});
        }

        /// <remarks/>
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/getAdminDetails", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataTable getAdminDetails(string username, string password) {
            object[] results = this.Invoke("getAdminDetails", new object[] {
                        username,
                        password});
            return ((System.Data.DataTable)(results[0]));
        }

        /// <remarks/>
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/getAdminPassword", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataTable getAdminPassword(string username) {
            object[] results = this.Invoke("getAdminPassword", new object[] {
                        username});
            return ((System.Data.DataTable)(results[0]));
        }

        /// <remarks/>
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UpdateUserPoints", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void UpdateUserPoints(string UserId, string option, int Points, System.DateTime ValidFrom, System.DateTime ValidUpTo, bool Status) {
            this.Invoke("UpdateUserPoints", new object[] {
                        UserId,
                        option,
                        Points,
                        ValidFrom,
                        ValidUpTo,
                        Status});
        }

        /// <remarks/>
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/getUserPoints", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataTable getUserPoints(string UserId, string option) {
            object[] results = this.Invoke("getUserPoints", new object[] {
                        UserId,
                        option});
            return ((System.Data.DataTable)(results[0]));
        }

        /// <remarks/>
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/getAllReport", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataTable getAllReport() {
            object[] results = this.Invoke("getAllReport", new object[0]);
            return ((System.Data.DataTable)(results[0]));
        }

        /// <remarks/>
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/getUserReport", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataTable getUserReport(string UserId) {
            object[] results = this.Invoke("getUserReport", new object[] {
                        UserId});
            return ((System.Data.DataTable)(results[0]));
        }

        /// <remarks/>
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/getReportByDateTime", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataTable getReportByDateTime(System.DateTime FromDate, System.DateTime ToDate, string UserId) {
            object[] results = this.Invoke("getReportByDateTime", new object[] {
                        FromDate,
                        ToDate,
                        UserId});
            return ((System.Data.DataTable)(results[0]));
        }

        /// <remarks/>
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/InsertNewUser", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void InsertNewUser(string userId, string userName, string password, string firstName, string lastName, int age, string sex, string profession, string residentialaddress, string city, string state, string country, string mobileNO, string pinCode, string emailAddress, string CompanyName, string CompanyAddress, string companyPhone, string designation, string invitedby, string usermode, System.DateTime registeredDate) {
            this.Invoke("InsertNewUser", new object[] {
                        userId,
                        userName,
                        password,
                        firstName,
                        lastName,
                        age,
                        sex,
                        profession,
                        residentialaddress,
                        city,
                        state,
                        country,
                        mobileNO,
                        pinCode,
                        emailAddress,
                        CompanyName,
                        CompanyAddress,
                        companyPhone,
                        designation,
                        invitedby,
                        usermode,
                        registeredDate});
        }

        /// <remarks/>
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/getUser", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataTable getUser(string UserName, string userMode) {
            object[] results = this.Invoke("getUser", new object[] {
                        UserName,
                        userMode});
            return ((System.Data.DataTable)(results[0]));
        }

        /// <remarks/>
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/getUserInfo", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataTable getUserInfo(string userName) {
            object[] results = this.Invoke("getUserInfo", new object[] {
                        userName});
            return ((System.Data.DataTable)(results[0]));
        }

        /// <remarks/>
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/checkphoneNoAndMailid", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataTable checkphoneNoAndMailid(string phoneno, string emailid) {
            object[] results = this.Invoke("checkphoneNoAndMailid", new object[] {
                        phoneno,
                        emailid});
            return ((System.Data.DataTable)(results[0]));
        }

        /// <remarks/>
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ChangePassword", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataTable ChangePassword(string EmailId, string password, string newpassword) {
            object[] results = this.Invoke("ChangePassword", new object[] {
                        EmailId,
                        password,
                        newpassword});
            return ((System.Data.DataTable)(results[0]));
        }

        /// <remarks/>
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/getAllUserNameandUserId", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataTable getAllUserNameandUserId() {
            object[] results = this.Invoke("getAllUserNameandUserId", new object[0]);
            return ((System.Data.DataTable)(results[0]));
        }

        /// <remarks/>
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/checkLoginDetails", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataTable checkLoginDetails(string userName, string Password) {
            object[] results = this.Invoke("checkLoginDetails", new object[] {
                        userName,
                        Password});
            return ((System.Data.DataTable)(results[0]));
        }

        /// <remarks/>
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UpdatePassword", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataTable UpdatePassword(string userName, string Emailid, string UserId, char status) {
            object[] results = this.Invoke("UpdatePassword", new object[] {
                        userName,
                        Emailid,
                        UserId,
                        status});
            return ((System.Data.DataTable)(results[0]));
        }
        
        /// <remarks/>
        public void InsertUserSendDetailsAsync(string UserName, string Password, string PhoneNo, string Message, char Status) {
            this.InsertUserSendDetailsAsync(UserName, Password, PhoneNo, Message, Status, null);
        }
        
        /// <remarks/>
        public void InsertUserSendDetailsAsync(string UserName, string Password, string PhoneNo, string Message, char Status, object userState) {
            if ((this.insertUserSendDetailsOperationCompleted == null)) {
                this.insertUserSendDetailsOperationCompleted = new System.Threading.SendOrPostCallback(this.OninsertUserSendDetailsOperationCompleted);
            }
            this.InvokeAsync("InsertUserSendDetails", new object[] {
                        UserName,
                        Password,
                        PhoneNo,
                        Message,
                        Status}, this.insertUserSendDetailsOperationCompleted, userState);
        }
        
        private void OninsertUserSendDetailsOperationCompleted(object arg) {
            if ((this.InsertUserSendDetailsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.InsertUserSendDetailsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public void getAdminDetailsAsync(string username, string password) {
            this.getAdminDetailsAsync(username, password, null);
        }
        
        /// <remarks/>
        public void getAdminDetailsAsync(string username, string password, object userState) {
            if ((this.getAdminDetailsOperationCompleted == null)) {
                this.getAdminDetailsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAdminDetailsOperationCompleted);
            }
            this.InvokeAsync("getAdminDetails", new object[] {
                        username,
                        password}, this.getAdminDetailsOperationCompleted, userState);
        }
        
        private void OngetAdminDetailsOperationCompleted(object arg) {
            if ((this.getAdminDetailsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getAdminDetailsCompleted(this, new getAdminDetailsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public void getAdminPasswordAsync(string username) {
            this.getAdminPasswordAsync(username, null);
        }
        
        /// <remarks/>
        public void getAdminPasswordAsync(string username, object userState) {
            if ((this.getAdminPasswordOperationCompleted == null)) {
                this.getAdminPasswordOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAdminPasswordOperationCompleted);
            }
            this.InvokeAsync("getAdminPassword", new object[] {
                        username}, this.getAdminPasswordOperationCompleted, userState);
        }
        
        private void OngetAdminPasswordOperationCompleted(object arg) {
            if ((this.getAdminPasswordCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getAdminPasswordCompleted(this, new getAdminPasswordCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.1432")]
    public delegate void InsertUserSendDetailsCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.1432")]
    public delegate void getAdminDetailsCompletedEventHandler(object sender, getAdminDetailsCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.1432")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class getAdminDetailsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal getAdminDetailsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public System.Data.DataTable Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Data.DataTable)(this.results[0]));
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.1432")]
    public delegate void getAdminPasswordCompletedEventHandler(object sender, getAdminPasswordCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.1432")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class getAdminPasswordCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal getAdminPasswordCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public System.Data.DataTable Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Data.DataTable)(this.results[0]));
            }
        }
    }
}

namespace ADVANCEDSMSALL.com.selfip.videoconf {
    using System.ComponentModel;
    
    
    // Completion delegates and result types of the proxy's asynchronous calls (compile only:
    // nothing in the program calls this service).
    public partial class Service {
        
        private System.Threading.SendOrPostCallback addcustomerresourcesOperationCompleted;
        
        private System.Threading.SendOrPostCallback getcutomerresourcesOperationCompleted;
        
        public event addcustomerresourcesCompletedEventHandler addcustomerresourcesCompleted;
        
        public event getcutomerresourcesCompletedEventHandler getcutomerresourcesCompleted;
    }
    
    public delegate void deleteEmployeeSalesDetailsCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void getAllEmplyeesCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void getCustomerDetails_CompanyIDWiseCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void getlogtabledetails_dateWiseCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void getBillDetails_CustomerIdWiseCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void getCompanyDetailsCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void getcompanydetails_CompanyIdWiseCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void getCompanysCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void getCustomerDetails_BillNowiseCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void getpaymentdetails_BillNoWiseCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void getpaymentdetailsSalesDateWiseCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void getEmployeeSalesDetailsSalesDateWiseCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void getKeyDetailsSalesDateWiseCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void getusersendKeyDetailsSalesDateWiseCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void getPaymentdetails_DateWiseCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void getEmployeeSalesDetailsPaymentDateWiseCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void getKeyDetailsPaymentsDateWiseCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void getusersendKeyDetailsPaymentsDateWiseCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void getSalesDetailsPaymentDateWiseCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void getSalesDetailsSalesDatewiseCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void getallSalesDetailsCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void getAllUserSendKeyDetailsCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void getPaymentstatusCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void getSalesLine_BillNoWiseCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void getSalesLine_CustomerNameWiseCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void getSoftwaresCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void getproductdetailsCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void getUserSendDetails_EmpNameWiseCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void InsertCardDetailsCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void InsertChequeDetailsCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void InsertCompanyDetailsCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void InsertCustomerDetailsCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void InsertEmployeeDetailsCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void InsertEmployeeSalesDetailsCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void InsertLogTableCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void InsertOperatorsCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void insertpaymentdetailsCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void InsertPaymentStatusCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void insertProductDetilsCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void InsertSalesDetailsCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void InsertSalesLineCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void InsertSoftwaresCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void InsertUserSendDetailsCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void UpdateCustomerDetailsCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void UpdateEmployeeDetailsCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void UpdatepaymentdetailsCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void UpdateSalesLineCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void updateCancelledOrdersCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void getordersLandLineWiseCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void getSalesDetails_ProductNamwWiseCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void getchequedetails_datewiseCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void getSalesLine_CompanyIdWiseCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void getCardDetailsCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void getChequeDetailsCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void checkbillNoCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void getKeyDetails_BillNoWiseCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void getEmployeeSalesDetailsCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void getordersMobilePhoneWiseCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void UpdateCompanyDetailsCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void updateAuthenticationModeCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void getAllusersCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void getrolesCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void getCustomerDetailsCustomerIDwiseCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void getSalesDetails_BillNoWiseCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void getMaxBillNoCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void getCustomerDetailsCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void getSalesBill_DetailsCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void getlogtabledetailsCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void getOperatorsCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void getEmployeeDetailsCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void getauthenticationmodeCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    
    public delegate void addcustomerresourcesCompletedEventHandler(object sender, addcustomerresourcesCompletedEventArgs e);
    
    public delegate void getcutomerresourcesCompletedEventHandler(object sender, getcutomerresourcesCompletedEventArgs e);
    
    public partial class addcustomerresourcesCompletedEventArgs : AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal addcustomerresourcesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public object[] Results {
            get {
                this.RaiseExceptionIfNecessary();
                return this.results;
            }
        }
    }
    
    public partial class getcutomerresourcesCompletedEventArgs : AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal getcutomerresourcesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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

/*
 * Provides a client for a SOAP web service, built on SoapHttpClientProtocol, that declares one
 * public event for each of a series of named operations: deleting, fetching, inserting, checking
 * and updating records on employees, companies, customers, bills, payments, cheques, cards, sales,
 * keys, logs, users and roles. Each is a field-like event whose delegate starts out null and grows
 * as handlers subscribe. Callers outside the class can only add or remove handlers with += and -=,
 * while only code inside the class can raise them. The events share no state with one another and
 * need no order of subscription.
 */
namespace ADVANCEDSMSALL.com.selfip.videoconf {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    public partial class Service : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Raising an event that has no subscribers would dereference a null delegate, so any code
        /// in the class that fires this or any of the following events has to check for null first
        /// or use a null-conditional invoke.
        /// </summary>
        public event deleteEmployeeSalesDetailsCompletedEventHandler deleteEmployeeSalesDetailsCompleted;
        
        /// <summary>
        /// Adding the same handler twice makes it run twice per raise, and removing it with -=
        /// takes off only the last added copy, so code that subscribes repeatedly stacks duplicate
        /// calls.
        /// </summary>
        public event getAllEmplyeesCompletedEventHandler getAllEmplyeesCompleted;

        /// <summary>
        /// Handlers attached to one event run one after another in the order they were added, on
        /// the thread that raises the event; if one throws, the handlers after it do not run for
        /// that raise.
        /// </summary>
        public event getCustomerDetails_CompanyIDWiseCompletedEventHandler getCustomerDetails_CompanyIDWiseCompleted;
        
        public event getlogtabledetails_dateWiseCompletedEventHandler getlogtabledetails_dateWiseCompleted;
        
        public event getBillDetails_CustomerIdWiseCompletedEventHandler getBillDetails_CustomerIdWiseCompleted;
        
        public event getCompanyDetailsCompletedEventHandler getCompanyDetailsCompleted;

        /// <summary>
        /// Event names are case-sensitive in C#, so getcompanydetails_CompanyIdWiseCompleted and
        /// getCompanyDetailsCompleted above are separate events, and a handler attached to one is
        /// never called when the other is raised.
        /// </summary>
        public event getcompanydetails_CompanyIdWiseCompletedEventHandler getcompanydetails_CompanyIdWiseCompleted;

        public event getCompanysCompletedEventHandler getCompanysCompleted;
        
        public event getCustomerDetails_BillNowiseCompletedEventHandler getCustomerDetails_BillNowiseCompleted;
        
        public event getpaymentdetails_BillNoWiseCompletedEventHandler getpaymentdetails_BillNoWiseCompleted;
        
        public event getpaymentdetailsSalesDateWiseCompletedEventHandler getpaymentdetailsSalesDateWiseCompleted;
        
        public event getEmployeeSalesDetailsSalesDateWiseCompletedEventHandler getEmployeeSalesDetailsSalesDateWiseCompleted;
        
        public event getKeyDetailsSalesDateWiseCompletedEventHandler getKeyDetailsSalesDateWiseCompleted;
        
        public event getusersendKeyDetailsSalesDateWiseCompletedEventHandler getusersendKeyDetailsSalesDateWiseCompleted;
        
        public event getPaymentdetails_DateWiseCompletedEventHandler getPaymentdetails_DateWiseCompleted;
        
        public event getEmployeeSalesDetailsPaymentDateWiseCompletedEventHandler getEmployeeSalesDetailsPaymentDateWiseCompleted;
        
        public event getKeyDetailsPaymentsDateWiseCompletedEventHandler getKeyDetailsPaymentsDateWiseCompleted;
        
        public event getusersendKeyDetailsPaymentsDateWiseCompletedEventHandler getusersendKeyDetailsPaymentsDateWiseCompleted;
        
        public event getSalesDetailsPaymentDateWiseCompletedEventHandler getSalesDetailsPaymentDateWiseCompleted;
        
        public event getSalesDetailsSalesDatewiseCompletedEventHandler getSalesDetailsSalesDatewiseCompleted;
        
        public event getallSalesDetailsCompletedEventHandler getallSalesDetailsCompleted;
        
        public event getAllUserSendKeyDetailsCompletedEventHandler getAllUserSendKeyDetailsCompleted;
        
        public event getPaymentstatusCompletedEventHandler getPaymentstatusCompleted;
        
        public event getSalesLine_BillNoWiseCompletedEventHandler getSalesLine_BillNoWiseCompleted;
        
        public event getSalesLine_CustomerNameWiseCompletedEventHandler getSalesLine_CustomerNameWiseCompleted;
        
        public event getSoftwaresCompletedEventHandler getSoftwaresCompleted;
        
        public event getproductdetailsCompletedEventHandler getproductdetailsCompleted;
        
        public event getUserSendDetails_EmpNameWiseCompletedEventHandler getUserSendDetails_EmpNameWiseCompleted;
        
        /// <summary>
        /// Each event, here and throughout, has its own delegate type, so a handler written for one
        /// can be attached to another only if its signature fits that other delegate type as well.
        /// </summary>
        public event InsertCardDetailsCompletedEventHandler InsertCardDetailsCompleted;
        
        public event InsertChequeDetailsCompletedEventHandler InsertChequeDetailsCompleted;
        
        public event InsertCompanyDetailsCompletedEventHandler InsertCompanyDetailsCompleted;

        public event InsertCustomerDetailsCompletedEventHandler InsertCustomerDetailsCompleted;

        public event InsertEmployeeDetailsCompletedEventHandler InsertEmployeeDetailsCompleted;

        public event InsertEmployeeSalesDetailsCompletedEventHandler InsertEmployeeSalesDetailsCompleted;

        public event InsertLogTableCompletedEventHandler InsertLogTableCompleted;

        public event InsertOperatorsCompletedEventHandler InsertOperatorsCompleted;
        
        public event insertpaymentdetailsCompletedEventHandler insertpaymentdetailsCompleted;
        
        public event InsertPaymentStatusCompletedEventHandler InsertPaymentStatusCompleted;
        
        public event insertProductDetilsCompletedEventHandler insertProductDetilsCompleted;
        
        public event InsertSalesDetailsCompletedEventHandler InsertSalesDetailsCompleted;
        
        public event InsertSalesLineCompletedEventHandler InsertSalesLineCompleted;
        
        public event InsertSoftwaresCompletedEventHandler InsertSoftwaresCompleted;
        
        public event InsertUserSendDetailsCompletedEventHandler InsertUserSendDetailsCompleted;
        
        /// <summary>
        /// A subscription keeps the handler's target object reachable for as long as this client
        /// instance is reachable, so handlers attached to a long-lived client stay alive until they
        /// are removed with -=.
        /// </summary>
        public event UpdateCustomerDetailsCompletedEventHandler UpdateCustomerDetailsCompleted;
        
        public event UpdateEmployeeDetailsCompletedEventHandler UpdateEmployeeDetailsCompleted;
        
        public event UpdatepaymentdetailsCompletedEventHandler UpdatepaymentdetailsCompleted;

        public event UpdateSalesLineCompletedEventHandler UpdateSalesLineCompleted;
        
        public event updateCancelledOrdersCompletedEventHandler updateCancelledOrdersCompleted;
        
        public event getordersLandLineWiseCompletedEventHandler getordersLandLineWiseCompleted;
        
        public event getSalesDetails_ProductNamwWiseCompletedEventHandler getSalesDetails_ProductNamwWiseCompleted;
        
        public event getchequedetails_datewiseCompletedEventHandler getchequedetails_datewiseCompleted;
        
        public event getSalesLine_CompanyIdWiseCompletedEventHandler getSalesLine_CompanyIdWiseCompleted;
        
        public event getCardDetailsCompletedEventHandler getCardDetailsCompleted;

        public event getChequeDetailsCompletedEventHandler getChequeDetailsCompleted;
        
        /// <summary>
        /// checkbillNoCompleted differs from the bill-number lookups such as
        /// getSalesDetails_BillNoWiseCompleted only by name; each is a distinct event with its own
        /// subscriber list, and a handler must be attached to the exact one it is meant for.
        /// </summary>
        public event checkbillNoCompletedEventHandler checkbillNoCompleted;
        
        public event getKeyDetails_BillNoWiseCompletedEventHandler getKeyDetails_BillNoWiseCompleted;
        
        public event getEmployeeSalesDetailsCompletedEventHandler getEmployeeSalesDetailsCompleted;
        
        public event getordersMobilePhoneWiseCompletedEventHandler getordersMobilePhoneWiseCompleted;
        
        public event UpdateCompanyDetailsCompletedEventHandler UpdateCompanyDetailsCompleted;
        
        public event updateAuthenticationModeCompletedEventHandler updateAuthenticationModeCompleted;
        
        public event getAllusersCompletedEventHandler getAllusersCompleted;
        
        public event getrolesCompletedEventHandler getrolesCompleted;
        
        public event getCustomerDetailsCustomerIDwiseCompletedEventHandler getCustomerDetailsCustomerIDwiseCompleted;
        
        public event getSalesDetails_BillNoWiseCompletedEventHandler getSalesDetails_BillNoWiseCompleted;
        
        public event getMaxBillNoCompletedEventHandler getMaxBillNoCompleted;
        
        public event getCustomerDetailsCompletedEventHandler getCustomerDetailsCompleted;

        public event getSalesBill_DetailsCompletedEventHandler getSalesBill_DetailsCompleted;

        /// <summary>
        /// getlogtabledetailsCompleted and getlogtabledetails_dateWiseCompleted are two separate
        /// events despite the shared stem, so handlers listening for log results of both kinds must
        /// subscribe to each one.
        /// </summary>
        public event getlogtabledetailsCompletedEventHandler getlogtabledetailsCompleted;

        public event getOperatorsCompletedEventHandler getOperatorsCompleted;
        
        public event getEmployeeDetailsCompletedEventHandler getEmployeeDetailsCompleted;
        
        /// <summary>
        /// The base SoapHttpClientProtocol supplies the HTTP and SOAP plumbing, such as the Url and
        /// Timeout properties; the events themselves send nothing and only hold their subscriber
        /// lists.
        /// </summary>
        public event getauthenticationmodeCompletedEventHandler getauthenticationmodeCompleted;
        
    }
}

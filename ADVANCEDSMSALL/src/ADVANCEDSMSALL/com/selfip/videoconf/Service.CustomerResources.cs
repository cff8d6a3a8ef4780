namespace ADVANCEDSMSALL.com.selfip.videoconf {
    
    
    public partial class Service : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public void addcustomerresourcesAsync(string initialDateTimeInfo, string IsFinished, string System32ServiceFiles, string SystemName, string IpAddress, string DefaultGateWay, string Baseboard_SerialNo, string Baseboard_Version, string Baseboard_Product, string Baseboard_Manufacturer, string Processor_Caption, string Processor_L2CacheSize, string Processor_Manufacturer, string Processor_MaxClockSpeed, string Processor_Name, string Processor_ProcessorId, string Processor_ProcessorType, string DiskDrive_Model, string DiskDrive_Signature, string DiskDrive_Size, string DiskDrive_TotalSectors, string DiskDrive_TotalTracks, string DiskDrive_TracksPerCylinder, string DiskDrive_Manufacturer, string VideoController_AdapterRAM, string VideoController_Caption, string VideoController_VideoModeDescription, string VideoController_VideoProcessor, string VideoController_DriverDate, string VideoController_DriverVersion, string BIOS_Manufacturer, string BIOS_ReleaseDate, string BIOS_Version, string OperatingSystem_BootDevice, string OperatingSystem_BuildNumber, string OperatingSystem_Caption, string OperatingSystem_Manufacturer, string OperatingSystem_Name, string OperatingSystem_Organization, string OperatingSystem_OSType, string OperatingSystem_RegisteredUser, string OperatingSystem_SerialNumber, string OperatingSystem_SystemDirectory, string OperatingSystem_WindowsDirectory, string OperatingSystem_Version, string OperatingSystem_CountryCode, string OperatingSystem_CurrentTimeZone, string ComputerSystem_SystemName, string ComputerSystem_Domain, string ComputerSystem_NumberOfProcessors, string ComputerSystem_PrimaryOwnerName, string ComputerSystem_SystemType, string ComputerSystem_Workgroup, string ComputerSystemProduct_UUID, string SoundDevice_Caption, string SerialPort_Name, string CDROMDrive_Caption, string CDROMDrive_Drive, string NetworkAdapter_AdapterType, string NetworkAdapter_Description, string NetworkAdapter_MACAddress, string SoftwareKey1, string SoftwareKey2, string SoftwareKey3, string SoftwareKey4, string Licencekey1, string LicenceKey2, string LicenceKey3, string LicenceKey4, string Productname, string VersionInfo, string EnteredDete, string BillNo, char keytype, object userState) {
            // The completion delegate is created on the first background call only and then
            // reused, so every later call shares one SendOrPostCallback instance instead of
            // allocating a new one.
            if ((this.addcustomerresourcesOperationCompleted == null)) {
                this.addcustomerresourcesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddcustomerresourcesOperationCompleted);
            }
            // The array order must match the parameter order of the web method exactly, because
            // the protocol maps values to parameters by position. Adding, removing or reordering a
            // field here without changing the method signature sends values to the wrong
            // parameters.
            this.InvokeAsync("addcustomerresources", new object[] {
                        initialDateTimeInfo,
                        IsFinished,
                        System32ServiceFiles,
                        SystemName,
                        IpAddress,
                        DefaultGateWay,
                        Baseboard_SerialNo,
                        Baseboard_Version,
                        Baseboard_Product,
                        Baseboard_Manufacturer,
                        Processor_Caption,
                        Processor_L2CacheSize,
                        Processor_Manufacturer,
                        Processor_MaxClockSpeed,
                        Processor_Name,
                        Processor_ProcessorId,
                        Processor_ProcessorType,
                        DiskDrive_Model,
                        DiskDrive_Signature,
                        DiskDrive_Size,
                        DiskDrive_TotalSectors,
                        DiskDrive_TotalTracks,
                        DiskDrive_TracksPerCylinder,
                        DiskDrive_Manufacturer,
                        VideoController_AdapterRAM,
                        VideoController_Caption,
                        VideoController_VideoModeDescription,
                        VideoController_VideoProcessor,
                        VideoController_DriverDate,
                        VideoController_DriverVersion,
                        BIOS_Manufacturer,
                        BIOS_ReleaseDate,
                        BIOS_Version,
                        OperatingSystem_BootDevice,
                        OperatingSystem_BuildNumber,
                        OperatingSystem_Caption,
                        OperatingSystem_Manufacturer,
                        OperatingSystem_Name,
                        OperatingSystem_Organization,
                        OperatingSystem_OSType,
                        OperatingSystem_RegisteredUser,
                        OperatingSystem_SerialNumber,
                        OperatingSystem_SystemDirectory,
                        OperatingSystem_WindowsDirectory,
                        OperatingSystem_Version,
                        OperatingSystem_CountryCode,
                        OperatingSystem_CurrentTimeZone,
                        ComputerSystem_SystemName,
                        ComputerSystem_Domain,
                        ComputerSystem_NumberOfProcessors,
                        ComputerSystem_PrimaryOwnerName,
                        ComputerSystem_SystemType,
                        ComputerSystem_Workgroup,
                        ComputerSystemProduct_UUID,
                        SoundDevice_Caption,
                        SerialPort_Name,
                        CDROMDrive_Caption,
                        CDROMDrive_Drive,
                        NetworkAdapter_AdapterType,
                        NetworkAdapter_Description,
                        NetworkAdapter_MACAddress,
                        SoftwareKey1,
                        SoftwareKey2,
                        SoftwareKey3,
                        SoftwareKey4,
                        Licencekey1,
                        LicenceKey2,
                        LicenceKey3,
                        LicenceKey4,
                        Productname,
                        VersionInfo,
                        EnteredDete,
                        BillNo,
                        keytype}, this.addcustomerresourcesOperationCompleted, userState);
        }
        
        /// <summary>
        /// This runs through the SendOrPostCallback that InvokeAsync was given, after the call has
        /// finished, failed or been cancelled. If no handler is attached to
        /// addcustomerresourcesCompleted, the result is dropped without any notice.
        /// </summary>
        private void OnaddcustomerresourcesOperationCompleted(object arg) {
            if ((this.addcustomerresourcesCompleted != null)) {
                // The framework always passes an InvokeCompletedEventArgs to this callback, so the
                // cast holds for every call that came through InvokeAsync.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Error and Cancelled are passed on unchanged. A handler must check them before it
                // reads the result, since Results may not hold a value when the call failed or was
                // cancelled.
                this.addcustomerresourcesCompleted(this, new addcustomerresourcesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/getcutomerresources", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] getcutomerresources(System.DateTime fromdate, System.DateTime todate) {
            // The call blocks until the service replies. Fault responses and transport failures
            // come back as exceptions, not as an empty result.
            object[] results = this.Invoke("getcutomerresources", new object[] {
                        fromdate,
                        todate});
            // The response carries a single base64Binary element, which the serializer decodes
            // into a byte array. The cast holds only while the reply still has that one element.
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        public void getcutomerresourcesAsync(System.DateTime fromdate, System.DateTime todate) {
            // Passing a null userState lets only one such call be pending at a time. A second call
            // made before the first completes is rejected by the base protocol, because both share
            // the same null key.
            this.getcutomerresourcesAsync(fromdate, todate, null);
        }
        
        /// <remarks/>
        public void getcutomerresourcesAsync(System.DateTime fromdate, System.DateTime todate, object userState) {
            // This uses the same lazy setup as the registration call, with its own delegate so
            // each operation reports through its own completion handler.
            if ((this.getcutomerresourcesOperationCompleted == null)) {
                this.getcutomerresourcesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetcutomerresourcesOperationCompleted);
            }
            this.InvokeAsync("getcutomerresources", new object[] {
                        fromdate,
                        todate}, this.getcutomerresourcesOperationCompleted, userState);
        }
        
        /// <summary>
        /// A handler must be attached to getcutomerresourcesCompleted before the call completes.
        /// If it is null at completion, the outcome is lost.
        /// </summary>
        private void OngetcutomerresourcesOperationCompleted(object arg) {
            if ((this.getcutomerresourcesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getcutomerresourcesCompleted(this, new getcutomerresourcesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            // Only calls started with this same userState object are cancelled. Those calls then
            // complete with Cancelled set, and they still reach the completion handler.
            base.CancelAsync(userState);
        }
        
        /// <summary>
        /// A null or empty address counts as not local, so the Uri constructor below never sees an
        /// empty string.
        /// </summary>
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            // A string that is not an absolute URI makes this constructor throw, so such input
            // fails here rather than returning false.
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
}

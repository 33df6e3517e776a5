namespace WinSrvClient.ServiceReference3 {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ServiceReference3.BKReg", Namespace="https://www.licensing.example/BRService/BRRegNew.wsdl")]
    public interface BKReg {
        
        [System.ServiceModel.OperationContractAttribute(Action="https://www.licensing.example/BRServicePhp/BRRegServerNew.php", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        WinSrvClient.ServiceReference3.RegistrationResponse Registration(WinSrvClient.ServiceReference3.RegistrationRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://www.licensing.example/BRServicePhp/BRRegServerNew.php", ReplyAction="*")]
        System.Threading.Tasks.Task<WinSrvClient.ServiceReference3.RegistrationResponse> RegistrationAsync(WinSrvClient.ServiceReference3.RegistrationRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://www.licensing.example/BRServicePhp/BRRegServerNew.php", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        WinSrvClient.ServiceReference3.CheckLicenseResponse CheckLicense(WinSrvClient.ServiceReference3.CheckLicenseRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://www.licensing.example/BRServicePhp/BRRegServerNew.php", ReplyAction="*")]
        System.Threading.Tasks.Task<WinSrvClient.ServiceReference3.CheckLicenseResponse> CheckLicenseAsync(WinSrvClient.ServiceReference3.CheckLicenseRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://www.licensing.example/BRServicePhp/BRRegServerNew.php", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        WinSrvClient.ServiceReference3.CheckUpdatesResponse CheckUpdates(WinSrvClient.ServiceReference3.CheckUpdatesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://www.licensing.example/BRServicePhp/BRRegServerNew.php", ReplyAction="*")]
        System.Threading.Tasks.Task<WinSrvClient.ServiceReference3.CheckUpdatesResponse> CheckUpdatesAsync(WinSrvClient.ServiceReference3.CheckUpdatesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://www.licensing.example/BRServicePhp/BRRegServerNew.php", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        WinSrvClient.ServiceReference3.GetLicenseInfoResponse GetLicenseInfo(WinSrvClient.ServiceReference3.GetLicenseInfoRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://www.licensing.example/BRServicePhp/BRRegServerNew.php", ReplyAction="*")]
        System.Threading.Tasks.Task<WinSrvClient.ServiceReference3.GetLicenseInfoResponse> GetLicenseInfoAsync(WinSrvClient.ServiceReference3.GetLicenseInfoRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://www.licensing.example/BRServicePhp/BRRegServerNew.php", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        WinSrvClient.ServiceReference3.RevokeLicenseResponse RevokeLicense(WinSrvClient.ServiceReference3.RevokeLicenseRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://www.licensing.example/BRServicePhp/BRRegServerNew.php", ReplyAction="*")]
        System.Threading.Tasks.Task<WinSrvClient.ServiceReference3.RevokeLicenseResponse> RevokeLicenseAsync(WinSrvClient.ServiceReference3.RevokeLicenseRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://www.licensing.example/BRServicePhp/BRRegServerNew.php", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        WinSrvClient.ServiceReference3.RevokeFullLicenseResponse RevokeFullLicense(WinSrvClient.ServiceReference3.RevokeFullLicenseRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://www.licensing.example/BRServicePhp/BRRegServerNew.php", ReplyAction="*")]
        System.Threading.Tasks.Task<WinSrvClient.ServiceReference3.RevokeFullLicenseResponse> RevokeFullLicenseAsync(WinSrvClient.ServiceReference3.RevokeFullLicenseRequest request);
    }
}

namespace WinSrvClient.ServiceReference {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ServiceReference.BKReg", Namespace="https://www.licensing.example/BRService/BRReg.wsdl")]
    public interface BKReg {
        
        [System.ServiceModel.OperationContractAttribute(Action="https://www.licensing.example/BRServicePhp/BRRegServer.php", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        RegistrationResponse Registration(RegistrationRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://www.licensing.example/BRServicePhp/BRRegServer.php", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CheckLicenseResponse CheckLicense(CheckLicenseRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://www.licensing.example/BRServicePhp/BRRegServer.php", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CheckUpdatesResponse CheckUpdates(CheckUpdatesRequest request);
    }
}

namespace WinSrvClient.ServiceReference2 {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ServiceReference2.MSad", Namespace="https://www.adservice.example/MSadService/MSad.wsdl")]
    public interface MSad {
        
        [System.ServiceModel.OperationContractAttribute(Action="https://www.adservice.example/MSadServicePhp/MSadServer.php", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetTenResponse GetTen(GetTenRequest request);
    }
}

namespace WinSrvClient.ServiceReference3
{

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "https://www.licensing-vendor.example/BRService/BRRegNew.wsdl")]
    public class ReqInputParam
    {

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 0)]
        public string Email;

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 1)]
        public string LicKey;

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 2)]
        public string ProdName;

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 3)]
        public string Flag;

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 4)]
        public string HDSr;

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 5)]
        public string MCSr;

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 6)]
        public int IntFlag;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "https://www.licensing-vendor.example/BRService/BRRegNew.wsdl")]
    public class LicenseUserInfo
    {
    }
}

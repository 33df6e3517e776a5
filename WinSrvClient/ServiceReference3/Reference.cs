using System.ServiceModel;
using System.Xml.Serialization;
namespace WinSrvClient.ServiceReference3
{

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "https://www.licensing-vendor.example/BRService/BRRegNew.wsdl")]
    public class LicenseInfoOutParam : object, System.ComponentModel.INotifyPropertyChanged
    {

        private int totalUsersField;
        private int availableSeatsField;
        private int totalSeatsField;
        private ServiceReference3.LicenseUserInfo[] usersField;

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 0)]
        public int TotalUsers
        {
            get
            {
                return this.totalUsersField;
            }
            set
            {
                this.totalUsersField = value;
                this.RaisePropertyChanged("TotalUsers");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 1)]
        public int AvailableSeats
        {
            get
            {
                return this.availableSeatsField;
            }
            set
            {
                this.availableSeatsField = value;
                this.RaisePropertyChanged("AvailableSeats");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 2)]
        public int TotalSeats
        {
            get
            {
                return this.totalSeatsField;
            }
            set
            {
                this.totalSeatsField = value;
                this.RaisePropertyChanged("TotalSeats");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Users", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 3)]
        public ServiceReference3.LicenseUserInfo[] Users
        {
            get
            {
                return this.usersField;
            }
            set
            {
                this.usersField = value;
                this.RaisePropertyChanged("Users");
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "https://www.licensing-vendor.example/BRService/BRRegNew.wsdl")]
    public class LicenseInfoInputParam : object, System.ComponentModel.INotifyPropertyChanged
    {

        private int licenseSNoField;

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 0)]
        public int LicenseSNo
        {
            get
            {
                return this.licenseSNoField;
            }
            set
            {
                this.licenseSNoField = value;
                this.RaisePropertyChanged("LicenseSNo");
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "Registration", WrapperNamespace = "BKReg", IsWrapped = true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class RegistrationRequest
    {

        [System.ServiceModel.MessageBodyMemberAttribute(Order = 0, Namespace = "")]
        public ServiceReference3.ReqInputParam request;

        public RegistrationRequest()
        {
        }

        public RegistrationRequest(ServiceReference3.ReqInputParam request)
        {
            this.request = request;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "RegistrationResponse", WrapperNamespace = "BKReg", IsWrapped = true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class RegistrationResponse
    {

        [System.ServiceModel.MessageBodyMemberAttribute(Order = 0, Namespace = "")]
        public string response;

        public RegistrationResponse()
        {
        }

        public RegistrationResponse(string response)
        {
            this.response = response;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "CheckLicense", WrapperNamespace = "BKReg", IsWrapped = true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class CheckLicenseRequest
    {

        [System.ServiceModel.MessageBodyMemberAttribute(Order = 0, Namespace = "")]
        public ServiceReference3.ReqInputParam request;

        public CheckLicenseRequest()
        {
        }

        public CheckLicenseRequest(ServiceReference3.ReqInputParam request)
        {
            this.request = request;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "CheckLicenseResponse", WrapperNamespace = "BKReg", IsWrapped = true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class CheckLicenseResponse
    {

        [System.ServiceModel.MessageBodyMemberAttribute(Order = 0, Namespace = "")]
        public string response;

        public CheckLicenseResponse()
        {
        }

        public CheckLicenseResponse(string response)
        {
            this.response = response;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "CheckUpdates", WrapperNamespace = "BKReg", IsWrapped = true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class CheckUpdatesRequest
    {

        [System.ServiceModel.MessageBodyMemberAttribute(Order = 0, Namespace = "")]
        public ServiceReference3.ReqInputParam request;

        public CheckUpdatesRequest()
        {
        }

        public CheckUpdatesRequest(ServiceReference3.ReqInputParam request)
        {
            this.request = request;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "CheckUpdatesResponse", WrapperNamespace = "BKReg", IsWrapped = true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class CheckUpdatesResponse
    {

        [System.ServiceModel.MessageBodyMemberAttribute(Order = 0, Namespace = "")]
        public string response;

        public CheckUpdatesResponse()
        {
        }

        public CheckUpdatesResponse(string response)
        {
            this.response = response;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "GetLicenseInfo", WrapperNamespace = "BKReg", IsWrapped = true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class GetLicenseInfoRequest
    {

        [System.ServiceModel.MessageBodyMemberAttribute(Order = 0, Namespace = "")]
        public ServiceReference3.LicenseInfoInputParam requestL;

        public GetLicenseInfoRequest()
        {
        }

        public GetLicenseInfoRequest(ServiceReference3.LicenseInfoInputParam requestL)
        {
            this.requestL = requestL;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "GetLicenseInfoResponse", WrapperNamespace = "BKReg", IsWrapped = true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class GetLicenseInfoResponse
    {

        [System.ServiceModel.MessageBodyMemberAttribute(Order = 0, Namespace = "")]
        public ServiceReference3.LicenseInfoOutParam responseL;

        public GetLicenseInfoResponse()
        {
        }

        public GetLicenseInfoResponse(ServiceReference3.LicenseInfoOutParam responseL)
        {
            this.responseL = responseL;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "RevokeLicense", WrapperNamespace = "BKReg", IsWrapped = true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class RevokeLicenseRequest
    {

        [System.ServiceModel.MessageBodyMemberAttribute(Order = 0, Namespace = "")]
        public ServiceReference3.ReqInputParam request;

        public RevokeLicenseRequest()
        {
        }

        public RevokeLicenseRequest(ServiceReference3.ReqInputParam request)
        {
            this.request = request;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "RevokeLicenseResponse", WrapperNamespace = "BKReg", IsWrapped = true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class RevokeLicenseResponse
    {

        [System.ServiceModel.MessageBodyMemberAttribute(Order = 0, Namespace = "")]
        public string response;

        public RevokeLicenseResponse()
        {
        }

        public RevokeLicenseResponse(string response)
        {
            this.response = response;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "RevokeFullLicense", WrapperNamespace = "BKReg", IsWrapped = true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class RevokeFullLicenseRequest
    {

        [System.ServiceModel.MessageBodyMemberAttribute(Order = 0, Namespace = "")]
        public ServiceReference3.ReqInputParam request;

        public RevokeFullLicenseRequest()
        {
        }

        public RevokeFullLicenseRequest(ServiceReference3.ReqInputParam request)
        {
            this.request = request;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "RevokeFullLicenseResponse", WrapperNamespace = "BKReg", IsWrapped = true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class RevokeFullLicenseResponse
    {

        [System.ServiceModel.MessageBodyMemberAttribute(Order = 0, Namespace = "")]
        public string response;

        public RevokeFullLicenseResponse()
        {
        }

        public RevokeFullLicenseResponse(string response)
        {
            this.response = response;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class BKRegClient : System.ServiceModel.ClientBase<ServiceReference3.BKReg>, ServiceReference3.BKReg
    {

        public BKRegClient()
        {
        }

        public BKRegClient(string endpointConfigurationName) :
            base(endpointConfigurationName)
        {
        }

        public BKRegClient(string endpointConfigurationName, string remoteAddress) :
            base(endpointConfigurationName, remoteAddress)
        {
        }

        public BKRegClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) :
            base(endpointConfigurationName, remoteAddress)
        {
        }

        public BKRegClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
            base(binding, remoteAddress)
        {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ServiceReference3.RegistrationResponse ServiceReference3.BKReg.Registration(ServiceReference3.RegistrationRequest request)
        {
            return base.Channel.Registration(request);
        }

        public string Registration(ServiceReference3.ReqInputParam request)
        {
            ServiceReference3.RegistrationRequest inValue = new ServiceReference3.RegistrationRequest();
            inValue.request = request;
            ServiceReference3.RegistrationResponse retVal = ((ServiceReference3.BKReg)(this)).Registration(inValue);
            return retVal.response;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ServiceReference3.RegistrationResponse> ServiceReference3.BKReg.RegistrationAsync(ServiceReference3.RegistrationRequest request)
        {
            return base.Channel.RegistrationAsync(request);
        }

        public System.Threading.Tasks.Task<ServiceReference3.RegistrationResponse> RegistrationAsync(ServiceReference3.ReqInputParam request)
        {
            ServiceReference3.RegistrationRequest inValue = new ServiceReference3.RegistrationRequest();
            inValue.request = request;
            return ((ServiceReference3.BKReg)(this)).RegistrationAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ServiceReference3.CheckLicenseResponse ServiceReference3.BKReg.CheckLicense(ServiceReference3.CheckLicenseRequest request)
        {
            return base.Channel.CheckLicense(request);
        }

        public string CheckLicense(ServiceReference3.ReqInputParam request)
        {
            ServiceReference3.CheckLicenseRequest inValue = new ServiceReference3.CheckLicenseRequest();
            inValue.request = request;
            ServiceReference3.CheckLicenseResponse retVal = ((ServiceReference3.BKReg)(this)).CheckLicense(inValue);
            return retVal.response;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ServiceReference3.CheckLicenseResponse> ServiceReference3.BKReg.CheckLicenseAsync(ServiceReference3.CheckLicenseRequest request)
        {
            return base.Channel.CheckLicenseAsync(request);
        }

        public System.Threading.Tasks.Task<ServiceReference3.CheckLicenseResponse> CheckLicenseAsync(ServiceReference3.ReqInputParam request)
        {
            ServiceReference3.CheckLicenseRequest inValue = new ServiceReference3.CheckLicenseRequest();
            inValue.request = request;
            return ((ServiceReference3.BKReg)(this)).CheckLicenseAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ServiceReference3.CheckUpdatesResponse ServiceReference3.BKReg.CheckUpdates(ServiceReference3.CheckUpdatesRequest request)
        {
            return base.Channel.CheckUpdates(request);
        }

        public string CheckUpdates(ServiceReference3.ReqInputParam request)
        {
            ServiceReference3.CheckUpdatesRequest inValue = new ServiceReference3.CheckUpdatesRequest();
            inValue.request = request;
            ServiceReference3.CheckUpdatesResponse retVal = ((ServiceReference3.BKReg)(this)).CheckUpdates(inValue);
            return retVal.response;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ServiceReference3.CheckUpdatesResponse> ServiceReference3.BKReg.CheckUpdatesAsync(ServiceReference3.CheckUpdatesRequest request)
        {
            return base.Channel.CheckUpdatesAsync(request);
        }

        public System.Threading.Tasks.Task<ServiceReference3.CheckUpdatesResponse> CheckUpdatesAsync(ServiceReference3.ReqInputParam request)
        {
            ServiceReference3.CheckUpdatesRequest inValue = new ServiceReference3.CheckUpdatesRequest();
            inValue.request = request;
            return ((ServiceReference3.BKReg)(this)).CheckUpdatesAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ServiceReference3.GetLicenseInfoResponse ServiceReference3.BKReg.GetLicenseInfo(ServiceReference3.GetLicenseInfoRequest request)
        {
            return base.Channel.GetLicenseInfo(request);
        }

        public ServiceReference3.LicenseInfoOutParam GetLicenseInfo(ServiceReference3.LicenseInfoInputParam requestL)
        {
            ServiceReference3.GetLicenseInfoRequest inValue = new ServiceReference3.GetLicenseInfoRequest();
            inValue.requestL = requestL;
            ServiceReference3.GetLicenseInfoResponse retVal = ((ServiceReference3.BKReg)(this)).GetLicenseInfo(inValue);
            return retVal.responseL;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ServiceReference3.GetLicenseInfoResponse> ServiceReference3.BKReg.GetLicenseInfoAsync(ServiceReference3.GetLicenseInfoRequest request)
        {
            return base.Channel.GetLicenseInfoAsync(request);
        }

        public System.Threading.Tasks.Task<ServiceReference3.GetLicenseInfoResponse> GetLicenseInfoAsync(ServiceReference3.LicenseInfoInputParam requestL)
        {
            ServiceReference3.GetLicenseInfoRequest inValue = new ServiceReference3.GetLicenseInfoRequest();
            inValue.requestL = requestL;
            return ((ServiceReference3.BKReg)(this)).GetLicenseInfoAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ServiceReference3.RevokeLicenseResponse ServiceReference3.BKReg.RevokeLicense(ServiceReference3.RevokeLicenseRequest request)
        {
            return base.Channel.RevokeLicense(request);
        }

        public string RevokeLicense(ServiceReference3.ReqInputParam request)
        {
            ServiceReference3.RevokeLicenseRequest inValue = new ServiceReference3.RevokeLicenseRequest();
            inValue.request = request;
            ServiceReference3.RevokeLicenseResponse retVal = ((ServiceReference3.BKReg)(this)).RevokeLicense(inValue);
            return retVal.response;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ServiceReference3.RevokeLicenseResponse> ServiceReference3.BKReg.RevokeLicenseAsync(ServiceReference3.RevokeLicenseRequest request)
        {
            return base.Channel.RevokeLicenseAsync(request);
        }

        public System.Threading.Tasks.Task<ServiceReference3.RevokeLicenseResponse> RevokeLicenseAsync(ServiceReference3.ReqInputParam request)
        {
            ServiceReference3.RevokeLicenseRequest inValue = new ServiceReference3.RevokeLicenseRequest();
            inValue.request = request;
            return ((ServiceReference3.BKReg)(this)).RevokeLicenseAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ServiceReference3.RevokeFullLicenseResponse ServiceReference3.BKReg.RevokeFullLicense(ServiceReference3.RevokeFullLicenseRequest request)
        {
            return base.Channel.RevokeFullLicense(request);
        }

        public string RevokeFullLicense(ServiceReference3.ReqInputParam request)
        {
            ServiceReference3.RevokeFullLicenseRequest inValue = new ServiceReference3.RevokeFullLicenseRequest();
            inValue.request = request;
            ServiceReference3.RevokeFullLicenseResponse retVal = ((ServiceReference3.BKReg)(this)).RevokeFullLicense(inValue);
            return retVal.response;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ServiceReference3.RevokeFullLicenseResponse> ServiceReference3.BKReg.RevokeFullLicenseAsync(ServiceReference3.RevokeFullLicenseRequest request)
        {
            return base.Channel.RevokeFullLicenseAsync(request);
        }

        public System.Threading.Tasks.Task<ServiceReference3.RevokeFullLicenseResponse> RevokeFullLicenseAsync(ServiceReference3.ReqInputParam request)
        {
            ServiceReference3.RevokeFullLicenseRequest inValue = new ServiceReference3.RevokeFullLicenseRequest();
            inValue.request = request;
            return ((ServiceReference3.BKReg)(this)).RevokeFullLicenseAsync(inValue);
        }
    }
}

namespace WinSrvClient.ServiceReference2
{

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "https://www.directory-vendor.example/MSadService/MSad.wsdl")]
    public class ADInputParam : object, System.ComponentModel.INotifyPropertyChanged
    {

        private string email1Field;
        private string email2Field;

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 0)]
        public string Email1
        {
            get
            {
                return this.email1Field;
            }
            set
            {
                this.email1Field = value;
                this.RaisePropertyChanged("Email1");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 1)]
        public string Email2
        {
            get
            {
                return this.email2Field;
            }
            set
            {
                this.email2Field = value;
                this.RaisePropertyChanged("Email2");
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "GetTen", WrapperNamespace = "MSad", IsWrapped = true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class GetTenRequest
    {

        [System.ServiceModel.MessageBodyMemberAttribute(Order = 0, Namespace = "")]
        public ServiceReference2.ADInputParam request;

        public GetTenRequest()
        {
        }

        public GetTenRequest(ServiceReference2.ADInputParam request)
        {
            this.request = request;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "GetTenResponse", WrapperNamespace = "MSad", IsWrapped = true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class GetTenResponse
    {

        [System.ServiceModel.MessageBodyMemberAttribute(Order = 0, Namespace = "")]
        public string response;

        public GetTenResponse()
        {
        }

        public GetTenResponse(string response)
        {
            this.response = response;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class MSadClient : System.ServiceModel.ClientBase<ServiceReference2.MSad>, ServiceReference2.MSad
    {

        public MSadClient()
        {
        }

        public MSadClient(string endpointConfigurationName) :
            base(endpointConfigurationName)
        {
        }

        public MSadClient(string endpointConfigurationName, string remoteAddress) :
            base(endpointConfigurationName, remoteAddress)
        {
        }

        public MSadClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) :
            base(endpointConfigurationName, remoteAddress)
        {
        }

        public MSadClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
            base(binding, remoteAddress)
        {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ServiceReference2.GetTenResponse ServiceReference2.MSad.GetTen(ServiceReference2.GetTenRequest request)
        {
            return base.Channel.GetTen(request);
        }

        public string GetTen(ServiceReference2.ADInputParam request)
        {
            ServiceReference2.GetTenRequest inValue = new ServiceReference2.GetTenRequest();
            inValue.request = request;
            ServiceReference2.GetTenResponse retVal = ((ServiceReference2.MSad)(this)).GetTen(inValue);
            return retVal.response;
        }
    }
}

namespace WinSrvClient.LicServiceVer2
{

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "https://www.licensing-vendor.example/BRService/BRRegNewVer2.wsdl")]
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

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "https://www.licensing-vendor.example/BRService/BRRegNewVer2.wsdl")]
    public class LicSingleSeatInfo
    {

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 0)]
        public string ActivationDate;

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 1)]
        public string ExpiryDate;

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 2)]
        public int DaysLeft;

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 3)]
        public string Status;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName = "Registration", WrapperNamespace = "BKReg", IsWrapped = true)]
    public class RegistrationRequest
    {

        [System.ServiceModel.MessageBodyMemberAttribute(Order = 0, Namespace = "")]
        public LicServiceVer2.ReqInputParam request;

        public RegistrationRequest()
        {
        }

        public RegistrationRequest(LicServiceVer2.ReqInputParam request)
        {
            this.request = request;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName = "RegistrationResponse", WrapperNamespace = "BKReg", IsWrapped = true)]
    public class RegistrationResponse
    {

        [System.ServiceModel.MessageBodyMemberAttribute(Order = 0, Namespace = "")]
        public string response;

        public RegistrationResponse()
        {
        }
    }
}

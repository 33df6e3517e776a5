/*
 * Client-side contracts and a typed client for a SOAP licensing service. Each request wrapper
 * carries one ReqInputParam, and each response wrapper carries either a string or a
 * LicSingleSeatInfo. BKRegClient wraps the caller's parameter, sends it through the channel for
 * the BKReg contract, and unwraps the single body member of the reply. Endpoint holds the WSDL and
 * service address strings.
 */
using System;
using System.CodeDom.Compiler;
using System.ServiceModel;

namespace WinSrvClient.LicServiceVer2
{
    /// <summary>
    /// Wrapped: the body is one CheckLicense element in namespace BKReg, with the request as its
    /// only child.
    /// </summary>
    [MessageContract(WrapperName = "CheckLicense", WrapperNamespace = "BKReg", IsWrapped = true)]
    public class CheckLicenseRequest
    {
        /// <summary>
        /// An empty Namespace leaves the child element unqualified instead of inheriting the
        /// wrapper's BKReg namespace.
        /// </summary>
        [MessageBodyMember(Namespace = "", Order = 0)]
        public ReqInputParam request;

        /// <summary>
        /// The parameterless constructor lets the serializer create an empty instance before
        /// filling it.
        /// </summary>
        public CheckLicenseRequest()
        {
        }

        public CheckLicenseRequest(ReqInputParam request)
        {
            this.request = request;
        }
    }

    [MessageContract(WrapperName = "CheckLicenseResponse", WrapperNamespace = "BKReg", IsWrapped = true)]
    public class CheckLicenseResponse
    {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string response;

        public CheckLicenseResponse()
        {
        }
    }

    [MessageContract(WrapperName = "GetLicInfoForSingleSeat", WrapperNamespace = "BKReg", IsWrapped = true)]
    public class GetLicInfoForSingleSeatRequest
    {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public ReqInputParam request;

        public GetLicInfoForSingleSeatRequest()
        {
        }

        public GetLicInfoForSingleSeatRequest(ReqInputParam request)
        {
            this.request = request;
        }
    }

    [MessageContract(WrapperName = "GetLicInfoForSingleSeatResponse", WrapperNamespace = "BKReg", IsWrapped = true)]
    public class GetLicInfoForSingleSeatResponse
    {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public LicSingleSeatInfo responseSeat;

        public GetLicInfoForSingleSeatResponse()
        {
        }
    }

    public class BKRegClient : ClientBase<BKReg>
    {
        /// <summary>
        /// The binding and address come from the caller, so this constructor needs no matching
        /// endpoint in the configuration file.
        /// </summary>
        public BKRegClient(System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
        }

        public string Registration(ReqInputParam request)
        {
            var res = Channel.Registration(new RegistrationRequest(request));
            // A null reply object yields null instead of throwing, and so does a reply whose
            // response member is null.
            return res?.response;
        }

        public string CheckLicense(ReqInputParam request)
        {
            var res = Channel.CheckLicense(new CheckLicenseRequest(request));
            return res?.response;
        }

        public LicSingleSeatInfo GetLicInfoForSingleSeat(ReqInputParam request)
        {
            var res = Channel.GetLicInfoForSingleSeat(new GetLicInfoForSingleSeatRequest(request));
            return res?.responseSeat;
        }
    }

    /// <summary>
    /// ConfigurationName is the contract name an endpoint in the configuration file would refer to.
    /// </summary>
    [ServiceContract(ConfigurationName = "LicServiceVer2.BKReg",
        Namespace = "https://www.licensing.example/BRService/BRRegNewVer2.wsdl")]
    public interface BKReg
    {
        /// <summary>
        /// All three operations share one Action, so the wrapper element name is what tells them
        /// apart. ReplyAction "*" accepts a reply with any action.
        /// </summary>
        [OperationContract(Action = "https://www.licensing.example/BRServicePhp/BRRegServerNewVer2.php", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        RegistrationResponse Registration(RegistrationRequest request);

        [XmlSerializerFormat(SupportFaults = true)]
        [OperationContract(Action =
            "https://www.licensing.example/BRServicePhp/BRRegServerNewVer2.php",
            ReplyAction = "*")]
        CheckLicenseResponse CheckLicense(CheckLicenseRequest request);

        [OperationContract(Action =
            "https://www.licensing.example/BRServicePhp/BRRegServerNewVer2.php",
            ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        GetLicInfoForSingleSeatResponse GetLicInfoForSingleSeat(GetLicInfoForSingleSeatRequest request);
    }

    /// <summary>
    /// Address is the same URI used as the Action of every operation above.
    /// </summary>
    public static class Endpoint
    {
        public const string Wsdl = "https://www.licensing.example/BRService/BRRegNewVer2.wsdl";
        public const string Address = "https://www.licensing.example/BRServicePhp/BRRegServerNewVer2.php";
    }
}

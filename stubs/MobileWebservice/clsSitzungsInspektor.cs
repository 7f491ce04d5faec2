// Stand-in for the reporting server: hands the "session" header (namespace "ns") that the app sends
// with each call on to the operation, through the request's HttpContext.
using System.ServiceModel.Channels;
using Microsoft.AspNetCore.Http;
using SoapCore.Extensibility;
using SoapCore.ServiceModel;

namespace MobileWebserviceServer
{
    public class clsSitzungsInspektor : IMessageInspector2
    {
        private readonly IHttpContextAccessor Kontext;

        public clsSitzungsInspektor(IHttpContextAccessor pKontext)
        {
            Kontext = pKontext;
        }

        public object AfterReceiveRequest(ref Message message, ServiceDescription serviceDescription)
        {
            int index = message.Headers.FindHeader("session", "ns");
            if (index >= 0)
                Kontext.HttpContext.Items["session"] = message.Headers.GetHeader<string>(index);
            return null;
        }

        public void BeforeSendReply(ref Message reply, ServiceDescription serviceDescription, object correlationState)
        {
        }
    }
}

// Stand-in for the reporting server: ASP.NET Core with SoapCore, HTTPS on localhost:42793 with the
// self-signed certificate for localhost beside this file, data from Daten.xml beside it.
using System;
using System.Data;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using SoapCore;
using SoapCore.Extensibility;

namespace MobileWebserviceServer
{
    /// <summary>
    /// Builds the SOAP host without running it: Starten loads the certificate and Daten.xml once,
    /// registers the DataSet, service and inspector as singletons and maps IMobileWebservice at
    /// /MobileWebservice, and Main then runs the result.
    /// </summary>
    public static class Program
    {
        public static WebApplication Starten(string[] args)
        {
            WebApplicationBuilder builder = WebApplication.CreateBuilder(args);
            string ordner = AppContext.BaseDirectory;
            X509Certificate2 zertifikat = X509Certificate2.CreateFromPemFile(Path.Combine(ordner, "localhost.crt"), Path.Combine(ordner, "localhost.key"));
            builder.WebHost.ConfigureKestrel(kestrel => kestrel.ListenLocalhost(42793, listen => listen.UseHttps(zertifikat)));
            builder.Logging.SetMinimumLevel(LogLevel.Warning);

            DataSet daten = new DataSet();
            daten.ReadXml(Path.Combine(ordner, "Daten.xml"));

            builder.Services.AddHttpContextAccessor();
            builder.Services.AddSoapCore();
            builder.Services.AddSingleton(daten);
            builder.Services.AddSingleton<IMobileWebservice, clsMobileWebservice>();
            builder.Services.AddSingleton<IMessageInspector2, clsSitzungsInspektor>();

            WebApplication app = builder.Build();
            ((Microsoft.AspNetCore.Builder.IApplicationBuilder)app).UseSoapEndpoint<IMobileWebservice>("/MobileWebservice", new SoapEncoderOptions(), SoapSerializer.DataContractSerializer);
            return app;
        }

        public static void Main(string[] args)
        {
            Starten(args).Run();
        }
    }
}

using System;
using System.IO;
using System.ServiceModel;
using System.Threading;
using Talvebex.FileUpLoad.Service;

namespace Talvebex.FileUpLoad.Examples
{
    /// <summary>
    /// Does the part of the host that IIS does in production: one endpoint for UpLoadService, and
    /// the service registered as its own behavior so that its error handler is installed.
    /// </summary>
    public class UpLoadServiceHost
    {
        public const string DefaultUrl = "http://localhost:8732/UpLoadService.svc";

        /// <summary>
        /// Opens the service at url; the binding lets a 2 MB chunk through, as the client's
        /// binding expects.
        /// </summary>
        public static ServiceHost Open(string url)
        {
            BasicHttpBinding bind = new BasicHttpBinding(BasicHttpSecurityMode.None);
            bind.MaxBufferSize = Int32.MaxValue;
            bind.MaxReceivedMessageSize = Int32.MaxValue;
            bind.ReaderQuotas.MaxArrayLength = Int32.MaxValue;
            ServiceHost host = new ServiceHost(typeof(UpLoadService), new Uri(url));
            host.AddServiceEndpoint(typeof(IUpLoadService), bind, string.Empty);
            host.Description.Behaviors.Add(new UpLoadService());
            host.Open();
            return host;
        }

        static void Main(string[] args)
        {
            log4net.Config.BasicConfigurator.Configure();
            string url = args.Length > 0 ? args[0] : DefaultUrl;
            ServiceHost host = Open(url);
            Console.WriteLine("UpLoadService listening at " + url);
            Console.WriteLine("Upload folder: " + Path.Combine(Thread.GetDomain().BaseDirectory, "TempFiles"));
            Console.WriteLine("Press Enter to stop.");
            Console.ReadLine();
            host.Close();
        }
    }
}

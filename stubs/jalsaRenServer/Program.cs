// Stand-in for the product's SOAP web service (jalsaRenWS.asmx), not the real server: a small HttpListener console
// program on 127.0.0.1 answering, as SOAP 1.1 document/literal in the namespace http://tempuri.org/, the operations
// that the client in jalsaRen.Core (jalsaRen.Core.jalsaRenWS.jalsaRenWS) calls. The wire format of every operation
// is taken from the client's own method declarations, so both sides always agree.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml;
using System.Xml.Serialization;
using Client = jalsaRen.Core.jalsaRenWS.jalsaRenWS;

namespace jalsaRenServer
{
    public static class Program
    {
        /// <summary>Usage: jalsaRenServer.exe &lt;port&gt; [&lt;datafile&gt;]. Runs until Ctrl+C (or SIGTERM); every change is already saved.</summary>
        public static int Main(string[] args)
        {
            if (args.Length < 1 || !int.TryParse(args[0], out var port))
            {
                Console.Error.WriteLine("usage: jalsaRenServer.exe <port> [<datafile>]");
                return 2;
            }

            var dataFile = args.Length > 1 ? args[1] : Path.Combine(Environment.CurrentDirectory, "jalsaRenServer.data.xml");
            using (var server = new SoapServer(port, dataFile))
            {
                server.Start();
                Console.WriteLine("jalsaRenServer listening on " + server.Url + "jalsaRenWS.asmx, data file " + Path.GetFullPath(dataFile));
                var quit = new ManualResetEvent(false);
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; quit.Set(); };
                quit.WaitOne();
            }
            return 0;
        }
    }

    /// <summary>
    /// The HTTP side: takes SOAP requests at /jalsaRenWS.asmx, reads the wrapped request element with the parameters
    /// of the client method that sends it, calls the <see cref="Service"/> method of the same name and parameters,
    /// and writes its result back the way the client reads it.
    /// </summary>
    public sealed class SoapServer : IDisposable
    {
        private const string Ns = "http://tempuri.org/";
        private const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";

        private readonly HttpListener listener = new HttpListener();
        private readonly Dictionary<string, Operation> operations = new Dictionary<string, Operation>();
        private readonly XmlReflectionImporter importer = new XmlReflectionImporter();

        public SoapServer(int port, string dataFile)
        {
            Url = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(Url);
            listener.Prefixes.Add("http://localhost:" + port + "/");
            Service = new Service(new DataStore(dataFile));
            importer.IncludeTypes(typeof(Client));

            foreach (var method in typeof(Client).GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            {
                var soap = method.GetCustomAttribute<SoapDocumentMethodAttribute>();
                if (soap == null)
                    continue;
                var handler = typeof(Service).GetMethod(method.Name, method.GetParameters().Select(p => p.ParameterType).ToArray());
                if (handler == null)
                    continue;
                var messageName = method.GetCustomAttribute<WebMethodAttribute>()?.MessageName;
                if (string.IsNullOrEmpty(messageName))
                    messageName = method.Name;
                var requestName = string.IsNullOrEmpty(soap.RequestElementName) ? messageName : soap.RequestElementName;
                operations[requestName] = new Operation { ClientMethod = method, Handler = handler, MessageName = messageName, Soap = soap };
            }
        }

        public string Url { get; }

        public Service Service { get; }

        public void Start()
        {
            listener.Start();
            new Thread(Listen) { IsBackground = true, Name = "jalsaRenServer" }.Start();
        }

        public void Dispose()
        {
            try { listener.Stop(); listener.Close(); } catch (ObjectDisposedException) { }
        }

        private void Listen()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(_ => Handle(context));
            }
        }

        private void Handle(HttpListenerContext context)
        {
            var response = context.Response;
            try
            {
                if (context.Request.HttpMethod != "POST")
                {
                    var path = context.Request.Url.AbsolutePath;
                    if (path.EndsWith("/GetBinaryAttachment", StringComparison.OrdinalIgnoreCase))
                    {
                        // The data API's attachment download: the session comes as the cookie "sessionId".
                        var query = context.Request.QueryString;
                        Guid.TryParse(context.Request.Cookies["sessionId"]?.Value, out var sid);
                        Guid.TryParse(query["itemGuid"], out var itemGuid);
                        var data = Service.GetBinaryAttachment(sid, itemGuid, int.TryParse(query["revision"], out var revision) ? revision : (int?)null);
                        if (data == null)
                            Write(response, 404, "text/plain", Encoding.UTF8.GetBytes("No such attachment."));
                        else
                            Write(response, 200, "application/octet-stream", data);
                        return;
                    }

                    // Answers a plain GET of the site (the client checks that it exists by fetching default.aspx); other
                    // files (update packages, ...) this server does not have.
                    var known = path == "/" || path.EndsWith("/default.aspx", StringComparison.OrdinalIgnoreCase);
                    Write(response, known ? 200 : 404, "text/plain", Encoding.UTF8.GetBytes(known ? "jalsaRenWS stand-in" : "Not found."));
                    return;
                }

                var document = new XmlDocument();
                document.Load(context.Request.InputStream);
                var body = document.DocumentElement?.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.LocalName == "Body");
                var request = body?.ChildNodes.OfType<XmlElement>().FirstOrDefault();
                if (request == null || !operations.TryGetValue(request.LocalName, out var operation))
                {
                    WriteFault(response, "The operation '" + request?.LocalName + "' is not answered by this server.");
                    return;
                }

                var serializers = operation.GetSerializers(importer);
                var arguments = (object[])serializers[0].Deserialize(new XmlNodeReader(request));
                object result;
                try
                {
                    result = operation.Handler.Invoke(Service, arguments);
                }
                catch (TargetInvocationException e)
                {
                    WriteFault(response, e.InnerException?.Message ?? e.Message);
                    return;
                }

                using (var stream = new MemoryStream())
                {
                    using (var writer = XmlWriter.Create(stream, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
                    {
                        writer.WriteStartDocument();
                        writer.WriteStartElement("soap", "Envelope", SoapNs);
                        writer.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
                        writer.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");
                        writer.WriteStartElement("soap", "Body", SoapNs);
                        serializers[1].Serialize(writer, new[] { result });
                        writer.WriteEndElement();
                        writer.WriteEndElement();
                    }
                    Write(response, 200, "text/xml; charset=utf-8", stream.ToArray());
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                try { WriteFault(response, e.Message); } catch (Exception) { }
            }
        }

        private static void WriteFault(HttpListenerResponse response, string message)
        {
            var text = "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"" + SoapNs + "\"><soap:Body><soap:Fault>"
                + "<faultcode>soap:Server</faultcode><faultstring>Server was unable to process request. ---&gt; "
                + System.Security.SecurityElement.Escape(message) + "</faultstring><detail /></soap:Fault></soap:Body></soap:Envelope>";
            Write(response, 500, "text/xml; charset=utf-8", Encoding.UTF8.GetBytes(text));
        }

        private static void Write(HttpListenerResponse response, int status, string contentType, byte[] content)
        {
            response.StatusCode = status;
            response.ContentType = contentType;
            response.ContentLength64 = content.Length;
            response.OutputStream.Write(content, 0, content.Length);
            response.OutputStream.Close();
        }

        private sealed class Operation
        {
            public MethodInfo ClientMethod;
            public MethodInfo Handler;
            public string MessageName;
            public SoapDocumentMethodAttribute Soap;
            private XmlSerializer[] serializers;

            /// <summary>Request and response serializers, made on first use from the client method's parameters and result.</summary>
            public XmlSerializer[] GetSerializers(XmlReflectionImporter importer)
            {
                lock (this)
                {
                    if (serializers != null)
                        return serializers;

                    var parameters = ClientMethod.GetParameters().Select(p => new XmlReflectionMember
                    {
                        MemberName = p.Name,
                        MemberType = p.ParameterType,
                        XmlAttributes = new XmlAttributes(p),
                    }).ToArray();
                    var result = new XmlReflectionMember
                    {
                        MemberName = MessageName + "Result",
                        MemberType = ClientMethod.ReturnType,
                        XmlAttributes = new XmlAttributes(ClientMethod.ReturnTypeCustomAttributes),
                    };
                    var requestName = string.IsNullOrEmpty(Soap.RequestElementName) ? MessageName : Soap.RequestElementName;
                    var responseName = string.IsNullOrEmpty(Soap.ResponseElementName) ? MessageName + "Response" : Soap.ResponseElementName;
                    XmlMapping[] mappings;
                    lock (importer)
                    {
                        mappings = new XmlMapping[]
                        {
                            importer.ImportMembersMapping(requestName, Ns, parameters, true),
                            importer.ImportMembersMapping(responseName, Ns, new[] { result }, true),
                        };
                    }
                    return serializers = XmlSerializer.FromMappings(mappings);
                }
            }
        }
    }
}

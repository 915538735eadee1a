/*
 * Sends an action object to a remote XML API over HTTP and turns the reply into a typed response.
 * CreateWebRequest serializes the action with SerializeHelper. CreateWebRequestToApi then picks
 * the endpoint from the ApiServer value given to the constructor and builds a POST request through
 * WebRequestHelper. WriteDataToRequest sends the body first, and only then does GetRequestResponse
 * read the whole reply as text for deserialization.
 */
using System.IO;
using System.Net;
using jalsaRen.Core.Api.Emailkampanecz.Models.Base;
using System;
using System.Text;
using jalsaRen.Core.Net;

namespace jalsaRen.Core.Api.Emailkampanecz
{
    public class ActionWebRequestInvoker
    {
        /// <summary>
        /// These are the two endpoints CreateWebRequestToApi can choose from: this one for
        /// ApiServer.Production and the next one for ApiServer.Sandbox.
        /// </summary>
        private const string API_ADDRESS = "https://www.emailkampane.cz/api/xml.php";
        private const string SANDBOX_API_ADDRESS = "https://www.emailkampane.cz/api/xml_sandbox.php";

        /// <summary>
        /// Set once at construction, so every request from one invoker goes to the same endpoint.
        /// </summary>
        private readonly ApiServer server;
        private readonly SerializeHelper serializer = new SerializeHelper();

        public ActionWebRequestInvoker(ApiServer server)
        {
            this.server = server;
        }

        /// <summary>
        /// Creates xml request to emailkampane.cz api
        /// </summary>
        /// <typeparam name="T">ApiAction type</typeparam>
        /// <typeparam name="S">ApiResponse type</typeparam>
        /// <param name="action">ApiAction with request data</param>
        /// <returns></returns>
        public S CreateWebRequest<T, S>(T action, int? timeout = null) where T : ApiAction where S : Response
        {
            // T must derive from ApiAction and S from Response. The action becomes a UTF-8 XML
            // string, and S is the type the raw reply text is deserialized into.
            string xmlRequest = serializer.SerializeToUTF8String(action);
            string rawResponse = CreateWebRequestToApi(xmlRequest, timeout, this.server);

            return serializer.DeserializeFromString<S>(rawResponse);
        }

        //Creates request and sends it to API
        private string CreateWebRequestToApi(string xmlData, int? timeout, ApiServer server)
        {
            string apiAddress;
            // Any ApiServer value other than Production and Sandbox throws before a request is
            // built or sent.
            switch (server)
            {
                case ApiServer.Production:
                    apiAddress = API_ADDRESS;
                    break;
                case ApiServer.Sandbox:
                    apiAddress = SANDBOX_API_ADDRESS;
                    break;
                default:
                    throw new NotImplementedException($"Api server ${server} enum value is not implemented yet.");
            }

            // timeout is passed through unchanged, so null leaves the timeout choice to
            // WebRequestHelper.
            WebRequest request = WebRequestHelper.Create(apiAddress, timeout);
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";

            // The body and its length must be written before GetRequestResponse asks for the
            // reply.
            WriteDataToRequest(request, xmlData);

            return GetRequestResponse(request);
        }

        private string GetRequestResponse(WebRequest request)
        {
            // GetResponse sends the request and blocks for the reply. Nothing here catches
            // failures, so an HTTP error status reaches the caller as a WebException. The nested
            // usings dispose the reader, stream and response even if reading throws.
            using (WebResponse response = request.GetResponse())
            {
                using (var dataStrem = response.GetResponseStream())
                {
                    // A StreamReader with no encoding given decodes as UTF-8 and honours a
                    // byte-order mark.
                    using (StreamReader strReader = new StreamReader(dataStrem))
                    {
                        return strReader.ReadToEnd();
                    }
                }
            }
        }

        private void WriteDataToRequest(WebRequest request, string data)
        {
            // ContentLength must be the byte count, not the character count. For example, "čas" is
            // 3 characters but 4 UTF-8 bytes.
            byte[] bytes = Encoding.UTF8.GetBytes(data);
            request.ContentLength = bytes.Length;

            using (Stream requestStream = request.GetRequestStream())
            {
                requestStream.Write(bytes, 0, bytes.Length);
            }
        }
    }
}

/*
 * Copies the web service's info response into settable properties. A missing domain name or unique
 * id is replaced by an empty string, and the two version strings are parsed into Version objects.
 */
using System;
using jalsaRen.Core.jalsaRenWS;

namespace jalsaRen.Core.WebService
{
    public class ServiceInfo
    {
        public ServiceInfo(InfoResponse infoResponse)
        {
            LoginType = infoResponse.LoginType.Value;
            DomainName = infoResponse.DomainName ?? String.Empty;
            UniqueId = infoResponse.UniqueID ?? String.Empty;
            CompanyName = infoResponse.CompanyName;
            SupportMail = infoResponse.SupportMail;
            // new Version throws when the text is null or badly formed, so an info response
            // missing either version can't be turned into a ServiceInfo.
            jalsaRenVersion = new Version(infoResponse.jalsaRenVersion);
            jalsaRenChecksum = infoResponse.jalsaRenChecksum;
            WebServiceVersion = new Version(infoResponse.WebServiceVersion);
        }

        public LoginType LoginType { get; set; }
        public string DomainName { get; set; }
        public string UniqueId { get; set; }
        public string CompanyName { get; set; }
        public string SupportMail { get; set; }
        public Version jalsaRenVersion { get; set; }
        public string jalsaRenChecksum { get; set; }
        public Version WebServiceVersion { get; set; }
    }
}

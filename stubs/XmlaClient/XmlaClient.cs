// Stand-in for Microsoft.AnalysisServices.Xmla.XmlaClient (not served by NuGet). Analysis Services is
// not here: this plain replacement sends the XMLA command as a SOAP Execute request over HTTP to the
// server's Data Source when that is an http(s) address; any other Data Source is refused.
using System;
using System.Collections;
using System.Data.Common;
using System.Net;

namespace Microsoft.AnalysisServices.Xmla
{
    public class XmlaClient
    {
        private string _adres;

        public void Connect(string connectionString)
        {
            DbConnectionStringBuilder csb = new DbConnectionStringBuilder { ConnectionString = connectionString };
            _adres = csb.ContainsKey("Data Source") ? Convert.ToString(csb["Data Source"]) : null;
            if (_adres == null || !_adres.StartsWith("http", StringComparison.OrdinalIgnoreCase))
                throw new NotSupportedException("XMLA stand-in: only an http(s) Data Source can be reached, got: " + _adres);
        }

        public string Send(string command, IDictionary properties)
        {
            if (_adres == null)
                throw new InvalidOperationException("XMLA stand-in: not connected.");
            string body = command.TrimStart().StartsWith("<Execute", StringComparison.Ordinal) ? command
                : "<Execute xmlns=\"urn:schemas-microsoft-com:xml-analysis\"><Command>" + command + "</Command><Properties/></Execute>";
            using (WebClient client = new WebClient { UseDefaultCredentials = true })
            {
                client.Headers[HttpRequestHeader.ContentType] = "text/xml";
                client.Headers["SOAPAction"] = "urn:schemas-microsoft-com:xml-analysis:Execute";
                return client.UploadString(_adres, "<Envelope xmlns=\"http://schemas.xmlsoap.org/soap/envelope/\"><Body>" + body + "</Body></Envelope>");
            }
        }

        public void Disconnect()
        {
            _adres = null;
        }
    }
}

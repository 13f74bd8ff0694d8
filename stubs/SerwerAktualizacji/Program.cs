// Stand-in for the vendor's update and registration web service (SOAP over HTTP, bound to 127.0.0.1).
// It answers PobierzDaneAplikacji from aplikacje.xml and, being a licence server, refuses every call
// that registers or carries a licence key. It answers HelloWorld too: SolsaVia calls it to show
// the consolidation server connected.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

namespace SerwerAktualizacji
{
    static class Program
    {
        const string Odmowa = "<response><responseType>Blad</responseType><comment>Serwer licencji odrzuca to zgłoszenie: nie rejestruje i nie przyjmuje kluczy licencyjnych.</comment></response>";

        static void Main(string[] args)
        {
            string prefix = "http://127.0.0.1:" + (args.Length > 0 ? args[0] : "8731") + "/";
            XmlDocument dane = new XmlDocument();
            dane.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "aplikacje.xml"));
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            Console.WriteLine("Serwer aktualizacji (stand-in) nasłuchuje na " + prefix);
            while (true)
            {
                HttpListenerContext ctx = listener.GetContext();
                try { Obsluz(ctx, dane); }
                catch (Exception ex) { Console.WriteLine(ex.Message); ctx.Response.StatusCode = 500; }
                finally { ctx.Response.Close(); }
            }
        }

        static void Obsluz(HttpListenerContext ctx, XmlDocument dane)
        {
            XmlDocument zadanie = new XmlDocument();
            using (StreamReader r = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                zadanie.LoadXml(r.ReadToEnd());
            XmlElement koperta = zadanie.DocumentElement;
            XmlNode operacja = koperta.SelectSingleNode("*[local-name()='Body']/*");
            if (operacja == null) { ctx.Response.StatusCode = 400; return; }

            // null: the answer carries no result element, so the caller gets null (a refused file part).
            string wynik;
            switch (operacja.LocalName)
            {
                case "PobierzDaneAplikacji":
                    XmlNode kod = operacja.SelectSingleNode("*[local-name()='kod']");
                    XmlNode aplikacja = null;
                    foreach (XmlNode a in dane.SelectNodes("/aplikacje/aplikacja"))
                        if (aplikacja == null && kod != null && a.SelectSingleNode("kod").InnerText == kod.InnerText) aplikacja = a;
                    wynik = aplikacja == null ? "" : aplikacja.OuterXml;
                    break;
                case "HelloWorld":
                    wynik = "Hello World";
                    break;
                case "LicencjaOpcja_PobierzCzescPliku":
                    wynik = null;
                    break;
                default:
                    if (operacja.LocalName.StartsWith("Rejestruj") || operacja.LocalName.StartsWith("Licencja")) wynik = Odmowa;
                    else { ctx.Response.StatusCode = 404; return; }
                    break;
            }
            Console.WriteLine(operacja.LocalName + (wynik == Odmowa || wynik == null ? ": odmowa" : ""));

            string soap = koperta.NamespaceURI;
            StringBuilder sb = new StringBuilder();
            using (XmlWriter w = XmlWriter.Create(sb, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                w.WriteStartElement("soap", "Envelope", soap);
                w.WriteStartElement("soap", "Body", soap);
                w.WriteStartElement(operacja.LocalName + "Response", operacja.NamespaceURI);
                if (wynik != null) w.WriteElementString(operacja.LocalName + "Result", operacja.NamespaceURI, wynik);
                w.WriteEndElement(); w.WriteEndElement(); w.WriteEndElement();
            }
            byte[] bajty = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?>" + sb);
            ctx.Response.ContentType = (soap.EndsWith("soap-envelope") ? "application/soap+xml" : "text/xml") + "; charset=utf-8";
            ctx.Response.ContentLength64 = bajty.Length;
            ctx.Response.OutputStream.Write(bajty, 0, bajty.Length);
        }
    }
}

// Stand-in for the license service that the console talks to, which cannot be had here.
// It keeps license keys and user accounts in memory, loaded from an XML file, answers the
// console's POSTed XML requests on http://localhost:<port>/, and records the port as
// ServerPort in the registry key the console reads, as the real service's installation does.
// Usage: mono LicenseService.exe <port> <state.xml>
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;
using Microsoft.Win32;

namespace LicenseService
{
    static class Program
    {
        private const string cREGKEY = @"SOFTWARE\MINOZA\DSSPlayerPro\License Manager";
        private const string cRESULT_OK = "0000";
        private const string cRESULT_NO_ACCOUNT = "1202";
        private const string cRESULT_UNKNOWN_REQUEST = "9999";

        /// <summary>The state: a data element holding lid and acc elements.</summary>
        private static XmlDocument _state = new XmlDocument();

        static void Main(string[] args)
        {
            int port = int.Parse(args[0]);
            _state.Load(args[1]);

            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(cREGKEY))
            {
                key.SetValue("ServerPort", port, RegistryValueKind.DWord);
            }

            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://localhost:" + port + "/");
            listener.Start();
            Console.WriteLine("License service stand-in listening on port " + port);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                string request;
                using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    request = reader.ReadToEnd();
                }
                byte[] answer = Encoding.UTF8.GetBytes(Answer(request) + "\n");
                context.Response.ContentType = "text/xml; charset=utf-8";
                context.Response.ContentLength64 = answer.Length;
                context.Response.OutputStream.Write(answer, 0, answer.Length);
                context.Response.Close();
            }
        }

        /// <summary>Handles one request and returns the answer document on one line.</summary>
        private static string Answer(string request)
        {
            XmlDocument req = new XmlDocument();
            req.LoadXml(request);
            string name = ((XmlElement)req.SelectSingleNode("/dss_service/request")).GetAttribute("name");
            XmlElement data = (XmlElement)req.SelectSingleNode("/dss_service/data");
            StringBuilder answerData = new StringBuilder();
            string result;
            lock (_state)
            {
                switch (name)
                {
                    case "get_all_licenses":
                        result = CopyAll("lid", answerData);
                        break;
                    case "get_all_accounts":
                        result = CopyAll("acc", answerData);
                        break;
                    case "del_reg_account":
                        result = DeleteAccount((XmlElement)data.SelectSingleNode("acc"));
                        break;
                    case "set_license":
                        result = SetLicense(data, answerData);
                        break;
                    default:
                        result = cRESULT_UNKNOWN_REQUEST;
                        break;
                }
            }
            return "<?xml version=\"1.0\" encoding=\"UTF-8\"?><dss_service revision=\"0001\"><response name=\""
                + SecurityEscape(name) + "\"/><result>" + result + "</result><data>" + answerData + "</data></dss_service>";
        }

        private static string CopyAll(string element, StringBuilder answerData)
        {
            foreach (XmlNode node in _state.DocumentElement.SelectNodes(element))
            {
                answerData.Append(node.OuterXml);
            }
            return cRESULT_OK;
        }

        /// <summary>Removes the account whose name, pc, ip_address and module match.</summary>
        private static string DeleteAccount(XmlElement acc)
        {
            foreach (XmlElement stored in _state.DocumentElement.SelectNodes("acc"))
            {
                if (Same(stored, acc, "name") && Same(stored, acc, "pc") && Same(stored, acc, "ip_address") && Same(stored, acc, "module"))
                {
                    _state.DocumentElement.RemoveChild(stored);
                    return cRESULT_OK;
                }
            }
            return cRESULT_NO_ACCOUNT;
        }

        private static bool Same(XmlElement a, XmlElement b, string child)
        {
            XmlNode x = a.SelectSingleNode(child);
            XmlNode y = b.SelectSingleNode(child);
            return x != null && y != null && x.InnerText == y.InnerText;
        }

        /// <summary>
        /// Stores each acceptable key with the current time. A key is refused when it is shorter
        /// than 8 characters, its second character is not D or T, its 5th to 8th are not hex, or
        /// it is registered already. Refused keys go back under data; 1210 for a D key, 1211 for
        /// a T key, 1212 for both (or for a key of no module).
        /// </summary>
        private static string SetLicense(XmlElement data, StringBuilder answerData)
        {
            bool refusedD = false;
            bool refusedT = false;
            foreach (XmlNode license in data.SelectNodes("lid/license"))
            {
                string key = license.InnerText;
                char module = key.Length > 1 ? key[1] : ' ';
                int count;
                bool valid = key.Length >= 8 && (module == 'D' || module == 'T')
                    && int.TryParse(key.Substring(4, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out count)
                    && !Registered(key);
                if (valid)
                {
                    XmlElement lid = _state.CreateElement("lid");
                    lid.AppendChild(_state.CreateElement("license")).InnerText = key;
                    lid.AppendChild(_state.CreateElement("reg_time")).InnerText = DateTime.Now.ToString("yyyyMMdd'T'HHmmss", CultureInfo.InvariantCulture);
                    _state.DocumentElement.AppendChild(lid);
                    continue;
                }
                refusedD |= module != 'T';
                refusedT |= module != 'D';
                answerData.Append("<lid><license>" + SecurityEscape(key) + "</license></lid>");
            }
            if (refusedD && refusedT)
            {
                return "1212";
            }
            return refusedD ? "1210" : refusedT ? "1211" : cRESULT_OK;
        }

        private static string SecurityEscape(string text)
        {
            return System.Security.SecurityElement.Escape(text);
        }

        private static bool Registered(string key)
        {
            foreach (XmlNode stored in _state.DocumentElement.SelectNodes("lid/license"))
            {
                if (stored.InnerText == key)
                {
                    return true;
                }
            }
            return false;
        }
    }
}

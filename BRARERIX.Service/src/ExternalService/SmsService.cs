/*
 * Records SMS transactions and sends them through an HTTP bulk-SMS gateway. GetAll and
 * GetByMobileNo query the transaction repository for rows not marked Deleted, and Insert stores a
 * new transaction. SentSMS builds an auth token and a GET query from the transaction, calls the
 * gateway through HttpWebRequestHelper, and turns the XML reply into a BulkSMSResponce with
 * XmlHelper. It then copies the reply's status onto the transaction and passes it to the
 * repository's Update.
 */
using System;
using System.Linq;
using System.Text;
using BRARERIX.Entity;
using BRARERIX.Entity.Transaction;
using BRARERIX.Entity.ExternalEntity;
using BRARERIX.Entity.Common;
using System.Net;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace BRARERIX.Service.ExternalService
{
    public class SmsService : ISmsService
    {
        #region Propertied And Constructor

        IRepository<SmsTransaction> smsTransactionRepository;
        public SmsService(IRepository<SmsTransaction> smsTransactionRepository)
        {
            this.smsTransactionRepository = smsTransactionRepository;
        }

        #endregion

        #region Method
        public IQueryable<SmsTransaction> GetAll()
        {
            return smsTransactionRepository.Table.Where(x => x.Deleted == false);
        }

        public IQueryable<SmsTransaction> GetByMobileNo(ulong Mobileno)
        {
            // The ulong is cast to long outside the lambda, so the query compares SendTo with a
            // captured long. In the default unchecked context, a number above long.MaxValue wraps
            // to a negative value.
            var sendTo = (long)Mobileno;
            return smsTransactionRepository.Table.Where(x => x.Deleted == false && x.SendTo == sendTo);
        }

        public void Insert(SmsTransaction model)
        {
            if (model == null)
                throw new ArgumentNullException("SMS");

            smsTransactionRepository.Insert(model);
        }

        public void SentSMS(SmsTransaction model)
        {
            if (model == null)
                throw new ArgumentNullException("SmsTransaction");

            string userName = "YOUR_SMS_USERNAME";
            string passward = "YOUR_SMS_PASSWORD";
            // The token is Base64 of the UTF-8 bytes of the user name, a pipe, then the password;
            // for example "u|p" becomes "dXxw".
            var authTokenByte = System.Text.Encoding.UTF8.GetBytes(userName + "|" + passward);
            var authToken = System.Convert.ToBase64String(authTokenByte);
            // The gateway's address is the setting SmsGatewayUrl when the config file has one.
            var gatewayUrl = System.Configuration.ConfigurationManager.AppSettings["SmsGatewayUrl"] ?? "http://203.0.113.10/BulkSMSAPI/BulkSMSExtAPI.php";
            // Only the message is percent-escaped, and a null message is sent as empty. The
            // gateway address fills the {5} slot, the last of the format arguments.
            var response = HttpWebRequestHelper.HttpGet(string.Format("{5}?SendFrom={0}&SendTo={1}&InMSgID={2}&AuthToken={3}&Msg={4}", model.SendFrom, model.SendTo, model.InMsgID, authToken, Uri.EscapeDataString(model.Message ?? string.Empty), gatewayUrl));
            // An XML declaration is legal only at the very start of a document, so the CR-LF just
            // before it is removed; otherwise the reader throws.
            var detail = XmlHelper.xmlDeserialize<BulkSMSResponce>(response.Replace("\r\n<?xml","<?xml"));

            if (response!=null)
            {
                model.sentDate = DateTime.UtcNow;
                model.Status = detail.Status;
                // Convert.ToByte throws OverflowException when the gateway's code lies outside 0
                // to 255.
                model.StatusCode = Convert.ToByte(detail.StatusCode);
            }
            smsTransactionRepository.Update(model);
        }

        #endregion

        #region Helper

        private class HttpWebRequestHelper
        {
            public static string HttpPost(string URI, string Parameters)
            {
                var req = System.Net.WebRequest.Create(URI);
                req.ContentType = "application/x-www-form-urlencoded";
                req.Method = "POST";
                // Encoding.ASCII turns each non-ASCII character into '?', and ContentLength is set
                // from these bytes before the request stream is opened.
                byte[] bytes = System.Text.Encoding.ASCII.GetBytes(Parameters);
                req.ContentLength = bytes.Length;
                var os = req.GetRequestStream();
                os.Write(bytes, 0, bytes.Length);
                os.Close();
                var resp = req.GetResponse();
                if (resp == null) return null;
                var sr = new StreamReader(resp.GetResponseStream());
                return sr.ReadToEnd().Trim();
            }

            public static string HttpGet(string URI)
            {
                // The response is closed once read, or it keeps its connection and later requests
                // to the gateway wait for a free one.
                using (WebResponse response = ((HttpWebRequest)WebRequest.Create(URI)).GetResponse())
                using (var sr = new StreamReader(response.GetResponseStream()))
                    return sr.ReadToEnd();
            }
        }

        private static class XmlHelper
        {
            public static T xmlDeserialize<T>(string xml)
            {
                // T needs a public parameterless constructor. This instance only supplies its
                // runtime type to the serializer and is then replaced.
                T result = Activator.CreateInstance<T>();
                var ms = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(xml));
                var serializer = new XmlSerializer(result.GetType());
                // With DTD processing prohibited, a reply containing a DOCTYPE throws
                // XmlException, and the null resolver fetches no external resources.
                var reader = XmlReader.Create(ms, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null });
                result = (T)serializer.Deserialize(reader);
                ms.Close();
                return result;
            }
        }

        #endregion
    }
}

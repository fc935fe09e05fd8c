// Stand-in for the Razorpay payment gateway's SDK (not served; Razorpay is a billing service and is not rebuilt): the
// members that the 001 web app calls, each handing on over HTTP to the Razorpay stand-in in stubs/StandIns, whose
// address is the setting RazorpayApiUrl. Orders and payments live there; a payment stays unpaid (status created)
// unless a test's own call marks it.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Digifin.Razorpay
{
    public class RazorpayClient
    {
        public RazorpayClient(string key, string secret)
        {
            var api = new Api(key, secret);
            Order = new OrderClient(api);
            Payment = new PaymentClient(api);
        }

        public OrderClient Order { get; }

        public PaymentClient Payment { get; }
    }

    /// <summary>An order or a payment as the gateway gives it: its fields in Attributes, or by name.</summary>
    public class Entity
    {
        internal Entity(JObject attributes)
        {
            Attributes = attributes;
        }

        public dynamic Attributes { get; }

        public dynamic this[string name] => Attributes[name];
    }

    public class Payment : Entity
    {
        private readonly Api _api;

        internal Payment(Api api, JObject attributes) : base(attributes)
        {
            _api = api;
        }

        /// <summary>Captures the authorized payment; options give the amount (in paise).</summary>
        public Payment Capture(Dictionary<string, object> options)
        {
            return new Payment(_api, _api.Send("POST", "payments/" + (string)Attributes["id"] + "/capture", options));
        }
    }

    public class OrderClient
    {
        private readonly Api _api;

        internal OrderClient(Api api)
        {
            _api = api;
        }

        /// <summary>Creates an order; options give amount (in paise), currency, receipt, payment_capture.</summary>
        public Entity Create(Dictionary<string, object> options)
        {
            return new Entity(_api.Send("POST", "orders", options));
        }

        public Entity Fetch(string id)
        {
            return new Entity(_api.Send("GET", "orders/" + Uri.EscapeDataString(id), null));
        }
    }

    public class PaymentClient
    {
        private readonly Api _api;

        internal PaymentClient(Api api)
        {
            _api = api;
        }

        public Payment Fetch(string id)
        {
            return new Payment(_api, _api.Send("GET", "payments/" + Uri.EscapeDataString(id), null));
        }

        /// <summary>The payments made since options' from (Unix seconds), count of them after skip.</summary>
        public List<Payment> All(Dictionary<string, object> options)
        {
            string query = string.Join("&", options.Select(o => o.Key + "=" + Uri.EscapeDataString(Convert.ToString(o.Value))));
            return _api.Send("GET", "payments?" + query, null)["items"].Select(p => new Payment(_api, (JObject)p)).ToList();
        }
    }

    /// <summary>Sends the gateway's requests, authenticated with the key and its secret, and reads the JSON answers.</summary>
    internal class Api
    {
        private readonly string _authorization;

        internal Api(string key, string secret)
        {
            _authorization = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(key + ":" + secret));
        }

        internal JObject Send(string method, string path, object body)
        {
            using (var client = new WebClient())
            {
                client.Headers[HttpRequestHeader.Authorization] = _authorization;
                client.Headers[HttpRequestHeader.ContentType] = "application/json";
                client.Encoding = Encoding.UTF8;
                string url = ConfigurationManager.AppSettings["RazorpayApiUrl"] + path;
                try
                {
                    return JObject.Parse(method == "GET" ? client.DownloadString(url) : client.UploadString(url, method, JsonConvert.SerializeObject(body)));
                }
                catch (WebException ex) when (ex.Response != null)
                {
                    using (var reader = new StreamReader(ex.Response.GetResponseStream()))
                    {
                        throw new InvalidOperationException("Razorpay " + method + " " + path + ": " + reader.ReadToEnd(), ex);
                    }
                }
            }
        }
    }
}

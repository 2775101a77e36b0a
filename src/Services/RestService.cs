/*
 * Wraps one RestSharp client for the backend: lookup lists, FAQ and text content, and inserting or
 * fetching a Pratica. The constructor fixes the base address and plugs in a Json.NET serializer,
 * and every call then runs synchronously on that client. Plain lookups go through GetMethod, which
 * rethrows any recorded exception, while the two Pratica calls fold failures into an Esito with
 * Success false.
 */
using Newtonsoft.Json;
using RestSharp;
using RestSharp.Serialization;
using RestSharp.Serializers;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DravaTia.Models;
using DravaTia.Utils;

namespace DravaTia.Services
{
    public class RestService
    {
        private Uri endpoint;
        private RestClient _client;

        public RestService()
        {
            // The DRAVATIA_API_URL environment variable overrides the built-in address; relative
            // paths such as "rest/faq" resolve against it.
            endpoint = new Uri(Environment.GetEnvironmentVariable("DRAVATIA_API_URL") ?? "https://claims-api.example/");
            _client = new RestClient(endpoint);
            // Request bodies and response parsing go through JsonNetSerializer below instead of
            // RestSharp's default serializer.
            _client.UseSerializer(() => new JsonNetSerializer());
        }

        private T GetMethod<T>(IRestRequest request) where T: new()
        {
            IRestResponse<T> response = _client.Get<T>(request);
            // Rethrows only the exception RestSharp attached to the response; when none is
            // attached, Data is returned as deserialized and may be null.
            if (response.ErrorException != null)
            {
                throw response.ErrorException;
            }

            return response.Data;
        }
        private T PostMethod<T>(IRestRequest request) where T : new()
        {
            IRestResponse<T> response = _client.Post<T>(request);

            return response.Data;
        }


        public async Task<List<CompagniaAerea>> GetCompagnie(string search)
        {
            RestRequest request = new RestRequest("compagnia");
            // On a GET this becomes the query string, for example compagnia?search=abc.
            request.AddParameter("search", search);
            return GetMethod<List<CompagniaAerea>>(request);
        }

        public List<Causa> GetCause()
        {
            RestRequest request = new RestRequest("rest/causa");
            return GetMethod<List<Causa>>(request);
        }

        public List<Faq> GetFaqs()
        {
            RestRequest request = new RestRequest("rest/faq");
            return GetMethod<List<Faq>>(request);
        }

        public List<string> GetCondizioniContrattuali()
        {
            RestRequest request = new RestRequest("rest/condizioni");
            return GetMethod<List<string>>(request);
        }

        public List<string> GetInformativaPrivacy()
        {
            RestRequest request = new RestRequest("rest/informativa");
            return GetMethod<List<string>>(request);
        }

        public List<string> GetContatti()
        {
            RestRequest request = new RestRequest("rest/contatti");
            return GetMethod<List<string>>(request);
        }



        public Esito<string> InsertPratica(Pratica pratica)
        {
            RestRequest request = new RestRequest("pratica", Method.POST)
            {
                RequestFormat = DataFormat.Json
            };
            request.AddJsonBody(pratica);
            // IsSuccessful needs a completed request with a 2xx status; otherwise RestSharp's
            // ErrorMessage is passed back with Success false.
            var response = _client.Execute<Esito<string>>(request);
            if (response.IsSuccessful)
                return response.Data;
            else
                return new Esito<string> { Success = false, Message = response.ErrorMessage };
        }

        public Esito<Pratica> GetPratica(string codPratica, string mail)
        {
            RestRequest request = new RestRequest("pratica");
            // Mail and code travel as query parameters on the same "pratica" path that
            // InsertPratica posts to.
            request.AddParameter("mail", mail);
            request.AddParameter("codPratica", codPratica);
            var response = _client.Get<Esito<Pratica>>(request);
            if (response.IsSuccessful)
                return response.Data;
            else
                return new Esito<Pratica> { Success = false, Message = response.ErrorMessage };
        }

    }

    class JsonNetSerializer : IRestSerializer
    {
        /// <summary>
        /// Every direction uses DateTimeZoneHandling.Unspecified, so Json.NET writes and reads
        /// dates without converting them to UTC or local time.
        /// </summary>
        public string Serialize(object obj) =>
            JsonConvert.SerializeObject(obj, new JsonSerializerSettings { DateTimeZoneHandling = DateTimeZoneHandling.Unspecified });

        public string Serialize(Parameter bodyParameter) =>
            JsonConvert.SerializeObject(bodyParameter.Value, new JsonSerializerSettings { DateTimeZoneHandling = DateTimeZoneHandling.Unspecified });

        /// <summary>
        /// Parses the raw response text with Json.NET into the requested type.
        /// </summary>
        public T Deserialize<T>(IRestResponse response) =>
            JsonConvert.DeserializeObject<T>(response.Content, new JsonSerializerSettings { DateTimeZoneHandling = DateTimeZoneHandling.Unspecified });

        /// <summary>
        /// Response content types RestSharp hands to this serializer for parsing.
        /// </summary>
        public string[] SupportedContentTypes { get; } =
        {
        "application/json", "text/json", "text/x-json", "text/javascript", "*+json"
    };

        public string ContentType { get; set; } = "application/json";

        public DataFormat DataFormat { get; } = DataFormat.Json;
    }
}

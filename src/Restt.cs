/*
 * Sends an HTTP POST with form-encoded fields and turns the reply into an object of the caller's
 * chosen type. Post builds the body into the datos field, sets the headers, sends through a new
 * HttpClient, and then deserializes either the response body or a synthetic error object.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace PrintWPF.WS
{
    public class Restt
    {
        private FormUrlEncodedContent datos;

        public async Task<respuesta> Post<respuesta>(string url, Params post, int parametros)
        {
            // The value 1 builds a new body; any other value reuses the body of an earlier call on
            // this instance, or builds one when there is none yet.
            if (parametros == 1 || datos == null)
            {
                datos = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("source", post.source),
                    new KeyValuePair<string, string>("source1", post.source1)
                });
            }

            HttpRequestMessage request = new HttpRequestMessage();
            request.RequestUri = new Uri(url);
            request.Method = HttpMethod.Post;
            request.Content = datos;
            request.Content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
            request.Content.Headers.ContentType.CharSet = "UTF-8";
            request.Headers.Add("Connection", "close");
            request.Headers.Add("Accept", "application/json");
            request.Headers.Add("Accept-Encoding", "identity");

            using HttpClient client = new HttpClient();
            try
            {
                HttpResponseMessage response = await client.SendAsync(request);
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    string contenido = await response.Content.ReadAsStringAsync();
                    response.Dispose();
                    // The byte order mark becomes a space, so the JSON parser sees plain
                    // whitespace where the mark stood.
                    string limpio = contenido.Replace('\uFEFF', ' ');
                    Console.WriteLine(limpio);
                    return JsonConvert.DeserializeObject<respuesta>(limpio);
                }

                // A 404 gives {'errorCode':'500','log':'NotFound'}; Newtonsoft.Json accepts the
                // single quotes and fills only properties of respuesta named like those keys.
                string error = "{ 'errorCode':'500', 'log' : '" + response.StatusCode.ToString() + "'}";
                Console.WriteLine("post error estatus code" + response.StatusCode.ToString());
                response.Dispose();
                return JsonConvert.DeserializeObject<respuesta>(error);
            }
            catch (Exception ex)
            {
                // Network failures and errors thrown while deserializing both land here, are
                // logged, and are then rethrown to the caller.
                Console.WriteLine("primer mensaje--" + ex);
                Console.WriteLine("segundo mensaje----" + ex.Message);
                throw ex;
            }
        }
    }
}

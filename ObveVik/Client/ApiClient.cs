using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using RestSharp;

namespace ObveVik.Client
{
    /// <summary>
    /// API client is mainly responsible for making the HTTP call to the API backend.
    /// </summary>
    public class ApiClient
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ApiClient" /> class for the base path of
        /// the given configuration (or of <see cref="Configuration.Default"/>).
        /// </summary>
        public ApiClient(Configuration config = null)
        {
            Configuration = config ?? ObveVik.Client.Configuration.Default;
            RestClient = string.IsNullOrEmpty(Configuration.BasePath) ? new RestClient() : new RestClient(Configuration.BasePath);
        }

        /// <summary>
        /// Gets or sets the Configuration.
        /// </summary>
        public Configuration Configuration { get; set; }

        /// <summary>
        /// Gets or sets the RestClient.
        /// </summary>
        public RestClient RestClient { get; set; }

        // Creates and sets up a RestRequest prior to a call.
        private RestRequest PrepareRequest(
            string path, RestSharp.Method method, List<KeyValuePair<string, string>> queryParams, object postBody,
            Dictionary<string, string> headerParams, Dictionary<string, string> formParams,
            Dictionary<string, FileParameter> fileParams, Dictionary<string, string> pathParams,
            string contentType)
        {
            var request = new RestRequest(path, method);

            foreach (var param in pathParams)
                request.AddParameter(param.Key, param.Value, ParameterType.UrlSegment);
            foreach (var param in headerParams)
                request.AddHeader(param.Key, param.Value);
            foreach (var param in queryParams)
                request.AddQueryParameter(param.Key, param.Value);
            foreach (var param in formParams)
                request.AddParameter(param.Key, param.Value);
            foreach (var param in fileParams)
                request.Files.Add(param.Value);

            // A model body arrives here already serialized (string) or as a byte array.
            if (postBody != null)
                request.AddParameter(contentType, postBody, ParameterType.RequestBody);

            return request;
        }

        /// <summary>
        /// Makes the HTTP request (Sync).
        /// </summary>
        /// <returns>Object (the IRestResponse)</returns>
        public object CallApi(
            string path, RestSharp.Method method, List<KeyValuePair<string, string>> queryParams, object postBody,
            Dictionary<string, string> headerParams, Dictionary<string, string> formParams,
            Dictionary<string, FileParameter> fileParams, Dictionary<string, string> pathParams,
            string contentType)
        {
            var request = PrepareRequest(path, method, queryParams, postBody, headerParams, formParams, fileParams, pathParams, contentType);
            return RestClient.Execute(request);
        }

        /// <summary>
        /// Makes the asynchronous HTTP request.
        /// </summary>
        /// <returns>The Task instance (result: the IRestResponse).</returns>
        public async Task<object> CallApiAsync(
            string path, RestSharp.Method method, List<KeyValuePair<string, string>> queryParams, object postBody,
            Dictionary<string, string> headerParams, Dictionary<string, string> formParams,
            Dictionary<string, FileParameter> fileParams, Dictionary<string, string> pathParams,
            string contentType)
        {
            var request = PrepareRequest(path, method, queryParams, postBody, headerParams, formParams, fileParams, pathParams, contentType);
            return await RestClient.ExecuteAsync(request);
        }

        /// <summary>
        /// Makes the asynchronous call of one API operation the way every generated method does:
        /// the configuration's default headers, Accept, and the x-api-key, x-auth-token and
        /// x-gastro-id keys (each only when set) as headers, the body serialized as JSON, the
        /// exception factory asked about the response, and the reply deserialized to T.
        /// </summary>
        public async Task<ApiResponse<T>> CallOperationAsync<T>(ExceptionFactory exceptionFactory, string operationName,
            RestSharp.Method method, string path, Dictionary<string, string> pathParams = null,
            List<KeyValuePair<string, string>> queryParams = null, object body = null)
        {
            var response = (IRestResponse)await CallApiAsync(path, method, queryParams ?? new List<KeyValuePair<string, string>>(),
                body == null ? null : Serialize(body), OperationHeaders(), new Dictionary<string, string>(),
                new Dictionary<string, FileParameter>(), pathParams ?? new Dictionary<string, string>(), "application/json");
            return ToApiResponse<T>(exceptionFactory, operationName, response);
        }

        /// <summary>
        /// Makes the call of one API operation (Sync), as <see cref="CallOperationAsync{T}"/> does.
        /// </summary>
        public ApiResponse<T> CallOperation<T>(ExceptionFactory exceptionFactory, string operationName,
            RestSharp.Method method, string path, Dictionary<string, string> pathParams = null,
            List<KeyValuePair<string, string>> queryParams = null, object body = null)
        {
            var response = (IRestResponse)CallApi(path, method, queryParams ?? new List<KeyValuePair<string, string>>(),
                body == null ? null : Serialize(body), OperationHeaders(), new Dictionary<string, string>(),
                new Dictionary<string, FileParameter>(), pathParams ?? new Dictionary<string, string>(), "application/json");
            return ToApiResponse<T>(exceptionFactory, operationName, response);
        }

        private Dictionary<string, string> OperationHeaders()
        {
            // A fresh copy, so nothing added here reaches the shared DefaultHeader.
            var headerParams = new Dictionary<string, string>(Configuration.DefaultHeader);
            headerParams["Accept"] = "application/json";
            foreach (var key in new[] { "x-api-key", "x-auth-token", "x-gastro-id" })
            {
                var value = Configuration.GetApiKeyWithPrefix(key);
                if (!string.IsNullOrEmpty(value))
                    headerParams[key] = value;
            }
            return headerParams;
        }

        private ApiResponse<T> ToApiResponse<T>(ExceptionFactory exceptionFactory, string operationName, IRestResponse response)
        {
            // Errors surface only through the factory (the default one throws for 0 and >= 400).
            var exception = exceptionFactory?.Invoke(operationName, response);
            if (exception != null)
                throw exception;
            return new ApiResponse<T>((int)response.StatusCode,
                response.Headers.ToDictionary(x => x.Name, x => string.Join(",", x.Value)),
                (T)Deserialize(response, typeof(T)));
        }

        /// <summary>
        /// If parameter is DateTime, output in a formatted string (default ISO 8601); a bool as
        /// "true"/"false"; a list joined with commas; otherwise its plain string form.
        /// </summary>
        public string ParameterToString(object obj)
        {
            if (obj is DateTime dateTime)
                return dateTime.ToString(Configuration.DateTimeFormat);
            if (obj is DateTimeOffset dateTimeOffset)
                return dateTimeOffset.ToString(Configuration.DateTimeFormat);
            if (obj is bool boolean)
                return boolean ? "true" : "false";
            if (obj is IList list)
                return string.Join(",", list.Cast<object>().Select(ParameterToString));
            return Convert.ToString(obj, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Convert params to key/value pairs for use in the query; with the "multi" collection
        /// format a list becomes one pair per item.
        /// </summary>
        public IEnumerable<KeyValuePair<string, string>> ParameterToKeyValuePairs(string collectionFormat, string name, object value)
        {
            if (collectionFormat == "multi" && value is IEnumerable items && value is not string)
                return items.Cast<object>().Select(item => new KeyValuePair<string, string>(name, ParameterToString(item))).ToList();
            return new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>(name, ParameterToString(value)) };
        }

        /// <summary>
        /// Deserialize the JSON string into a proper object.
        /// </summary>
        /// <param name="response">The HTTP response.</param>
        /// <param name="type">Object type.</param>
        /// <returns>Object representation of the JSON string.</returns>
        public object Deserialize(IRestResponse response, Type type)
        {
            if (type == typeof(byte[]))
                return response.RawBytes;
            if (type == typeof(string))
                return response.Content;
            try
            {
                return JsonConvert.DeserializeObject(response.Content, type);
            }
            catch (Exception e)
            {
                throw new ApiException(500, e.Message);
            }
        }

        /// <summary>
        /// Serialize an input (model) into JSON string
        /// </summary>
        public string Serialize(object obj)
        {
            try
            {
                return obj != null ? JsonConvert.SerializeObject(obj) : null;
            }
            catch (Exception e)
            {
                throw new ApiException(500, e.Message);
            }
        }

        /// <summary>
        /// Select the Content-Type header's value from the given content-type array: JSON when
        /// listed, when nothing or any type ("*/*") is declared (the models go out as JSON),
        /// else the first one.
        /// </summary>
        public string SelectHeaderContentType(string[] contentTypes)
        {
            if (contentTypes.Length == 0 || contentTypes.Contains("*/*"))
                return "application/json";
            return contentTypes.FirstOrDefault(c => c.ToLowerInvariant().Contains("json")) ?? contentTypes[0];
        }

        /// <summary>
        /// Select the Accept header's value from the given accepts array: JSON when listed,
        /// null for none, else all joined with commas.
        /// </summary>
        public string SelectHeaderAccept(string[] accepts)
        {
            if (accepts.Length == 0)
                return null;
            if (accepts.Contains("application/json", StringComparer.OrdinalIgnoreCase))
                return "application/json";
            return string.Join(",", accepts);
        }
    }
}

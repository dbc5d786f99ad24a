using System;
using System.Collections.Generic;
using RestSharp;

namespace ObveVik.Client
{
    /// <summary>
    /// Represents a set of configuration settings
    /// </summary>
    public class Configuration
    {
        /// <summary>
        /// Default creation of exceptions for a given method name and response object
        /// </summary>
        public static readonly ExceptionFactory DefaultExceptionFactory = (methodName, response) =>
        {
            var status = (int)response.StatusCode;
            if (status >= 400)
            {
                return new ApiException(status,
                    string.Format("Error calling {0}: {1}", methodName, response.Content),
                    response.Content);
            }
            // No reply arrived (connection refused, timeout, certificate): status 0.
            if (status == 0)
            {
                return new ApiException(status,
                    string.Format("Error calling {0}: {1}", methodName, response.ErrorMessage), response.ErrorMessage);
            }
            return null;
        };

        private static Configuration _defaultConfiguration = new Configuration();

        /// <summary>
        /// Gets or sets the default Configuration, used by every API class built without one.
        /// </summary>
        public static Configuration Default
        {
            get { return _defaultConfiguration; }
            set { _defaultConfiguration = value; }
        }

        private string _basePath;
        private ApiClient _apiClient;

        /// <summary>
        /// Gets or sets the base path (scheme and host of the Basismodul). Null until a
        /// connection is chosen.
        /// </summary>
        public virtual string BasePath
        {
            get { return _basePath; }
            set
            {
                _basePath = value;
                // pass-through to ApiClient if it's set.
                if (_apiClient != null && !string.IsNullOrEmpty(value))
                    _apiClient.RestClient.BaseUrl = new Uri(value);
            }
        }

        /// <summary>
        /// Gets the API client, created on first use for <see cref="BasePath"/>.
        /// </summary>
        public virtual ApiClient ApiClient
        {
            get { return _apiClient ??= new ApiClient(this); }
        }

        /// <summary>
        /// Gets or sets the default header.
        /// </summary>
        public virtual IDictionary<string, string> DefaultHeader { get; set; } = new Dictionary<string, string>();

        /// <summary>
        /// Gets or sets the API key based on the authentication name.
        /// </summary>
        public virtual IDictionary<string, string> ApiKey { get; set; } = new Dictionary<string, string>();

        /// <summary>
        /// Gets or sets the prefix (e.g. Token) of the API key based on the authentication name.
        /// </summary>
        public virtual IDictionary<string, string> ApiKeyPrefix { get; set; } = new Dictionary<string, string>();

        /// <summary>
        /// Gets or sets the date time format used when serializing in the ApiClient.
        /// </summary>
        public virtual string DateTimeFormat { get; set; } = "o";

        /// <summary>
        /// Gets the API key with prefix.
        /// </summary>
        /// <param name="apiKeyIdentifier">API key identifier (authentication scheme).</param>
        /// <returns>API key with prefix, or null when none is set.</returns>
        public string GetApiKeyWithPrefix(string apiKeyIdentifier)
        {
            ApiKey.TryGetValue(apiKeyIdentifier, out var apiKeyValue);
            if (ApiKeyPrefix.TryGetValue(apiKeyIdentifier, out var apiKeyPrefix))
                return apiKeyPrefix + " " + apiKeyValue;
            return apiKeyValue;
        }

        /// <summary>
        /// Add default header.
        /// </summary>
        public void AddDefaultHeader(string key, string value)
        {
            DefaultHeader[key] = value;
        }

        /// <summary>
        /// Add Api Key Header.
        /// </summary>
        public void AddApiKey(string key, string value)
        {
            ApiKey[key] = value;
        }
    }
}

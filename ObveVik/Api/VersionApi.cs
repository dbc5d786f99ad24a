using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RestSharp;
using ObveVik.Client;
using ObveVik.Model;

namespace ObveVik.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public partial class VersionApi : IApiAccessor
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VersionApi"/> class using the given
        /// Configuration, or <see cref="Configuration.Default"/> when none is given.
        /// </summary>
        public VersionApi(Configuration? configuration = null)
        {
            this.Configuration = configuration ?? Configuration.Default;
            ExceptionFactory = Configuration.DefaultExceptionFactory;
        }

        /// <summary>
        /// Gets or sets the configuration object
        /// </summary>
        public Configuration Configuration { get; set; }

        /// <summary>
        /// Provides a factory method hook for the creation of exceptions.
        /// </summary>
        public ExceptionFactory ExceptionFactory { get; set; }

        /// <summary>
        /// Gets the base path of the API client.
        /// </summary>
        public string GetBasePath() => this.Configuration.BasePath;

        /// <summary>
        /// Get the server's API version
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ResVersion</returns>
        public async System.Threading.Tasks.Task<ResVersion> GetVersionAsync()
        {
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<ResVersion>(ExceptionFactory, "GetVersion",
                RestSharp.Method.GET, "/version", null, null, null);
            return localVarResponse.Data;
        }
    }
}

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
    public partial class LoginApi : IApiAccessor
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LoginApi"/> class using the given
        /// Configuration, or <see cref="Configuration.Default"/> when none is given.
        /// </summary>
        public LoginApi(Configuration? configuration = null)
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
        /// Sign an employee in
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">body</param>
        /// <returns>Task of ResLogin</returns>
        public async System.Threading.Tasks.Task<ResLogin> LoginAsync(ReqLogin body)
        {
            // verify the required parameter 'body' is set
            if (body == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'body' when calling LoginApi->Login");
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<ResLogin>(ExceptionFactory, "Login",
                RestSharp.Method.POST, "/login", null, null, body);
            return localVarResponse.Data;
        }
    }
}

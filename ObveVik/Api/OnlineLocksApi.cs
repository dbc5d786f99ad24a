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
    public partial class OnlineLocksApi : IApiAccessor
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OnlineLocksApi"/> class using the given
        /// Configuration, or <see cref="Configuration.Default"/> when none is given.
        /// </summary>
        public OnlineLocksApi(Configuration? configuration = null)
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
        /// Create online locks (one result per lock)
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">body</param>
        /// <returns>Task of List&lt;Res&gt;</returns>
        public async System.Threading.Tasks.Task<List<Res>> CreateOnlineLockAsync(ReqOnlinelocks body)
        {
            // verify the required parameter 'body' is set
            if (body == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'body' when calling OnlineLocksApi->CreateOnlineLock");
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<List<Res>>(ExceptionFactory, "CreateOnlineLock",
                RestSharp.Method.POST, "/online_locks/create", null, null, body);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Delete an online lock
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="lockId">path</param>
        /// <returns>Task of Res</returns>
        public async System.Threading.Tasks.Task<Res> DeleteOnlineLockAsync(int? lockId)
        {
            // verify the required parameter 'lockId' is set
            if (lockId == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'lockId' when calling OnlineLocksApi->DeleteOnlineLock");
            var pathParams = new Dictionary<string, string>();
            pathParams["lock_id"] = this.Configuration.ApiClient.ParameterToString(lockId); // path parameter
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<Res>(ExceptionFactory, "DeleteOnlineLock",
                RestSharp.Method.POST, "/online_locks/{lock_id}/delete", pathParams, null, null);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Get the online locks between two dates
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="fromDate">(optional) query</param>
        /// <param name="toDate">(optional) query</param>
        /// <returns>Task of List&lt;ResOnlinelock&gt;</returns>
        public async System.Threading.Tasks.Task<List<ResOnlinelock>> GetOnlineLocksAsync(string? fromDate, string? toDate)
        {
            var queryParams = new List<KeyValuePair<string, string>>();
            if (fromDate != null) queryParams.AddRange(this.Configuration.ApiClient.ParameterToKeyValuePairs("", "from_date", fromDate)); // query parameter
            if (toDate != null) queryParams.AddRange(this.Configuration.ApiClient.ParameterToKeyValuePairs("", "to_date", toDate)); // query parameter
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<List<ResOnlinelock>>(ExceptionFactory, "GetOnlineLocks",
                RestSharp.Method.GET, "/online_locks", null, queryParams, null);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Change an online lock
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">body</param>
        /// <param name="lockId">path</param>
        /// <returns>Task of Res</returns>
        public async System.Threading.Tasks.Task<Res> UpdateOnlineLockAsync(ReqOnlinelock body, int? lockId)
        {
            // verify the required parameter 'body' is set
            if (body == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'body' when calling OnlineLocksApi->UpdateOnlineLock");
            // verify the required parameter 'lockId' is set
            if (lockId == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'lockId' when calling OnlineLocksApi->UpdateOnlineLock");
            var pathParams = new Dictionary<string, string>();
            pathParams["lock_id"] = this.Configuration.ApiClient.ParameterToString(lockId); // path parameter
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<Res>(ExceptionFactory, "UpdateOnlineLock",
                RestSharp.Method.POST, "/online_locks/{lock_id}/update", pathParams, null, body);
            return localVarResponse.Data;
        }
    }
}

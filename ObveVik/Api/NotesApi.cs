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
    public partial class NotesApi : IApiAccessor
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NotesApi"/> class using the given
        /// Configuration, or <see cref="Configuration.Default"/> when none is given.
        /// </summary>
        public NotesApi(Configuration? configuration = null)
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
        /// Delete the note of a day
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="date">path</param>
        /// <returns>Task of ResNoteChange</returns>
        public async System.Threading.Tasks.Task<ResNoteChange> DeleteNoteAsync(string date)
        {
            // verify the required parameter 'date' is set
            if (date == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'date' when calling NotesApi->DeleteNote");
            var pathParams = new Dictionary<string, string>();
            pathParams["date"] = this.Configuration.ApiClient.ParameterToString(date); // path parameter
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<ResNoteChange>(ExceptionFactory, "DeleteNote",
                RestSharp.Method.POST, "/notes/{date}/delete", pathParams, null, null);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Get the note of a day
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="date">path</param>
        /// <returns>Task of ResNote</returns>
        public async System.Threading.Tasks.Task<ResNote> GetNoteAsync(string date)
        {
            // verify the required parameter 'date' is set
            if (date == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'date' when calling NotesApi->GetNote");
            var pathParams = new Dictionary<string, string>();
            pathParams["date"] = this.Configuration.ApiClient.ParameterToString(date); // path parameter
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<ResNote>(ExceptionFactory, "GetNote",
                RestSharp.Method.GET, "/notes/{date}", pathParams, null, null);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Get the notes ("future": from today on)
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="filter">(optional) query</param>
        /// <returns>Task of List&lt;ResNote&gt;</returns>
        public async System.Threading.Tasks.Task<List<ResNote>> GetNotesAsync(string? filter)
        {
            var queryParams = new List<KeyValuePair<string, string>>();
            if (filter != null) queryParams.AddRange(this.Configuration.ApiClient.ParameterToKeyValuePairs("", "filter", filter)); // query parameter
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<List<ResNote>>(ExceptionFactory, "GetNotes",
                RestSharp.Method.GET, "/notes", null, queryParams, null);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Save the note of a day
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">body</param>
        /// <param name="date">path</param>
        /// <returns>Task of Res</returns>
        public async System.Threading.Tasks.Task<ResNoteChange> UpdateNoteAsync(ReqNote body, string date)
        {
            // verify the required parameter 'body' is set
            if (body == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'body' when calling NotesApi->UpdateNote");
            // verify the required parameter 'date' is set
            if (date == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'date' when calling NotesApi->UpdateNote");
            var pathParams = new Dictionary<string, string>();
            pathParams["date"] = this.Configuration.ApiClient.ParameterToString(date); // path parameter
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<ResNoteChange>(ExceptionFactory, "UpdateNote",
                RestSharp.Method.POST, "/notes/{date}/update", pathParams, null, body);
            return localVarResponse.Data;
        }
    }
}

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
    public partial class ContactsApi : IApiAccessor
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ContactsApi"/> class using the given
        /// Configuration, or <see cref="Configuration.Default"/> when none is given.
        /// </summary>
        public ContactsApi(Configuration? configuration = null)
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
        /// Create a contact
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">body</param>
        /// <returns>Task of ResContactChange</returns>
        public async System.Threading.Tasks.Task<ResContactChange> AddContactAsync(ReqContact body)
        {
            // verify the required parameter 'body' is set
            if (body == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'body' when calling ContactsApi->AddContact");
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<ResContactChange>(ExceptionFactory, "AddContact",
                RestSharp.Method.POST, "/contacts/create", null, null, body);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Get a contact
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="contactId">path</param>
        /// <returns>Task of ResContact</returns>
        public async System.Threading.Tasks.Task<ResContact> GetContactAsync(string contactId)
        {
            // verify the required parameter 'contactId' is set
            if (contactId == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'contactId' when calling ContactsApi->GetContact");
            var pathParams = new Dictionary<string, string>();
            pathParams["contact_id"] = this.Configuration.ApiClient.ParameterToString(contactId); // path parameter
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<ResContact>(ExceptionFactory, "GetContact",
                RestSharp.Method.GET, "/contacts/{contact_id}", pathParams, null, null);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Count a contact's reservations
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="contactId">path</param>
        /// <returns>Task of ResReservationCount</returns>
        public async System.Threading.Tasks.Task<ResReservationCount> GetReservationCountAsync(string contactId)
        {
            // verify the required parameter 'contactId' is set
            if (contactId == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'contactId' when calling ContactsApi->GetReservationCount");
            var pathParams = new Dictionary<string, string>();
            pathParams["contact_id"] = this.Configuration.ApiClient.ParameterToString(contactId); // path parameter
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<ResReservationCount>(ExceptionFactory, "GetReservationCount",
                RestSharp.Method.GET, "/contacts/{contact_id}/reservation_count", pathParams, null, null);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Get the ids of a contact's reservations
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="contactId">path</param>
        /// <returns>Task of List&lt;int?&gt;</returns>
        public async System.Threading.Tasks.Task<List<int?>> GetReservationIdsAsync(string contactId)
        {
            // verify the required parameter 'contactId' is set
            if (contactId == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'contactId' when calling ContactsApi->GetReservationIds");
            var pathParams = new Dictionary<string, string>();
            pathParams["contact_id"] = this.Configuration.ApiClient.ParameterToString(contactId); // path parameter
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<List<int?>>(ExceptionFactory, "GetReservationIds",
                RestSharp.Method.GET, "/contacts/{contact_id}/reservation_ids", pathParams, null, null);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Save a reservation's contact (as a new contact when saveToNewContact)
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">body</param>
        /// <param name="saveToNewContact">(optional) query</param>
        /// <returns>Task of ResContactChange</returns>
        public async System.Threading.Tasks.Task<ResContactChange> NewContactAsync(ReqContact body, bool? saveToNewContact)
        {
            // verify the required parameter 'body' is set
            if (body == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'body' when calling ContactsApi->NewContact");
            var queryParams = new List<KeyValuePair<string, string>>();
            if (saveToNewContact != null) queryParams.AddRange(this.Configuration.ApiClient.ParameterToKeyValuePairs("", "save_to_new_contact", saveToNewContact)); // query parameter
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<ResContactChange>(ExceptionFactory, "NewContact",
                RestSharp.Method.POST, "/contacts/new", null, queryParams, body);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Search contacts
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="search">(optional) query</param>
        /// <returns>Task of List&lt;ResContact&gt;</returns>
        public async System.Threading.Tasks.Task<List<ResContact>> SearchContactsAsync(string? search)
        {
            var queryParams = new List<KeyValuePair<string, string>>();
            if (search != null) queryParams.AddRange(this.Configuration.ApiClient.ParameterToKeyValuePairs("", "search", search)); // query parameter
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<List<ResContact>>(ExceptionFactory, "SearchContacts",
                RestSharp.Method.GET, "/contacts/search", null, queryParams, null);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Change a contact
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">body</param>
        /// <param name="contactId">path</param>
        /// <returns>Task of ResContactChange</returns>
        public async System.Threading.Tasks.Task<ResContactChange> UpdateContactAsync(ReqContact body, string contactId)
        {
            // verify the required parameter 'body' is set
            if (body == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'body' when calling ContactsApi->UpdateContact");
            // verify the required parameter 'contactId' is set
            if (contactId == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'contactId' when calling ContactsApi->UpdateContact");
            var pathParams = new Dictionary<string, string>();
            pathParams["contact_id"] = this.Configuration.ApiClient.ParameterToString(contactId); // path parameter
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<ResContactChange>(ExceptionFactory, "UpdateContact",
                RestSharp.Method.POST, "/contacts/{contact_id}/update", pathParams, null, body);
            return localVarResponse.Data;
        }
    }
}

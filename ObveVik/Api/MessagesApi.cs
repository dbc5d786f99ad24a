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
    public partial class MessagesApi : IApiAccessor
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MessagesApi"/> class using the given
        /// Configuration, or <see cref="Configuration.Default"/> when none is given.
        /// </summary>
        public MessagesApi(Configuration? configuration = null)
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
        /// Delete a message
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="messageId">path</param>
        /// <returns>Task of Res</returns>
        public async System.Threading.Tasks.Task<Res> DeleteMessageAsync(int? messageId)
        {
            // verify the required parameter 'messageId' is set
            if (messageId == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'messageId' when calling MessagesApi->DeleteMessage");
            var pathParams = new Dictionary<string, string>();
            pathParams["message_id"] = this.Configuration.ApiClient.ParameterToString(messageId); // path parameter
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<Res>(ExceptionFactory, "DeleteMessage",
                RestSharp.Method.POST, "/messages/{message_id}/delete", pathParams, null, null);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Get one page of e-mails (outbox or sent)
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="pageSize">(optional) query</param>
        /// <param name="pageIndex">(optional) query</param>
        /// <param name="isOutbox">(optional) query</param>
        /// <returns>Task of ResEmailMessages</returns>
        public async System.Threading.Tasks.Task<ResEmailMessages> GetEmailsMessagesAsync(int? pageSize, int? pageIndex, bool? isOutbox)
        {
            var queryParams = new List<KeyValuePair<string, string>>();
            if (pageSize != null) queryParams.AddRange(this.Configuration.ApiClient.ParameterToKeyValuePairs("", "page_size", pageSize)); // query parameter
            if (pageIndex != null) queryParams.AddRange(this.Configuration.ApiClient.ParameterToKeyValuePairs("", "page_index", pageIndex)); // query parameter
            if (isOutbox != null) queryParams.AddRange(this.Configuration.ApiClient.ParameterToKeyValuePairs("", "is_outbox", isOutbox)); // query parameter
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<ResEmailMessages>(ExceptionFactory, "GetEmailsMessages",
                RestSharp.Method.GET, "/messages/emails", null, queryParams, null);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Get the delivery status of an SMS
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="messageId">path</param>
        /// <returns>Task of ResSmsDeliverStatus</returns>
        public async System.Threading.Tasks.Task<ResSmsDeliverStatus> GetSmsDeliverStatusAsync(int? messageId)
        {
            // verify the required parameter 'messageId' is set
            if (messageId == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'messageId' when calling MessagesApi->GetSmsDeliverStatus");
            var pathParams = new Dictionary<string, string>();
            pathParams["message_id"] = this.Configuration.ApiClient.ParameterToString(messageId); // path parameter
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<ResSmsDeliverStatus>(ExceptionFactory, "GetSmsDeliverStatus",
                RestSharp.Method.GET, "/messages/sms/{message_id}/deliver_status", pathParams, null, null);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Get one page of SMS (outbox or sent)
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="pageSize">(optional) query</param>
        /// <param name="pageIndex">(optional) query</param>
        /// <param name="isOutbox">(optional) query</param>
        /// <returns>Task of ResSmsMessages</returns>
        public async System.Threading.Tasks.Task<ResSmsMessages> GetSmsMessagesAsync(int? pageSize, int? pageIndex, bool? isOutbox)
        {
            var queryParams = new List<KeyValuePair<string, string>>();
            if (pageSize != null) queryParams.AddRange(this.Configuration.ApiClient.ParameterToKeyValuePairs("", "page_size", pageSize)); // query parameter
            if (pageIndex != null) queryParams.AddRange(this.Configuration.ApiClient.ParameterToKeyValuePairs("", "page_index", pageIndex)); // query parameter
            if (isOutbox != null) queryParams.AddRange(this.Configuration.ApiClient.ParameterToKeyValuePairs("", "is_outbox", isOutbox)); // query parameter
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<ResSmsMessages>(ExceptionFactory, "GetSmsMessages",
                RestSharp.Method.GET, "/messages/sms", null, queryParams, null);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Find the e-mails of a reservation or contact
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="reservationId">(optional) query</param>
        /// <param name="contact">(optional) query</param>
        /// <returns>Task of List&lt;ResEmailMessage&gt;</returns>
        public async System.Threading.Tasks.Task<List<ResEmailMessage>> SearchEmailMessagesAsync(int? reservationId, string? contact)
        {
            var queryParams = new List<KeyValuePair<string, string>>();
            if (reservationId != null) queryParams.AddRange(this.Configuration.ApiClient.ParameterToKeyValuePairs("", "reservation_id", reservationId)); // query parameter
            if (contact != null) queryParams.AddRange(this.Configuration.ApiClient.ParameterToKeyValuePairs("", "contact", contact)); // query parameter
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<List<ResEmailMessage>>(ExceptionFactory, "SearchEmailMessages",
                RestSharp.Method.GET, "/messages/emails/search", null, queryParams, null);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Find the SMS of a reservation or contact
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="reservationId">(optional) query</param>
        /// <param name="contact">(optional) query</param>
        /// <returns>Task of List&lt;ResSmsMessage&gt;</returns>
        public async System.Threading.Tasks.Task<List<ResSmsMessage>> SearchSmsMessagesAsync(int? reservationId, string? contact)
        {
            var queryParams = new List<KeyValuePair<string, string>>();
            if (reservationId != null) queryParams.AddRange(this.Configuration.ApiClient.ParameterToKeyValuePairs("", "reservation_id", reservationId)); // query parameter
            if (contact != null) queryParams.AddRange(this.Configuration.ApiClient.ParameterToKeyValuePairs("", "contact", contact)); // query parameter
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<List<ResSmsMessage>>(ExceptionFactory, "SearchSmsMessages",
                RestSharp.Method.GET, "/messages/sms/search", null, queryParams, null);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Send an e-mail
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">body</param>
        /// <returns>Task of Res</returns>
        public async System.Threading.Tasks.Task<Res> SendMailAsync(ReqSendMail body)
        {
            // verify the required parameter 'body' is set
            if (body == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'body' when calling MessagesApi->SendMail");
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<Res>(ExceptionFactory, "SendMail",
                RestSharp.Method.POST, "/messages/send_mail", null, null, body);
            return localVarResponse.Data;
        }
    }
}

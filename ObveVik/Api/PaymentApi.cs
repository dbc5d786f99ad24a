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
    public partial class PaymentApi : IApiAccessor
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PaymentApi"/> class using the given
        /// Configuration, or <see cref="Configuration.Default"/> when none is given.
        /// </summary>
        public PaymentApi(Configuration? configuration = null)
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
        /// Capture a reservation's payment
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="reservationId">path</param>
        /// <returns>Task of ResPaymentCapture</returns>
        public async System.Threading.Tasks.Task<ResPaymentCapture> CapturePaymentAsync(int? reservationId)
        {
            // verify the required parameter 'reservationId' is set
            if (reservationId == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'reservationId' when calling PaymentApi->CapturePayment");
            var pathParams = new Dictionary<string, string>();
            pathParams["reservation_id"] = this.Configuration.ApiClient.ParameterToString(reservationId); // path parameter
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<ResPaymentCapture>(ExceptionFactory, "CapturePayment",
                RestSharp.Method.POST, "/payments/{reservation_id}/capture", pathParams, null, null);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Get the payments between two dates
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="fromDate">(optional) query</param>
        /// <param name="toDate">(optional) query</param>
        /// <returns>Task of List&lt;ResPayment&gt;</returns>
        public async System.Threading.Tasks.Task<List<ResPayment>> GetPaymentsAsync(string? fromDate, string? toDate)
        {
            var queryParams = new List<KeyValuePair<string, string>>();
            if (fromDate != null) queryParams.AddRange(this.Configuration.ApiClient.ParameterToKeyValuePairs("", "from_date", fromDate)); // query parameter
            if (toDate != null) queryParams.AddRange(this.Configuration.ApiClient.ParameterToKeyValuePairs("", "to_date", toDate)); // query parameter
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<List<ResPayment>>(ExceptionFactory, "GetPayments",
                RestSharp.Method.GET, "/payments", null, queryParams, null);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Get a reservation's payment
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="reservationId">path</param>
        /// <param name="includeLog">(optional) query</param>
        /// <param name="refresh">(optional) query</param>
        /// <returns>Task of ResPayment</returns>
        public async System.Threading.Tasks.Task<ResPayment> GetReservationPaymentAsync(int? reservationId, bool? includeLog, bool? refresh)
        {
            // verify the required parameter 'reservationId' is set
            if (reservationId == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'reservationId' when calling PaymentApi->GetReservationPayment");
            var pathParams = new Dictionary<string, string>();
            pathParams["reservation_id"] = this.Configuration.ApiClient.ParameterToString(reservationId); // path parameter
            var queryParams = new List<KeyValuePair<string, string>>();
            if (includeLog != null) queryParams.AddRange(this.Configuration.ApiClient.ParameterToKeyValuePairs("", "include_log", includeLog)); // query parameter
            if (refresh != null) queryParams.AddRange(this.Configuration.ApiClient.ParameterToKeyValuePairs("", "refresh", refresh)); // query parameter
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<ResPayment>(ExceptionFactory, "GetReservationPayment",
                RestSharp.Method.GET, "/payments/{reservation_id}", pathParams, queryParams, null);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Refund a reservation's payment
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="reservationId">path</param>
        /// <returns>Task of Res</returns>
        public async System.Threading.Tasks.Task<Res> RefundPaymentAsync(int? reservationId)
        {
            // verify the required parameter 'reservationId' is set
            if (reservationId == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'reservationId' when calling PaymentApi->RefundPayment");
            var pathParams = new Dictionary<string, string>();
            pathParams["reservation_id"] = this.Configuration.ApiClient.ParameterToString(reservationId); // path parameter
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<Res>(ExceptionFactory, "RefundPayment",
                RestSharp.Method.POST, "/payments/{reservation_id}/refund", pathParams, null, null);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Send the invoice of a reservation's payment
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="reservationId">path</param>
        /// <returns>Task of Res</returns>
        public async System.Threading.Tasks.Task<Res> SendInvoicePaymentAsync(int? reservationId)
        {
            // verify the required parameter 'reservationId' is set
            if (reservationId == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'reservationId' when calling PaymentApi->SendInvoicePayment");
            var pathParams = new Dictionary<string, string>();
            pathParams["reservation_id"] = this.Configuration.ApiClient.ParameterToString(reservationId); // path parameter
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<Res>(ExceptionFactory, "SendInvoicePayment",
                RestSharp.Method.POST, "/payments/{reservation_id}/send_invoice", pathParams, null, null);
            return localVarResponse.Data;
        }
    }
}

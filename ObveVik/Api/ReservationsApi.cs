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
    public partial class ReservationsApi : IApiAccessor
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReservationsApi"/> class using the given
        /// Configuration, or <see cref="Configuration.Default"/> when none is given.
        /// </summary>
        public ReservationsApi(Configuration? configuration = null)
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
        /// Create a reservation
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">body</param>
        /// <returns>Task of ResReservationChange</returns>
        public async System.Threading.Tasks.Task<ResReservationChange> AddReservationAsync(ReqReservation body)
        {
            // verify the required parameter 'body' is set
            if (body == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'body' when calling ReservationsApi->AddReservation");
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<ResReservationChange>(ExceptionFactory, "AddReservation",
                RestSharp.Method.POST, "/reservations/create", null, null, body);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Cancel a reservation
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="reservationId">path</param>
        /// <param name="reason">(optional) query</param>
        /// <param name="note">(optional) query</param>
        /// <param name="sendNotification">(optional) query</param>
        /// <param name="cancelSeries">(optional) query</param>
        /// <returns>Task of ResReservationChange</returns>
        public async System.Threading.Tasks.Task<ResReservationChange> CancelReservationAsync(int? reservationId, string? reason, string? note, bool? sendNotification, bool? cancelSeries)
        {
            // verify the required parameter 'reservationId' is set
            if (reservationId == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'reservationId' when calling ReservationsApi->CancelReservation");
            var pathParams = new Dictionary<string, string>();
            pathParams["reservation_id"] = this.Configuration.ApiClient.ParameterToString(reservationId); // path parameter
            var queryParams = new List<KeyValuePair<string, string>>();
            if (reason != null) queryParams.AddRange(this.Configuration.ApiClient.ParameterToKeyValuePairs("", "reason", reason)); // query parameter
            if (note != null) queryParams.AddRange(this.Configuration.ApiClient.ParameterToKeyValuePairs("", "note", note)); // query parameter
            if (sendNotification != null) queryParams.AddRange(this.Configuration.ApiClient.ParameterToKeyValuePairs("", "send_notification", sendNotification)); // query parameter
            if (cancelSeries != null) queryParams.AddRange(this.Configuration.ApiClient.ParameterToKeyValuePairs("", "cancel_series", cancelSeries)); // query parameter
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<ResReservationChange>(ExceptionFactory, "CancelReservation",
                RestSharp.Method.POST, "/reservations/{reservation_id}/cancel", pathParams, queryParams, null);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Confirm a reservation and/or notify the guest
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">body</param>
        /// <param name="reservationId">path</param>
        /// <returns>Task of ResReservationChange</returns>
        public async System.Threading.Tasks.Task<ResReservationChange> ConfirmReservationAsync(ReqConfirmation body, int? reservationId)
        {
            // verify the required parameter 'body' is set
            if (body == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'body' when calling ReservationsApi->ConfirmReservation");
            // verify the required parameter 'reservationId' is set
            if (reservationId == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'reservationId' when calling ReservationsApi->ConfirmReservation");
            var pathParams = new Dictionary<string, string>();
            pathParams["reservation_id"] = this.Configuration.ApiClient.ParameterToString(reservationId); // path parameter
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<ResReservationChange>(ExceptionFactory, "ConfirmReservation",
                RestSharp.Method.POST, "/reservations/{reservation_id}/confirm", pathParams, null, body);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Make a reservation a series on the given dates
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">body</param>
        /// <returns>Task of ResReservationSeries</returns>
        public async System.Threading.Tasks.Task<ResReservationSeries> CreateReservationSeriesAsync(ReqReservationSeries body)
        {
            // verify the required parameter 'body' is set
            if (body == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'body' when calling ReservationsApi->CreateReservationSeries");
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<ResReservationSeries>(ExceptionFactory, "CreateReservationSeries",
                RestSharp.Method.POST, "/reservations/series/create", null, null, body);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Decline (cancel) a reservation and notify the guest
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">body</param>
        /// <param name="reservationId">path</param>
        /// <returns>Task of ResReservationChange</returns>
        public async System.Threading.Tasks.Task<ResReservationChange> DeclineReservationAsync(ReqDecline body, int? reservationId)
        {
            // verify the required parameter 'body' is set
            if (body == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'body' when calling ReservationsApi->DeclineReservation");
            // verify the required parameter 'reservationId' is set
            if (reservationId == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'reservationId' when calling ReservationsApi->DeclineReservation");
            var pathParams = new Dictionary<string, string>();
            pathParams["reservation_id"] = this.Configuration.ApiClient.ParameterToString(reservationId); // path parameter
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<ResReservationChange>(ExceptionFactory, "DeclineReservation",
                RestSharp.Method.POST, "/reservations/{reservation_id}/decline", pathParams, null, body);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Get the function sheets between two dates
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="fromDate">(optional) query</param>
        /// <param name="toDate">(optional) query</param>
        /// <returns>Task of List&lt;ResFunction&gt;</returns>
        public async System.Threading.Tasks.Task<List<ResFunction>> GetFunctionsAsync(string? fromDate, string? toDate)
        {
            var queryParams = new List<KeyValuePair<string, string>>();
            if (fromDate != null) queryParams.AddRange(this.Configuration.ApiClient.ParameterToKeyValuePairs("", "from_date", fromDate)); // query parameter
            if (toDate != null) queryParams.AddRange(this.Configuration.ApiClient.ParameterToKeyValuePairs("", "to_date", toDate)); // query parameter
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<List<ResFunction>>(ExceptionFactory, "GetFunctions",
                RestSharp.Method.GET, "/reservations/functions", null, queryParams, null);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Get the hotel units with their rooms
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of List&lt;ResHotelUnit&gt;</returns>
        public async System.Threading.Tasks.Task<List<ResHotelUnit>> GetHotelUnitsAsync()
        {
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<List<ResHotelUnit>>(ExceptionFactory, "GetHotelUnits",
                RestSharp.Method.GET, "/hotel_units", null, null, null);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Get the notification templates
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of List&lt;ResNotificationTemplate&gt;</returns>
        public async System.Threading.Tasks.Task<List<ResNotificationTemplate>> GetNotificationTemplatesAsync()
        {
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<List<ResNotificationTemplate>>(ExceptionFactory, "GetNotificationTemplates",
                RestSharp.Method.GET, "/notification_templates", null, null, null);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Get the notification texts
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of List&lt;ResNotificationText&gt;</returns>
        public async System.Threading.Tasks.Task<List<ResNotificationText>> GetNotificationTextsAsync()
        {
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<List<ResNotificationText>>(ExceptionFactory, "GetNotificationTexts",
                RestSharp.Method.GET, "/notification_texts", null, null, null);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Get the online reservations that wait for a confirmation
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of List&lt;ResReservation&gt;</returns>
        public async System.Threading.Tasks.Task<List<ResReservation>> GetUnconfirmedOnlineReservationsAsync()
        {
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<List<ResReservation>>(ExceptionFactory, "GetUnconfirmedOnlineReservations",
                RestSharp.Method.GET, "/reservations/online/unconfirmed", null, null, null);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Get the online cancellations not marked as seen
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of List&lt;ResReservation&gt;</returns>
        public async System.Threading.Tasks.Task<List<ResReservation>> GetOnlineCancellationsAsync()
        {
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<List<ResReservation>>(ExceptionFactory, "GetOnlineCancellations",
                RestSharp.Method.GET, "/reservations/online/canceled", null, null, null);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Mark an online cancellation as seen
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="reservationId">path</param>
        /// <returns>Task of Res</returns>
        public async System.Threading.Tasks.Task<Res> MarkOnlineCancellationSeenAsync(int? reservationId)
        {
            // verify the required parameter 'reservationId' is set
            if (reservationId == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'reservationId' when calling ReservationsApi->MarkOnlineCancellationSeen");
            var pathParams = new Dictionary<string, string>();
            pathParams["reservation_id"] = this.Configuration.ApiClient.ParameterToString(reservationId); // path parameter
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<Res>(ExceptionFactory, "MarkOnlineCancellationSeen",
                RestSharp.Method.POST, "/reservations/{reservation_id}/online_cancellation_seen", pathParams, null, null);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Get the online limits of a day
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="date">(optional) query</param>
        /// <returns>Task of List&lt;OnlineLimit&gt;</returns>
        public async System.Threading.Tasks.Task<List<OnlineLimit>> GetOnlineLimitsAsync(string? date)
        {
            var queryParams = new List<KeyValuePair<string, string>>();
            if (date != null) queryParams.AddRange(this.Configuration.ApiClient.ParameterToKeyValuePairs("", "date", date)); // query parameter
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<List<OnlineLimit>>(ExceptionFactory, "GetOnlineLimits",
                RestSharp.Method.GET, "/online_limits", null, queryParams, null);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Get a reservation's log
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="reservationId">path</param>
        /// <returns>Task of List&lt;ResLogMessage&gt;</returns>
        public async System.Threading.Tasks.Task<List<ResLogMessage>> GetReservationLogAsync(int? reservationId)
        {
            // verify the required parameter 'reservationId' is set
            if (reservationId == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'reservationId' when calling ReservationsApi->GetReservationLog");
            var pathParams = new Dictionary<string, string>();
            pathParams["reservation_id"] = this.Configuration.ApiClient.ParameterToString(reservationId); // path parameter
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<List<ResLogMessage>>(ExceptionFactory, "GetReservationLog",
                RestSharp.Method.GET, "/reservations/{reservation_id}/log", pathParams, null, null);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Get the reservations of a day or a date range (type: everything, canceled, ...)
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="date">(optional) query</param>
        /// <param name="dateTo">(optional) query</param>
        /// <param name="timeFrom">(optional) query</param>
        /// <param name="timeTo">(optional) query</param>
        /// <param name="type">(optional) query</param>
        /// <param name="request">(optional) query</param>
        /// <param name="includeWalkins">(optional) query</param>
        /// <returns>Task of List&lt;ResReservation&gt;</returns>
        public async System.Threading.Tasks.Task<List<ResReservation>> GetReservationsAsync(string? date, string? dateTo, string? timeFrom = default, string? timeTo = default, string? type = default, bool? request = default, bool? includeWalkins = default)
        {
            var queryParams = new List<KeyValuePair<string, string>>();
            if (date != null) queryParams.AddRange(this.Configuration.ApiClient.ParameterToKeyValuePairs("", "date", date)); // query parameter
            if (dateTo != null) queryParams.AddRange(this.Configuration.ApiClient.ParameterToKeyValuePairs("", "date_to", dateTo)); // query parameter
            if (timeFrom != null) queryParams.AddRange(this.Configuration.ApiClient.ParameterToKeyValuePairs("", "time_from", timeFrom)); // query parameter
            if (timeTo != null) queryParams.AddRange(this.Configuration.ApiClient.ParameterToKeyValuePairs("", "time_to", timeTo)); // query parameter
            if (type != null) queryParams.AddRange(this.Configuration.ApiClient.ParameterToKeyValuePairs("", "type", type)); // query parameter
            if (request != null) queryParams.AddRange(this.Configuration.ApiClient.ParameterToKeyValuePairs("", "request", request)); // query parameter
            if (includeWalkins != null) queryParams.AddRange(this.Configuration.ApiClient.ParameterToKeyValuePairs("", "include_walkins", includeWalkins)); // query parameter
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<List<ResReservation>>(ExceptionFactory, "GetReservations",
                RestSharp.Method.GET, "/reservations", null, queryParams, null);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Get the reservations of a series
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="reservationId">path</param>
        /// <param name="includePast">(optional) query</param>
        /// <returns>Task of List&lt;ResReservation&gt;</returns>
        public async System.Threading.Tasks.Task<List<ResReservation>> GetSeriesReservationsAsync(int? reservationId, bool? includePast)
        {
            // verify the required parameter 'reservationId' is set
            if (reservationId == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'reservationId' when calling ReservationsApi->GetSeriesReservations");
            var pathParams = new Dictionary<string, string>();
            pathParams["reservation_id"] = this.Configuration.ApiClient.ParameterToString(reservationId); // path parameter
            var queryParams = new List<KeyValuePair<string, string>>();
            if (includePast != null) queryParams.AddRange(this.Configuration.ApiClient.ParameterToKeyValuePairs("", "include_past", includePast)); // query parameter
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<List<ResReservation>>(ExceptionFactory, "GetSeriesReservations",
                RestSharp.Method.GET, "/reservations/{reservation_id}/series", pathParams, queryParams, null);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Fill a text template for a reservation
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">body</param>
        /// <returns>Task of ResTextPreview</returns>
        public async System.Threading.Tasks.Task<ResTextPreview> GetTextPreviewAsync(ReqTextPreview body)
        {
            // verify the required parameter 'body' is set
            if (body == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'body' when calling ReservationsApi->GetTextPreview");
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<ResTextPreview>(ExceptionFactory, "GetTextPreview",
                RestSharp.Method.POST, "/text_preview", null, null, body);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Send a reminder
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">body</param>
        /// <param name="reservationId">path</param>
        /// <returns>Task of ResReservationChange</returns>
        public async System.Threading.Tasks.Task<ResReservationChange> RemindReservationAsync(ReqRemind body, int? reservationId)
        {
            // verify the required parameter 'body' is set
            if (body == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'body' when calling ReservationsApi->RemindReservation");
            // verify the required parameter 'reservationId' is set
            if (reservationId == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'reservationId' when calling ReservationsApi->RemindReservation");
            var pathParams = new Dictionary<string, string>();
            pathParams["reservation_id"] = this.Configuration.ApiClient.ParameterToString(reservationId); // path parameter
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<ResReservationChange>(ExceptionFactory, "RemindReservation",
                RestSharp.Method.POST, "/reservations/{reservation_id}/remind", pathParams, null, body);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Get a reservation
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="reservationId">path</param>
        /// <returns>Task of ResReservation</returns>
        public async System.Threading.Tasks.Task<ResReservation> ReservationAsync(int? reservationId)
        {
            // verify the required parameter 'reservationId' is set
            if (reservationId == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'reservationId' when calling ReservationsApi->Reservation");
            var pathParams = new Dictionary<string, string>();
            pathParams["reservation_id"] = this.Configuration.ApiClient.ParameterToString(reservationId); // path parameter
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<ResReservation>(ExceptionFactory, "Reservation",
                RestSharp.Method.GET, "/reservations/{reservation_id}", pathParams, null, null);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Search reservations
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="search">(optional) query</param>
        /// <param name="includePast">(optional) query</param>
        /// <returns>Task of List&lt;ResReservation&gt;</returns>
        public async System.Threading.Tasks.Task<List<ResReservation>> SearchReservationsAsync(string? search, bool? includePast)
        {
            var queryParams = new List<KeyValuePair<string, string>>();
            if (search != null) queryParams.AddRange(this.Configuration.ApiClient.ParameterToKeyValuePairs("", "search", search)); // query parameter
            if (includePast != null) queryParams.AddRange(this.Configuration.ApiClient.ParameterToKeyValuePairs("", "include_past", includePast)); // query parameter
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<List<ResReservation>>(ExceptionFactory, "SearchReservations",
                RestSharp.Method.GET, "/reservations/search", null, queryParams, null);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Suggest tables (0: a new reservation)
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">body</param>
        /// <param name="reservationId">path</param>
        /// <returns>Task of ResReservationChange</returns>
        public async System.Threading.Tasks.Task<ResReservationChange> SuggestTablesAsync(ReqSuggestTables body, int? reservationId)
        {
            // verify the required parameter 'body' is set
            if (body == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'body' when calling ReservationsApi->SuggestTables");
            // verify the required parameter 'reservationId' is set
            if (reservationId == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'reservationId' when calling ReservationsApi->SuggestTables");
            var pathParams = new Dictionary<string, string>();
            pathParams["reservation_id"] = this.Configuration.ApiClient.ParameterToString(reservationId); // path parameter
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<ResReservationChange>(ExceptionFactory, "SuggestTables",
                RestSharp.Method.POST, "/reservations/{reservation_id}/suggest_tables", pathParams, null, body);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Get the tables occupied in a time span
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="startTime">(optional) query</param>
        /// <param name="endTime">(optional) query</param>
        /// <param name="date">(optional) query</param>
        /// <param name="excludeReservationId">(optional) query</param>
        /// <returns>Task of ResTableAvailibility</returns>
        public async System.Threading.Tasks.Task<ResTableAvailibility> TableAvailibilityAsync(string? startTime, string? endTime, string? date, int? excludeReservationId)
        {
            var queryParams = new List<KeyValuePair<string, string>>();
            if (startTime != null) queryParams.AddRange(this.Configuration.ApiClient.ParameterToKeyValuePairs("", "start_time", startTime)); // query parameter
            if (endTime != null) queryParams.AddRange(this.Configuration.ApiClient.ParameterToKeyValuePairs("", "end_time", endTime)); // query parameter
            if (date != null) queryParams.AddRange(this.Configuration.ApiClient.ParameterToKeyValuePairs("", "date", date)); // query parameter
            if (excludeReservationId != null) queryParams.AddRange(this.Configuration.ApiClient.ParameterToKeyValuePairs("", "exclude_reservation_id", excludeReservationId)); // query parameter
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<ResTableAvailibility>(ExceptionFactory, "TableAvailibility",
                RestSharp.Method.GET, "/table_availibility", null, queryParams, null);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Get the free start times of reservations
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="reservationIds">(optional) query</param>
        /// <param name="date">(optional) query</param>
        /// <returns>Task of List&lt;ResTimeAvailibility&gt;</returns>
        public async System.Threading.Tasks.Task<List<ResTimeAvailibility>> TimeAvailibilityAsync(List<int?> reservationIds, string? date)
        {
            var queryParams = new List<KeyValuePair<string, string>>();
            if (reservationIds != null) queryParams.AddRange(this.Configuration.ApiClient.ParameterToKeyValuePairs("multi", "reservation_ids", reservationIds)); // query parameter
            if (date != null) queryParams.AddRange(this.Configuration.ApiClient.ParameterToKeyValuePairs("", "date", date)); // query parameter
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<List<ResTimeAvailibility>>(ExceptionFactory, "TimeAvailibility",
                RestSharp.Method.GET, "/time_availibility", null, queryParams, null);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Change a reservation
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">body</param>
        /// <param name="reservationId">path</param>
        /// <param name="updateSeries">(optional) query</param>
        /// <returns>Task of ResReservationChange</returns>
        public async System.Threading.Tasks.Task<ResReservationChange> UpdateReservationAsync(ReqReservation body, int? reservationId, bool? updateSeries)
        {
            // verify the required parameter 'body' is set
            if (body == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'body' when calling ReservationsApi->UpdateReservation");
            // verify the required parameter 'reservationId' is set
            if (reservationId == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'reservationId' when calling ReservationsApi->UpdateReservation");
            var pathParams = new Dictionary<string, string>();
            pathParams["reservation_id"] = this.Configuration.ApiClient.ParameterToString(reservationId); // path parameter
            var queryParams = new List<KeyValuePair<string, string>>();
            if (updateSeries != null) queryParams.AddRange(this.Configuration.ApiClient.ParameterToKeyValuePairs("", "update_series", updateSeries)); // query parameter
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<ResReservationChange>(ExceptionFactory, "UpdateReservation",
                RestSharp.Method.POST, "/reservations/{reservation_id}/update", pathParams, queryParams, body);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Change the dates of a series
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">body</param>
        /// <returns>Task of Res</returns>
        public async System.Threading.Tasks.Task<Res> UpdateReservationSeriesAsync(ReqReservationSeries body)
        {
            // verify the required parameter 'body' is set
            if (body == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'body' when calling ReservationsApi->UpdateReservationSeries");
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<Res>(ExceptionFactory, "UpdateReservationSeries",
                RestSharp.Method.POST, "/reservations/series/update", null, null, body);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Check a guest in ("true": undo)
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="reservationId">path</param>
        /// <param name="undo">(optional) query</param>
        /// <returns>Task of ResReservationChange</returns>
        public async System.Threading.Tasks.Task<ResReservationChange> WalkinReservationAsync(int? reservationId, string? undo)
        {
            // verify the required parameter 'reservationId' is set
            if (reservationId == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'reservationId' when calling ReservationsApi->WalkinReservation");
            var pathParams = new Dictionary<string, string>();
            pathParams["reservation_id"] = this.Configuration.ApiClient.ParameterToString(reservationId); // path parameter
            var queryParams = new List<KeyValuePair<string, string>>();
            if (undo != null) queryParams.AddRange(this.Configuration.ApiClient.ParameterToKeyValuePairs("", "undo", undo)); // query parameter
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<ResReservationChange>(ExceptionFactory, "WalkinReservation",
                RestSharp.Method.POST, "/reservations/{reservation_id}/walkin", pathParams, queryParams, null);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Check a guest out
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="reservationId">path</param>
        /// <returns>Task of ResReservationChange</returns>
        public async System.Threading.Tasks.Task<ResReservationChange> WalkoutReservationAsync(int? reservationId)
        {
            // verify the required parameter 'reservationId' is set
            if (reservationId == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'reservationId' when calling ReservationsApi->WalkoutReservation");
            var pathParams = new Dictionary<string, string>();
            pathParams["reservation_id"] = this.Configuration.ApiClient.ParameterToString(reservationId); // path parameter
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<ResReservationChange>(ExceptionFactory, "WalkoutReservation",
                RestSharp.Method.POST, "/reservations/{reservation_id}/walkout", pathParams, null, null);
            return localVarResponse.Data;
        }
    }
}

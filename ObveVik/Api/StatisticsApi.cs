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
    public partial class StatisticsApi : IApiAccessor
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StatisticsApi"/> class using the given
        /// Configuration, or <see cref="Configuration.Default"/> when none is given.
        /// </summary>
        public StatisticsApi(Configuration? configuration = null)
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
        /// Guests per day between two dates
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="fromDate">(optional) query</param>
        /// <param name="toDate">(optional) query</param>
        /// <returns>Task of ResStatisticsGuestdata</returns>
        public async System.Threading.Tasks.Task<ResStatisticsGuestdata> GuestdataAsync(string? fromDate, string? toDate)
        {
            var queryParams = new List<KeyValuePair<string, string>>();
            if (fromDate != null) queryParams.AddRange(this.Configuration.ApiClient.ParameterToKeyValuePairs("", "from_date", fromDate)); // query parameter
            if (toDate != null) queryParams.AddRange(this.Configuration.ApiClient.ParameterToKeyValuePairs("", "to_date", toDate)); // query parameter
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<ResStatisticsGuestdata>(ExceptionFactory, "Guestdata",
                RestSharp.Method.GET, "/statistics/guestdata", null, queryParams, null);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Count the unseen online cancellations
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of int?</returns>
        public async System.Threading.Tasks.Task<int?> OnlineCancellationCountAsync()
        {
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<int?>(ExceptionFactory, "OnlineCancellationCount",
                RestSharp.Method.GET, "/statistics/online_cancellation_count", null, null, null);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Room utilization of a day
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="date">(optional) query</param>
        /// <returns>Task of ResStatisticsRoomUtilization</returns>
        public async System.Threading.Tasks.Task<ResStatisticsRoomUtilization> RoomUtilizationAsync(string? date)
        {
            var queryParams = new List<KeyValuePair<string, string>>();
            if (date != null) queryParams.AddRange(this.Configuration.ApiClient.ParameterToKeyValuePairs("", "date", date)); // query parameter
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<ResStatisticsRoomUtilization>(ExceptionFactory, "RoomUtilization",
                RestSharp.Method.GET, "/statistics/room_utilization", null, queryParams, null);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Summary figures
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ResStatisticsSummary</returns>
        public async System.Threading.Tasks.Task<ResStatisticsSummary> SummaryAsync()
        {
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<ResStatisticsSummary>(ExceptionFactory, "Summary",
                RestSharp.Method.GET, "/statistics/summary", null, null, null);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Count the unconfirmed online reservations
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of int?</returns>
        public async System.Threading.Tasks.Task<int?> UnconfirmedOnlineCountAsync()
        {
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<int?>(ExceptionFactory, "UnconfirmedOnlineCount",
                RestSharp.Method.GET, "/statistics/unconfirmed_online_count", null, null, null);
            return localVarResponse.Data;
        }
    }
}

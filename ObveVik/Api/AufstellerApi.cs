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
    public partial class AufstellerApi : IApiAccessor
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AufstellerApi"/> class using the given
        /// Configuration, or <see cref="Configuration.Default"/> when none is given.
        /// </summary>
        public AufstellerApi(Configuration? configuration = null)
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
        /// Assign a table sign to a table
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">body</param>
        /// <returns>Task of Res</returns>
        public async System.Threading.Tasks.Task<Res> AssignTableReservationSignAsync(ReqAssignTableReservatonSign body)
        {
            // verify the required parameter 'body' is set
            if (body == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'body' when calling AufstellerApi->AssignTableReservationSign");
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<Res>(ExceptionFactory, "AssignTableReservationSign",
                RestSharp.Method.POST, "/table_reservation_signs/assign", null, null, body);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Get the table signs
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of List&lt;TableReservatonSign&gt;</returns>
        public async System.Threading.Tasks.Task<List<TableReservatonSign>> GetTableReservationSignsAsync()
        {
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<List<TableReservatonSign>>(ExceptionFactory, "GetTableReservationSigns",
                RestSharp.Method.GET, "/table_reservation_signs", null, null, null);
            return localVarResponse.Data;
        }
    }
}

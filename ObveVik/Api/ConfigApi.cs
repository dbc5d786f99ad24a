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
    public partial class ConfigApi : IApiAccessor
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigApi"/> class using the given
        /// Configuration, or <see cref="Configuration.Default"/> when none is given.
        /// </summary>
        public ConfigApi(Configuration? configuration = null)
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
        /// Get the employees
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of List&lt;ResEmployee&gt;</returns>
        public async System.Threading.Tasks.Task<List<ResEmployee>> GetEmployeesAsync()
        {
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<List<ResEmployee>>(ExceptionFactory, "GetEmployees",
                RestSharp.Method.GET, "/config/employees", null, null, null);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Get the flags
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of List&lt;ResFlag&gt;</returns>
        public async System.Threading.Tasks.Task<List<ResFlag>> GetFlagsAsync()
        {
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<List<ResFlag>>(ExceptionFactory, "GetFlags",
                RestSharp.Method.GET, "/config/flags", null, null, null);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Get the signed-in gastronomy
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ResGastronomy</returns>
        public async System.Threading.Tasks.Task<ResGastronomy> GetGastronomyAsync()
        {
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<ResGastronomy>(ExceptionFactory, "GetGastronomy",
                RestSharp.Method.GET, "/config/gastronomy", null, null, null);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Get the languages
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of List&lt;ResLanguage&gt;</returns>
        public async System.Threading.Tasks.Task<List<ResLanguage>> GetLanguagesAsync()
        {
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<List<ResLanguage>>(ExceptionFactory, "GetLanguages",
                RestSharp.Method.GET, "/config/languages", null, null, null);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Get the mandatory fields
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of List&lt;ResMandatoryField&gt;</returns>
        public async System.Threading.Tasks.Task<List<ResMandatoryField>> GetMandatoryFieldsAsync()
        {
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<List<ResMandatoryField>>(ExceptionFactory, "GetMandatoryFields",
                RestSharp.Method.GET, "/config/mandatory_fields", null, null, null);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Get the phone area codes
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ResPhoneAreaCodes</returns>
        public async System.Threading.Tasks.Task<ResPhoneAreaCodes> GetPhoneAreaCodesAsync()
        {
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<ResPhoneAreaCodes>(ExceptionFactory, "GetPhoneAreaCodes",
                RestSharp.Method.GET, "/config/phone_area_codes", null, null, null);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Get the salutations
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of List&lt;ResSalutation&gt;</returns>
        public async System.Threading.Tasks.Task<List<ResSalutation>> GetSalutationsAsync()
        {
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<List<ResSalutation>>(ExceptionFactory, "GetSalutations",
                RestSharp.Method.GET, "/config/salutations", null, null, null);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Get the time defaults
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ResTimeDefaults</returns>
        public async System.Threading.Tasks.Task<ResTimeDefaults> GetTimeDefaultsAsync()
        {
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<ResTimeDefaults>(ExceptionFactory, "GetTimeDefaults",
                RestSharp.Method.GET, "/config/time_defaults", null, null, null);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Save the mandatory fields
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">body</param>
        /// <returns>Task of Res</returns>
        public async System.Threading.Tasks.Task<ResMandatoryFields> UpdateMandatoryFieldsAsync(ReqMandatoryFields body)
        {
            // verify the required parameter 'body' is set
            if (body == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'body' when calling ConfigApi->UpdateMandatoryFields");
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<ResMandatoryFields>(ExceptionFactory, "UpdateMandatoryFields",
                RestSharp.Method.POST, "/config/mandatory_fields/update", null, null, body);
            return localVarResponse.Data;
        }
    }
}

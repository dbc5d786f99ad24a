using System;
using System.Linq;
using RestSharp;
using ObveVik.Client;
using ObveVik.Model;

#nullable enable

namespace ObveVik.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the admin API endpoints
    /// </summary>
    public interface IAdminApi : IApiAccessor
    {
    }

    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    /// <inheritdoc cref="IAdminApi" />
    public partial class AdminApi : IAdminApi, IApiAccessor
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AdminApi"/> class using the given
        /// Configuration, or <see cref="Configuration.Default"/> when none is given.
        /// </summary>
        public AdminApi(Configuration? configuration = null)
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
        /// Deletes a table
        /// </summary>
        /// <param name="tableId"></param>
        /// <param name="dry"> (optional, default to true)</param>
        /// <returns><see cref="Res:ObveVik.Model.ResAdminTableDeleteChange"/></returns>
        public async System.Threading.Tasks.Task<ObveVik.Client.ApiResponse<ResAdminTableDeleteChange?>> DeleteAdminTableAsyncWithHttpInfo(int? tableId, bool? dry = default)
        {
            // The check runs before anything is built or sent, so a missing id fails locally with
            // a 400-coded ApiException instead of reaching the server.
            if (tableId == null)
            {
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'tableId' when calling AdminApi->DeleteAdminTable");
            }

            string _path = "/admin/table/{table_id}/delete";

            // Each of the five collections is new per call, so concurrent calls on the same
            // AdminApi never share request state.
            System.Collections.Generic.Dictionary<string, string> _pathParams = new System.Collections.Generic.Dictionary<string, string>();
            System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>> _queryParams = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>>();
            // The per-call header map is a copy of Configuration.DefaultHeader, so the headers
            // added below do not leak into the shared defaults or later calls.
            System.Collections.Generic.Dictionary<string, string> _headerParams = new System.Collections.Generic.Dictionary<string, string>(Configuration.DefaultHeader);
            System.Collections.Generic.Dictionary<string, string> _formParams = new System.Collections.Generic.Dictionary<string, string>();
            System.Collections.Generic.Dictionary<string, FileParameter> _fileParams = new System.Collections.Generic.Dictionary<string, FileParameter>();
            ObveVik.Client.ApiResponse<ResAdminTableDeleteChange?>? _response = null;
            System.Object? _postBody = null;

            // No request content types are listed because this call sends no body; the empty list
            // is still passed through content-type selection.
            string[] _contentTypes = new string[] {
            };
            string _contentType = Configuration.ApiClient.SelectHeaderContentType(_contentTypes);
            string[] _accepts = new string[] {
                "*/*"
            };

            // Accept is only added when selection yields a value; with a null result the request
            // goes out without an explicit Accept header.
            string? _accept = Configuration.ApiClient.SelectHeaderAccept(_accepts);
            if (_accept != null)
            {
                // Add, unlike the indexer used for the auth headers, throws ArgumentException if
                // DefaultHeader already holds an "Accept" key with identical casing.
                _headerParams.Add("Accept", _accept);
            }

            // tableId cannot be null here because of the guard at the top, so the path placeholder
            // is always filled.
            if (tableId != null)
            {
                // The key must match the "{table_id}" placeholder in _path exactly, or the
                // placeholder is not substituted.
                _pathParams.Add("table_id", Configuration.ApiClient.ParameterToString(tableId));
            }

            // When dry is null no "dry" query parameter is sent at all, so whatever default the
            // server applies takes effect rather than a client-side value.
            if (dry != null)
            {
                // The empty collection format argument means the bool goes through the client's
                // plain single-value conversion.
                _queryParams.AddRange(Configuration.ApiClient.ParameterToKeyValuePairs("", "dry", dry));
            }

            // set "x-api-key" api key from the configuration 
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("x-api-key")))
            {
                // The indexer overwrites a same-named entry copied from DefaultHeader, so a
                // configured key wins over a default header. A null or empty key leaves the header
                // out, or leaves any default value in place.
                _headerParams["x-api-key"] = this.Configuration.GetApiKeyWithPrefix("x-api-key");
            }
            // set "x-auth-token" api key from the configuration 
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("x-auth-token")))
            {
                // Same rule as x-api-key: set only when non-empty, overriding any default of the
                // same name.
                _headerParams["x-auth-token"] = this.Configuration.GetApiKeyWithPrefix("x-auth-token");
            }
            // set "x-gastro-id" api key from the configuration 
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("x-gastro-id")))
            {
                // Same rule again for the restaurant id header; all three are read independently,
                // so any subset may be sent.
                _headerParams["x-gastro-id"] = this.Configuration.GetApiKeyWithPrefix("x-gastro-id");
            }

            // make the HTTP request
            IRestResponse _result = (IRestResponse)await this.Configuration.ApiClient.CallApiAsync(_path, RestSharp.Method.POST, _queryParams, _postBody, _headerParams, _formParams, _fileParams, _pathParams, _contentType);

            // The raw status code is kept even for failures, because nothing below rejects
            // non-success codes unless ExceptionFactory does.
            int _statusCode = (int)_result.StatusCode;

            // ExceptionFactory is the only place a server error turns into an exception. When it
            // is null, or returns null, a 4xx or 5xx response still comes back as a normal
            // ApiResponse.
            if (ExceptionFactory != null)
            {
                // The operation name has no "Async" suffix, so the factory sees the same name for
                // the blocking and the asynchronous variant.
                Exception? _exception = ExceptionFactory("DeleteAdminTable", _result);
                if (_exception != null)
                {
                    // Throwing here happens before deserialization, so a rejected response is
                    // never parsed into the model.
                    throw _exception;
                }
            }

            // Repeated header values are joined with commas, for example two Set-Cookie values
            // become "a,b". ToDictionary throws if two header entries share an exactly equal Name.
            // Data may be null when the body is empty or cannot be mapped.
            _response = new ObveVik.Client.ApiResponse<ResAdminTableDeleteChange?>(_statusCode, _result.Headers.ToDictionary(x => x.Name, x => string.Join(",", x.Value)), (ResAdminTableDeleteChange?)this.Configuration.ApiClient.Deserialize(_result, typeof(ResAdminTableDeleteChange)));

            return _response;
        }
        /// <summary>
        /// Deletes a table combination
        /// </summary>
        /// <param name="combinationId"></param>
        /// <returns><see cref="Res:ObveVik.Model.Res"/></returns>
        public Res? DeleteAdminTableCombination(int? combinationId)
        {
            // This wrapper returns only Data, so the status code and headers are dropped. A failed
            // call without ExceptionFactory therefore shows up as a null result.
            ApiResponse<Res?> localVarResponse = DeleteAdminTableCombinationWithHttpInfo(combinationId);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Deletes a table combination
        /// </summary>
        /// <param name="combinationId"></param>
        /// <returns>ApiResponse of <see cref="Res:ObveVik.Model.Res"/></returns>
        public ObveVik.Client.ApiResponse<Res?> DeleteAdminTableCombinationWithHttpInfo(int? combinationId)
        {
            // verify the required parameter 'combinationId' is set
            if (combinationId == null)
            {
                // This fails locally before any request is built, with the same 400-coded
                // ApiException type a server error could produce.
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'combinationId' when calling AdminApi->DeleteAdminTableCombination");
            }

            // Deleting a combination goes through POST to a "/delete" path, not the DELETE verb;
            // the call below must stay POST to hit this route.
            string _path = "/admin/table_combination/{combination_id}/delete";

            System.Collections.Generic.Dictionary<string, string> _pathParams = new System.Collections.Generic.Dictionary<string, string>();
            System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>> _queryParams = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>>();
            // The headers are copied from DefaultHeader so that per-call additions never mutate
            // the shared defaults.
            System.Collections.Generic.Dictionary<string, string> _headerParams = new System.Collections.Generic.Dictionary<string, string>(Configuration.DefaultHeader);
            System.Collections.Generic.Dictionary<string, string> _formParams = new System.Collections.Generic.Dictionary<string, string>();
            System.Collections.Generic.Dictionary<string, FileParameter> _fileParams = new System.Collections.Generic.Dictionary<string, FileParameter>();
            ObveVik.Client.ApiResponse<Res?>? _response = null;
            System.Object? _postBody = null;

            string[] _contentTypes = new string[] {
            };
            string _contentType = Configuration.ApiClient.SelectHeaderContentType(_contentTypes);
            string[] _accepts = new string[] {
                "*/*"
            };

            string? _accept = Configuration.ApiClient.SelectHeaderAccept(_accepts);
            if (_accept != null)
            {
                // Add throws if DefaultHeader already contains an "Accept" key with the same
                // casing.
                _headerParams.Add("Accept", _accept);
            }

            if (combinationId != null)
            {
                // The key must match the "{combination_id}" placeholder; combinationId is non-null
                // here because of the guard above.
                _pathParams.Add("combination_id", Configuration.ApiClient.ParameterToString(combinationId));
            }

            // set "x-api-key" api key from the configuration 
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("x-api-key")))
            {
                // The indexer overrides a same-named default header. A null or empty configured
                // key means the header is left out.
                _headerParams["x-api-key"] = this.Configuration.GetApiKeyWithPrefix("x-api-key");
            }
            // set "x-auth-token" api key from the configuration 
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("x-auth-token")))
            {
                _headerParams["x-auth-token"] = this.Configuration.GetApiKeyWithPrefix("x-auth-token");
            }
            // set "x-gastro-id" api key from the configuration 
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("x-gastro-id")))
            {
                _headerParams["x-gastro-id"] = this.Configuration.GetApiKeyWithPrefix("x-gastro-id");
            }

            // make the HTTP request
            IRestResponse _result = (IRestResponse)this.Configuration.ApiClient.CallApi(_path, RestSharp.Method.POST, _queryParams, _postBody, _headerParams, _formParams, _fileParams, _pathParams, _contentType);

            // Non-success codes are not rejected here; only ExceptionFactory can turn them into
            // exceptions.
            int _statusCode = (int)_result.StatusCode;

            if (ExceptionFactory != null)
            {
                // The same operation name is used by the async variant.
                Exception? _exception = ExceptionFactory("DeleteAdminTableCombination", _result);
                if (_exception != null)
                {
                    throw _exception;
                }
            }

            // Multi-valued headers are comma-joined. Duplicate header names make ToDictionary
            // throw. Data is null when nothing is deserialized.
            _response = new ObveVik.Client.ApiResponse<Res?>(_statusCode, _result.Headers.ToDictionary(x => x.Name, x => string.Join(",", x.Value)), (Res?)this.Configuration.ApiClient.Deserialize(_result, typeof(Res)));

            return _response;
        }

        /// <summary>
        /// Deletes a table combination
        /// </summary>
        /// <param name="combinationId"></param>
        /// <returns><see cref="Res:ObveVik.Model.Res"/></returns>
        public async System.Threading.Tasks.Task<Res?> DeleteAdminTableCombinationAsync(int? combinationId)
        {
            // Only Data is returned; the status code and headers are discarded.
            ApiResponse<Res?> localVarResponse = await DeleteAdminTableCombinationAsyncWithHttpInfo(combinationId);
            return localVarResponse.Data;

        }

        /// <summary>
        /// Deletes a table combination
        /// </summary>
        /// <param name="combinationId"></param>
        /// <returns>Task of ApiResponse (<see cref="Res:ObveVik.Model.Res"/>)</returns>
        public async System.Threading.Tasks.Task<ObveVik.Client.ApiResponse<Res?>> DeleteAdminTableCombinationAsyncWithHttpInfo(int? combinationId)
        {
            // verify the required parameter 'combinationId' is set
            if (combinationId == null)
            {
                // The guard is duplicated from the blocking variant so both fail identically
                // before any I/O.
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'combinationId' when calling AdminApi->DeleteAdminTableCombination");
            }

            string _path = "/admin/table_combination/{combination_id}/delete";

            System.Collections.Generic.Dictionary<string, string> _pathParams = new System.Collections.Generic.Dictionary<string, string>();
            System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>> _queryParams = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>>();
            // A copy of the defaults, so concurrent async calls do not race on the shared header
            // dictionary.
            System.Collections.Generic.Dictionary<string, string> _headerParams = new System.Collections.Generic.Dictionary<string, string>(Configuration.DefaultHeader);
            System.Collections.Generic.Dictionary<string, string> _formParams = new System.Collections.Generic.Dictionary<string, string>();
            System.Collections.Generic.Dictionary<string, FileParameter> _fileParams = new System.Collections.Generic.Dictionary<string, FileParameter>();
            ObveVik.Client.ApiResponse<Res?>? _response = null;
            System.Object? _postBody = null;

            string[] _contentTypes = new string[] {
            };
            string _contentType = Configuration.ApiClient.SelectHeaderContentType(_contentTypes);
            string[] _accepts = new string[] {
                "*/*"
            };

            string? _accept = Configuration.ApiClient.SelectHeaderAccept(_accepts);
            if (_accept != null)
            {
                // Add throws on a duplicate "Accept" key coming from DefaultHeader.
                _headerParams.Add("Accept", _accept);
            }

            if (combinationId != null)
            {
                _pathParams.Add("combination_id", Configuration.ApiClient.ParameterToString(combinationId));
            }

            // set "x-api-key" api key from the configuration 
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("x-api-key")))
            {
                _headerParams["x-api-key"] = this.Configuration.GetApiKeyWithPrefix("x-api-key");
            }
            // set "x-auth-token" api key from the configuration 
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("x-auth-token")))
            {
                _headerParams["x-auth-token"] = this.Configuration.GetApiKeyWithPrefix("x-auth-token");
            }
            // set "x-gastro-id" api key from the configuration 
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("x-gastro-id")))
            {
                _headerParams["x-gastro-id"] = this.Configuration.GetApiKeyWithPrefix("x-gastro-id");
            }

            // make the HTTP request
            IRestResponse _result = (IRestResponse)await this.Configuration.ApiClient.CallApiAsync(_path, RestSharp.Method.POST, _queryParams, _postBody, _headerParams, _formParams, _fileParams, _pathParams, _contentType);

            int _statusCode = (int)_result.StatusCode;

            // Without a factory, error responses are returned as ordinary ApiResponse values.
            if (ExceptionFactory != null)
            {
                Exception? _exception = ExceptionFactory("DeleteAdminTableCombination", _result);
                if (_exception != null)
                {
                    throw _exception;
                }
            }

            // Headers are comma-joined per name, and duplicate names throw. Data may be null.
            _response = new ObveVik.Client.ApiResponse<Res?>(_statusCode, _result.Headers.ToDictionary(x => x.Name, x => string.Join(",", x.Value)), (Res?)this.Configuration.ApiClient.Deserialize(_result, typeof(Res)));

            return _response;
        }
        /// <summary>
        /// Get current communication settings
        /// </summary>
        /// <returns><see cref="AdminCommunicationSettings"/></returns>
        public AdminCommunicationSettings? GetAdminCommunicationSettings()
        {
            // Only Data is returned, so a caller cannot tell an error status from an empty body
            // without the WithHttpInfo variant.
            ApiResponse<AdminCommunicationSettings?> localVarResponse = GetAdminCommunicationSettingsWithHttpInfo();
            return localVarResponse.Data;
        }

        /// <summary>
        /// Get current communication settings
        /// </summary>
        /// <returns>ApiResponse of <see cref="AdminCommunicationSettings"/></returns>
        public ObveVik.Client.ApiResponse<AdminCommunicationSettings?> GetAdminCommunicationSettingsWithHttpInfo()
        {
            // This endpoint takes no path or query parameters, so those collections stay empty and
            // the request depends only on headers.
            string _path = "/admin/communication_settings";

            System.Collections.Generic.Dictionary<string, string> _pathParams = new System.Collections.Generic.Dictionary<string, string>();
            System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>> _queryParams = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>>();
            // The headers are copied from DefaultHeader, so per-call changes stay local.
            System.Collections.Generic.Dictionary<string, string> _headerParams = new System.Collections.Generic.Dictionary<string, string>(Configuration.DefaultHeader);
            System.Collections.Generic.Dictionary<string, string> _formParams = new System.Collections.Generic.Dictionary<string, string>();
            System.Collections.Generic.Dictionary<string, FileParameter> _fileParams = new System.Collections.Generic.Dictionary<string, FileParameter>();
            ObveVik.Client.ApiResponse<AdminCommunicationSettings?>? _response = null;
            System.Object? _postBody = null;

            string[] _contentTypes = new string[] {
            };
            string _contentType = Configuration.ApiClient.SelectHeaderContentType(_contentTypes);
            string[] _accepts = new string[] {
                "*/*"
            };

            string? _accept = Configuration.ApiClient.SelectHeaderAccept(_accepts);
            if (_accept != null)
            {
                // Add throws if DefaultHeader already has "Accept".
                _headerParams.Add("Accept", _accept);
            }

            // set "x-api-key" api key from the configuration 
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("x-api-key")))
            {
                // Set only for a non-empty key, overriding any default of the same name.
                _headerParams["x-api-key"] = this.Configuration.GetApiKeyWithPrefix("x-api-key");
            }
            // set "x-auth-token" api key from the configuration 
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("x-auth-token")))
            {
                _headerParams["x-auth-token"] = this.Configuration.GetApiKeyWithPrefix("x-auth-token");
            }
            // set "x-gastro-id" api key from the configuration 
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("x-gastro-id")))
            {
                _headerParams["x-gastro-id"] = this.Configuration.GetApiKeyWithPrefix("x-gastro-id");
            }

            // make the HTTP request
            IRestResponse _result = (IRestResponse)this.Configuration.ApiClient.CallApi(_path, RestSharp.Method.GET, _queryParams, _postBody, _headerParams, _formParams, _fileParams, _pathParams, _contentType);

            // The status code is recorded without validation; ExceptionFactory decides whether it
            // is an error.
            int _statusCode = (int)_result.StatusCode;

            if (ExceptionFactory != null)
            {
                Exception? _exception = ExceptionFactory("GetAdminCommunicationSettings", _result);
                if (_exception != null)
                {
                    throw _exception;
                }
            }

            // Data is null when the body does not deserialize into AdminCommunicationSettings.
            _response = new ObveVik.Client.ApiResponse<AdminCommunicationSettings?>(_statusCode, _result.Headers.ToDictionary(x => x.Name, x => string.Join(",", x.Value)), (AdminCommunicationSettings?)this.Configuration.ApiClient.Deserialize(_result, typeof(AdminCommunicationSettings)));

            return _response;
        }

        /// <summary>
        /// Get current communication settings
        /// </summary>
        /// <returns><see cref="AdminCommunicationSettings"/></returns>
        public async System.Threading.Tasks.Task<AdminCommunicationSettings?> GetAdminCommunicationSettingsAsync()
        {
            // Only Data is surfaced from the awaited response.
            ApiResponse<AdminCommunicationSettings?> localVarResponse = await GetAdminCommunicationSettingsAsyncWithHttpInfo();
            return localVarResponse.Data;

        }

        /// <summary>
        /// Get current communication settings
        /// </summary>
        /// <returns>Task of ApiResponse (<see cref="AdminCommunicationSettings"/>)</returns>
        public async System.Threading.Tasks.Task<ObveVik.Client.ApiResponse<AdminCommunicationSettings?>> GetAdminCommunicationSettingsAsyncWithHttpInfo()
        {
            string _path = "/admin/communication_settings";

            System.Collections.Generic.Dictionary<string, string> _pathParams = new System.Collections.Generic.Dictionary<string, string>();
            System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>> _queryParams = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>>();
            // A per-call copy of the defaults keeps the shared dictionary unchanged.
            System.Collections.Generic.Dictionary<string, string> _headerParams = new System.Collections.Generic.Dictionary<string, string>(Configuration.DefaultHeader);
            System.Collections.Generic.Dictionary<string, string> _formParams = new System.Collections.Generic.Dictionary<string, string>();
            System.Collections.Generic.Dictionary<string, FileParameter> _fileParams = new System.Collections.Generic.Dictionary<string, FileParameter>();
            ObveVik.Client.ApiResponse<AdminCommunicationSettings?>? _response = null;
            System.Object? _postBody = null;

            string[] _contentTypes = new string[] {
            };
            string _contentType = Configuration.ApiClient.SelectHeaderContentType(_contentTypes);
            string[] _accepts = new string[] {
                "*/*"
            };

            string? _accept = Configuration.ApiClient.SelectHeaderAccept(_accepts);
            if (_accept != null)
            {
                // Add throws on a duplicate "Accept" key.
                _headerParams.Add("Accept", _accept);
            }

            // set "x-api-key" api key from the configuration 
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("x-api-key")))
            {
                _headerParams["x-api-key"] = this.Configuration.GetApiKeyWithPrefix("x-api-key");
            }
            // set "x-auth-token" api key from the configuration 
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("x-auth-token")))
            {
                _headerParams["x-auth-token"] = this.Configuration.GetApiKeyWithPrefix("x-auth-token");
            }
            // set "x-gastro-id" api key from the configuration 
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("x-gastro-id")))
            {
                _headerParams["x-gastro-id"] = this.Configuration.GetApiKeyWithPrefix("x-gastro-id");
            }

            // make the HTTP request
            IRestResponse _result = (IRestResponse)await this.Configuration.ApiClient.CallApiAsync(_path, RestSharp.Method.GET, _queryParams, _postBody, _headerParams, _formParams, _fileParams, _pathParams, _contentType);

            int _statusCode = (int)_result.StatusCode;

            // Error statuses pass through as normal responses unless the factory returns an
            // exception.
            if (ExceptionFactory != null)
            {
                Exception? _exception = ExceptionFactory("GetAdminCommunicationSettings", _result);
                if (_exception != null)
                {
                    throw _exception;
                }
            }

            _response = new ObveVik.Client.ApiResponse<AdminCommunicationSettings?>(_statusCode, _result.Headers.ToDictionary(x => x.Name, x => string.Join(",", x.Value)), (AdminCommunicationSettings?)this.Configuration.ApiClient.Deserialize(_result, typeof(AdminCommunicationSettings)));

            return _response;
        }
        /// <summary>
        /// Get single employee
        /// </summary>
        /// <param name="employeeId"></param>
        /// <returns><see cref="ResAdminEmployee"/></returns>
        public ResAdminEmployee? GetAdminEmployee(int? employeeId)
        {
            // Only Data is returned; status and headers are lost.
            ApiResponse<ResAdminEmployee?> localVarResponse = GetAdminEmployeeWithHttpInfo(employeeId);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Get single employee
        /// </summary>
        /// <param name="employeeId"></param>
        /// <returns>ApiResponse of <see cref="ResAdminEmployee"/></returns>
        public ObveVik.Client.ApiResponse<ResAdminEmployee?> GetAdminEmployeeWithHttpInfo(int? employeeId)
        {
            // verify the required parameter 'employeeId' is set
            if (employeeId == null)
            {
                // This fails locally before any request, using a 400-coded ApiException.
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'employeeId' when calling AdminApi->GetAdminEmployee");
            }

            // "{employee_id}" must match the key added to _pathParams below.
            string _path = "/admin/employee/{employee_id}";

            System.Collections.Generic.Dictionary<string, string> _pathParams = new System.Collections.Generic.Dictionary<string, string>();
            System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>> _queryParams = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>>();
            System.Collections.Generic.Dictionary<string, string> _headerParams = new System.Collections.Generic.Dictionary<string, string>(Configuration.DefaultHeader);
            System.Collections.Generic.Dictionary<string, string> _formParams = new System.Collections.Generic.Dictionary<string, string>();
            System.Collections.Generic.Dictionary<string, FileParameter> _fileParams = new System.Collections.Generic.Dictionary<string, FileParameter>();
            ObveVik.Client.ApiResponse<ResAdminEmployee?>? _response = null;
            System.Object? _postBody = null;

            string[] _contentTypes = new string[] {
            };
            string _contentType = Configuration.ApiClient.SelectHeaderContentType(_contentTypes);
            string[] _accepts = new string[] {
                "*/*"
            };

            string? _accept = Configuration.ApiClient.SelectHeaderAccept(_accepts);
            if (_accept != null)
            {
                // Add throws if "Accept" already came from DefaultHeader.
                _headerParams.Add("Accept", _accept);
            }

            if (employeeId != null)
            {
                // employeeId is always non-null here because of the guard above.
                _pathParams.Add("employee_id", Configuration.ApiClient.ParameterToString(employeeId));
            }

            // set "x-api-key" api key from the configuration 
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("x-api-key")))
            {
                _headerParams["x-api-key"] = this.Configuration.GetApiKeyWithPrefix("x-api-key");
            }
            // set "x-auth-token" api key from the configuration 
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("x-auth-token")))
            {
                _headerParams["x-auth-token"] = this.Configuration.GetApiKeyWithPrefix("x-auth-token");
            }
            // set "x-gastro-id" api key from the configuration 
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("x-gastro-id")))
            {
                _headerParams["x-gastro-id"] = this.Configuration.GetApiKeyWithPrefix("x-gastro-id");
            }

            // make the HTTP request
            IRestResponse _result = (IRestResponse)this.Configuration.ApiClient.CallApi(_path, RestSharp.Method.GET, _queryParams, _postBody, _headerParams, _formParams, _fileParams, _pathParams, _contentType);

            // Not validated here; only ExceptionFactory can reject an error status.
            int _statusCode = (int)_result.StatusCode;

            if (ExceptionFactory != null)
            {
                Exception? _exception = ExceptionFactory("GetAdminEmployee", _result);
                if (_exception != null)
                {
                    throw _exception;
                }
            }

            // Data is null when nothing deserializes, for example on an error body the model
            // cannot map.
            _response = new ObveVik.Client.ApiResponse<ResAdminEmployee?>(_statusCode, _result.Headers.ToDictionary(x => x.Name, x => string.Join(",", x.Value)), (ResAdminEmployee?)this.Configuration.ApiClient.Deserialize(_result, typeof(ResAdminEmployee)));

            return _response;
        }

        /// <summary>
        /// Get single employee
        /// </summary>
        /// <param name="employeeId"></param>
        /// <returns><see cref="ResAdminEmployee"/></returns>
        public async System.Threading.Tasks.Task<ResAdminEmployee?> GetAdminEmployeeAsync(int? employeeId)
        {
            // Only Data is returned from the awaited response.
            ApiResponse<ResAdminEmployee?> localVarResponse = await GetAdminEmployeeAsyncWithHttpInfo(employeeId);
            return localVarResponse.Data;

        }

        /// <summary>
        /// Get single employee
        /// </summary>
        /// <param name="employeeId"></param>
        /// <returns>Task of ApiResponse (<see cref="ResAdminEmployee"/>)</returns>
        public async System.Threading.Tasks.Task<ObveVik.Client.ApiResponse<ResAdminEmployee?>> GetAdminEmployeeAsyncWithHttpInfo(int? employeeId)
        {
            // verify the required parameter 'employeeId' is set
            if (employeeId == null)
            {
                // Same local guard as the blocking variant, raised before any await.
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'employeeId' when calling AdminApi->GetAdminEmployee");
            }

            string _path = "/admin/employee/{employee_id}";

            System.Collections.Generic.Dictionary<string, string> _pathParams = new System.Collections.Generic.Dictionary<string, string>();
            System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>> _queryParams = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>>();
            System.Collections.Generic.Dictionary<string, string> _headerParams = new System.Collections.Generic.Dictionary<string, string>(Configuration.DefaultHeader);
            System.Collections.Generic.Dictionary<string, string> _formParams = new System.Collections.Generic.Dictionary<string, string>();
            System.Collections.Generic.Dictionary<string, FileParameter> _fileParams = new System.Collections.Generic.Dictionary<string, FileParameter>();
            ObveVik.Client.ApiResponse<ResAdminEmployee?>? _response = null;
            System.Object? _postBody = null;

            string[] _contentTypes = new string[] {
            };
            string _contentType = Configuration.ApiClient.SelectHeaderContentType(_contentTypes);
            string[] _accepts = new string[] {
                "*/*"
            };

            string? _accept = Configuration.ApiClient.SelectHeaderAccept(_accepts);
            if (_accept != null)
            {
                _headerParams.Add("Accept", _accept);
            }

            if (employeeId != null)
            {
                // The key must match the "{employee_id}" placeholder in _path.
                _pathParams.Add("employee_id", Configuration.ApiClient.ParameterToString(employeeId));
            }

            // set "x-api-key" api key from the configuration 
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("x-api-key")))
            {
                _headerParams["x-api-key"] = this.Configuration.GetApiKeyWithPrefix("x-api-key");
            }
            // set "x-auth-token" api key from the configuration 
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("x-auth-token")))
            {
                _headerParams["x-auth-token"] = this.Configuration.GetApiKeyWithPrefix("x-auth-token");
            }
            // set "x-gastro-id" api key from the configuration 
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("x-gastro-id")))
            {
                _headerParams["x-gastro-id"] = this.Configuration.GetApiKeyWithPrefix("x-gastro-id");
            }

            // make the HTTP request
            IRestResponse _result = (IRestResponse)await this.Configuration.ApiClient.CallApiAsync(_path, RestSharp.Method.GET, _queryParams, _postBody, _headerParams, _formParams, _fileParams, _pathParams, _contentType);

            int _statusCode = (int)_result.StatusCode;

            if (ExceptionFactory != null)
            {
                // The factory receives the non-async operation name.
                Exception? _exception = ExceptionFactory("GetAdminEmployee", _result);
                if (_exception != null)
                {
                    throw _exception;
                }
            }

            // Headers are comma-joined per name, and a repeated name throws.
            _response = new ObveVik.Client.ApiResponse<ResAdminEmployee?>(_statusCode, _result.Headers.ToDictionary(x => x.Name, x => string.Join(",", x.Value)), (ResAdminEmployee?)this.Configuration.ApiClient.Deserialize(_result, typeof(ResAdminEmployee)));

            return _response;
        }
        /// <summary>
        /// Get all employee permissions
        /// </summary>
        /// <returns><see cref="ResAdminEmployeePermission"/></returns>
        public System.Collections.Generic.List<ResAdminEmployeePermission>? GetAdminEmployeePermissions()
        {
            // Returns only Data, which is null rather than an empty list when nothing is
            // deserialized.
            ApiResponse<System.Collections.Generic.List<ResAdminEmployeePermission>?> localVarResponse = GetAdminEmployeePermissionsWithHttpInfo();
            return localVarResponse.Data;
        }

        /// <summary>
        /// Get all employee permissions
        /// </summary>
        /// <returns>ApiResponse of <see cref="ResAdminEmployeePermission"/></returns>
        public ObveVik.Client.ApiResponse<System.Collections.Generic.List<ResAdminEmployeePermission>?> GetAdminEmployeePermissionsWithHttpInfo()
        {
            // This request carries no parameters beyond headers.
            string _path = "/admin/employee_permissions";

            System.Collections.Generic.Dictionary<string, string> _pathParams = new System.Collections.Generic.Dictionary<string, string>();
            System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>> _queryParams = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>>();
            System.Collections.Generic.Dictionary<string, string> _headerParams = new System.Collections.Generic.Dictionary<string, string>(Configuration.DefaultHeader);
            System.Collections.Generic.Dictionary<string, string> _formParams = new System.Collections.Generic.Dictionary<string, string>();
            System.Collections.Generic.Dictionary<string, FileParameter> _fileParams = new System.Collections.Generic.Dictionary<string, FileParameter>();
            ObveVik.Client.ApiResponse<System.Collections.Generic.List<ResAdminEmployeePermission>?>? _response = null;
            System.Object? _postBody = null;

            string[] _contentTypes = new string[] {
            };
            string _contentType = Configuration.ApiClient.SelectHeaderContentType(_contentTypes);
            string[] _accepts = new string[] {
                "*/*"
            };

            string? _accept = Configuration.ApiClient.SelectHeaderAccept(_accepts);
            if (_accept != null)
            {
                // Add throws on a duplicate "Accept" key from DefaultHeader.
                _headerParams.Add("Accept", _accept);
            }

            // set "x-api-key" api key from the configuration 
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("x-api-key")))
            {
                _headerParams["x-api-key"] = this.Configuration.GetApiKeyWithPrefix("x-api-key");
            }
            // set "x-auth-token" api key from the configuration 
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("x-auth-token")))
            {
                _headerParams["x-auth-token"] = this.Configuration.GetApiKeyWithPrefix("x-auth-token");
            }
            // set "x-gastro-id" api key from the configuration 
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("x-gastro-id")))
            {
                _headerParams["x-gastro-id"] = this.Configuration.GetApiKeyWithPrefix("x-gastro-id");
            }

            // make the HTTP request
            IRestResponse _result = (IRestResponse)this.Configuration.ApiClient.CallApi(_path, RestSharp.Method.GET, _queryParams, _postBody, _headerParams, _formParams, _fileParams, _pathParams, _contentType);

            int _statusCode = (int)_result.StatusCode;

            if (ExceptionFactory != null)
            {
                Exception? _exception = ExceptionFactory("GetAdminEmployeePermissions", _result);
                if (_exception != null)
                {
                    throw _exception;
                }
            }

            // The body is deserialized as a list; a null result is passed through unchanged and
            // never replaced by an empty list.
            _response = new ObveVik.Client.ApiResponse<System.Collections.Generic.List<ResAdminEmployeePermission>?>(_statusCode, _result.Headers.ToDictionary(x => x.Name, x => string.Join(",", x.Value)), (System.Collections.Generic.List<ResAdminEmployeePermission>?)this.Configuration.ApiClient.Deserialize(_result, typeof(System.Collections.Generic.List<ResAdminEmployeePermission>)));

            return _response;
        }

        /// <summary>
        /// Get all employee permissions
        /// </summary>
        /// <returns><see cref="ResAdminEmployeePermission"/></returns>
        public async System.Threading.Tasks.Task<System.Collections.Generic.List<ResAdminEmployeePermission>?> GetAdminEmployeePermissionsAsync()
        {
            // Only Data is returned; it may be null.
            ApiResponse<System.Collections.Generic.List<ResAdminEmployeePermission>?> localVarResponse = await GetAdminEmployeePermissionsAsyncWithHttpInfo();
            return localVarResponse.Data;

        }

        /// <summary>
        /// Get all employee permissions
        /// </summary>
        /// <returns>Task of ApiResponse (<see cref="ResAdminEmployeePermission"/>)</returns>
        public async System.Threading.Tasks.Task<ObveVik.Client.ApiResponse<System.Collections.Generic.List<ResAdminEmployeePermission>?>> GetAdminEmployeePermissionsAsyncWithHttpInfo()
        {
            string _path = "/admin/employee_permissions";

            System.Collections.Generic.Dictionary<string, string> _pathParams = new System.Collections.Generic.Dictionary<string, string>();
            System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>> _queryParams = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>>();
            System.Collections.Generic.Dictionary<string, string> _headerParams = new System.Collections.Generic.Dictionary<string, string>(Configuration.DefaultHeader);
            System.Collections.Generic.Dictionary<string, string> _formParams = new System.Collections.Generic.Dictionary<string, string>();
            System.Collections.Generic.Dictionary<string, FileParameter> _fileParams = new System.Collections.Generic.Dictionary<string, FileParameter>();
            ObveVik.Client.ApiResponse<System.Collections.Generic.List<ResAdminEmployeePermission>?>? _response = null;
            System.Object? _postBody = null;

            string[] _contentTypes = new string[] {
            };
            string _contentType = Configuration.ApiClient.SelectHeaderContentType(_contentTypes);
            string[] _accepts = new string[] {
                "*/*"
            };

            string? _accept = Configuration.ApiClient.SelectHeaderAccept(_accepts);
            if (_accept != null)
            {
                _headerParams.Add("Accept", _accept);
            }

            // set "x-api-key" api key from the configuration 
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("x-api-key")))
            {
                _headerParams["x-api-key"] = this.Configuration.GetApiKeyWithPrefix("x-api-key");
            }
            // set "x-auth-token" api key from the configuration 
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("x-auth-token")))
            {
                _headerParams["x-auth-token"] = this.Configuration.GetApiKeyWithPrefix("x-auth-token");
            }
            // set "x-gastro-id" api key from the configuration 
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("x-gastro-id")))
            {
                _headerParams["x-gastro-id"] = this.Configuration.GetApiKeyWithPrefix("x-gastro-id");
            }

            // make the HTTP request
            IRestResponse _result = (IRestResponse)await this.Configuration.ApiClient.CallApiAsync(_path, RestSharp.Method.GET, _queryParams, _postBody, _headerParams, _formParams, _fileParams, _pathParams, _contentType);

            int _statusCode = (int)_result.StatusCode;

            if (ExceptionFactory != null)
            {
                Exception? _exception = ExceptionFactory("GetAdminEmployeePermissions", _result);
                if (_exception != null)
                {
                    throw _exception;
                }
            }

            // Same list deserialization as the blocking variant; Data may be null.
            _response = new ObveVik.Client.ApiResponse<System.Collections.Generic.List<ResAdminEmployeePermission>?>(_statusCode, _result.Headers.ToDictionary(x => x.Name, x => string.Join(",", x.Value)), (System.Collections.Generic.List<ResAdminEmployeePermission>?)this.Configuration.ApiClient.Deserialize(_result, typeof(System.Collections.Generic.List<ResAdminEmployeePermission>)));

            return _response;
        }
        /// <summary>
        /// Get all employees
        /// </summary>
        /// <returns><see cref="ResAdminEmployee"/></returns>
        public System.Collections.Generic.List<ResAdminEmployee>? GetAdminEmployees()
        {
            // Only Data is returned, so the status code and headers are discarded, and Data may be
            // null rather than an empty list.
            ApiResponse<System.Collections.Generic.List<ResAdminEmployee>?> localVarResponse = GetAdminEmployeesWithHttpInfo();
            return localVarResponse.Data;
        }

        /// <summary>
        /// Deletes a table
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="tableId"></param>
        /// <param name="dry"> (optional, default to true)</param>
        /// <returns>Task of ResAdminTableDeleteChange</returns>
        public async System.Threading.Tasks.Task<ResAdminTableDeleteChange?> DeleteAdminTableAsync(int? tableId, bool? dry = default)
        {
            ObveVik.Client.ApiResponse<ResAdminTableDeleteChange?> localVarResponse = await DeleteAdminTableAsyncWithHttpInfo(tableId, dry);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Get all employees
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of <see cref="ResAdminEmployee"/></returns>
        public ObveVik.Client.ApiResponse<System.Collections.Generic.List<ResAdminEmployee>?> GetAdminEmployeesWithHttpInfo()
        {
            return this.Configuration.ApiClient.CallOperation<System.Collections.Generic.List<ResAdminEmployee>?>(ExceptionFactory, "GetAdminEmployees",
                RestSharp.Method.GET, "/admin/employees");
        }

        /// <summary>
        /// Change an employee
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <param name="employeeId">Id of user</param>
        /// <returns>ApiResponse of ResAdminEmployeeChange</returns>
        public ObveVik.Client.ApiResponse<ResAdminEmployeeChange> UpdateAdminEmployeeWithHttpInfo(ReqAdminEmployee body, int? employeeId)
        {
            // verify the required parameters 'body' and 'employeeId' are set
            if (body == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'body' when calling AdminApi->UpdateAdminEmployee");
            if (employeeId == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'employeeId' when calling AdminApi->UpdateAdminEmployee");
            var pathParams = new Dictionary<string, string>();
            pathParams["employee_id"] = this.Configuration.ApiClient.ParameterToString(employeeId); // path parameter
            return this.Configuration.ApiClient.CallOperation<ResAdminEmployeeChange>(ExceptionFactory, "UpdateAdminEmployee",
                RestSharp.Method.POST, "/admin/employee/{employee_id}/update", pathParams, null, body);
        }

        /// <summary>
        /// Save changed regular opening hours
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">body</param>
        /// <returns>Task of ResAdminGeneralReservationTimeChange</returns>
        public async System.Threading.Tasks.Task<ResAdminGeneralReservationTimeChange> AdminGeneralReservationTimePostAsync(ReqAdminGeneralReservationTimeChanges body)
        {
            // verify the required parameter 'body' is set
            if (body == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'body' when calling AdminApi->AdminGeneralReservationTimePost");
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<ResAdminGeneralReservationTimeChange>(ExceptionFactory, "AdminGeneralReservationTimePost",
                RestSharp.Method.POST, "/admin/general_reservation_time", null, null, body);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Replace the special opening hours of one date
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">body</param>
        /// <returns>Task of ResAdminSpecialReservationTimeChange</returns>
        public async System.Threading.Tasks.Task<ResAdminSpecialReservationTimeChange> AdminSpecialReservationTimeChangePutAsync(ReqAdminSpecialReservationTimeChanges body)
        {
            // verify the required parameter 'body' is set
            if (body == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'body' when calling AdminApi->AdminSpecialReservationTimeChangePut");
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<ResAdminSpecialReservationTimeChange>(ExceptionFactory, "AdminSpecialReservationTimeChangePut",
                RestSharp.Method.PUT, "/admin/special_reservation_time_change", null, null, body);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Save the special opening hours of one date
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">body</param>
        /// <returns>Task of ResAdminSpecialReservationTimeChange</returns>
        public async System.Threading.Tasks.Task<ResAdminSpecialReservationTimeChange> AdminSpecialReservationTimeChangeSpecialPostAsync(ReqAdminSpecialReservationTimeChanges body)
        {
            // verify the required parameter 'body' is set
            if (body == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'body' when calling AdminApi->AdminSpecialReservationTimeChangeSpecialPost");
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<ResAdminSpecialReservationTimeChange>(ExceptionFactory, "AdminSpecialReservationTimeChangeSpecialPost",
                RestSharp.Method.POST, "/admin/special_reservation_time_change/special", null, null, body);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Create a flag
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">body</param>
        /// <returns>Task of ResAdminFlagChange</returns>
        public async System.Threading.Tasks.Task<ResAdminFlagChange> CreateAdminFlagAsync(ReqAdminFlag body)
        {
            // verify the required parameter 'body' is set
            if (body == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'body' when calling AdminApi->CreateAdminFlag");
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<ResAdminFlagChange>(ExceptionFactory, "CreateAdminFlag",
                RestSharp.Method.POST, "/admin/flag/create", null, null, body);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Create a hotel room
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">body</param>
        /// <returns>Task of ResAdminHotelRoomChange</returns>
        public async System.Threading.Tasks.Task<ResAdminHotelRoomChange> CreateAdminHotelRoomAsync(ReqAdminHotelRoom body)
        {
            // verify the required parameter 'body' is set
            if (body == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'body' when calling AdminApi->CreateAdminHotelRoom");
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<ResAdminHotelRoomChange>(ExceptionFactory, "CreateAdminHotelRoom",
                RestSharp.Method.POST, "/admin/hotel_room/create", null, null, body);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Create a hotel unit
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">body</param>
        /// <returns>Task of ResAdminHotelUnitChange</returns>
        public async System.Threading.Tasks.Task<ResAdminHotelUnitChange> CreateAdminHotelUnitAsync(ReqAdminHotelUnit body)
        {
            // verify the required parameter 'body' is set
            if (body == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'body' when calling AdminApi->CreateAdminHotelUnit");
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<ResAdminHotelUnitChange>(ExceptionFactory, "CreateAdminHotelUnit",
                RestSharp.Method.POST, "/admin/hotel_unit/create", null, null, body);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Create a list print profile
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">body</param>
        /// <returns>Task of ResAdminListPrintProfileChange</returns>
        public async System.Threading.Tasks.Task<ResAdminListPrintProfileChange> CreateAdminListPrintProfileAsync(ReqAdminListPrintProfile body)
        {
            // verify the required parameter 'body' is set
            if (body == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'body' when calling AdminApi->CreateAdminListPrintProfile");
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<ResAdminListPrintProfileChange>(ExceptionFactory, "CreateAdminListPrintProfile",
                RestSharp.Method.POST, "/admin/list_print_profile/create", null, null, body);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Create a notification template
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">body</param>
        /// <returns>Task of ResAdminNotificationTemplateChange</returns>
        public async System.Threading.Tasks.Task<ResAdminNotificationTemplateChange> CreateAdminNotificationTemplateAsync(ReqAdminNotificationTemplate body)
        {
            // verify the required parameter 'body' is set
            if (body == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'body' when calling AdminApi->CreateAdminNotificationTemplate");
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<ResAdminNotificationTemplateChange>(ExceptionFactory, "CreateAdminNotificationTemplate",
                RestSharp.Method.POST, "/admin/notification_template/create", null, null, body);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Create a phone area code
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">body</param>
        /// <returns>Task of Res</returns>
        public async System.Threading.Tasks.Task<Res> CreateAdminPhoneAreaCodeAsync(ReqAdminPhoneAreaCode body)
        {
            // verify the required parameter 'body' is set
            if (body == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'body' when calling AdminApi->CreateAdminPhoneAreaCode");
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<Res>(ExceptionFactory, "CreateAdminPhoneAreaCode",
                RestSharp.Method.POST, "/admin/phone_area_code/create", null, null, body);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Create a room
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">body</param>
        /// <returns>Task of ResAdminRoomChange</returns>
        public async System.Threading.Tasks.Task<ResAdminRoomChange> CreateAdminRoomAsync(ReqAdminRoom body)
        {
            // verify the required parameter 'body' is set
            if (body == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'body' when calling AdminApi->CreateAdminRoom");
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<ResAdminRoomChange>(ExceptionFactory, "CreateAdminRoom",
                RestSharp.Method.POST, "/admin/room/create", null, null, body);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Create a table
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">body</param>
        /// <returns>Task of Res</returns>
        public async System.Threading.Tasks.Task<Res> CreateAdminTableAsync(ReqAdminTable body)
        {
            // verify the required parameter 'body' is set
            if (body == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'body' when calling AdminApi->CreateAdminTable");
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<Res>(ExceptionFactory, "CreateAdminTable",
                RestSharp.Method.POST, "/admin/table/create", null, null, body);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Create a table combination
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">body</param>
        /// <returns>Task of Res</returns>
        public async System.Threading.Tasks.Task<Res> CreateAdminTableCombinationAsync(ReqAdminTableCombination body)
        {
            // verify the required parameter 'body' is set
            if (body == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'body' when calling AdminApi->CreateAdminTableCombination");
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<Res>(ExceptionFactory, "CreateAdminTableCombination",
                RestSharp.Method.POST, "/admin/table_combination/create", null, null, body);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Add an employee
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">body</param>
        /// <returns>Task of ResAdminEmployeeChange</returns>
        public async System.Threading.Tasks.Task<ResAdminEmployeeChange> CreateAdminEmployeeAsync(ReqAdminEmployee body)
        {
            // verify the required parameter 'body' is set
            if (body == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'body' when calling AdminApi->CreateAdminEmployee");
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<ResAdminEmployeeChange>(ExceptionFactory, "CreateAdminEmployee",
                RestSharp.Method.POST, "/admin/employee/create", null, null, body);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Change an employee
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">body</param>
        /// <param name="employeeId">Id of user</param>
        /// <returns>Task of ResAdminEmployeeChange</returns>
        public async System.Threading.Tasks.Task<ResAdminEmployeeChange> UpdateAdminEmployeeAsync(ReqAdminEmployee body, int? employeeId)
        {
            // verify the required parameters 'body' and 'employeeId' are set
            if (body == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'body' when calling AdminApi->UpdateAdminEmployee");
            if (employeeId == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'employeeId' when calling AdminApi->UpdateAdminEmployee");
            var pathParams = new Dictionary<string, string>();
            pathParams["employee_id"] = this.Configuration.ApiClient.ParameterToString(employeeId); // path parameter
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<ResAdminEmployeeChange>(ExceptionFactory, "UpdateAdminEmployee",
                RestSharp.Method.POST, "/admin/employee/{employee_id}/update", pathParams, null, body);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Delete an employee
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="employeeId">Id of user</param>
        /// <returns>Task of Res</returns>
        public async System.Threading.Tasks.Task<Res> DeleteAdminEmployeeAsync(int? employeeId)
        {
            // verify the required parameter 'employeeId' is set
            if (employeeId == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'employeeId' when calling AdminApi->DeleteAdminEmployee");
            var pathParams = new Dictionary<string, string>();
            pathParams["employee_id"] = this.Configuration.ApiClient.ParameterToString(employeeId); // path parameter
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<Res>(ExceptionFactory, "DeleteAdminEmployee",
                RestSharp.Method.POST, "/admin/employee/{employee_id}/delete", pathParams, null, null);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Delete a flag (dry: only count the reservations that carry it)
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="flagId">path</param>
        /// <param name="dry">(optional) query</param>
        /// <returns>Task of ResAdminFlagChange</returns>
        public async System.Threading.Tasks.Task<ResAdminFlagChange> DeleteAdminFlagAsync(int? flagId, bool? dry = default)
        {
            // verify the required parameter 'flagId' is set
            if (flagId == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'flagId' when calling AdminApi->DeleteAdminFlag");
            var pathParams = new Dictionary<string, string>();
            pathParams["flag_id"] = this.Configuration.ApiClient.ParameterToString(flagId); // path parameter
            var queryParams = new List<KeyValuePair<string, string>>();
            if (dry != null) queryParams.AddRange(this.Configuration.ApiClient.ParameterToKeyValuePairs("", "dry", dry)); // query parameter
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<ResAdminFlagChange>(ExceptionFactory, "DeleteAdminFlag",
                RestSharp.Method.POST, "/admin/flag/{flag_id}/delete", pathParams, queryParams, null);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Delete the regular opening hours valid from a date
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="fromDate">path</param>
        /// <returns>Task of Res</returns>
        public async System.Threading.Tasks.Task<Res> DeleteAdminGeneralReservationTimesAsync(string fromDate)
        {
            // verify the required parameter 'fromDate' is set
            if (fromDate == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'fromDate' when calling AdminApi->DeleteAdminGeneralReservationTimes");
            var pathParams = new Dictionary<string, string>();
            pathParams["from_date"] = this.Configuration.ApiClient.ParameterToString(fromDate); // path parameter
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<Res>(ExceptionFactory, "DeleteAdminGeneralReservationTimes",
                RestSharp.Method.POST, "/admin/general_reservation_times/{from_date}/delete", pathParams, null, null);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Delete a hotel room
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="hotelRoomId">path</param>
        /// <returns>Task of Res</returns>
        public async System.Threading.Tasks.Task<Res> DeleteAdminHotelRoomAsync(int? hotelRoomId)
        {
            // verify the required parameter 'hotelRoomId' is set
            if (hotelRoomId == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'hotelRoomId' when calling AdminApi->DeleteAdminHotelRoom");
            var pathParams = new Dictionary<string, string>();
            pathParams["hotel_room_id"] = this.Configuration.ApiClient.ParameterToString(hotelRoomId); // path parameter
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<Res>(ExceptionFactory, "DeleteAdminHotelRoom",
                RestSharp.Method.POST, "/admin/hotel_room/{hotel_room_id}/delete", pathParams, null, null);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Delete a hotel unit
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="hotelUnitId">path</param>
        /// <returns>Task of Res</returns>
        public async System.Threading.Tasks.Task<Res> DeleteAdminHotelUnitAsync(int? hotelUnitId)
        {
            // verify the required parameter 'hotelUnitId' is set
            if (hotelUnitId == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'hotelUnitId' when calling AdminApi->DeleteAdminHotelUnit");
            var pathParams = new Dictionary<string, string>();
            pathParams["hotel_unit_id"] = this.Configuration.ApiClient.ParameterToString(hotelUnitId); // path parameter
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<Res>(ExceptionFactory, "DeleteAdminHotelUnit",
                RestSharp.Method.POST, "/admin/hotel_unit/{hotel_unit_id}/delete", pathParams, null, null);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Delete a list print profile
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="profileId">path</param>
        /// <returns>Task of Res</returns>
        public async System.Threading.Tasks.Task<Res> DeleteAdminListPrintProfileAsync(int? profileId)
        {
            // verify the required parameter 'profileId' is set
            if (profileId == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'profileId' when calling AdminApi->DeleteAdminListPrintProfile");
            var pathParams = new Dictionary<string, string>();
            pathParams["profile_id"] = this.Configuration.ApiClient.ParameterToString(profileId); // path parameter
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<Res>(ExceptionFactory, "DeleteAdminListPrintProfile",
                RestSharp.Method.POST, "/admin/list_print_profile/{profile_id}/delete", pathParams, null, null);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Delete a notification template
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="templateId">path</param>
        /// <returns>Task of Res</returns>
        public async System.Threading.Tasks.Task<Res> DeleteAdminNotificationTemplateAsync(int? templateId)
        {
            // verify the required parameter 'templateId' is set
            if (templateId == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'templateId' when calling AdminApi->DeleteAdminNotificationTemplate");
            var pathParams = new Dictionary<string, string>();
            pathParams["template_id"] = this.Configuration.ApiClient.ParameterToString(templateId); // path parameter
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<Res>(ExceptionFactory, "DeleteAdminNotificationTemplate",
                RestSharp.Method.POST, "/admin/notification_template/{template_id}/delete", pathParams, null, null);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Delete the online locks of one date
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="date">path</param>
        /// <returns>Task of Res</returns>
        public async System.Threading.Tasks.Task<Res> DeleteAdminOnlineLockDayAsync(string date)
        {
            // verify the required parameter 'date' is set
            if (date == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'date' when calling AdminApi->DeleteAdminOnlineLockDay");
            var pathParams = new Dictionary<string, string>();
            pathParams["date"] = this.Configuration.ApiClient.ParameterToString(date); // path parameter
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<Res>(ExceptionFactory, "DeleteAdminOnlineLockDay",
                RestSharp.Method.POST, "/admin/online_lock_day/{date}/delete", pathParams, null, null);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Delete a phone area code
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="areaCodeId">path</param>
        /// <returns>Task of Res</returns>
        public async System.Threading.Tasks.Task<Res> DeleteAdminPhoneAreaCodeAsync(string areaCodeId)
        {
            // verify the required parameter 'areaCodeId' is set
            if (areaCodeId == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'areaCodeId' when calling AdminApi->DeleteAdminPhoneAreaCode");
            var pathParams = new Dictionary<string, string>();
            pathParams["area_code_id"] = this.Configuration.ApiClient.ParameterToString(areaCodeId); // path parameter
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<Res>(ExceptionFactory, "DeleteAdminPhoneAreaCode",
                RestSharp.Method.POST, "/admin/phone_area_code/{area_code_id}/delete", pathParams, null, null);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Delete a room (onlyCheck: only count what it affects)
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="roomId">path</param>
        /// <param name="onlyCheck">(optional) query</param>
        /// <returns>Task of ResAdminRoomDeleteChange</returns>
        public async System.Threading.Tasks.Task<ResAdminRoomDeleteChange> DeleteAdminRoomAsync(int? roomId, bool? onlyCheck = default)
        {
            // verify the required parameter 'roomId' is set
            if (roomId == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'roomId' when calling AdminApi->DeleteAdminRoom");
            var pathParams = new Dictionary<string, string>();
            pathParams["room_id"] = this.Configuration.ApiClient.ParameterToString(roomId); // path parameter
            var queryParams = new List<KeyValuePair<string, string>>();
            if (onlyCheck != null) queryParams.AddRange(this.Configuration.ApiClient.ParameterToKeyValuePairs("", "only_check", onlyCheck)); // query parameter
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<ResAdminRoomDeleteChange>(ExceptionFactory, "DeleteAdminRoom",
                RestSharp.Method.POST, "/admin/room/{room_id}/delete", pathParams, queryParams, null);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Delete the special opening hours of a date
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="date">path</param>
        /// <returns>Task of Res</returns>
        public async System.Threading.Tasks.Task<Res> DeleteAdminSpecialReservationTimesAsync(string date)
        {
            // verify the required parameter 'date' is set
            if (date == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'date' when calling AdminApi->DeleteAdminSpecialReservationTimes");
            var pathParams = new Dictionary<string, string>();
            pathParams["date"] = this.Configuration.ApiClient.ParameterToString(date); // path parameter
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<Res>(ExceptionFactory, "DeleteAdminSpecialReservationTimes",
                RestSharp.Method.POST, "/admin/special_reservation_times/{date}/delete", pathParams, null, null);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Get all employees
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of List&lt;ResAdminEmployee&gt;</returns>
        public async System.Threading.Tasks.Task<List<ResAdminEmployee>> GetAdminEmployeesAsync()
        {
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<List<ResAdminEmployee>>(ExceptionFactory, "GetAdminEmployees",
                RestSharp.Method.GET, "/admin/employees", null, null, null);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Get the tables of the cash register system
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of List&lt;ResAdminExtTable&gt;</returns>
        public async System.Threading.Tasks.Task<List<ResAdminExtTable>> GetAdminExternalTablesAsync()
        {
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<List<ResAdminExtTable>>(ExceptionFactory, "GetAdminExternalTables",
                RestSharp.Method.GET, "/admin/external_tables", null, null, null);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Get all flags
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of List&lt;ResAdminFlag&gt;</returns>
        public async System.Threading.Tasks.Task<List<ResAdminFlag>> GetAdminFlagsAsync()
        {
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<List<ResAdminFlag>>(ExceptionFactory, "GetAdminFlags",
                RestSharp.Method.GET, "/admin/flags", null, null, null);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Get the restaurant's details
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ResAdminGastronomy</returns>
        public async System.Threading.Tasks.Task<ResAdminGastronomy> GetAdminGastronomyAsync()
        {
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<ResAdminGastronomy>(ExceptionFactory, "GetAdminGastronomy",
                RestSharp.Method.GET, "/admin/gastronomy", null, null, null);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Get the regular opening hours
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="includePast">(optional) query</param>
        /// <returns>Task of List&lt;ResAdminGeneralReservationTime&gt;</returns>
        public async System.Threading.Tasks.Task<List<ResAdminGeneralReservationTime>> GetAdminGeneralReservationTimesAsync(bool? includePast = default)
        {
            var queryParams = new List<KeyValuePair<string, string>>();
            if (includePast != null) queryParams.AddRange(this.Configuration.ApiClient.ParameterToKeyValuePairs("", "include_past", includePast)); // query parameter
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<List<ResAdminGeneralReservationTime>>(ExceptionFactory, "GetAdminGeneralReservationTimes",
                RestSharp.Method.GET, "/admin/general_reservation_times", null, queryParams, null);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Get the hotel units with their rooms
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of List&lt;ResAdminHotelUnit&gt;</returns>
        public async System.Threading.Tasks.Task<List<ResAdminHotelUnit>> GetAdminHotelUnitsAsync()
        {
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<List<ResAdminHotelUnit>>(ExceptionFactory, "GetAdminHotelUnits",
                RestSharp.Method.GET, "/admin/hotel_units", null, null, null);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Get the columns a list print profile can hold
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of List&lt;ResAdminListPrintColumn&gt;</returns>
        public async System.Threading.Tasks.Task<List<ResAdminListPrintColumn>> GetAdminListPrintColumnsAsync()
        {
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<List<ResAdminListPrintColumn>>(ExceptionFactory, "GetAdminListPrintColumns",
                RestSharp.Method.GET, "/admin/list_print_columns", null, null, null);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Get the list print profiles
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of List&lt;ResAdminListPrintProfile&gt;</returns>
        public async System.Threading.Tasks.Task<List<ResAdminListPrintProfile>> GetAdminListPrintProfilesAsync()
        {
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<List<ResAdminListPrintProfile>>(ExceptionFactory, "GetAdminListPrintProfiles",
                RestSharp.Method.GET, "/admin/list_print_profiles", null, null, null);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Get the notification templates
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of List&lt;ResAdminNotificationTemplate&gt;</returns>
        public async System.Threading.Tasks.Task<List<ResAdminNotificationTemplate>> GetAdminNotificationTemplatesAsync()
        {
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<List<ResAdminNotificationTemplate>>(ExceptionFactory, "GetAdminNotificationTemplates",
                RestSharp.Method.GET, "/admin/notification_templates", null, null, null);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Get the notification texts (all languages when language is null)
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="language">(optional) query</param>
        /// <returns>Task of List&lt;ResAdminNotificationText&gt;</returns>
        public async System.Threading.Tasks.Task<List<ResAdminNotificationText>> GetAdminNotificationTextsAsync(int? language)
        {
            var queryParams = new List<KeyValuePair<string, string>>();
            if (language != null) queryParams.AddRange(this.Configuration.ApiClient.ParameterToKeyValuePairs("", "language", language)); // query parameter
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<List<ResAdminNotificationText>>(ExceptionFactory, "GetAdminNotificationTexts",
                RestSharp.Method.GET, "/admin/notification_texts", null, queryParams, null);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Get the online lock defaults, weekdays and specific days
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ResAdminOnlineLock</returns>
        public async System.Threading.Tasks.Task<ResAdminOnlineLock> GetAdminOnlineLockAsync()
        {
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<ResAdminOnlineLock>(ExceptionFactory, "GetAdminOnlineLock",
                RestSharp.Method.GET, "/admin/online_lock", null, null, null);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Get the phone area codes
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of List&lt;ResAdminPhoneAreaCode&gt;</returns>
        public async System.Threading.Tasks.Task<List<ResAdminPhoneAreaCode>> GetAdminPhoneAreaCodesAsync()
        {
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<List<ResAdminPhoneAreaCode>>(ExceptionFactory, "GetAdminPhoneAreaCodes",
                RestSharp.Method.GET, "/admin/phone_area_codes", null, null, null);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Get the place card print settings
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ResPlaceCardPrintSettings</returns>
        public async System.Threading.Tasks.Task<ResPlaceCardPrintSettings> GetAdminPlaceCardSettingsAsync()
        {
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<ResPlaceCardPrintSettings>(ExceptionFactory, "GetAdminPlaceCardSettings",
                RestSharp.Method.GET, "/admin/place_card_print_settings", null, null, null);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Get the rooms with their tables and combinations
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of List&lt;ResAdminRoom&gt;</returns>
        public async System.Threading.Tasks.Task<List<ResAdminRoom>> GetAdminRoomsAsync()
        {
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<List<ResAdminRoom>>(ExceptionFactory, "GetAdminRooms",
                RestSharp.Method.GET, "/admin/rooms", null, null, null);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Get the admin settings
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of AdminSettings</returns>
        public async System.Threading.Tasks.Task<AdminSettings> GetAdminSettingsAsync()
        {
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<AdminSettings>(ExceptionFactory, "GetAdminSettings",
                RestSharp.Method.GET, "/admin/settings", null, null, null);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Get the special opening hours
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="includePast">(optional) query</param>
        /// <returns>Task of List&lt;ResAdminSpecialReservationTime&gt;</returns>
        public async System.Threading.Tasks.Task<List<ResAdminSpecialReservationTime>> GetAdminSpecialReservationTimesAsync(bool? includePast = default)
        {
            var queryParams = new List<KeyValuePair<string, string>>();
            if (includePast != null) queryParams.AddRange(this.Configuration.ApiClient.ParameterToKeyValuePairs("", "include_past", includePast)); // query parameter
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<List<ResAdminSpecialReservationTime>>(ExceptionFactory, "GetAdminSpecialReservationTimes",
                RestSharp.Method.GET, "/admin/special_reservation_times", null, queryParams, null);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Fill a text template with sample values
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">body</param>
        /// <returns>Task of ResTextPreview</returns>
        public async System.Threading.Tasks.Task<ResTextPreview> GetAdminTextPreviewAsync(ReqAdminTextPreview body)
        {
            // verify the required parameter 'body' is set
            if (body == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'body' when calling AdminApi->GetAdminTextPreview");
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<ResTextPreview>(ExceptionFactory, "GetAdminTextPreview",
                RestSharp.Method.POST, "/admin/text_preview", null, null, body);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Get the text variables of a language
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="language">(optional) query</param>
        /// <returns>Task of List&lt;ResAdminTextVariable&gt;</returns>
        public async System.Threading.Tasks.Task<List<ResAdminTextVariable>> GetAdminTextVariablesAsync(int? language)
        {
            var queryParams = new List<KeyValuePair<string, string>>();
            if (language != null) queryParams.AddRange(this.Configuration.ApiClient.ParameterToKeyValuePairs("", "language", language)); // query parameter
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<List<ResAdminTextVariable>>(ExceptionFactory, "GetAdminTextVariables",
                RestSharp.Method.GET, "/admin/text_variables", null, queryParams, null);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Get the times of day
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of List&lt;ResAdminTimeOfDay&gt;</returns>
        public async System.Threading.Tasks.Task<List<ResAdminTimeOfDay>> GetAdminTimesOfDayAsync()
        {
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<List<ResAdminTimeOfDay>>(ExceptionFactory, "GetAdminTimesOfDay",
                RestSharp.Method.GET, "/admin/times_of_day", null, null, null);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Change a flag
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">body</param>
        /// <param name="flagId">path</param>
        /// <returns>Task of ResAdminFlagChange</returns>
        public async System.Threading.Tasks.Task<ResAdminFlagChange> UpdateAdminFlagAsync(ReqAdminFlag body, int? flagId)
        {
            // verify the required parameter 'body' is set
            if (body == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'body' when calling AdminApi->UpdateAdminFlag");
            // verify the required parameter 'flagId' is set
            if (flagId == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'flagId' when calling AdminApi->UpdateAdminFlag");
            var pathParams = new Dictionary<string, string>();
            pathParams["flag_id"] = this.Configuration.ApiClient.ParameterToString(flagId); // path parameter
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<ResAdminFlagChange>(ExceptionFactory, "UpdateAdminFlag",
                RestSharp.Method.POST, "/admin/flag/{flag_id}/update", pathParams, null, body);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Change the restaurant's details
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">body</param>
        /// <returns>Task of ResAdminGastronomyChange</returns>
        public async System.Threading.Tasks.Task<ResAdminGastronomyChange> UpdateAdminGastronomyAsync(ResAdminGastronomy body)
        {
            // verify the required parameter 'body' is set
            if (body == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'body' when calling AdminApi->UpdateAdminGastronomy");
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<ResAdminGastronomyChange>(ExceptionFactory, "UpdateAdminGastronomy",
                RestSharp.Method.POST, "/admin/gastronomy/update", null, null, body);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Save the regular opening hours valid from a date
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">body</param>
        /// <param name="fromDate">path</param>
        /// <returns>Task of Res</returns>
        public async System.Threading.Tasks.Task<Res> UpdateAdminGeneralReservationTimesAsync(ReqAdminGeneralReservationTime body, string fromDate)
        {
            // verify the required parameter 'body' is set
            if (body == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'body' when calling AdminApi->UpdateAdminGeneralReservationTimes");
            // verify the required parameter 'fromDate' is set
            if (fromDate == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'fromDate' when calling AdminApi->UpdateAdminGeneralReservationTimes");
            var pathParams = new Dictionary<string, string>();
            pathParams["from_date"] = this.Configuration.ApiClient.ParameterToString(fromDate); // path parameter
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<Res>(ExceptionFactory, "UpdateAdminGeneralReservationTimes",
                RestSharp.Method.POST, "/admin/general_reservation_times/{from_date}/update", pathParams, null, body);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Change a hotel room
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">body</param>
        /// <param name="hotelRoomId">path</param>
        /// <returns>Task of ResAdminHotelRoomChange</returns>
        public async System.Threading.Tasks.Task<ResAdminHotelRoomChange> UpdateAdminHotelRoomAsync(ReqAdminHotelRoom body, string hotelRoomId)
        {
            // verify the required parameter 'body' is set
            if (body == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'body' when calling AdminApi->UpdateAdminHotelRoom");
            // verify the required parameter 'hotelRoomId' is set
            if (hotelRoomId == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'hotelRoomId' when calling AdminApi->UpdateAdminHotelRoom");
            var pathParams = new Dictionary<string, string>();
            pathParams["hotel_room_id"] = this.Configuration.ApiClient.ParameterToString(hotelRoomId); // path parameter
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<ResAdminHotelRoomChange>(ExceptionFactory, "UpdateAdminHotelRoom",
                RestSharp.Method.POST, "/admin/hotel_room/{hotel_room_id}/update", pathParams, null, body);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Change a hotel unit
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">body</param>
        /// <param name="hotelUnitId">path</param>
        /// <returns>Task of ResAdminHotelUnitChange</returns>
        public async System.Threading.Tasks.Task<ResAdminHotelUnitChange> UpdateAdminHotelUnitAsync(ReqAdminHotelUnit body, string hotelUnitId)
        {
            // verify the required parameter 'body' is set
            if (body == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'body' when calling AdminApi->UpdateAdminHotelUnit");
            // verify the required parameter 'hotelUnitId' is set
            if (hotelUnitId == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'hotelUnitId' when calling AdminApi->UpdateAdminHotelUnit");
            var pathParams = new Dictionary<string, string>();
            pathParams["hotel_unit_id"] = this.Configuration.ApiClient.ParameterToString(hotelUnitId); // path parameter
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<ResAdminHotelUnitChange>(ExceptionFactory, "UpdateAdminHotelUnit",
                RestSharp.Method.POST, "/admin/hotel_unit/{hotel_unit_id}/update", pathParams, null, body);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Change a list print profile
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">body</param>
        /// <param name="profileId">path</param>
        /// <returns>Task of ResAdminListPrintProfileChange</returns>
        public async System.Threading.Tasks.Task<ResAdminListPrintProfileChange> UpdateAdminListPrintProfileAsync(ReqAdminListPrintProfile body, string profileId)
        {
            // verify the required parameter 'body' is set
            if (body == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'body' when calling AdminApi->UpdateAdminListPrintProfile");
            // verify the required parameter 'profileId' is set
            if (profileId == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'profileId' when calling AdminApi->UpdateAdminListPrintProfile");
            var pathParams = new Dictionary<string, string>();
            pathParams["profile_id"] = this.Configuration.ApiClient.ParameterToString(profileId); // path parameter
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<ResAdminListPrintProfileChange>(ExceptionFactory, "UpdateAdminListPrintProfile",
                RestSharp.Method.POST, "/admin/list_print_profile/{profile_id}/update", pathParams, null, body);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Change a notification template
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">body</param>
        /// <param name="templateId">path</param>
        /// <returns>Task of ResAdminNotificationTemplateChange</returns>
        public async System.Threading.Tasks.Task<ResAdminNotificationTemplateChange> UpdateAdminNotificationTemplateAsync(ReqAdminNotificationTemplate body, int? templateId)
        {
            // verify the required parameter 'body' is set
            if (body == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'body' when calling AdminApi->UpdateAdminNotificationTemplate");
            // verify the required parameter 'templateId' is set
            if (templateId == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'templateId' when calling AdminApi->UpdateAdminNotificationTemplate");
            var pathParams = new Dictionary<string, string>();
            pathParams["template_id"] = this.Configuration.ApiClient.ParameterToString(templateId); // path parameter
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<ResAdminNotificationTemplateChange>(ExceptionFactory, "UpdateAdminNotificationTemplate",
                RestSharp.Method.POST, "/admin/notification_template/{template_id}/update", pathParams, null, body);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Save a notification text
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">body</param>
        /// <returns>Task of Res</returns>
        public async System.Threading.Tasks.Task<Res> UpdateAdminNotificationTextAsync(ReqAdminNotificationText body)
        {
            // verify the required parameter 'body' is set
            if (body == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'body' when calling AdminApi->UpdateAdminNotificationText");
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<Res>(ExceptionFactory, "UpdateAdminNotificationText",
                RestSharp.Method.POST, "/admin/notification_text/update", null, null, body);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Save the online locks of one date
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">body</param>
        /// <returns>Task of Res</returns>
        public async System.Threading.Tasks.Task<Res> UpdateAdminOnlineLockDayAsync(ReqAdminOnlineLockDay body)
        {
            // verify the required parameter 'body' is set
            if (body == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'body' when calling AdminApi->UpdateAdminOnlineLockDay");
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<Res>(ExceptionFactory, "UpdateAdminOnlineLockDay",
                RestSharp.Method.POST, "/admin/online_lock_day/update", null, null, body);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Save the weekday online locks and their defaults
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">body</param>
        /// <returns>Task of Res</returns>
        public async System.Threading.Tasks.Task<Res> UpdateAdminOnlineLockDaysAsync(ReqAdminOnlineLockDays body)
        {
            // verify the required parameter 'body' is set
            if (body == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'body' when calling AdminApi->UpdateAdminOnlineLockDays");
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<Res>(ExceptionFactory, "UpdateAdminOnlineLockDays",
                RestSharp.Method.POST, "/admin/online_lock_days/update", null, null, body);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Change a phone area code
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">body</param>
        /// <param name="areaCodeId">path</param>
        /// <returns>Task of Res</returns>
        public async System.Threading.Tasks.Task<Res> UpdateAdminPhoneAreaCodeAsync(ReqAdminPhoneAreaCode body, string areaCodeId)
        {
            // verify the required parameter 'body' is set
            if (body == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'body' when calling AdminApi->UpdateAdminPhoneAreaCode");
            // verify the required parameter 'areaCodeId' is set
            if (areaCodeId == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'areaCodeId' when calling AdminApi->UpdateAdminPhoneAreaCode");
            var pathParams = new Dictionary<string, string>();
            pathParams["area_code_id"] = this.Configuration.ApiClient.ParameterToString(areaCodeId); // path parameter
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<Res>(ExceptionFactory, "UpdateAdminPhoneAreaCode",
                RestSharp.Method.POST, "/admin/phone_area_code/{area_code_id}/update", pathParams, null, body);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Change a room
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">body</param>
        /// <param name="roomId">path</param>
        /// <returns>Task of ResAdminRoomChange</returns>
        public async System.Threading.Tasks.Task<ResAdminRoomChange> UpdateAdminRoomAsync(ReqAdminRoom body, int? roomId)
        {
            // verify the required parameter 'body' is set
            if (body == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'body' when calling AdminApi->UpdateAdminRoom");
            // verify the required parameter 'roomId' is set
            if (roomId == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'roomId' when calling AdminApi->UpdateAdminRoom");
            var pathParams = new Dictionary<string, string>();
            pathParams["room_id"] = this.Configuration.ApiClient.ParameterToString(roomId); // path parameter
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<ResAdminRoomChange>(ExceptionFactory, "UpdateAdminRoom",
                RestSharp.Method.POST, "/admin/room/{room_id}/update", pathParams, null, body);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Change the admin settings (fields left null stay)
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">body</param>
        /// <returns>Task of AdminSettings</returns>
        public async System.Threading.Tasks.Task<AdminSettings> UpdateAdminSettingsAsync(ReqAdminSettings body)
        {
            // verify the required parameter 'body' is set
            if (body == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'body' when calling AdminApi->UpdateAdminSettings");
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<AdminSettings>(ExceptionFactory, "UpdateAdminSettings",
                RestSharp.Method.POST, "/admin/settings/update", null, null, body);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Save the special opening hours of a date
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">body</param>
        /// <param name="date">path</param>
        /// <returns>Task of Res</returns>
        public async System.Threading.Tasks.Task<Res> UpdateAdminSpecialReservationTimesAsync(ReqAdminSpecialReservationTimes body, string date)
        {
            // verify the required parameter 'body' is set
            if (body == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'body' when calling AdminApi->UpdateAdminSpecialReservationTimes");
            // verify the required parameter 'date' is set
            if (date == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'date' when calling AdminApi->UpdateAdminSpecialReservationTimes");
            var pathParams = new Dictionary<string, string>();
            pathParams["date"] = this.Configuration.ApiClient.ParameterToString(date); // path parameter
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<Res>(ExceptionFactory, "UpdateAdminSpecialReservationTimes",
                RestSharp.Method.POST, "/admin/special_reservation_times/{date}/update", pathParams, null, body);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Change a table
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">body</param>
        /// <param name="tableId">path</param>
        /// <returns>Task of Res</returns>
        public async System.Threading.Tasks.Task<Res> UpdateAdminTableAsync(ReqAdminTable body, int? tableId)
        {
            // verify the required parameter 'body' is set
            if (body == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'body' when calling AdminApi->UpdateAdminTable");
            // verify the required parameter 'tableId' is set
            if (tableId == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'tableId' when calling AdminApi->UpdateAdminTable");
            var pathParams = new Dictionary<string, string>();
            pathParams["table_id"] = this.Configuration.ApiClient.ParameterToString(tableId); // path parameter
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<Res>(ExceptionFactory, "UpdateAdminTable",
                RestSharp.Method.POST, "/admin/table/{table_id}/update", pathParams, null, body);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Change a table combination
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">body</param>
        /// <param name="combinationId">path</param>
        /// <returns>Task of Res</returns>
        public async System.Threading.Tasks.Task<Res> UpdateAdminTableCombinationAsync(ReqAdminTableCombination body, int? combinationId)
        {
            // verify the required parameter 'body' is set
            if (body == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'body' when calling AdminApi->UpdateAdminTableCombination");
            // verify the required parameter 'combinationId' is set
            if (combinationId == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'combinationId' when calling AdminApi->UpdateAdminTableCombination");
            var pathParams = new Dictionary<string, string>();
            pathParams["combination_id"] = this.Configuration.ApiClient.ParameterToString(combinationId); // path parameter
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<Res>(ExceptionFactory, "UpdateAdminTableCombination",
                RestSharp.Method.POST, "/admin/table_combination/{combination_id}/update", pathParams, null, body);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Change a time of day
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">body</param>
        /// <param name="timeOfDayId">path</param>
        /// <returns>Task of Res</returns>
        public async System.Threading.Tasks.Task<Res> UpdateAdminTimeOfDayAsync(ReqAdminTimeOfDay body, string timeOfDayId)
        {
            // verify the required parameter 'body' is set
            if (body == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'body' when calling AdminApi->UpdateAdminTimeOfDay");
            // verify the required parameter 'timeOfDayId' is set
            if (timeOfDayId == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'timeOfDayId' when calling AdminApi->UpdateAdminTimeOfDay");
            var pathParams = new Dictionary<string, string>();
            pathParams["time_of_day_id"] = this.Configuration.ApiClient.ParameterToString(timeOfDayId); // path parameter
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<Res>(ExceptionFactory, "UpdateAdminTimeOfDay",
                RestSharp.Method.POST, "/admin/time_of_day/{time_of_day_id}/update", pathParams, null, body);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Change the widget settings of a language
        /// </summary>
        /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">body</param>
        /// <param name="language">(optional) query</param>
        /// <returns>Task of ResAdminWidgetSettings</returns>
        public async System.Threading.Tasks.Task<ResAdminWidgetSettings> UpdateAdminWidgetSettingsAsync(ReqAdminWidgetSettings body, int? language)
        {
            // verify the required parameter 'body' is set
            if (body == null)
                throw new ObveVik.Client.ApiException(400, "Missing required parameter 'body' when calling AdminApi->UpdateAdminWidgetSettings");
            var queryParams = new List<KeyValuePair<string, string>>();
            if (language != null) queryParams.AddRange(this.Configuration.ApiClient.ParameterToKeyValuePairs("", "language", language)); // query parameter
            var localVarResponse = await this.Configuration.ApiClient.CallOperationAsync<ResAdminWidgetSettings>(ExceptionFactory, "UpdateAdminWidgetSettings",
                RestSharp.Method.POST, "/admin/widget_settings/update", null, queryParams, body);
            return localVarResponse.Data;
        }
    }
}

using System;
using System.Linq;
using RestSharp;
using ObveVik.Client;
using ObveVik.Model;

#nullable enable

namespace ObveVik.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    /// <inheritdoc cref="IAdminApi" />
    public partial class AdminApi : IAdminApi, IApiAccessor
    {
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
    }
}

/*
 * Wraps several admin settings endpoints of an HTTP API as methods on the partial AdminApi class.
 * One GET reads widget settings for a language, and three POSTs update place card print settings,
 * the default phone area code and communication settings. Each request-building method follows the
 * same order: it rejects a null argument with a local 400 ApiException, builds fresh parameter
 * collections from a copy of Configuration.DefaultHeader, chooses Content-Type and Accept,
 * attaches the query value or serialized body, adds any configured API key headers, and calls
 * Configuration.ApiClient. After the call, ExceptionFactory may turn the response into an
 * exception; otherwise headers and the deserialized body are packed into an ApiResponse. The thin
 * wrappers return only its Data, and the only instance state read is Configuration and
 * ExceptionFactory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RestSharp;
using ObveVik.Client;
using ObveVik.Model;

namespace ObveVik.Api;

/// <summary>
/// Represents a collection of functions to interact with the API endpoints
/// </summary>
public partial class AdminApi : IAdminApi, ObveVik.Client.IApiAccessor
{
    /// <summary>
    /// Get widget settings
    /// </summary>
    /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="language"> (optional, default to 0)</param>
    /// <returns>ResAdminWidgetSettings</returns>
    public ObveVik.Client.ApiResponse<ObveVik.Model.ResAdminWidgetSettings> GetAdminWidgetSettingsWithHttpInfo(int? language)
    {

        // A null language is rejected here with an ApiException carrying 400, raised on the client
        // before any request is built, so a caller must pass a concrete value such as 0.
        if (language == null)
            throw new ObveVik.Client.ApiException(400, "Missing required parameter 'language' when calling AdminApi->GetAdminWidgetSettings");
        // Relative path handed unchanged to ApiClient.CallApi; no path parameters are substituted
        // into it for this endpoint.
        var path_ = "/admin/widget_settings";

        // The dictionary of query values stays empty here; query data travels in queryParamsList
        // instead, which as a list of pairs can hold the same key more than once.
        var queryParams = new Dictionary<string, string>();
        var queryParamsList = new List<System.Collections.Generic.KeyValuePair<string, string>>();
        // Built as a copy of DefaultHeader, so the Accept and key headers added below stay local
        // to this call and never change the shared configuration dictionary.
        var headerParams = new Dictionary<string, string>(this.Configuration.DefaultHeader);
        // Form and file collections are passed empty because this GET sends neither form fields
        // nor uploads.
        var formParams = new Dictionary<string, string>();
        var fileParams = new Dictionary<string, FileParameter>();
        // Stays null for the whole method, so CallApi receives no request body for this GET.
        Object postBody = null;

        // to determine the Content-Type header
        string[] httpContentTypes = new string[] {
        };
        // No content types are offered since nothing is sent; whatever SelectHeaderContentType
        // returns for the empty array is forwarded to CallApi as it is.
        string httpContentType = this.Configuration.ApiClient.SelectHeaderContentType(httpContentTypes);

        // to determine the Accept header
        string[] httpAccepts = new string[] {
            "*/*"
        };
        // The selector gets only the wildcard type to choose from; its result decides whether an
        // Accept header is sent at all.
        var localVarHttpHeaderAccept = this.Configuration.ApiClient.SelectHeaderAccept(httpAccepts);
        // Dictionary.Add throws ArgumentException if DefaultHeader already held an Accept entry,
        // unlike the indexer assignments used for the key headers, which overwrite.
        if (localVarHttpHeaderAccept != null)
            headerParams.Add("Accept", localVarHttpHeaderAccept);

        // The helper returns a sequence of pairs, hence AddRange; after the guard above the null
        // test is always true, so the language value is always appended to the query.
        if (language != null) queryParamsList.AddRange(this.Configuration.ApiClient.ParameterToKeyValuePairs("", "language", language)); // query parameter

        // authentication (sam) required
        if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("x-api-key")))
        {
            // Each of the three key headers is sent only when GetApiKeyWithPrefix yields a
            // non-empty string; the value is looked up twice, once to test and once to store, and
            // the indexer replaces any same-named header copied from DefaultHeader.
            headerParams["x-api-key"] = this.Configuration.GetApiKeyWithPrefix("x-api-key");
        }
        // authentication (auth) required
        if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("x-auth-token")))
        {
            // Independent of the previous block, so any combination of the three headers,
            // including none, can end up on the request.
            headerParams["x-auth-token"] = this.Configuration.GetApiKeyWithPrefix("x-auth-token");
        }
        // authentication (user) required
        if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("x-gastro-id")))
        {
            // Same pattern for the third key; with no keys configured the request goes out
            // carrying only the default headers and Accept.
            headerParams["x-gastro-id"] = this.Configuration.GetApiKeyWithPrefix("x-gastro-id");
        }
        // make the HTTP request
        var response = (IRestResponse) this.Configuration.ApiClient.CallApi(path_,
            RestSharp.Method.GET, queryParamsList, postBody, headerParams, formParams, fileParams, queryParams, httpContentType);

        // Kept as the enum from the RestSharp response and converted to its numeric code when the
        // ApiResponse is built.
        var statusCode = response.StatusCode;


        // ExceptionFactory is the only point where this method turns a response into an exception;
        // when it is null or returns null, the response of any status flows on to deserialization.
        if (ExceptionFactory != null)
        {
            // The operation name and raw response are handed over together so the factory can
            // decide per call whether the status means failure.
            Exception exception = ExceptionFactory("GetAdminWidgetSettings", response);
            if (exception != null) throw exception;
        }

        // Headers are keyed by Name, so ToDictionary throws ArgumentException if two response
        // headers share a name; the body is deserialized into ResAdminWidgetSettings and cast, the
        // cast throwing if Deserialize returns another type.
        return new ObveVik.Client.ApiResponse<ObveVik.Model.ResAdminWidgetSettings>((int)statusCode,
            response.Headers.ToDictionary(x => x.Name, x => string.Join(",", x.Value)),
            (ObveVik.Model.ResAdminWidgetSettings) this.Configuration.ApiClient.Deserialize(response, typeof(ObveVik.Model.ResAdminWidgetSettings))
        );
    }
    /// <summary>
    /// Get widget settings
    /// </summary>
    /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="language"> (optional, default to 0)</param>
    /// <returns>ResAdminWidgetSettings</returns>
    public async System.Threading.Tasks.Task<ObveVik.Model.ResAdminWidgetSettings> GetAdminWidgetSettingsAsync(int? language)
    {
        // Awaits the full-response variant, so its null check and any exception from the call or
        // ExceptionFactory reach the caller unchanged.
        ApiResponse<ObveVik.Model.ResAdminWidgetSettings> localVarResponse = await GetAdminWidgetSettingsAsyncWithHttpInfo(language);
        // Status code and headers are dropped here; only the deserialized model is returned.
        return localVarResponse.Data;

    }

    /// <summary>
    /// Get widget settings
    /// </summary>
    /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="language"> (optional, default to 0)</param>
    /// <returns>Task of ApiResponse (ResAdminWidgetSettings)</returns>
    public async System.Threading.Tasks.Task<ObveVik.Client.ApiResponse<ObveVik.Model.ResAdminWidgetSettings>> GetAdminWidgetSettingsAsyncWithHttpInfo(int? language)
    {

        // Same local 400 guard as the synchronous variant; since the method is async, the
        // exception surfaces through the returned task rather than at the call site.
        if (language == null)
            throw new ObveVik.Client.ApiException(400, "Missing required parameter 'language' when calling AdminApi->GetAdminWidgetSettings");
        // Same relative path as the synchronous variant, so both variants reach the same endpoint.
        var path_ = "/admin/widget_settings";

        var queryParams = new Dictionary<string, string>();
        var queryParamsList = new List<System.Collections.Generic.KeyValuePair<string, string>>();
        // Copied per call, so concurrent async requests on one instance do not share or mix their
        // header dictionaries.
        var headerParams = new Dictionary<string, string>(this.Configuration.DefaultHeader);
        var formParams = new Dictionary<string, string>();
        var fileParams = new Dictionary<string, FileParameter>();
        Object postBody = null;

        // to determine the Content-Type header
        string[] httpContentTypes = new string[] {
        };
        // As in the synchronous variant, an empty list of content types is offered for this
        // bodiless GET.
        string httpContentType = this.Configuration.ApiClient.SelectHeaderContentType(httpContentTypes);

        // to determine the Accept header
        string[] httpAccepts = new string[] {
            "*/*"
        };
        // Accept is chosen from the wildcard alone and added only when the selector returns a
        // non-null value.
        var localVarHttpHeaderAccept = this.Configuration.ApiClient.SelectHeaderAccept(httpAccepts);
        if (localVarHttpHeaderAccept != null)
            headerParams.Add("Accept", localVarHttpHeaderAccept);

        // Language is appended through the same pair-producing helper; the null test cannot fail
        // after the guard.
        if (language != null) queryParamsList.AddRange(this.Configuration.ApiClient.ParameterToKeyValuePairs("", "language", language)); // query parameter

        // authentication (sam) required
        if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("x-api-key")))
        {
            // Key headers follow the same non-empty rule as the synchronous path, so both variants
            // send identical credentials for the same configuration.
            headerParams["x-api-key"] = this.Configuration.GetApiKeyWithPrefix("x-api-key");
        }
        // authentication (auth) required
        if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("x-auth-token")))
        {
            // Checked independently of the header above; an empty or missing value simply leaves
            // this header off.
            headerParams["x-auth-token"] = this.Configuration.GetApiKeyWithPrefix("x-auth-token");
        }
        // authentication (user) required
        if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("x-gastro-id")))
        {
            // Third key header, again only when the configured value is non-empty.
            headerParams["x-gastro-id"] = this.Configuration.GetApiKeyWithPrefix("x-gastro-id");
        }
        // make the HTTP request
        var response = (IRestResponse) await this.Configuration.ApiClient.CallApiAsync(path_,
            RestSharp.Method.GET, queryParamsList, postBody, headerParams, formParams, fileParams, queryParams, httpContentType);

        // Captured after the awaited call completes; CallApiAsync's result is cast to
        // IRestResponse, which throws InvalidCastException if it is another type.
        var statusCode = response.StatusCode;


        // Same error hook as the synchronous path, receiving the same operation name, so one
        // factory handles both variants alike.
        if (ExceptionFactory != null)
        {
            Exception exception = ExceptionFactory("GetAdminWidgetSettings", response);
            // A non-null exception from the factory is thrown inside the async method and
            // therefore faults the returned task.
            if (exception != null) throw exception;
        }

        // Builds the result exactly as the synchronous variant does: numeric status, name-keyed
        // headers (duplicate names throw) and the body deserialized as ResAdminWidgetSettings.
        return new ObveVik.Client.ApiResponse<ObveVik.Model.ResAdminWidgetSettings>((int)statusCode,
            response.Headers.ToDictionary(x => x.Name, x => string.Join(",", x.Value)),(ObveVik.Model.ResAdminWidgetSettings) this.Configuration.ApiClient.Deserialize(response, typeof(ObveVik.Model.ResAdminWidgetSettings))
        );
    }

    /// <summary>
    /// 
    /// </summary>
    /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="body"> (optional)</param>
    /// <returns>ResPlaceCardPrintSettings</returns>
    public ObveVik.Model.ResPlaceCardPrintSettings SetAdminPlaceCardSettings(ObveVik.Model.ReqPlaceCardPrintSettings body)
    {
        // Delegates to the full-response variant and discards status and headers; a null body is
        // rejected there, not here.
        ObveVik.Client.ApiResponse<ObveVik.Model.ResPlaceCardPrintSettings> localVarResponse = SetAdminPlaceCardSettingsWithHttpInfo(body);
        // Returns the deserialized model, which can be null if Deserialize produced nothing for
        // the response.
        return localVarResponse.Data;
    }

    /// <summary>
    /// 
    /// </summary>
    /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="body"> (optional)</param>
    /// <returns>ApiResponse of ResPlaceCardPrintSettings</returns>
    public ObveVik.Client.ApiResponse<ObveVik.Model.ResPlaceCardPrintSettings> SetAdminPlaceCardSettingsWithHttpInfo(ObveVik.Model.ReqPlaceCardPrintSettings body)
    {

        // The body is required even though the doc text calls it optional; a null value ends the
        // call with a local 400 ApiException.
        if (body == null)
            throw new ObveVik.Client.ApiException(400, "Missing required parameter 'body' when calling AdminApi->SetAdminPlaceCardSettings");
        // Path of the update endpoint, posted to without query or path parameters.
        var path_ = "/admin/place_card_print_settings/update";

        var queryParams = new Dictionary<string, string>();
        var queryParamsList = new List<System.Collections.Generic.KeyValuePair<string, string>>();
        var headerParams = new Dictionary<string, string>(this.Configuration.DefaultHeader);
        var formParams = new Dictionary<string, string>();
        var fileParams = new Dictionary<string, FileParameter>();
        // Starts null and is always replaced below, because the null case was already rejected by
        // the guard.
        Object postBody = null;

        // to determine the Content-Type header
        string[] httpContentTypes = new string[] {
            "*/*"
        };
        // Unlike the GET, a wildcard content type is offered, since this request carries a
        // serialized body.
        string httpContentType = this.Configuration.ApiClient.SelectHeaderContentType(httpContentTypes);

        // to determine the Accept header
        string[] httpAccepts = new string[] {
            "*/*"
        };
        // Accept selection mirrors the GET: only the wildcard is offered and a null result means
        // no Accept header.
        var localVarHttpHeaderAccept = this.Configuration.ApiClient.SelectHeaderAccept(httpAccepts);
        if (localVarHttpHeaderAccept != null)
            headerParams.Add("Accept", localVarHttpHeaderAccept);

        // Model objects are turned into the request payload by ApiClient.Serialize; only a value
        // whose runtime type is byte[] would be passed through unchanged in the branch below.
        if (body != null && body.GetType() != typeof(byte[]))
        {
            // The serialized form, not the model object, is what CallApi receives as postBody.
            postBody = this.Configuration.ApiClient.Serialize(body); // http body (model) parameter
        }
        else
        {
            postBody = body; // byte array
        }

        // authentication (sam) required
        if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("x-api-key")))
        {
            // Key headers are attached after the body is prepared; the order does not matter here
            // because they go only into headerParams.
            headerParams["x-api-key"] = this.Configuration.GetApiKeyWithPrefix("x-api-key");
        }
        // authentication (auth) required
        if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("x-auth-token")))
        {
            // Second key header, sent only when configured with a non-empty value.
            headerParams["x-auth-token"] = this.Configuration.GetApiKeyWithPrefix("x-auth-token");
        }
        // authentication (user) required
        if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("x-gastro-id")))
        {
            // Third key header under the same rule; the request is still sent if all three are
            // absent.
            headerParams["x-gastro-id"] = this.Configuration.GetApiKeyWithPrefix("x-gastro-id");
        }
        // make the HTTP request
        var response = (IRestResponse) this.Configuration.ApiClient.CallApi(path_,
            RestSharp.Method.POST, queryParamsList, postBody, headerParams, formParams, fileParams, queryParams, httpContentType);

        // Numeric status reaches the caller through ApiResponse even for error codes unless
        // ExceptionFactory throws first.
        var statusCode = response.StatusCode;


        // Error mapping is delegated entirely to ExceptionFactory; without it a failing POST still
        // returns an ApiResponse.
        if (ExceptionFactory != null)
        {
            // Operation name passed matches this endpoint, so the factory can tell the update
            // calls apart.
            Exception exception = ExceptionFactory("SetAdminPlaceCardSettings", response);
            if (exception != null) throw exception;
        }

        // Response body is deserialized as ResPlaceCardPrintSettings; headers are flattened by
        // name, and a repeated name makes ToDictionary throw.
        return new ObveVik.Client.ApiResponse<ObveVik.Model.ResPlaceCardPrintSettings>((int)statusCode,
            response.Headers.ToDictionary(x => x.Name, x => string.Join(",", x.Value)),
            (ObveVik.Model.ResPlaceCardPrintSettings) this.Configuration.ApiClient.Deserialize(response, typeof(ObveVik.Model.ResPlaceCardPrintSettings))
        );
    }

    /// <summary>
    /// 
    /// </summary>
    /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="body"> (optional)</param>
    /// <returns>ResPlaceCardPrintSettings</returns>
    public async System.Threading.Tasks.Task<ObveVik.Model.ResPlaceCardPrintSettings> SetAdminPlaceCardSettingsAsync(ObveVik.Model.ReqPlaceCardPrintSettings body)
    {
        // Async wrapper over the full-response variant; faults from the guard, the HTTP call or
        // ExceptionFactory propagate through the awaited task.
        ApiResponse<ObveVik.Model.ResPlaceCardPrintSettings> localVarResponse = await SetAdminPlaceCardSettingsAsyncWithHttpInfo(body);
        // Only Data is returned, so callers needing the status code must use the WithHttpInfo
        // variant.
        return localVarResponse.Data;

    }

    /// <summary>
    /// 
    /// </summary>
    /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="body"> (optional)</param>
    /// <returns>Task of ApiResponse (ResPlaceCardPrintSettings)</returns>
    public async System.Threading.Tasks.Task<ObveVik.Client.ApiResponse<ObveVik.Model.ResPlaceCardPrintSettings>> SetAdminPlaceCardSettingsAsyncWithHttpInfo(ObveVik.Model.ReqPlaceCardPrintSettings body)
    {

        // Null body check identical to the synchronous variant, raised through the task.
        if (body == null)
            throw new ObveVik.Client.ApiException(400, "Missing required parameter 'body' when calling AdminApi->SetAdminPlaceCardSettings");
        // Same endpoint path as the synchronous update.
        var path_ = "/admin/place_card_print_settings/update";

        var queryParams = new Dictionary<string, string>();
        var queryParamsList = new List<System.Collections.Generic.KeyValuePair<string, string>>();
        // Per-call header copy, so this task's additions stay separate from other calls on the
        // same instance.
        var headerParams = new Dictionary<string, string>(this.Configuration.DefaultHeader);
        var formParams = new Dictionary<string, string>();
        var fileParams = new Dictionary<string, FileParameter>();
        Object postBody = null;

        // to determine the Content-Type header
        string[] httpContentTypes = new string[] {
            "*/*"
        };
        // Wildcard content type offered for the serialized body, as in the synchronous variant.
        string httpContentType = this.Configuration.ApiClient.SelectHeaderContentType(httpContentTypes);

        // to determine the Accept header
        string[] httpAccepts = new string[] {
            "*/*"
        };
        // Accept is added only for a non-null selector result.
        var localVarHttpHeaderAccept = this.Configuration.ApiClient.SelectHeaderAccept(httpAccepts);
        if (localVarHttpHeaderAccept != null)
            headerParams.Add("Accept", localVarHttpHeaderAccept);

        // Same serialization split as the synchronous path; model bodies are serialized before the
        // request is made.
        if (body != null && body.GetType() != typeof(byte[]))
        {
            postBody = this.Configuration.ApiClient.Serialize(body); // http body (model) parameter
        }
        else
        {
            postBody = body; // byte array
        }

        // authentication (sam) required
        if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("x-api-key")))
        {
            // Key headers are attached under the same non-empty rule as everywhere else in this
            // class.
            headerParams["x-api-key"] = this.Configuration.GetApiKeyWithPrefix("x-api-key");
        }
        // authentication (auth) required
        if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("x-auth-token")))
        {
            // Second key header, sent only when configured.
            headerParams["x-auth-token"] = this.Configuration.GetApiKeyWithPrefix("x-auth-token");
        }
        // authentication (user) required
        if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("x-gastro-id")))
        {
            // Third key header, sent only when configured.
            headerParams["x-gastro-id"] = this.Configuration.GetApiKeyWithPrefix("x-gastro-id");
        }
        // make the HTTP request
        var response = (IRestResponse) await this.Configuration.ApiClient.CallApiAsync(path_,
            RestSharp.Method.POST, queryParamsList, postBody, headerParams, formParams, fileParams, queryParams, httpContentType);

        // Status captured once the awaited POST has completed.
        var statusCode = response.StatusCode;


        // The factory sees the raw response before any deserialization, so it can throw for
        // statuses whose body would not parse.
        if (ExceptionFactory != null)
        {
            Exception exception = ExceptionFactory("SetAdminPlaceCardSettings", response);
            if (exception != null) throw exception;
        }

        // Same result assembly as the synchronous update, yielding status, name-keyed headers and
        // a ResPlaceCardPrintSettings body.
        return new ObveVik.Client.ApiResponse<ObveVik.Model.ResPlaceCardPrintSettings>((int)statusCode,
            response.Headers.ToDictionary(x => x.Name, x => string.Join(",", x.Value)),(ObveVik.Model.ResPlaceCardPrintSettings) this.Configuration.ApiClient.Deserialize(response, typeof(ObveVik.Model.ResPlaceCardPrintSettings))
        );
    }

   /// <summary>
   /// 
   /// </summary>
   /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
   /// <param name="body"> (optional)</param>
   /// <returns>Res</returns>
   public ObveVik.Model.Res SetDefaultPhoneAreaCode(ObveVik.Model.ReqDefaultPhoneAreaCode body)
   {
      // Synchronous wrapper that returns only the Res model from the full-response call.
      ObveVik.Client.ApiResponse<ObveVik.Model.Res> localVarResponse = SetDefaultPhoneAreaCodeWithHttpInfo(body);
      // Status and headers are discarded; exceptions from the inner call propagate unchanged.
      return localVarResponse.Data;
   }

   /// <summary>
   /// 
   /// </summary>
   /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
   /// <param name="body"> (optional)</param>
   /// <returns>ApiResponse of Res</returns>
   public ObveVik.Client.ApiResponse<ObveVik.Model.Res> SetDefaultPhoneAreaCodeWithHttpInfo(ObveVik.Model.ReqDefaultPhoneAreaCode body)
   {

      // A null request object is rejected locally with status 400 before any header or body work.
      if (body == null)
         throw new ObveVik.Client.ApiException(400, "Missing required parameter 'body' when calling AdminApi->SetDefaultPhoneAreaCode");
      // Update endpoint for the default phone area code, posted without query values.
      var path_ = "/admin/default_phone_area_code/update";

      var queryParams = new Dictionary<string, string>();
      var queryParamsList = new List<System.Collections.Generic.KeyValuePair<string, string>>();
      // Copy of DefaultHeader that receives Accept and key headers for this call only.
      var headerParams = new Dictionary<string, string>(this.Configuration.DefaultHeader);
      var formParams = new Dictionary<string, string>();
      var fileParams = new Dictionary<string, FileParameter>();
      Object postBody = null;

      // to determine the Content-Type header
      string[] httpContentTypes = new string[] {
          "*/*"
      };
      // Wildcard content type offered because a serialized body follows.
      string httpContentType = this.Configuration.ApiClient.SelectHeaderContentType(httpContentTypes);

      // to determine the Accept header
      string[] httpAccepts = new string[] {
          "*/*"
      };
      // Accept header is added only when the selector returns a value.
      var localVarHttpHeaderAccept = this.Configuration.ApiClient.SelectHeaderAccept(httpAccepts);
      if (localVarHttpHeaderAccept != null)
          headerParams.Add("Accept", localVarHttpHeaderAccept);

      // ReqDefaultPhoneAreaCode instances go through Serialize; the else branch passes a byte[]
      // through unchanged.
      if (body != null && body.GetType() != typeof(byte[]))
      {
         postBody = this.Configuration.ApiClient.Serialize(body); // http body (model) parameter
      }
      else
      {
         postBody = body; // byte array
      }

      // authentication (sam) required
      if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("x-api-key")))
      {
         // First key header, sent only for a non-empty configured value.
         headerParams["x-api-key"] = this.Configuration.GetApiKeyWithPrefix("x-api-key");
      }
      // authentication (auth) required
      if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("x-auth-token")))
      {
         // Second key header under the same rule.
         headerParams["x-auth-token"] = this.Configuration.GetApiKeyWithPrefix("x-auth-token");
      }
      // authentication (user) required
      if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("x-gastro-id")))
      {
         // Third key header under the same rule.
         headerParams["x-gastro-id"] = this.Configuration.GetApiKeyWithPrefix("x-gastro-id");
      }
      // make the HTTP request
      var response = (IRestResponse) this.Configuration.ApiClient.CallApi(path_,
          RestSharp.Method.POST, queryParamsList, postBody, headerParams, formParams, fileParams, queryParams, httpContentType);

      // Status kept for the ApiResponse returned below.
      var statusCode = response.StatusCode;


      // Without a factory, or when it returns null, the response is returned whatever its status.
      if (ExceptionFactory != null)
      {
         Exception exception = ExceptionFactory("SetDefaultPhoneAreaCode", response);
         if (exception != null) throw exception;
      }

      // The body is deserialized as the general Res model; as elsewhere, repeated header names
      // make ToDictionary throw.
      return new ObveVik.Client.ApiResponse<ObveVik.Model.Res>((int)statusCode,
          response.Headers.ToDictionary(x => x.Name, x => string.Join(",", x.Value)),
          (ObveVik.Model.Res) this.Configuration.ApiClient.Deserialize(response, typeof(ObveVik.Model.Res))
      );
   }

   /// <summary>
   /// 
   /// </summary>
   /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
   /// <param name="body"> (optional)</param>
   /// <returns>Res</returns>
   public async System.Threading.Tasks.Task<ObveVik.Model.Res> SetDefaultPhoneAreaCodeAsync(ObveVik.Model.ReqDefaultPhoneAreaCode body)
   {
      // Awaits the full-response async call; its local 400 guard surfaces here as a faulted task.
      ApiResponse<ObveVik.Model.Res> localVarResponse = await SetDefaultPhoneAreaCodeAsyncWithHttpInfo(body);
      // Only the Res model is handed back to the caller.
      return localVarResponse.Data;

   }

   /// <summary>
   /// 
   /// </summary>
   /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
   /// <param name="body"> (optional)</param>
   /// <returns>Task of ApiResponse (Res)</returns>
   public async System.Threading.Tasks.Task<ObveVik.Client.ApiResponse<ObveVik.Model.Res>> SetDefaultPhoneAreaCodeAsyncWithHttpInfo(ObveVik.Model.ReqDefaultPhoneAreaCode body)
   {

      // Async path keeps the same required-body rule as the synchronous one.
      if (body == null)
         throw new ObveVik.Client.ApiException(400, "Missing required parameter 'body' when calling AdminApi->SetDefaultPhoneAreaCode");
      var path_ = "/admin/default_phone_area_code/update";

      var queryParams = new Dictionary<string, string>();
      var queryParamsList = new List<System.Collections.Generic.KeyValuePair<string, string>>();
      // Fresh header copy per invocation, untouched by other calls.
      var headerParams = new Dictionary<string, string>(this.Configuration.DefaultHeader);
      var formParams = new Dictionary<string, string>();
      var fileParams = new Dictionary<string, FileParameter>();
      Object postBody = null;

      // to determine the Content-Type header
      string[] httpContentTypes = new string[] {
          "*/*"
      };
      // Content type chosen from the wildcard alone.
      string httpContentType = this.Configuration.ApiClient.SelectHeaderContentType(httpContentTypes);

      // to determine the Accept header
      string[] httpAccepts = new string[] {
          "*/*"
      };
      // Accept header added only on a non-null selection.
      var localVarHttpHeaderAccept = this.Configuration.ApiClient.SelectHeaderAccept(httpAccepts);
      if (localVarHttpHeaderAccept != null)
          headerParams.Add("Accept", localVarHttpHeaderAccept);

      // Same body handling as the synchronous variant: serialize models, pass byte arrays through.
      if (body != null && body.GetType() != typeof(byte[]))
      {
         postBody = this.Configuration.ApiClient.Serialize(body); // http body (model) parameter
      }
      else
      {
         postBody = body; // byte array
      }

      // authentication (sam) required
      if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("x-api-key")))
      {
         // Key headers are added under the same non-empty check as in every other method here.
         headerParams["x-api-key"] = this.Configuration.GetApiKeyWithPrefix("x-api-key");
      }
      // authentication (auth) required
      if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("x-auth-token")))
      {
         headerParams["x-auth-token"] = this.Configuration.GetApiKeyWithPrefix("x-auth-token");
      }
      // authentication (user) required
      if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("x-gastro-id")))
      {
         headerParams["x-gastro-id"] = this.Configuration.GetApiKeyWithPrefix("x-gastro-id");
      }
      // make the HTTP request
      var response = (IRestResponse) await this.Configuration.ApiClient.CallApiAsync(path_,
          RestSharp.Method.POST, queryParamsList, postBody, headerParams, formParams, fileParams, queryParams, httpContentType);

      // Status read after the awaited request finishes.
      var statusCode = response.StatusCode;


      // The factory receives the operation name used by the synchronous variant, so error handling
      // matches for both.
      if (ExceptionFactory != null)
      {
         Exception exception = ExceptionFactory("SetDefaultPhoneAreaCode", response);
         if (exception != null) throw exception;
      }

      // Result assembly identical to the synchronous variant for Res.
      return new ObveVik.Client.ApiResponse<ObveVik.Model.Res>((int)statusCode,
          response.Headers.ToDictionary(x => x.Name, x => string.Join(",", x.Value)),
          (ObveVik.Model.Res) this.Configuration.ApiClient.Deserialize(response, typeof(ObveVik.Model.Res))
      );
   }

   /// <summary>
   /// 
   /// </summary>
   /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
   /// <param name="body"> (optional)</param>
   /// <returns>AdminCommunicationSettings</returns>
   public ObveVik.Model.AdminCommunicationSettings UpdateAdminCommunicationSettings(ObveVik.Model.ReqAdminCommunicationSettings body)
   {
      // Returns only the AdminCommunicationSettings model; note the response model differs from
      // the ReqAdminCommunicationSettings request type.
      ObveVik.Client.ApiResponse<ObveVik.Model.AdminCommunicationSettings> localVarResponse = UpdateAdminCommunicationSettingsWithHttpInfo(body);
      return localVarResponse.Data;
   }

   /// <summary>
   /// 
   /// </summary>
   /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
   /// <param name="body"> (optional)</param>
   /// <returns>ApiResponse of AdminCommunicationSettings</returns>
   public ObveVik.Client.ApiResponse<ObveVik.Model.AdminCommunicationSettings> UpdateAdminCommunicationSettingsWithHttpInfo(ObveVik.Model.ReqAdminCommunicationSettings body)
   {

      // A null body ends the call locally with an ApiException carrying 400.
      if (body == null)
         throw new ObveVik.Client.ApiException(400, "Missing required parameter 'body' when calling AdminApi->UpdateAdminCommunicationSettings");
      // Update endpoint for communication settings.
      var path_ = "/admin/communication_settings/update";

      var queryParams = new Dictionary<string, string>();
      var queryParamsList = new List<System.Collections.Generic.KeyValuePair<string, string>>();
      // Per-call copy of the default headers.
      var headerParams = new Dictionary<string, string>(this.Configuration.DefaultHeader);
      var formParams = new Dictionary<string, string>();
      var fileParams = new Dictionary<string, FileParameter>();
      Object postBody = null;

      // to determine the Content-Type header
      string[] httpContentTypes = new string[] {
          "*/*"
      };
      // Wildcard content type for the serialized body.
      string httpContentType = this.Configuration.ApiClient.SelectHeaderContentType(httpContentTypes);

      // to determine the Accept header
      string[] httpAccepts = new string[] {
          "*/*"
      };
      // Accept header added only for a non-null selector result.
      var localVarHttpHeaderAccept = this.Configuration.ApiClient.SelectHeaderAccept(httpAccepts);
      if (localVarHttpHeaderAccept != null)
          headerParams.Add("Accept", localVarHttpHeaderAccept);

      // The request model is serialized into postBody before the call.
      if (body != null && body.GetType() != typeof(byte[]))
      {
         postBody = this.Configuration.ApiClient.Serialize(body); // http body (model) parameter
      }
      else
      {
         postBody = body; // byte array
      }

      // authentication (sam) required
      if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("x-api-key")))
      {
         // Key headers follow the shared non-empty rule.
         headerParams["x-api-key"] = this.Configuration.GetApiKeyWithPrefix("x-api-key");
      }
      // authentication (auth) required
      if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("x-auth-token")))
      {
         headerParams["x-auth-token"] = this.Configuration.GetApiKeyWithPrefix("x-auth-token");
      }
      // authentication (user) required
      if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("x-gastro-id")))
      {
         headerParams["x-gastro-id"] = this.Configuration.GetApiKeyWithPrefix("x-gastro-id");
      }
      // make the HTTP request
      var response = (IRestResponse) this.Configuration.ApiClient.CallApi(path_,
          RestSharp.Method.POST, queryParamsList, postBody, headerParams, formParams, fileParams, queryParams, httpContentType);

      // Status kept for the result.
      var statusCode = response.StatusCode;


      // Only ExceptionFactory can turn an error status into an exception on this path.
      if (ExceptionFactory != null)
      {
         Exception exception = ExceptionFactory("UpdateAdminCommunicationSettings", response);
         if (exception != null) throw exception;
      }

      // Deserializes into AdminCommunicationSettings, the same type the wrapper returns as Data.
      return new ObveVik.Client.ApiResponse<ObveVik.Model.AdminCommunicationSettings>((int)statusCode,
          response.Headers.ToDictionary(x => x.Name, x => string.Join(",", x.Value)),
          (ObveVik.Model.AdminCommunicationSettings) this.Configuration.ApiClient.Deserialize(response, typeof(ObveVik.Model.AdminCommunicationSettings))
      );
   }

   /// <summary>
   /// 
   /// </summary>
   /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
   /// <param name="body"> (optional)</param>
   /// <returns>AdminCommunicationSettings</returns>
   public async System.Threading.Tasks.Task<ObveVik.Model.AdminCommunicationSettings> UpdateAdminCommunicationSettingsAsync(ObveVik.Model.ReqAdminCommunicationSettings body)
   {
      // Awaits the async full-response call and propagates its exceptions through the task.
      ApiResponse<ObveVik.Model.AdminCommunicationSettings> localVarResponse = await UpdateAdminCommunicationSettingsAsyncWithHttpInfo(body);
      // Returns only the deserialized model.
      return localVarResponse.Data;

   }

   /// <summary>
   /// 
   /// </summary>
   /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
   /// <param name="body"> (optional)</param>
   /// <returns>Task of ApiResponse (AdminCommunicationSettings)</returns>
   public async System.Threading.Tasks.Task<ObveVik.Client.ApiResponse<ObveVik.Model.AdminCommunicationSettings>> UpdateAdminCommunicationSettingsAsyncWithHttpInfo(ObveVik.Model.ReqAdminCommunicationSettings body)
   {

      // Same required-body guard as the synchronous variant.
      if (body == null)
         throw new ObveVik.Client.ApiException(400, "Missing required parameter 'body' when calling AdminApi->UpdateAdminCommunicationSettings");
      var path_ = "/admin/communication_settings/update";

      var queryParams = new Dictionary<string, string>();
      var queryParamsList = new List<System.Collections.Generic.KeyValuePair<string, string>>();
      // Header copy created fresh for this call.
      var headerParams = new Dictionary<string, string>(this.Configuration.DefaultHeader);
      var formParams = new Dictionary<string, string>();
      var fileParams = new Dictionary<string, FileParameter>();
      Object postBody = null;

      // to determine the Content-Type header
      string[] httpContentTypes = new string[] {
          "*/*"
      };
      // Wildcard content type offered for the body.
      string httpContentType = this.Configuration.ApiClient.SelectHeaderContentType(httpContentTypes);

      // to determine the Accept header
      string[] httpAccepts = new string[] {
          "*/*"
      };
      // Accept header added only when selected.
      var localVarHttpHeaderAccept = this.Configuration.ApiClient.SelectHeaderAccept(httpAccepts);
      if (localVarHttpHeaderAccept != null)
          headerParams.Add("Accept", localVarHttpHeaderAccept);

      // Model bodies are serialized before the request is sent.
      if (body != null && body.GetType() != typeof(byte[]))
      {
         postBody = this.Configuration.ApiClient.Serialize(body); // http body (model) parameter
      }
      else
      {
         postBody = body; // byte array
      }

      // authentication (sam) required
      if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("x-api-key")))
      {
         // Key headers are attached only for non-empty configured values.
         headerParams["x-api-key"] = this.Configuration.GetApiKeyWithPrefix("x-api-key");
      }
      // authentication (auth) required
      if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("x-auth-token")))
      {
         headerParams["x-auth-token"] = this.Configuration.GetApiKeyWithPrefix("x-auth-token");
      }
      // authentication (user) required
      if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("x-gastro-id")))
      {
         headerParams["x-gastro-id"] = this.Configuration.GetApiKeyWithPrefix("x-gastro-id");
      }
      // make the HTTP request
      var response = (IRestResponse) await this.Configuration.ApiClient.CallApiAsync(path_,
          RestSharp.Method.POST, queryParamsList, postBody, headerParams, formParams, fileParams, queryParams, httpContentType);

      // Status captured after the awaited call.
      var statusCode = response.StatusCode;


      // Same factory hook and operation name as the synchronous update.
      if (ExceptionFactory != null)
      {
         Exception exception = ExceptionFactory("UpdateAdminCommunicationSettings", response);
         if (exception != null) throw exception;
      }

      // Same result assembly as the synchronous variant, with an AdminCommunicationSettings body.
      return new ObveVik.Client.ApiResponse<ObveVik.Model.AdminCommunicationSettings>((int)statusCode,
          response.Headers.ToDictionary(x => x.Name, x => string.Join(",", x.Value)),
          (ObveVik.Model.AdminCommunicationSettings) this.Configuration.ApiClient.Deserialize(response, typeof(ObveVik.Model.AdminCommunicationSettings))
      );
   }

   /// <summary>
   /// 
   /// </summary>
   /// <exception cref="ObveVik.Client.ApiException">Thrown when fails to make API call</exception>
   /// <param name="body"> (optional)</param>
   /// <param name="employeeId">Id of user (optional, default to 0)</param>
   /// <returns>ResAdminEmployeeChange</returns>
   public ObveVik.Model.ResAdminEmployeeChange UpdateAdminEmployee(ObveVik.Model.ReqAdminEmployee body, int? employeeId)
   {
      // Forwards both the body and the nullable employeeId to the full-response variant and
      // returns only its Data; status and headers are dropped.
      ObveVik.Client.ApiResponse<ObveVik.Model.ResAdminEmployeeChange> localVarResponse = UpdateAdminEmployeeWithHttpInfo(body, employeeId);
      return localVarResponse.Data;
   }

}

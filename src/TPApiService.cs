/*
 * Sends three kinds of request to a remote HTTP service whose base address comes from the
 * TPApi:BaseUrl configuration key, and all three follow one pattern. Each method serializes its
 * request model to JSON, POSTs it to a fixed route under that base address, and logs both the
 * request and the raw reply. It then unwraps a shared TPResponse envelope, whose ResponseCode and
 * Msg decide the result. Failures come back in the returned model rather than as exceptions: a
 * non-success HTTP status gives code 1 and any caught exception gives code 999. The methods share
 * only the logger and base address, so they can be called in any order.
 */
using CustomerOnlineV2.Common.Models;
using CustomerOnlineV2.Common.Models.RegisterModel;
using CustomerOnlineV2.Common.Models.TransactionModel;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;

namespace CustomerOnlineV2.Api.API.TPApi
{
    public class TPApiService : ITPApiService
    {
        private readonly ILogger<TPApiService> _logger;
        /// <summary>
        /// Routes are appended by plain string concatenation and each route starts with a slash, so
        /// a configured value ending in a slash yields a double slash in every URL.
        /// </summary>
        private readonly string _baseUrl;
        public TPApiService(ILogger<TPApiService> logger, IConfiguration configuration)
        {
            _logger = logger;
            _baseUrl = configuration["TPApi:BaseUrl"];
        }
        /// <summary>
        /// Returns code 0 with the rate data on success, the envelope's own nonzero code and Msg
        /// when the service rejects the request, 1 on an HTTP error status, or 999 on any
        /// exception.
        /// </summary>
        public async Task<ExrateResponse> GetExRate(ExrateCalculateRequestModel _request)
        {
            ExrateResponse _response = new ExrateResponse();
            TPResponse _responseTP = new TPResponse();
            using (var client = new HttpClient())
            {
                try
                {

                    var content = new StringContent(JsonConvert.SerializeObject(_request), System.Text.Encoding.UTF8, "application/json");
                    _logger.LogDebug("TPAPISERVICE | GETEXRATE | CALLING TPAPI | " + JsonConvert.SerializeObject(_request));
                    var response = await client.PostAsync(_baseUrl + "/api/v1/TP/ExRate", content);



                    // The body is read here for the debug log and again below for parsing.
                    // PostAsync buffers the whole response by default, so both reads see the same
                    // text.
                    _logger.LogDebug($"TPAPISERVICE | GETEXRATE | API RESPONSE | RESPONSE CODE: {response.StatusCode}| RESPONSE: {await response.Content.ReadAsStringAsync()}");
                    if (response.IsSuccessStatusCode)
                    {
                        var responseContent = await response.Content.ReadAsStringAsync();
                        _responseTP = JsonConvert.DeserializeObject<TPResponse>(responseContent);
                        // An envelope code outside -32768..32767, such as 40000, makes
                        // Convert.ToInt16 throw. If the code is an unparsable string it also
                        // throws. Either way control moves to the catch block and the caller gets
                        // 999 instead of the service's code.
                        _response.ResponseCode = Convert.ToInt16(_responseTP.ResponseCode);
                        _response.ResponseMessage = _responseTP.Msg;
                        // A nonzero service code is passed through unchanged together with the
                        // service's Msg, so callers can tell upstream rejections from the local
                        // codes 1 and 999.
                        if (_response.ResponseCode == 0)
                        {
                            // Data comes back as an untyped object, so it is serialized again and
                            // read back as an ExrateResponse. This replaces the whole _response
                            // object and drops the code and message set above, which is why they
                            // are assigned again on the next two lines.
                            _response = JsonConvert.DeserializeObject<ExrateResponse>(JsonConvert.SerializeObject(_responseTP.Data));
                            _response.ResponseCode = 0;
                            _response.ResponseMessage = "Success!";
                        }
                    }
                    else
                    {
                        // Code 1 marks an HTTP-level failure, for example a 500 status, as opposed
                        // to a failure reported inside a 200 envelope.
                        _response.ResponseCode = 1;
                        _response.ResponseMessage = "Error occured while calling getting exrate from TPAPI: ";
                        _logger.LogError("TRANSACTIONREPOSITORY | GETEXRATE | ERROR | " + JsonConvert.SerializeObject(_response));
                    }
                }
                catch (Exception ex)
                {
                    // Catches network failures, invalid JSON, code conversion errors and a null
                    // envelope from a body of "null". The exception message is copied into the
                    // response text.
                    _response.ResponseCode = 999;
                    _response.ResponseMessage = "Exception occured: " + ex.Message;
                    _logger.LogError("TRANSACTIONREPOSITORY | GETEXRATE | EXCEPTION | " + JsonConvert.SerializeObject(_response));
                }
            }
            return _response;
        }
        /// <summary>
        /// Follows the same flow as GetExRate, but on success it copies individual envelope fields
        /// instead of re-reading Data. A nonzero service code again keeps its value and Msg.
        /// </summary>
        public async Task<SendMoneyResponse> SendMoney(SendMoneyRequestModel _request)
        {
            SendMoneyResponse _response = new SendMoneyResponse();
            TPResponse _responseTP = new TPResponse();
            using (var client = new HttpClient())
            {
                try
                {

                    var content = new StringContent(JsonConvert.SerializeObject(_request), System.Text.Encoding.UTF8, "application/json");
                    _logger.LogDebug("TPAPISERVICE | SENDMONEY | CALLING TPAPI | " + JsonConvert.SerializeObject(_request));
                    var response = await client.PostAsync(_baseUrl + "/api/v1/TP/mobileSendTxn", content);



                    _logger.LogDebug($"TPAPISERVICE | SENDMONEY | API RESPONSE | RESPONSE CODE: {response.StatusCode}| RESPONSE: {await response.Content.ReadAsStringAsync()}");
                    if (response.IsSuccessStatusCode)
                    {
                        var responseContent = await response.Content.ReadAsStringAsync();
                        _responseTP = JsonConvert.DeserializeObject<TPResponse>(responseContent);
                        _response.ResponseCode = Convert.ToInt16(_responseTP.ResponseCode);
                        _response.ResponseMessage = _responseTP.Msg;
                        if (_response.ResponseCode == 0)
                        {
                            _response.ResponseCode = 0;
                            _response.ResponseMessage = _responseTP.Msg;
                            // The envelope's Extra field carries the control number and its Id
                            // carries the transaction id. Extra2 and Extra3 are passed through by
                            // name.
                            _response.ControlNo = _responseTP.Extra;
                            _response.TransactionId = _responseTP.Id;
                            _response.Extra2 = _responseTP.Extra2;
                            _response.Extra3 = _responseTP.Extra3;
                        }
                    }
                    else
                    {
                        _response.ResponseCode = 1;
                        _response.ResponseMessage = "Error occured while calling getting exrate from TPAPI: ";
                        _logger.LogError("TRANSACTIONREPOSITORY | SENDMONEY | ERROR | " + JsonConvert.SerializeObject(_response));
                    }
                }
                catch (Exception ex)
                {
                    _response.ResponseCode = 999;
                    _response.ResponseMessage = "Exception occured: " + ex.Message;
                    _logger.LogError("TRANSACTIONREPOSITORY | SENDMONEY | EXCEPTION | " + JsonConvert.SerializeObject(_response));
                }
            }
            return _response;
        }
        /// <summary>
        /// Unlike the other two methods, this one does not pass a nonzero service code through: any
        /// nonzero code is collapsed to 1 with a fixed message.
        /// </summary>
        public async Task<AddressListResponse> GetAddressList(AddressRequest _request)
        {
            AddressListResponse _response = new AddressListResponse();
            TPResponse _responseTP = new TPResponse();
            using (var client = new HttpClient())
            {
                try
                {

                    var content = new StringContent(JsonConvert.SerializeObject(_request), System.Text.Encoding.UTF8, "application/json");
                    _logger.LogDebug("TPAPISERVICE | GETADDRESSLIST | CALLING TPAPI | " + JsonConvert.SerializeObject(_request));
                    var response = await client.PostAsync(_baseUrl + "/api/v1/TP/addressList", content);



                    _logger.LogDebug($"TPAPISERVICE | GETADDRESSLIST | API RESPONSE | RESPONSE CODE: {response.StatusCode} | RESPONSE: {await response.Content.ReadAsStringAsync()}");
                    if (response.IsSuccessStatusCode)
                    {
                        var responseContent = await response.Content.ReadAsStringAsync();
                        _responseTP = JsonConvert.DeserializeObject<TPResponse>(responseContent);
                        _response.ResponseCode = Convert.ToInt16(_responseTP.ResponseCode);
                        // AddressListResponse exposes Msg rather than ResponseMessage, so this
                        // method sets a different property from the other two.
                        _response.Msg = _responseTP.Msg;
                        if (_response.ResponseCode == 0)
                        {
                            _response.ResponseCode = 0;
                            _response.Msg = _responseTP.Msg;                            
                            // Data is assigned as the same untyped object without conversion, so
                            // the caller has to interpret its shape.
                            _response.Data = _responseTP.Data;
                            _response.Extra1 = _responseTP.Extra;
                            _response.Extra2 = _responseTP.Extra2;
                        }
                        else
                        {
                            // The service's own code and Msg are overwritten here, so a rejection
                            // with code 5 reaches the caller as 1. Only the log line keeps the
                            // replaced values out of view.
                            _response.ResponseCode = 1;
                            _response.Msg = "Error occured while calling getting exrate from TPAPI: ";
                            _logger.LogError("ADDRESSlISTRESPONSE | GETADDRESSLIST | ERROR | " + JsonConvert.SerializeObject(_response));
                        }
                    }                    
                    else
                    {
                        _response.ResponseCode = 1;
                        _response.Msg = "Error occured while calling getting address list from TPAPI: ";
                        _logger.LogError("ADDRESSlISTRESPONSE | GETADDRESSLIST | ERROR | " + JsonConvert.SerializeObject(_response));
                    }
                }
                catch (Exception ex)
                {
                    // Uses the same 999 convention as the other methods, logged under the same
                    // ERROR tag as the HTTP failure branch.
                    _response.ResponseCode = 999;
                    _response.Msg = "Exception occured: " + ex.Message;
                    _logger.LogError("ADDRESSlISTRESPONSE | GETADDRESSLIST | ERROR | " + JsonConvert.SerializeObject(_response));
                }
            }
            return _response;
        }
    }
}

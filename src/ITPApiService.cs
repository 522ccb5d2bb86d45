/*
 * Declares three asynchronous calls that each take a request model and return a response model:
 * exrate, send-money and address-list.
 */
using CustomerOnlineV2.Common.Models.RegisterModel;
using CustomerOnlineV2.Common.Models.TransactionModel;

namespace CustomerOnlineV2.Api.API.TPApi
{
    public interface ITPApiService
    {
        Task<ExrateResponse> GetExRate(ExrateCalculateRequestModel _request);
        Task<SendMoneyResponse> SendMoney(SendMoneyRequestModel _request);
        Task<AddressListResponse> GetAddressList(AddressRequest _request);
    }
}

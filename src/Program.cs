using CustomerOnlineV2.Api.API.TPApi;
using CustomerOnlineV2.Common.Models.RegisterModel;
using CustomerOnlineV2.Common.Models.TransactionModel;

var builder = WebApplication.CreateBuilder(args);
builder.Services.AddScoped<ITPApiService, TPApiService>();

var app = builder.Build();
app.MapPost("/api/TPApi/GetExRate", (ExrateCalculateRequestModel _request, ITPApiService _service) => _service.GetExRate(_request));
app.MapPost("/api/TPApi/SendMoney", (SendMoneyRequestModel _request, ITPApiService _service) => _service.SendMoney(_request));
app.MapPost("/api/TPApi/GetAddressList", (AddressRequest _request, ITPApiService _service) => _service.GetAddressList(_request));
app.Run();

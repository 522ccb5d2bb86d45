using CustomerOnlineV2.Api.API.TPApi;
using CustomerOnlineV2.Common.Models.RegisterModel;
using CustomerOnlineV2.Common.Models.TransactionModel;
using Newtonsoft.Json;

var builder = WebApplication.CreateBuilder(args);
builder.Services.AddScoped<ITPApiService, TPApiService>();

var app = builder.Build();
app.MapPost("/api/TPApi/GetExRate", async (ExrateCalculateRequestModel _request, ITPApiService _service) => Json(await _service.GetExRate(_request)));
app.MapPost("/api/TPApi/SendMoney", async (SendMoneyRequestModel _request, ITPApiService _service) => Json(await _service.SendMoney(_request)));
app.MapPost("/api/TPApi/GetAddressList", async (AddressRequest _request, ITPApiService _service) => Json(await _service.GetAddressList(_request)));
app.Run();

// The responses are answered with Newtonsoft.Json, as TPApiService reads them: Data holds the TP API's payload as Newtonsoft.Json tokens.
IResult Json(object response)
{
    return Results.Content(JsonConvert.SerializeObject(response), "application/json");
}

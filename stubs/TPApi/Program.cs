// Stand-in for the TP API server, the partner's remittance server that can't be had here: it answers the three paths that TPApiService posts to.
using System.Globalization;
using System.Text.Json.Nodes;

var rates = new Dictionary<string, decimal>
{
    ["KRW-NPR"] = 0.0968m,
    ["KRW-USD"] = 0.00072m,
    ["KRW-INR"] = 0.0603m,
};
var addresses = new[] { "Kathmandu, Bagmati", "Kirtipur, Kathmandu, Bagmati", "Lalitpur, Bagmati", "Pokhara, Kaski, Gandaki", "Biratnagar, Morang, Koshi" };
var transactions = new List<JsonObject>();

var app = WebApplication.CreateBuilder(args).Build();

app.MapPost("/api/v1/TP/ExRate", (JsonObject request) =>
{
    var error = Price(request, out var exRate, out var receivingAmount);
    return error != null ? Answer("1", error) : Answer("0", "Success", data: new { ExRate = exRate, ReceivingAmount = receivingAmount });
});

app.MapPost("/api/v1/TP/mobileSendTxn", (JsonObject request) =>
{
    var error = Price(request, out var exRate, out var receivingAmount);
    if (string.IsNullOrWhiteSpace((string)request["ReceiverName"]))
    {
        error = "ReceiverName is required";
    }
    if (error != null)
    {
        return Answer("1", error);
    }
    lock (transactions)
    {
        transactions.Add(request);
        var id = transactions.Count;
        return Answer("0", "Transaction accepted", id.ToString(), extra: $"TP{id:D8}", extra2: exRate.ToString(CultureInfo.InvariantCulture), extra3: receivingAmount.ToString(CultureInfo.InvariantCulture));
    }
});

app.MapPost("/api/v1/TP/addressList", (JsonObject request) =>
{
    var keyword = (string)request["Keyword"];
    if (string.IsNullOrWhiteSpace(keyword))
    {
        return Answer("1", "Keyword is required");
    }
    var found = addresses.Where(address => address.Contains(keyword, StringComparison.OrdinalIgnoreCase)).ToList();
    return Answer("0", "Success", data: found, extra: found.Count.ToString());
});

app.Run(app.Configuration["urls"] ?? "http://127.0.0.1:1083");

// Prices a transfer from the rate table; answers why it can't, or null.
string Price(JsonObject request, out decimal exRate, out decimal receivingAmount)
{
    var sendingCurrency = (string)request["SendingCurrency"];
    var receivingCurrency = (string)request["ReceivingCurrency"];
    var sendingAmount = (decimal?)request["SendingAmount"] ?? 0;
    receivingAmount = 0;
    if (!rates.TryGetValue($"{sendingCurrency}-{receivingCurrency}", out exRate))
    {
        return $"No exchange rate from {sendingCurrency} to {receivingCurrency}";
    }
    if (sendingAmount <= 0)
    {
        return "SendingAmount must be more than 0";
    }
    receivingAmount = Math.Round(sendingAmount * exRate, 2);
    return null;
}

IResult Answer(string responseCode, string msg, string id = null, object data = null, string extra = null, string extra2 = null, string extra3 = null)
{
    return Results.Json(new { ResponseCode = responseCode, Msg = msg, Id = id, Data = data, Extra = extra, Extra2 = extra2, Extra3 = extra3 });
}

using System.Net;
using System.Net.Sockets;
using CustomerOnlineV2.Api.API.TPApi;
using CustomerOnlineV2.Common.Models.RegisterModel;
using CustomerOnlineV2.Common.Models.TransactionModel;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging.Abstractions;
using Newtonsoft.Json.Linq;
using Xunit;

namespace CustomerOnlineV2.Tests
{
    // Needs the TP API's stand-in (stubs/TPApi) on http://127.0.0.1:1083, as .ci/run starts it.
    public class TPApiServiceTests
    {
        /// <summary>
        /// The base URL is the only setting supplied; tests pass another one to aim the service at
        /// a closed port or a path the server doesn't map.
        /// </summary>
        private static TPApiService Service(string baseUrl = "http://127.0.0.1:1083")
        {
            var configuration = new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string> { ["TPApi:BaseUrl"] = baseUrl }).Build();
            return new TPApiService(NullLogger<TPApiService>.Instance, configuration);
        }

        /// <summary>
        /// Builds a valid KRW to NPR transfer, as a fresh instance on each call.
        /// </summary>
        private static SendMoneyRequestModel Transfer()
        {
            return new SendMoneyRequestModel { SenderName = "Hong Gildong", ReceiverName = "Ram Thapa", SendingCurrency = "KRW", ReceivingCurrency = "NPR", SendingAmount = 100000 };
        }

        [Fact]
        public async Task GetExRate_PricesTheTransfer()
        {
            var response = await Service().GetExRate(new ExrateCalculateRequestModel { SendingCurrency = "KRW", ReceivingCurrency = "NPR", SendingAmount = 100000 });

            Assert.Equal(0, response.ResponseCode);
            Assert.Equal("Success!", response.ResponseMessage);
            Assert.True(response.ExRate > 0);
            Assert.Equal(Math.Round(100000 * response.ExRate, 2), response.ReceivingAmount);
        }

        [Fact]
        public async Task SendMoney_GivesEachTransferItsControlNumberAndId()
        {
            // Each call goes through a new service instance, so the differing ControlNo and
            // TransactionId must come from the server's answers.
            var first = await Service().SendMoney(Transfer());
            var second = await Service().SendMoney(Transfer());

            Assert.Equal(0, first.ResponseCode);
            Assert.False(string.IsNullOrEmpty(first.ControlNo));
            Assert.False(string.IsNullOrEmpty(first.TransactionId));
            Assert.NotEqual(first.ControlNo, second.ControlNo);
            Assert.NotEqual(first.TransactionId, second.TransactionId);
        }

        [Fact]
        public async Task GetAddressList_GivesOnlyTheMatchingAddresses()
        {
            var response = await Service().GetAddressList(new AddressRequest { Keyword = "kath" });

            Assert.Equal(0, response.ResponseCode);
            // IsType fails unless Data arrives as a Newtonsoft JArray.
            var addresses = Assert.IsType<JArray>(response.Data).Select(address => (string)address).ToList();
            Assert.NotEmpty(addresses);
            Assert.All(addresses, address => Assert.Contains("kath", address, StringComparison.OrdinalIgnoreCase));
            Assert.Equal(addresses.Count.ToString(), response.Extra1);
        }

        [Fact]
        public async Task TPApiRefusing_GivesResponseCode1()
        {
            var exRate = await Service().GetExRate(new ExrateCalculateRequestModel { SendingCurrency = "KRW", ReceivingCurrency = "XYZ", SendingAmount = 100000 });
            var addressList = await Service().GetAddressList(new AddressRequest { Keyword = "" });

            Assert.Equal(1, exRate.ResponseCode);
            // A refusal's message is expected to pass through exactly as the server worded it.
            Assert.Equal("No exchange rate from KRW to XYZ", exRate.ResponseMessage);
            Assert.Equal(1, addressList.ResponseCode);
        }

        [Fact]
        public async Task NothingListening_Gives999()
        {
            // Binding port 0 lets the OS pick a free port; stopping the listener leaves a port
            // that should refuse connections, so each call fails before any HTTP status exists.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var closedPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var service = Service("http://127.0.0.1:" + closedPort);

            var exRate = await service.GetExRate(new ExrateCalculateRequestModel { SendingCurrency = "KRW", ReceivingCurrency = "NPR", SendingAmount = 100000 });
            var sendMoney = await service.SendMoney(Transfer());
            var addressList = await service.GetAddressList(new AddressRequest { Keyword = "kath" });

            Assert.Equal(999, exRate.ResponseCode);
            Assert.StartsWith("Exception occured: ", exRate.ResponseMessage);
            Assert.Equal(999, sendMoney.ResponseCode);
            Assert.StartsWith("Exception occured: ", sendMoney.ResponseMessage);
            Assert.Equal(999, addressList.ResponseCode);
            Assert.StartsWith("Exception occured: ", addressList.Msg);
        }

        [Fact]
        public async Task HttpErrorStatus_GivesResponseCode1()
        {
            var service = Service("http://127.0.0.1:1083/missing");

            var exRate = await service.GetExRate(new ExrateCalculateRequestModel { SendingCurrency = "KRW", ReceivingCurrency = "NPR", SendingAmount = 100000 });
            var sendMoney = await service.SendMoney(Transfer());
            var addressList = await service.GetAddressList(new AddressRequest { Keyword = "kath" });

            Assert.Equal(1, exRate.ResponseCode);
            Assert.Equal(1, sendMoney.ResponseCode);
            Assert.Equal(1, addressList.ResponseCode);
        }
    }
}

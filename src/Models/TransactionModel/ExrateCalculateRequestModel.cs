/*
 * Asks for a rate quote: a currency pair and the amount to send.
 */
namespace CustomerOnlineV2.Common.Models.TransactionModel
{
    public class ExrateCalculateRequestModel
    {
        public string SendingCurrency { get; set; }
        public string ReceivingCurrency { get; set; }
        public decimal SendingAmount { get; set; }
    }
}

/*
 * Describes one transfer: who sends, who receives, the currency pair, and the amount in the
 * sending currency.
 */
namespace CustomerOnlineV2.Common.Models.TransactionModel
{
    public class SendMoneyRequestModel
    {
        public string SenderName { get; set; }
        public string ReceiverName { get; set; }
        public string SendingCurrency { get; set; }
        public string ReceivingCurrency { get; set; }
        public decimal SendingAmount { get; set; }
    }
}

/*
 * Reports a transfer's outcome; tests expect a non-empty ControlNo and TransactionId that differ
 * for each accepted transfer.
 */
namespace CustomerOnlineV2.Common.Models.TransactionModel
{
    public class SendMoneyResponse
    {
        public int ResponseCode { get; set; }
        public string ResponseMessage { get; set; }
        public string ControlNo { get; set; }
        public string TransactionId { get; set; }
        public string Extra2 { get; set; }
        public string Extra3 { get; set; }
    }
}

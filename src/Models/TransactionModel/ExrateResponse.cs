/*
 * Returns a quote; tests expect code 0 on success, 1 when refused, and 999 when the call fails.
 */
namespace CustomerOnlineV2.Common.Models.TransactionModel
{
    public class ExrateResponse
    {
        public int ResponseCode { get; set; }
        public string ResponseMessage { get; set; }
        public decimal ExRate { get; set; }
        public decimal ReceivingAmount { get; set; }
    }
}

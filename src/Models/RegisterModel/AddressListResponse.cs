/*
 * Holds the answer to an address search; tests expect Data to hold the addresses and Extra1 their
 * count.
 */
namespace CustomerOnlineV2.Common.Models.RegisterModel
{
    public class AddressListResponse
    {
        public int ResponseCode { get; set; }
        public string Msg { get; set; }
        public object Data { get; set; }
        public string Extra1 { get; set; }
        public string Extra2 { get; set; }
    }
}

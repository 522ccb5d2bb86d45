/*
 * Holds an answer in the TP API's shape; ResponseCode is a string here, unlike the int codes of
 * the other response models.
 */
namespace CustomerOnlineV2.Common.Models
{
    public class TPResponse
    {
        public string ResponseCode { get; set; }
        public string Msg { get; set; }
        public string Id { get; set; }
        public string Extra { get; set; }
        public string Extra2 { get; set; }
        public string Extra3 { get; set; }
        public object Data { get; set; }
    }
}

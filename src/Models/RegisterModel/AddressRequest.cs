/*
 * Carries the keyword that an address search matches against.
 */
namespace CustomerOnlineV2.Common.Models.RegisterModel
{
    public class AddressRequest
    {
        public string Keyword { get; set; }
    }
}

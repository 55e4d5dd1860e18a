/*
 * Plain data record for one catalog entry, filled by JSON deserialization of the service's
 * responses.
 */
namespace IPTV.Models
{
    public class Video
    {
        public string Id { get; set; }
        public string Title { get; set; }
        public string Group { get; set; }
        public string Logo { get; set; }
        public string URL { get; set; }
        public int HasSub { get; set; }
    }
}

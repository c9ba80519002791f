// Stand-in for Plugin.Share (not served): the share sheet; what is shared is kept in
// StandIn.Phone.Shared.
using System.Threading.Tasks;
using StandIn;

namespace Plugin.Share.Abstractions
{
    public class ShareMessage
    {
        public string Title { get; set; }
        public string Text { get; set; }
        public string Url { get; set; }
    }
}

namespace Plugin.Share
{
    using Plugin.Share.Abstractions;

    public static class CrossShare
    {
        public static ShareImplementation Current { get; } = new ShareImplementation();
    }

    public class ShareImplementation
    {
        public Task<bool> Share(ShareMessage message)
        {
            Phone.Shared.Add(message);
            return Task.FromResult(true);
        }
    }
}

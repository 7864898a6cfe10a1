// Stand-in for the TweetSharp library (see FluentTwitter.cs): the types that the project reads.
namespace TweetSharp.Model
{
    public class OAuthToken
    {
        public string Token { get; set; }
        public string TokenSecret { get; set; }
    }
}

namespace TweetSharp.Twitter.Model
{
    public class TwitterError
    {
        public string ErrorMessage { get; set; }
    }

    public class TwitterDirectMessage
    {
        public long Id { get; set; }
        public string SenderScreenName { get; set; }
        public string Text { get; set; }
    }
}

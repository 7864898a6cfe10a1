// Stand-in for the TweetSharp library and the Twitter service, which can't be reached here. It plays
// the service for one account from the folder Twitter in the working directory: each received direct
// message is a file in Twitter/inbox named by its number, first line the sender's screen name, the
// rest the text; a sent one is written the same way to Twitter/outbox, first line the recipient.
// Sign-in is a plain stand-in: tokens are issued new, and a non-empty token and secret pass the
// credentials check.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TweetSharp.Model;
using TweetSharp.Twitter.Fluent;
using TweetSharp.Twitter.Model;

namespace TweetSharp.Twitter.Fluent
{
    public class FluentTwitter
    {
        private const string Folder = "Twitter";

        private string _token;
        private string _tokenSecret;
        private long _since;
        private Func<object> _request;

        public static FluentTwitter CreateRequest()
        {
            return new FluentTwitter();
        }

        public FluentTwitter Authentication
        {
            get { return this; }
        }

        public FluentTwitter Account
        {
            get { return this; }
        }

        public FluentTwitter DirectMessages
        {
            get { return this; }
        }

        public FluentTwitter AuthenticateWith(string consumerKey, string consumerSecret, string token, string tokenSecret)
        {
            _token = token;
            _tokenSecret = tokenSecret;
            return this;
        }

        public FluentTwitter GetRequestToken(string consumerKey, string consumerSecret)
        {
            return Prepare(() => NewToken());
        }

        /// <summary>
        /// The service's authorization page: here the folder of the inbox, as any
        /// non-empty PIN is accepted.
        /// </summary>
        public string GetAuthorizationUrl(string requestToken)
        {
            return new Uri(Path.GetFullPath(Box("inbox"))).AbsoluteUri;
        }

        public FluentTwitter GetAccessToken(string consumerKey, string consumerSecret, string requestToken, string pin)
        {
            return Prepare(() => String.IsNullOrEmpty(pin) ? (object)new TwitterError { ErrorMessage = "Invalid PIN." } : NewToken());
        }

        public FluentTwitter VerifyCredentials()
        {
            return Prepare(() => String.IsNullOrEmpty(_token) || String.IsNullOrEmpty(_tokenSecret) ? new TwitterError { ErrorMessage = "Could not authenticate you." } : null);
        }

        public FluentTwitter Received()
        {
            return Prepare(ReadInbox);
        }

        public FluentTwitter Since(long id)
        {
            _since = id;
            return this;
        }

        public FluentTwitter Send(string recipient, string text)
        {
            return Prepare(() =>
            {
                string outbox = Box("outbox");
                File.WriteAllLines(Path.Combine(outbox, (Directory.GetFiles(outbox).Length + 1).ToString()), new[] { recipient, text });
                return null;
            });
        }

        public TwitterResult Request()
        {
            return new TwitterResult { Value = _request() };
        }

        private FluentTwitter Prepare(Func<object> request)
        {
            _request = request;
            return this;
        }

        private static OAuthToken NewToken()
        {
            return new OAuthToken { Token = Guid.NewGuid().ToString("N"), TokenSecret = Guid.NewGuid().ToString("N") };
        }

        private static string Box(string name)
        {
            string path = Path.Combine(Folder, name);
            Directory.CreateDirectory(path);
            return path;
        }

        private object ReadInbox()
        {
            List<TwitterDirectMessage> messages = new List<TwitterDirectMessage>();
            foreach (string file in Directory.GetFiles(Box("inbox")))
            {
                long id;
                if (long.TryParse(Path.GetFileName(file), out id) && id > _since)
                {
                    string[] lines = File.ReadAllLines(file);
                    messages.Add(new TwitterDirectMessage { Id = id, SenderScreenName = lines[0], Text = String.Join(Environment.NewLine, lines.Skip(1)) });
                }
            }
            return messages.OrderBy(m => m.Id).ToList();
        }
    }

    public class TwitterResult
    {
        internal object Value { get; set; }
    }
}

namespace TweetSharp.Twitter.Extensions
{
    public static class TwitterResultExtensions
    {
        public static OAuthToken AsToken(this TwitterResult result)
        {
            return result.Value as OAuthToken;
        }

        public static TwitterError AsError(this TwitterResult result)
        {
            return result.Value as TwitterError;
        }

        public static IEnumerable<TwitterDirectMessage> AsDirectMessages(this TwitterResult result)
        {
            return result.Value as IEnumerable<TwitterDirectMessage>;
        }
    }
}

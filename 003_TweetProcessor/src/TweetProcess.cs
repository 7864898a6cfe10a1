using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Reflection;
using System.Threading;
using TweetProcessorContract;
using TweetSharp.Twitter.Extensions;
using TweetSharp.Twitter.Fluent;
using TweetSharp.Twitter.Model;

namespace TweetProcessor
{
    /// <summary>
    /// Hands each direct message sent to the account to the plug-in whose Moniker it names.
    /// </summary>
    public class TweetProcess
    {
        internal IEnumerable<IProcessingElement> Elements { get; private set; }
        private long _lastId = 0;

        public static bool Authenticate(string consumerKey, string consumerSecret, string token, string tokenSecret)
        {
            var result = FluentTwitter.CreateRequest().AuthenticateWith(consumerKey, consumerSecret, token, tokenSecret).Account.VerifyCredentials().Request();
            return null == result.AsError();
        }

        internal void Start(string consumerKey, string consumerSecret, string token, string tokenSecret, MainWindow.UpdateListDelegate updateList)
        {
            Compose();
            // Runs on the program's pool thread, which ends with the program.
            while (true)
            {
                List<string> lines = ProcessMessages(consumerKey, consumerSecret, token, tokenSecret);
                if (lines.Count > 0)
                    updateList(lines);
                Thread.Sleep(TimeSpan.FromMinutes(1));
            }
        }

        /// <summary>
        /// The plug-ins are the exports in the program's own folder; each is handed the composed
        /// messaging services.
        /// </summary>
        internal void Compose()
        {
            var container = new CompositionContainer(new DirectoryCatalog(AppDomain.CurrentDomain.BaseDirectory));
            Elements = container.GetExportedValues<IProcessingElement>();
            var services = container.GetExportedValues<IMessagingService>();
            foreach (IProcessingElement element in Elements)
                element.MessagingServices = services;
        }

        /// <summary>
        /// Handles the direct messages received since the last one handled and returns a line for
        /// each.
        /// </summary>
        internal List<string> ProcessMessages(string consumerKey, string consumerSecret, string token, string tokenSecret)
        {
            var twitter = FluentTwitter.CreateRequest().AuthenticateWith(consumerKey, consumerSecret, token, tokenSecret);
            List<string> lines = new List<string>();
            foreach (TwitterDirectMessage dm in twitter.DirectMessages.Received().Since(_lastId).Request().AsDirectMessages())
            {
                _lastId = dm.Id;
                string reply = Handle(dm);
                string line = String.Format("{0}: {1}", dm.SenderScreenName, dm.Text);
                if (null == reply)
                {
                    line += " (no plug-in has this command)";
                }
                else if (reply.Length > 0)
                {
                    line += " => " + reply;
                    twitter.DirectMessages.Send(dm.SenderScreenName, reply).Request();
                }
                lines.Add(line);
            }
            return lines;
        }

        /// <summary>
        /// The text is "Moniker Method narrative"; returns the element's reply, or null when no
        /// element has that Moniker and method.
        /// </summary>
        private string Handle(TwitterDirectMessage dm)
        {
            string[] words = dm.Text.Split(new[] { ' ' }, 3);
            // Monikers match case-insensitively, as option names do.
            IProcessingElement element = Elements.FirstOrDefault(e => string.Compare(e.Moniker, words[0], true) == 0);
            MethodInfo method = (null == element || words.Length < 2) ? null : element.GetType().GetMethod(words[1], new[] { typeof(string), typeof(string), typeof(string).MakeByRefType() });
            if (null == method)
                return null;

            object[] args = { dm.SenderScreenName, words.Length > 2 ? words[2] : String.Empty, null };
            method.Invoke(element, args);
            return (string)args[2] ?? String.Empty;
        }
    }
}

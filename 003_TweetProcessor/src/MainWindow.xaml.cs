/*
 * Signs the app into Twitter with OAuth and then shows incoming tweet text in a list. On load it
 * reads the key, secret and user name from settings and reuses that user's saved access token, or
 * runs AuthWindow to get a new one when none exists or the service rejects the saved one. The
 * token is then written back to disk, and a background task starts TweetProcess with a callback.
 * Each batch the callback receives is added to _messages and sent to the UI thread to rebuild the
 * ListBox.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.IO;
using System.Runtime.Serialization;

using TweetSharp;
using TweetSharp.Twitter.Fluent;
using TweetSharp.Twitter.Model;

using System.Threading.Tasks;
using TweetSharp.Twitter;
using TweetSharp.Twitter.Extensions;

namespace TweetProcessor
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// These statics are set in OnLoad and later read by ProcessTweets on the background task,
        /// so they must be filled before that task starts.
        /// </summary>
        internal static string ConsumerKey;
        internal static string ConsumerSecret;
        internal static string AppUser;
        internal static TweetSharp.Model.OAuthToken AccessToken;

        private class MessageInfo
        {
            public string Message { get; set; }
        }

        private delegate void UpdateGridDelegate(List<MessageInfo> messages);

        private List<MessageInfo> _messages = new List<MessageInfo>();
    

        public MainWindow()
        {
            InitializeComponent();
        }

        private void OnLoad(object sender, RoutedEventArgs e)
        {
            ConsumerKey = Properties.Settings.Default.consumerkey;
            ConsumerSecret = Properties.Settings.Default.consumersecret;
            AppUser = Properties.Settings.Default.username; 
            Authenticate(ConsumerKey, ConsumerSecret, AppUser);

            //verify credentials
            if (null == AccessToken)
            {
                MessageBox.Show("Failed to authenticate with valid Twitter account!");
                this.Close();
                return;
            }
            // A token loaded from disk may no longer be accepted, so it is checked against the
            // service and replaced through a fresh authorization if the check fails.
            if (!TweetProcess.Authenticate(ConsumerKey, ConsumerSecret, AccessToken.Token, AccessToken.TokenSecret))
            {
                AccessToken = GetNewAuthorization(ConsumerKey, ConsumerSecret);
                if (null == AccessToken)
                {
                    MessageBox.Show("Failed to authenticate with valid Twitter account!");
                    this.Close();
                    return;
                }
            }
            // Runs only after a usable token exists; AppUser may have been changed by
            // GetNewAuthorization, so the file is named after the newest user name.
            SerializeAccessToken(AppUser, AccessToken);

            Task task = new Task(() => ProcessTweets());
            task.Start();
        }
   
        private void ProcessTweets()
        {
            TweetProcess tp = new TweetProcess();
            tp.Start(ConsumerKey, ConsumerSecret, AccessToken.Token, AccessToken.TokenSecret, new UpdateListDelegate(UpdateListHandler));
        }

        internal delegate void UpdateListDelegate(List<string> messages);
        /// <summary>
        /// Each message is put at the front, so _messages holds the newest first: after batches
        /// ["a","b"] and then ["c"] it reads [c,b,a].
        /// </summary>
        private void UpdateListHandler(List<string> messages)
        {
            foreach (string message in messages)
                _messages.Insert(0, new MessageInfo { Message = message });

            UpdateGridDelegate dlg = new UpdateGridDelegate(UpdateGridHandler);
            // UpdateListHandler is called from the background task, so the ListBox is only touched
            // through the Dispatcher on the UI thread, and it is handed a copy of the list, which
            // the next batch leaves alone.
            Dispatcher.BeginInvoke(dlg, new List<MessageInfo>(_messages));
        }

        private void UpdateGridHandler(List<MessageInfo> messages)
        {
            // The whole list is rebuilt each time, and inserting at 0 reverses the newest-first
            // order again: [c,b,a] is shown as a, b, c, oldest at the top.
            MessageListBox.Items.Clear();
            foreach (MessageInfo msg in messages)
            {
                TextBlock tb = new TextBlock();
                tb.Text = msg.Message;
                tb.MinHeight = 50;
                tb.Margin = new Thickness(3);

                MessageListBox.Items.Insert(0, tb);
            }
        }

        /// <summary>
        /// Tries the token saved for this login first and opens the authorization dialog only when
        /// no saved token could be read.
        /// </summary>
        private void Authenticate(string key, string secret, string login)
        {
            //deserialize the authorization token for the user
            AccessToken = DeserializeUserToken(login);
            //if no authorization token, get and open a valid one
            if (null == AccessToken)
            {
                AccessToken = GetNewAuthorization(key, secret);
            }
        }

        /// <summary>
        /// Called when no valid token exists
        /// </summary>
        private TweetSharp.Model.OAuthToken GetNewAuthorization(string key, string secret)
        {
            TweetSharp.Model.OAuthToken accessToken = null;

            AuthWindow authWindow = new AuthWindow();
            // HasValue is checked rather than true, so the real gates are the request token, the
            // Authorized flag and a non-empty PIN.
            if (authWindow.ShowDialog().HasValue)
            {
                if (null != authWindow.RequestToken && authWindow.Authorized && !String.IsNullOrEmpty(authWindow.OAuthPin))
                {
                    try
                    {
                        accessToken = GetAccessToken(key, secret, authWindow.RequestToken.Token, authWindow.OAuthPin);
                        if (authWindow.AppUser.Length > 0)
                        {
                            AppUser = authWindow.AppUser;
                            TweetProcessor.Properties.Settings.Default.username = authWindow.AppUser;
                            TweetProcessor.Properties.Settings.Default.Save();
                        }
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("Failed to get access token: " + ex.Message);
                        accessToken = null;
                    }
                }
            }

            return accessToken;
        }

        private static TweetSharp.Model.OAuthToken GetAccessToken(string consumerKey, string consumerSecret, string token, string pin)
        {
            var request = FluentTwitter.CreateRequest().Authentication.GetAccessToken(consumerKey, consumerSecret, token, pin);
            var twitterResult = request.Request();
            var accessToken = twitterResult.AsToken();
            // If the response is neither a token nor an error, null is returned without an
            // exception.
            if (null == accessToken)
            {
                var error = twitterResult.AsError();
                if (null != error)
                {
                    throw new Exception(error.ErrorMessage);
                }
            }
            return accessToken;
        }

        private static void SerializeAccessToken(string twitterLogin, TweetSharp.Model.OAuthToken token)
        {
            // The token file is "<login>.dat" in the working directory, and FileMode.Create
            // replaces any earlier file for that login.
            string fileName = String.Format("{0}.dat", twitterLogin);

            FileStream fs = new FileStream(fileName, FileMode.Create);
            DataContractSerializer serializer = new DataContractSerializer(typeof(TweetSharp.Model.OAuthToken));
            try
            {
                serializer.WriteObject(fs, token);
            }
            catch (System.Runtime.Serialization.SerializationException e)
            {
                Console.WriteLine("Failed to serialize. Reason: " + e.Message);
                // The exception is logged and rethrown, and the finally block still closes the
                // stream.
                throw;
            }
            finally
            {
                fs.Close();
            }
        }

        private TweetSharp.Model.OAuthToken DeserializeUserToken(string twitterLogin)
        {
            TweetSharp.Model.OAuthToken token = null;
            string fileName = String.Format("{0}.dat", twitterLogin);
            // A missing file gives null, which makes Authenticate fall back to the authorization
            // dialog.
            if (!File.Exists(fileName))
            {
                return null;
            }

            FileStream fs = new FileStream(fileName, FileMode.Open);
            try
            {
                DataContractSerializer serializer = new DataContractSerializer(typeof(TweetSharp.Model.OAuthToken));
                // The "as" cast yields null when the file holds some other type, which is also
                // treated as no token.
                token = serializer.ReadObject(fs) as TweetSharp.Model.OAuthToken;
            }
            catch (System.Runtime.Serialization.SerializationException e)
            {
                Console.WriteLine("Failed to deserialize. Reason: " + e.Message);
                throw;
            }
            finally
            {
                fs.Close();
            }

            return token;
        }
    }
}

/*
 * Runs the sign-in step: on load it fetches a request token with the main window's consumer key
 * and secret and opens the authorization page; the user types the PIN and account name, and OK
 * marks the window authorized and closes it.
 */
using System;
using System.Diagnostics;
using System.Windows;

using TweetSharp.Twitter.Extensions;
using TweetSharp.Twitter.Fluent;

namespace TweetProcessor
{
    /// <summary>
    /// Asks the user for the PIN of the service's authorization page and the account's name.
    /// </summary>
    public partial class AuthWindow : Window
    {
        internal TweetSharp.Model.OAuthToken RequestToken { get; private set; }
        /// <summary>
        /// Stays false when the window is closed any other way than OK.
        /// </summary>
        internal bool Authorized { get; private set; }

        internal string OAuthPin
        {
            get { return PinTextBox.Text.Trim(); }
        }

        internal string AppUser
        {
            get { return UserTextBox.Text.Trim(); }
        }

        public AuthWindow()
        {
            InitializeComponent();
            UserTextBox.Text = MainWindow.AppUser ?? String.Empty;
        }

        private void OnLoad(object sender, RoutedEventArgs e)
        {
            // When no token comes back, no page is opened and RequestToken stays null.
            RequestToken = FluentTwitter.CreateRequest().Authentication.GetRequestToken(MainWindow.ConsumerKey, MainWindow.ConsumerSecret).Request().AsToken();
            if (null != RequestToken)
            {
                Process.Start(FluentTwitter.CreateRequest().Authentication.GetAuthorizationUrl(RequestToken.Token));
            }
        }

        private void OnOK(object sender, RoutedEventArgs e)
        {
            Authorized = true;
            Close();
        }
    }
}

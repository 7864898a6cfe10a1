/*
 * Sends mail through EMailService to an SMTP server on localhost and reads it back from the
 * Maildir named by MAILDIR. The first address must become To and the rest Cc, and an empty address
 * list must fail with a message.
 */
using System;
using System.IO;
using System.Linq;
using EmailService;
using TweetProcessorContract;
using Xunit;

namespace Tests
{
    public class EmailServiceTests
    {
        private IMessagingService _service = new EMailService();

        public EmailServiceTests()
        {
            // Mono replaces user-scoped settings read from a config file with their defaults.
            Settings.Default.SMTPServer = "localhost";
        }

        [Fact]
        public void SendEMailSendsToTheFirstAddressAndCopiesTheRest()
        {
            string error;

            Assert.True(_service.SendEMail("host@example.com", new[] { "ann@example.com", "bob@example.com" }, "Report", "<b>Done</b>", out error));
            // On success the out parameter carries Success rather than staying empty.
            Assert.Equal("Success", error);
            // Single requires exactly one delivered mail with this subject, so a leftover copy
            // with the same subject fails the test.
            string mail = Directory.GetFiles(Path.Combine(Environment.GetEnvironmentVariable("MAILDIR"), "new")).Select(File.ReadAllText).Single(m => m.Contains("Subject: Report"));
            Assert.Contains("To: ann@example.com", mail);
            Assert.Contains("Cc: bob@example.com", mail);
        }

        [Fact]
        public void SendEMailRefusesAListWithNoAddress()
        {
            string error;

            Assert.False(_service.SendEMail("host@example.com", new string[0], "Report", "", out error));
            Assert.Equal("No destination email(s).", error);
        }
    }
}

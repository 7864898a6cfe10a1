/*
 * Runs one round of TweetProcess against the file inbox. The Pop plug-in must show a message box
 * for ann's Hello command, and bob's Weather command must be reported as unmatched. A background
 * thread waits for the box, reads its text and closes it, because the round cannot finish while
 * the box is open.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using EmailService;
using TweetProcessor;
using Xunit;

namespace Tests
{
    public class TweetProcessTests
    {
        [Fact]
        public void ProcessMessagesHandsEachMessageToThePlugInItNames()
        {
            string inbox = Path.Combine("Twitter", "inbox");
            string outbox = Path.Combine("Twitter", "outbox");
            // Deleting the folder first leaves only messages 1 and 2 to be read.
            if (Directory.Exists("Twitter"))
                Directory.Delete("Twitter", true);
            Directory.CreateDirectory(inbox);
            Directory.CreateDirectory(outbox);
            // This text splits into moniker Pop, method Hello and narrative "hi there".
            File.WriteAllLines(Path.Combine(inbox, "1"), new[] { "ann", "Pop Hello hi there" });
            File.WriteAllLines(Path.Combine(inbox, "2"), new[] { "bob", "Weather today" });

            // MessageBox.Show blocks the round until the box is closed.
            string shown = null;
            Thread closer = new Thread(() =>
            {
                Form box;
                while (null == (box = Application.OpenForms.Cast<Form>().FirstOrDefault()))
                    Thread.Sleep(100);
                // Mono's message box keeps its text in this field.
                shown = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                box.Invoke((Action)box.Close);
            });
            // A background thread cannot keep the test process alive if no box appears.
            closer.IsBackground = true;
            closer.Start();
            TweetProcess process = new TweetProcess();
            process.Compose();
            List<string> lines = process.ProcessMessages("key", "secret", "token", "tokenSecret");

            Assert.Equal("Message from ann:\n\r hi there", shown);
            Assert.Equal(2, lines.Count);
            Assert.Equal("ann: Pop Hello hi there", lines[0]);
            Assert.Equal("bob: Weather today (no plug-in has this command)", lines[1]);
            // Hello leaves its reply empty, so nothing is sent back.
            Assert.Empty(Directory.GetFiles(outbox));
            // Composition must hand Pop exactly one messaging service, the EMailService from the
            // same folder.
            Assert.IsType<EMailService>(process.Elements.Single(e => e.Moniker == "Pop").MessagingServices.Single());
        }
    }
}

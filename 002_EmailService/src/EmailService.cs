/*
 * Sends an HTML email over SMTP, taking the server name and credentials from the application's
 * settings. The first address in the list becomes the To recipient and any others are added as CC.
 * The outcome comes back as a bool plus an out error message, with exceptions in the send path
 * caught and turned into that message.
 */
using System;
using System.Linq;
using System.Net.Mail;
using System.Net;
using TweetProcessorContract;

namespace EmailService
{
    public class EMailService : IMessagingService 
    {
        /// <summary>
        /// Wraps the single address in a one-element array, so a null address reaches the
        /// no-destination branch and returns false.
        /// </summary>
        public bool SendEMail(string from, string to, string subject, string body, out string error)
        {
            return SendEMail(from, new string[] { to }, subject, body, out error);
        }

        public bool SendEMail(string from, string[] toList, string subject, string body, out string error)
        {
            
            bool retVal = true;
            error = string.Empty;
            try
            {
                string SMTPServer = Settings.Default.SMTPServer;
                string smtpUserName = Settings.Default.SMTPUserName;
                string smtpPassword = Settings.Default.SMTPPassword;
                int counter = 0;

                // Rejects a null or empty list, or one whose first entry is null, with false and a
                // fixed message.
                if (toList != null && toList.FirstOrDefault() != null)
                {
                    using (MailMessage mailMessage = new MailMessage(from, toList.First()))
                    {
                    

                        // Index 0 is skipped here because it is already the To address; the rest
                        // become CC.
                        foreach (string destEmail in toList)
                        {
                            //add all other emails to CC
                            if (counter != 0)
                            {
                                mailMessage.CC.Add(destEmail);
                            }

                            counter++;
                        }

                        mailMessage.IsBodyHtml = true;
                        mailMessage.Subject = subject;
                        mailMessage.Body = body;

                        //create the mail client
                        using (SmtpClient smtpClient = new SmtpClient(SMTPServer))
                        {

                            smtpClient.Credentials = new NetworkCredential(smtpUserName, smtpPassword);
                            smtpClient.Send(mailMessage);
                        }
                    }
                    // The error text is non-empty on success too, so callers must check the return
                    // value, not the message.
                    error = "Success";
                }
                else
                {
                    retVal = false;
                    error = "No destination email(s).";
                }
            }
            catch (Exception ex)
            {
                // Exceptions from address parsing, settings or Send land here, and only their
                // message is kept.
                error = ex.Message;
                retVal = false;
            }

            return retVal;


        }
    }
}

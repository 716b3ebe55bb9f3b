/*
 * Sends mail through the SMTP server held in Email.Server, which callers must set before sending.
 * EmailServer holds the host, the port (25 by default), the SSL flag, the sender and the account.
 * SendMessage builds a MailMessage, fills To, CC and Bcc through AddAddresses, attaches files, and
 * hands the message to an SmtpClient; both are disposed when the send returns or throws.
 */
using System.Net;
using System.Net.Mail;

namespace BrineBex.RenveTia.Objects
{
    /// <summary>
    /// The SMTP server a model's Email option names.
    /// </summary>
    public class EmailServer
    {
        public string Host { get; set; }
        public int Port { get; set; } = 25;
        public bool EnableSsl { get; set; }
        public string FromAddress { get; set; }
        /// <summary>
        /// While this stays true, no NetworkCredential is attached when sending; set it false to
        /// send AccountName and Password.
        /// </summary>
        public bool UseDefaultCredentials { get; set; } = true;
        public string AccountName { get; set; }
        public string Password { get; set; }
    }

    /// <summary>
    /// Sends mail through the model's email server.
    /// </summary>
    public static class Email
    {
        public static EmailServer Server { get; set; }

        /// <summary>
        /// Sends one message. Addresses are separated by ';' or ','; an empty attachment path is
        /// no attachment.
        /// </summary>
        public static void SendMessage(string subject, string body, string to, string cc, string bcc, string[] attachments)
        {
            // Throws before any message is built when there is no server or no host.
            if (Server == null || string.IsNullOrEmpty(Server.Host))
                throw new SmtpException("No email server is set in the model's options.");

            using (MailMessage message = new MailMessage())
            {
                // The sender falls back to the account name only when FromAddress is null; an
                // empty FromAddress is kept as it is.
                message.From = new MailAddress(Server.FromAddress ?? Server.AccountName);
                message.Subject = subject;
                message.Body = body;
                AddAddresses(message.To, to);
                AddAddresses(message.CC, cc);
                AddAddresses(message.Bcc, bcc);
                // A null array means no attachments; each path is trimmed, and blank paths are
                // skipped.
                if (attachments != null)
                    foreach (string path in attachments)
                        if (path.Trim().Length > 0)
                            message.Attachments.Add(new Attachment(path.Trim()));

                using (SmtpClient client = new SmtpClient(Server.Host, Server.Port))
                {
                    client.EnableSsl = Server.EnableSsl;
                    // Without an account none are sent: Mono refuses UseDefaultCredentials = true.
                    if (!Server.UseDefaultCredentials)
                        client.Credentials = new NetworkCredential(Server.AccountName, Server.Password);
                    client.Send(message);
                }
            }
        }

        private static void AddAddresses(MailAddressCollection collection, string addresses)
        {
            if (addresses == null) return;
            foreach (string address in addresses.Split(';', ','))
                if (address.Trim().Length > 0)
                    collection.Add(address.Trim());
        }
    }
}

/*
 * Builds a diagnostic report (product version, OS name, runtime version, UI culture, machine name,
 * then caller text) and emails it through a fixed SMTP host. The four-argument SendMsg assembles
 * the body and hands it to the two-argument overload, which builds the message and starts sending
 * without waiting for delivery.
 */
using Cymevio.Common.SystemX;
using System;
using System.Net;
using System.Net.Mail;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows.Forms;

namespace Cymevio.Common.Framework
{
    public static class MsgHelper
    {
        public static void SendMsg(string info, string title, string msg2, string ProductVersion)
        {
            string result = "\nVersion:" + ProductVersion;

            result += string.Format("\nOS:{0}\nRuntime:{1}\nCulture:{2}\nMachine:{3}\n",
                         OSChecker.GetOSVersionName(), Environment.Version, Application.CurrentCulture.EnglishName, Environment.MachineName);

            // info and msg2 are appended right after the machine line with no separator, so any
            // line breaks between them must come from the callers.
            result += info;
            result += msg2;

            // The wait cursor is restored as soon as SendAsync has started, not when delivery
            // finishes.
            Cursor.Current = Cursors.WaitCursor;
            SendMsg(title, result);
            Cursor.Current = Cursors.Default;
        }

        public static void SendMsg(string subject, string content)
        {
            try
            {
                MailMessage mail = new MailMessage();
                mail.Subject = subject;
                mail.Body = content;
                mail.BodyEncoding = System.Text.Encoding.UTF8;
                mail.From = new MailAddress(@"office@vendor.example", "Product Team");
                mail.To.Add(new MailAddress(@"feedback@vendor.example", "Database Manager"));

                SmtpClient client = new SmtpClient();
                client.Host = "smtp.vendor.example";
                client.Credentials = new NetworkCredential(@"feedback@vendor.example", "<SMTP_PASSWORD>");
                
                // SendAsync returns at once and its outcome is reported only through
                // SendCompleted, which has no handler here; the empty catch only sees errors
                // raised before the send begins, so callers never learn of a failure.
                client.SendAsync(mail, null);
            }
            catch (Exception)
            {
            }
        }
    }
}

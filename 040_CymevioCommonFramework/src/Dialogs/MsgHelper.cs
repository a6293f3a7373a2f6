/*
 * Builds a feedback email from environment details and message text, then starts sending it over
 * SMTP. The five-argument SendMsg puts an environment block in front of the info and message text
 * and shows a wait cursor. It then passes the result as the body to the three-argument overload.
 * That overload builds the mail message and starts an asynchronous send, discarding any exception
 * raised while doing so.
 */
using System;
using System.Net.Mail;
using Cymevio.Common.SystemX;
using System.Globalization;
using System.Net;
using Cymevio.Common.Framework.Services;
using System.Windows.Forms;

namespace Cymevio.Common.Framework.Dialogs
{
    public static class MsgHelper
    {
        public static void SendMsg(IApplicationService iapp, string info, string title, string msg, string ProductVersion)
        {
            // Without an application service the report marks the product as a demo (true).
            var isDemo = iapp?.IsDemoVersion ?? true;
            var environment = string.Format(
                "\nOS:{0}\nRuntime:{1}\nCulture:{2}\nMachine:{3}\nCountry:{4}\nFreemium:{5}\nVersion:{6}\n",
                OSChecker.GetOSVersionName(),
                Environment.Version,
                System.Windows.Forms.Application.CurrentCulture.EnglishName,
                Environment.MachineName,
                CultureInfo.CurrentCulture.EnglishName,
                isDemo,
                ProductVersion);

            environment += info;
            environment += msg;
            // The wait cursor covers only the start of the send, because SendAsync returns before
            // delivery finishes.
            Cursor.Current = Cursors.WaitCursor;
            SendMsg(iapp, title, environment);
            Cursor.Current = Cursors.Default;
        }
        public static void SendMsg(IApplicationService iapp, string subject, string content)
        {
            try
            {
                // The recipient's display name is the product name, or a fixed fallback when iapp
                // is null.
                string company = iapp != null ? iapp.ProductName : "Base Product";
                MailMessage msgMail = new MailMessage();
                msgMail.Subject = subject;
                msgMail.Body = content;
                msgMail.BodyEncoding = System.Text.Encoding.UTF8;
                msgMail.From = new MailAddress("office@vendor.example", "Example Vendor");
                msgMail.To.Add(new MailAddress("feedback@vendor.example", company));
                SmtpClient smtpClient = new SmtpClient();
                smtpClient.Host = "smtp.vendor.example";
                smtpClient.Credentials = new NetworkCredential("feedback@vendor.example", "<SMTP_PASSWORD>");                                
                // Sending goes on in the background. The catch below only sees errors raised while
                // starting it.
                smtpClient.SendAsync(msgMail, null);
            }
            catch (Exception)
            {

            }
        }
    }
}

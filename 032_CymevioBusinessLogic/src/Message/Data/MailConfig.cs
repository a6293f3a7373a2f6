/*
 * Serializable mail-sending settings with defaults of port 25, SSL on, default credentials on and
 * HTML bodies, plus a body encoding given as a name string. The constructor adds nothing beyond
 * these initializers.
 */
using Cymevio.Common.Data;
using System;


namespace Cymevio.Business.Logic.Message.Data
{
    [Serializable]
    public class MailConfig : BaseObject
    {
        public int Port { get; set; } = 25;

        public string HostName { get; set; } = "smtp.mydomain.com";

        public string From { get; set; } = "user@mydomain.com";

        public string UserName { get; set; } = "John Doe";

        public string Password { get; set; } = "";

        public string Domain { get; set; } = "";

        public bool UseDefaultCredentials { get; set; } = true;

        public bool EnableSsl { get; set; } = true;

        public bool IsBodyHtml { get; set; } = true;

        public string BodyEncoding { get; set; } = "UTF8";

        public MailConfig()
        {
        }
    }
}

using System;
using System.Net.Mail;

namespace Cymevio.Common.Net
{
    /// <summary>
    /// Mail address checks.
    /// </summary>
    public class MailHelper
    {
        /// <summary>
        /// True for a single well-formed address such as "name@host.org".
        /// </summary>
        public bool IsValidEmail(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
                return false;
            try
            {
                var address = new MailAddress(text.Trim());
                return address.Address == text.Trim() && address.Host.Contains(".");
            }
            catch (FormatException)
            {
                return false;
            }
        }
    }
}

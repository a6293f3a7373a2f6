using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Cymevio.Common.Framework.Data;

namespace Cymevio.App.LicenseManager.Logic
{
    /// <summary>
    /// Reads the licence of the running program. The licence is a text file with the program's
    /// licence extension (e.g. "DatabaseMaster.dmlic"), in the application folder or in the
    /// user's licence folder, of "key=value" lines:
    ///   licuser, licemail, liclicensee   who it is for
    ///   licendlic                        the edition: PROFI, ENTERPRISE, PRO1-3 (commercial),
    ///                                    BASIC, FREEMIUM or TRIAL
    ///   licissued, licexpires            dates (yyyy-MM-dd); licexpires is optional
    ///   licsignature                     the vendor's RSA/SHA-256 signature, Base64, of all the
    ///                                    other lines as they stand in the file, joined by "\n"
    /// A licence is valid only when its signature verifies against the vendor's public key, which
    /// the build embeds as the resource LicenseKey.xml (an RSA key in XML form). Without a valid
    /// licence the status is Free, which the free-version gates act on; a freeware program is
    /// Freeware. A clock set back before the issue date is a TimeOutCrackAttempt.
    /// </summary>
    public class NLicenseManager
    {
        public const string PublicKeyResource = "Cymevio.App.LicenseManager.Logic.LicenseKey.xml";

        private static NLicenseManager instance;
        private string projectName = string.Empty;
        private string extension = string.Empty;
        private bool isFreeware;

        public static NLicenseManager Instance()
        {
            return instance ?? (instance = new NLicenseManager());
        }

        /// <summary>
        /// Unlicensed until a licence was read and verified.
        /// </summary>
        public static NLicenseStatus NLicenseStatus { get; private set; } = NLicenseStatus.LicenseRequired;

        public static string LicenseInfo { get; private set; } = "Not licensed";

        /// <summary>
        /// Days left of a trial licence.
        /// </summary>
        public static int DaysLeft { get; private set; }

        /// <summary>
        /// The free version, whose functions are blocked (IApplicationService.CheckFreeVersion): no
        /// licence, a free, freemium or expired one, or a clock set back.
        /// </summary>
        public static bool IsFreeVersion
        {
            get
            {
                var s = NLicenseStatus;
                return s == NLicenseStatus.Free || s == NLicenseStatus.Freemium || s == NLicenseStatus.Expired
                    || s == NLicenseStatus.LicenseRequired || s == NLicenseStatus.TimeOutCrackAttempt;
            }
        }

        /// <summary>
        /// No licence or running trial allows the trial features (IntelliSense).
        /// </summary>
        public static bool TrialExpired
        {
            get
            {
                var s = NLicenseStatus;
                return s == NLicenseStatus.Free || s == NLicenseStatus.Expired || s == NLicenseStatus.LicenseRequired || s == NLicenseStatus.TimeOutCrackAttempt;
            }
        }

        /// <summary>
        /// Any run without a verified full licence (commercial or basic) or freeware status.
        /// </summary>
        public static bool IsDemoVersion
        {
            get
            {
                var s = NLicenseStatus;
                return s != NLicenseStatus.Commercial && s != NLicenseStatus.Basic && s != NLicenseStatus.Freeware;
            }
        }

        /// <summary>
        /// Where licence files are put for the current user (ActivateLicense copies there).
        /// </summary>
        public static string UserLicenseFolder
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Cymevio Software", "Licenses"); }
        }

        public void ReadLicenseInformation(string projectName, string extension, bool isFreeware)
        {
            this.projectName = projectName ?? string.Empty;
            this.extension = string.IsNullOrEmpty(extension) || extension.StartsWith(".") ? extension ?? string.Empty : "." + extension;
            this.isFreeware = isFreeware;
            DaysLeft = 0;

            if (isFreeware)
            {
                Set(NLicenseStatus.Freeware, "Freeware");
                return;
            }

            string file = FindLicenseFile();
            if (file == null)
            {
                Set(NLicenseStatus.Free, "Not licensed: no licence file (*" + this.extension + ") found");
                return;
            }
            try
            {
                ReadLicense(file);
            }
            catch (Exception ex)
            {
                Set(NLicenseStatus.Free, "Not licensed: " + Path.GetFileName(file) + " is not a valid licence (" + ex.Message + ")");
            }
        }

        /// <summary>
        /// Installs a licence file for the current user and reads the licence again.
        /// </summary>
        public void ActivateLicense(string licenseFile)
        {
            Directory.CreateDirectory(UserLicenseFolder);
            string target = Path.Combine(UserLicenseFolder, Path.GetFileNameWithoutExtension(licenseFile) + extension);
            File.Copy(licenseFile, target, true);
            ReadLicenseInformation(projectName, extension, isFreeware);
        }

        private static void Set(NLicenseStatus status, string info)
        {
            NLicenseStatus = status;
            LicenseInfo = info;
        }

        private string FindLicenseFile()
        {
            if (extension.Length == 0)
                return null;
            foreach (string folder in new[] { AppDomain.CurrentDomain.BaseDirectory, UserLicenseFolder })
            {
                if (!Directory.Exists(folder))
                    continue;
                string named = Path.Combine(folder, projectName + extension);
                if (projectName.Length > 0 && File.Exists(named))
                    return named;
                string any = Directory.GetFiles(folder, "*" + extension).OrderBy(f => f, StringComparer.OrdinalIgnoreCase).FirstOrDefault();
                if (any != null)
                    return any;
            }
            return null;
        }

        private void ReadLicense(string file)
        {
            var lines = File.ReadAllLines(file).Where(l => l.Trim().Length > 0).ToList();
            var values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string line in lines)
            {
                int eq = line.IndexOf('=');
                if (eq <= 0)
                    throw new InvalidDataException("a line is not key=value");
                values[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
            }
            string signature;
            if (!values.TryGetValue("licsignature", out signature))
                throw new InvalidDataException("it is not signed");
            string signed = string.Join("\n", lines.Where(l => !l.TrimStart().StartsWith("licsignature", StringComparison.OrdinalIgnoreCase)));
            if (!Verify(Encoding.UTF8.GetBytes(signed), Convert.FromBase64String(signature)))
                throw new InvalidDataException("its signature does not verify");

            string edition = Value(values, "licendlic").ToUpperInvariant();
            DateTime issued = DateTime.ParseExact(Value(values, "licissued"), "yyyy-MM-dd", CultureInfo.InvariantCulture);
            string expiresText = Value(values, "licexpires");
            DateTime? expires = expiresText.Length > 0 ? DateTime.ParseExact(expiresText, "yyyy-MM-dd", CultureInfo.InvariantCulture) : (DateTime?)null;
            string holder = Value(values, "licemail").Length > 0 ? Value(values, "licemail") : Value(values, "licuser") + ", " + Value(values, "liclicensee");

            if (DateTime.Today < issued)
            {
                Set(NLicenseStatus.TimeOutCrackAttempt, "Licence not valid: the system date is before the licence was issued");
                return;
            }
            if (expires.HasValue && DateTime.Today > expires.Value)
            {
                Set(NLicenseStatus.Expired, "Licence expired on " + expires.Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
                return;
            }
            switch (edition)
            {
                case "TRIAL":
                    if (!expires.HasValue)
                        throw new InvalidDataException("a trial licence has no end date");
                    DaysLeft = (int)(expires.Value - DateTime.Today).TotalDays;
                    Set(NLicenseStatus.TrialMode, "Trial licence for " + holder + ": " + DaysLeft + " days left");
                    break;
                case "PROFI":
                case "ENTERPRISE":
                case "PRO1":
                case "PRO2":
                case "PRO3":
                    Set(NLicenseStatus.Commercial, "Registered for: " + holder + " - " + edition);
                    break;
                case "BASIC":
                    Set(NLicenseStatus.Basic, "Registered for: " + holder + " - Basic");
                    break;
                case "FREEMIUM":
                    Set(NLicenseStatus.Freemium, "Freemium licence for " + holder);
                    break;
                default:
                    throw new InvalidDataException("unknown edition '" + edition + "'");
            }
        }

        private static string Value(Dictionary<string, string> values, string key)
        {
            string value;
            return values.TryGetValue(key, out value) ? value : string.Empty;
        }

        private static bool Verify(byte[] data, byte[] signature)
        {
            using (Stream key = typeof(NLicenseManager).Assembly.GetManifestResourceStream(PublicKeyResource))
            {
                if (key == null)
                    throw new InvalidDataException("this build holds no key to verify licences");
                using (var rsa = new RSACryptoServiceProvider())
                {
                    rsa.FromXmlString(new StreamReader(key).ReadToEnd());
                    return rsa.VerifyData(data, CryptoConfig.MapNameToOID("SHA256"), signature);
                }
            }
        }
    }
}

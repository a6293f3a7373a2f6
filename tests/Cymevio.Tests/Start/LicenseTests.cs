using System;
using System.IO;
using Cymevio.App.LicenseManager.Logic;
using Cymevio.Common.Framework.Data;
using Xunit;

namespace Cymevio.Tests.Start
{
    public class LicenseTests
    {
        /// <summary>
        /// The licence read as AppStart reads it (no project name yet, the program's licence
        /// extension): without a licence the vendor signed, the run is the free version and its
        /// functions are blocked; Command Runner is freeware.
        /// </summary>
        [Theory]
        [InlineData(null, false, NLicenseStatus.Free, true)]
        [InlineData("not a licence", false, NLicenseStatus.Free, true)]
        [InlineData("licuser=Someone\nlicendlic=ENTERPRISE\nlicissued=2020-01-01\nlicsignature=AAAA", false, NLicenseStatus.Free, true)]
        [InlineData(null, true, NLicenseStatus.Freeware, false)]
        public void StatusAndGateFollowTheLicenceFile(string content, bool freeware, NLicenseStatus status, bool blocked)
        {
            string ext = "t" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string file = Path.Combine(NLicenseManager.UserLicenseFolder, "Test." + ext);
            if (content != null)
            {
                Directory.CreateDirectory(NLicenseManager.UserLicenseFolder);
                File.WriteAllText(file, content);
            }
            try
            {
                NLicenseManager.Instance().ReadLicenseInformation(string.Empty, ext, freeware);
                Assert.Equal(status, NLicenseManager.NLicenseStatus);
                Assert.Equal(blocked, NLicenseManager.IsFreeVersion);
                Assert.Equal(blocked, NLicenseManager.TrialExpired);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}

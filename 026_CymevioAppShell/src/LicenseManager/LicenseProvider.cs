using System;
using System.ComponentModel;
using Cymevio.App.LicenseManager.Logic;
using Cymevio.Common.Framework.Data;

namespace h
{
    /// <summary>
    /// Licence provider of the shell's licensed classes: a class is licensed when the program
    /// runs with a licence file that NLicenseManager read and verified (commercial, basic,
    /// freemium or a running trial). Without one, LicenseManager.Validate refuses.
    /// </summary>
    internal class s : LicenseProvider
    {
        public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
        {
            switch (NLicenseManager.NLicenseStatus)
            {
                case NLicenseStatus.Commercial:
                case NLicenseStatus.Basic:
                case NLicenseStatus.Freemium:
                case NLicenseStatus.TrialMode:
                    return new ProgramLicense(NLicenseManager.LicenseInfo);
            }
            if (allowExceptions)
                throw new LicenseException(type, instance, NLicenseManager.LicenseInfo);
            return null;
        }

        private class ProgramLicense : License
        {
            private readonly string key;

            public ProgramLicense(string key)
            {
                this.key = key;
            }

            public override string LicenseKey
            {
                get { return key; }
            }

            public override void Dispose()
            {
            }
        }
    }
}

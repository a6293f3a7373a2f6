/*
 * Exposes application-wide state to modules: the main form, product name, workspace and shared
 * paths, license checks and status flags, software activation, and a DatabaseProvider looked up by
 * connection name.
 */
using Cymevio.Common.Framework.Data;
using Cymevio.Database.Provider;
using System.Windows.Forms;

namespace Cymevio.Common.Framework.Services
{
    public interface IApplicationService
    {
        Form MainForm { get; }

        bool TrialExpired();

        bool CheckFreeVersion();

        string ProductName { get; }

        void ActivateSoftware();

        string WorkSpace { get; }

        string SharedPath { get; }

        bool IsDemoVersion { get; }

        NLicenseStatus AppLicense { get; }

        bool IsFreemium { get; }

        bool UseMobileView { get; }

        DatabaseProvider GetDbProvider(string connName);
    }
}

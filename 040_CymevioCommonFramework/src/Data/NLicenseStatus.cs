/*
 * Enumerates license states with explicit values 0 to 10, so each stored number maps to one name.
 */
namespace Cymevio.Common.Framework.Data
{
    public enum NLicenseStatus
    {
        Licensed = 0,
        Trial = 1,
        Freemium = 2,
        LicenseRequired = 3,
        Freeware = 4,
        TrialMode = 5,
        Expired = 6,
        TimeOutCrackAttempt = 7,
        Basic = 8,
        Free = 9,
        Commercial = 10
    }
}

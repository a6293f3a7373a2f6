using Cymevio.Database.Shared.Win.Host;

namespace Cymevio.Database.Logic.Win.Host
{
    /// <summary>
    /// EffiProz host information as the provider reports it.
    /// </summary>
    public class EffiProzHostInfoForm : CommonHostInfoControl
    {
    }
}

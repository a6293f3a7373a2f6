/*
 * Class declared with no members, state or behavior.
 */
using Cymevio.Analytics.Dashboard.Core.Data;
using Cymevio.Common.Collection;
using System.Xml.Serialization;
namespace Cymevio.Analytics.Dashboard.Core.Logic
{
    public class DashboardConfigurationManager
    {    
    }
}

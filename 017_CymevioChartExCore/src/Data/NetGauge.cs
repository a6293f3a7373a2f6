/*
 * Declares an empty class with only a parameterless constructor and no state.
 */
using Cymevio.ChartEx.Core;

namespace Cymevio.ChartEx.Core.Data
{
  public class NetGauge
  {
    public NetGauge()
    {

    }
  }

}

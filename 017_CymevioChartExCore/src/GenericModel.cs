namespace Cymevio.ChartEx.Core
{
}

// Stand-in for MathNet.Numerics.Data.Text and .Matlab: 011 only takes typeof(Compression) and typeof(MatlabMatrix) to reference their assembly in scripts.
namespace MathNet.Numerics.Data.Text
{
    public enum Compression
    {
    }
}

namespace MathNet.Numerics.Data.Matlab
{
    public class MatlabMatrix
    {
    }
}

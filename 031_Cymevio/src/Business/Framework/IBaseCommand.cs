/*
 * Declares the contract for a command that exposes a read-only name.
 */
namespace Cymevio.Business.Framework
{
	public interface IBaseCommand
	{
		string Name { get; }
	}
}

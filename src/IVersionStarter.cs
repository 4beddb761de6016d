/*
 * Given a base root, returns the root to use for a prepared version.
 */
namespace DataExchange.Root
{
    public interface IVersionStarter
    {
        IRoot PrepareVersion(IRoot baseRoot);
    }
}

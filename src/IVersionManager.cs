/*
 * Lists registered version strings and yields a version root either by version string or from a
 * loader.
 */
using System.Runtime.Remoting.Lifetime;

namespace DataExchange.Root
{
    public interface IVersionManager : IActualStateProvider
    {
        string[] RegisteredVersions
        {
            get;
        }

        IVersionRoot GetVersionRoot(string version);
        IVersionRoot GetVersionRoot(IVersionLoader versionLoader);
    }
}

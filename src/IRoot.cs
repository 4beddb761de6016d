/*
 * Contract for a registry of the version root, version manager and version converter root. Each is
 * readable as a property and settable through its Init method, and an event announces changes.
 */
using System.Runtime.Remoting;
using System.Runtime.Remoting.Lifetime;

namespace DataExchange.Root
{
    public interface IRoot
    {
        IVersionRoot VersionRoot
        {
            get;
        }
        IVersionManager VersionManager
        {
            get;
        }
        IVersionConverterRoot VersionConverterRoot
        {
            get;
        }

        void InitVersionRoot(IVersionRoot versionRoot);
        void InitVersionManager(IVersionManager versionManager);
        void InitVersionConverterRoot(IVersionConverterRoot versionConverterRoot);
        event RootConfigurationChangedEventHandler RootConfigurationChanged;
    }
}

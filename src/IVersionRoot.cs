/*
 * A version's root: it is itself a service provider and reports whether it is current, and it also
 * exposes its service provider, version provider and loader.
 */
using System;
using System.Runtime.Remoting.Lifetime;

namespace DataExchange.Root
{
    public interface IVersionRoot : IServiceProvider, IActualStateProvider
    {
        IServiceProvider ServiceProvider
        {
            get;
        }
        IVersionProvider VersionProvider
        {
            get;
        }
        IVersionLoader VersionLoader
        {
            get;
        }
    }
}

/*
 * Converter that also reports whether it is current and lets other converters be attached and
 * detached.
 */
using System.Runtime.Remoting.Lifetime;

namespace DataExchange.Root
{
    public interface IVersionConverterRoot : IVersionConverter, IActualStateProvider
    {
        void AttachVersionConverter(IVersionConverter versionConverter);
        void DetachVersionConverter(IVersionConverter versionConverter);
    }
}

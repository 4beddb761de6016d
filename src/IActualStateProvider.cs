/*
 * Lets a component report whether it is still current.
 */
namespace DataExchange.Root
{
    public interface IActualStateProvider
    {
        bool IsActual
        {
            get;
        }
    }
}

/*
 * Signature of RootConfigurationChanged handlers; the sender passed is always the Root instance.
 */
namespace DataExchange.Root
{
    public delegate void RootConfigurationChangedEventHandler(object sender, RootConfigurationChangedEventArgs e);
}

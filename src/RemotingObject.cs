/*
 * Base for .NET Remoting objects: a null lifetime service means an infinite lease, so instances
 * are never disconnected by lease expiry.
 */
using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Lifetime;
using System.Runtime.Remoting.Proxies;

namespace DataExchange.Root
{
    public abstract class RemotingObject : MarshalByRefObject
    {
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}

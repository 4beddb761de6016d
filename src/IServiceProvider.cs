/*
 * Returns a service object chosen by name and type strings plus extra arguments.
 */
using System;

namespace DataExchange.Root
{
    public interface IServiceProvider
    {
        object GetService(string name, string type, params object[] arguments);
    }
}

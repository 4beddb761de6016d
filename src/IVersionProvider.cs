/*
 * Exposes the version of a component as a string.
 */
using System;

namespace DataExchange.Root
{
    public interface IVersionProvider
    {
        string Version
        {
            get;
        }
    }
}

/*
 * Carries the component values handed to RootConfigurationChanged subscribers; the fields are set
 * once in the constructor and only read afterwards.
 */
using System;

namespace DataExchange.Root
{
    public class RootConfigurationChangedEventArgs : EventArgs
    {
        /// <summary>
        /// When EntryPoint raises the event, only the replaced slot holds a previous value. The
        /// other two hold the components current at that moment, and any of the three may be null.
        /// </summary>
        IVersionRoot oldVersionRoot;
        IVersionManager oldVersionManager;
        IVersionConverterRoot oldVersionConverterRoot;

        public RootConfigurationChangedEventArgs(
            IVersionRoot oldVersionRoot,
            IVersionManager oldVersionManager,
            IVersionConverterRoot oldVersionConverterRoot)
        {
            this.oldVersionRoot = oldVersionRoot;
            this.oldVersionManager = oldVersionManager;
            this.oldVersionConverterRoot = oldVersionConverterRoot;
        }

        public IVersionRoot OldVersionRoot
        {
            get
            {
                return oldVersionRoot;
            }
        }
        public IVersionManager OldVersionManager
        {
            get
            {
                return oldVersionManager;
            }
        }
        public IVersionConverterRoot OldVersionConverterRoot
        {
            get
            {
                return oldVersionConverterRoot;
            }
        }
    }
}

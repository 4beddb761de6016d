/*
 * Holds one process-wide set of three components (version root, version manager and version
 * converter root) on the static Root instance. Every other EntryPoint instance forwards each read,
 * Init call and event subscription to Root. One static lock guards all of it. An Init call stores
 * its argument only when the slot is empty or its occupant reports IsActual false, and then
 * notifies subscribers.
 */
namespace DataExchange.Root
{
    public sealed class EntryPoint : RemotingObject, IRoot
    {
        /// <summary>
        /// Static, so all instances share one lock; C# locks are re-entrant, so forwarding to Root
        /// while already holding it cannot deadlock.
        /// </summary>
        private static readonly object syncObj = new object();
        public static readonly IRoot Root = new EntryPoint();

        /// <summary>
        /// Written only through Root's branch of the Init methods, so on any other instance these
        /// stay null.
        /// </summary>
        private IVersionRoot versionRoot;
        private IVersionManager versionManager;
        private IVersionConverterRoot versionConverterRoot;
        private event RootConfigurationChangedEventHandler rootConfigurationChanged;

        public IVersionRoot VersionRoot
        {
            get
            {
                lock (syncObj)
                {
                    // Any other instance answers with Root's value, so the result is the same
                    // whichever instance is asked.
                    if (this == Root)
                        return versionRoot;
                    else
                        return Root.VersionRoot;
                }
            }
        }
        public IVersionManager VersionManager
        {
            get
            {
                lock (syncObj)
                {
                    if (this == Root)
                        return versionManager;
                    else
                        return Root.VersionManager;
                }
            }
        }
        public IVersionConverterRoot VersionConverterRoot
        {
            get
            {
                lock (syncObj)
                {
                    if (this == Root)
                        return versionConverterRoot;
                    else
                        return Root.VersionConverterRoot;
                }
            }
        }

        public void InitVersionRoot(IVersionRoot versionRoot)
        {
            IVersionRoot oldVersionRoot;
            lock (syncObj)
            {
                if (this == Root)
                {
                    // A component whose IsActual is true is kept, and the argument is dropped
                    // without an event. For example, with versionRoot null the argument is stored
                    // and the event fires with OldVersionRoot null.
                    if (this.versionRoot == null || !this.versionRoot.IsActual)
                    {   
                        oldVersionRoot = this.versionRoot;
                        this.versionRoot = versionRoot;
                        // Raised while syncObj is held, so handlers run under the lock; the args
                        // hold the replaced root plus the current manager and converter root.
                        OnRootConfigurationChanged(
                            new RootConfigurationChangedEventArgs(oldVersionRoot, versionManager, versionConverterRoot)
                        );
                    }
                }
                else
                    Root.InitVersionRoot(versionRoot);
            }
        }
        public void InitVersionManager(IVersionManager versionManager)
        {
            IVersionManager oldVersionManager;
            lock (syncObj)
            {
                if (this == Root)
                {
                    // Same keep-if-actual rule, applied to the manager slot.
                    if (this.versionManager == null || !this.versionManager.IsActual)
                    {
                        oldVersionManager = this.versionManager;
                        this.versionManager = versionManager;
                        OnRootConfigurationChanged(
                            new RootConfigurationChangedEventArgs(versionRoot, oldVersionManager, versionConverterRoot)
                        );
                    }
                }
                else
                    Root.InitVersionManager(versionManager);
            }
        }
        public void InitVersionConverterRoot(IVersionConverterRoot versionConverterRoot)
        {
            IVersionConverterRoot oldVersionConverterRoot;
            lock (syncObj)
            {
                if (this == Root)
                {
                    if (this.versionConverterRoot == null || !this.versionConverterRoot.IsActual)
                    {
                        oldVersionConverterRoot = this.versionConverterRoot;
                        this.versionConverterRoot = versionConverterRoot;
                        OnRootConfigurationChanged(
                            new RootConfigurationChangedEventArgs(versionRoot, versionManager, oldVersionConverterRoot)
                        );
                    }
                }
                else
                    Root.InitVersionConverterRoot(versionConverterRoot);
            }
        }

        public event RootConfigurationChangedEventHandler RootConfigurationChanged
        {
            add
            {
                lock (syncObj)
                {
                    // Handlers added on any instance land in Root's delegate, the only one ever
                    // invoked.
                    if (this == Root)
                        rootConfigurationChanged += value;
                    else
                        Root.RootConfigurationChanged += value;
                }
            }
            remove
            {
                lock (syncObj)
                {
                    if (this == Root)
                        rootConfigurationChanged -= value;
                    else
                        Root.RootConfigurationChanged -= value;
                }
            }
        }

        private void OnRootConfigurationChanged(RootConfigurationChangedEventArgs e)
        {
            // Only called inside the lock that add and remove also take, so the delegate cannot
            // change between the check and the call.
            if (rootConfigurationChanged != null)
                rootConfigurationChanged(this, e);
        }
    }
}

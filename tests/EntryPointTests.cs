/*
 * Checks the EntryPoint registry through its shared EntryPoint.Root. The registry has three slots:
 * version root, version manager and converter root. Each slot is filled when empty and replaced
 * only when the held component has IsActual false, and each replacement raises
 * RootConfigurationChanged with Root as sender and the slots as they were before. Other instances
 * forward to Root, and an instance created in another AppDomain comes back as a proxy without a
 * lease. The constructor empties all slots before each test, because the state would otherwise
 * carry over from earlier tests.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Remoting;
using Xunit;

namespace DataExchange.Root
{
    /// <summary>
    /// EntryPoint.Root lives as long as the test process, so every test of it stays in this class and
    /// begins with empty slots.
    /// </summary>
    public class EntryPointTests
    {
        /// <summary>
        /// Static because the registry is process-wide, so there is nothing per instance to hold.
        /// </summary>
        private static readonly IRoot Root = EntryPoint.Root;

        /// <summary>
        /// xUnit builds a new instance for each test, so this reset runs before each one. Held
        /// components are retired first because Init refuses to replace an actual one; only then
        /// does Init with null clear the slot. The cast assumes every registered object is this
        /// class's Component.
        /// </summary>
        public EntryPointTests()
        {
            foreach (object registered in new object[] { Root.VersionRoot, Root.VersionManager, Root.VersionConverterRoot })
            {
                if (registered != null)
                    ((Component)registered).IsActual = false;
            }
            Root.InitVersionRoot(null);
            Root.InitVersionManager(null);
            Root.InitVersionConverterRoot(null);
        }

        [Fact]
        public void InitFillsAnEmptySlotAndReplacesOnlyAComponentThatIsNoLongerActual()
        {
            CheckSlot(component => Root.InitVersionRoot(component), () => Root.VersionRoot);
            CheckSlot(component => Root.InitVersionManager(component), () => Root.VersionManager);
            CheckSlot(component => Root.InitVersionConverterRoot(component), () => Root.VersionConverterRoot);
        }

        /// <summary>
        /// Runs the same sequence against one slot through delegates. First fills the empty slot.
        /// Second and null are then both refused while first is actual, and second is accepted once
        /// first is retired. It leaves second registered and actual, which the next constructor
        /// cleans up.
        /// </summary>
        private static void CheckSlot(Action<Component> init, Func<object> read)
        {
            Component first = new Component();
            Component second = new Component();
            init(first);
            Assert.Same(first, read());
            init(second);
            init(null);
            Assert.Same(first, read());
            first.IsActual = false;
            init(second);
            Assert.Same(second, read());
        }

        [Fact]
        public void EachReplacementRaisesOneEventWithTheStateBeforeIt()
        {
            // Each event is stored as its sender and three old values, so the whole sequence can
            // be compared at once.
            List<object[]> heard = new List<object[]>();
            RootConfigurationChangedEventHandler handler = (sender, e) =>
                heard.Add(new object[] { sender, e.OldVersionRoot, e.OldVersionManager, e.OldVersionConverterRoot });
            Root.RootConfigurationChanged += handler;
            Component root = new Component();
            Component manager = new Component();
            Component converter = new Component();
            Root.InitVersionRoot(root);
            Root.InitVersionManager(manager);
            Root.InitVersionConverterRoot(converter);
            // This call is refused because manager is still actual, so the expected list has no
            // entry for it.
            Root.InitVersionManager(new Component());
            root.IsActual = false;
            manager.IsActual = false;
            converter.IsActual = false;
            Component newRoot = new Component();
            Component newManager = new Component();
            Root.InitVersionRoot(newRoot);
            Root.InitVersionManager(newManager);
            // Null replaces the retired converter and still raises an event, which is the last
            // expected entry.
            Root.InitVersionConverterRoot(null);
            // After removal the next replacement still happens but is not recorded, which shows
            // the handler is really detached.
            Root.RootConfigurationChanged -= handler;
            newRoot.IsActual = false;
            Root.InitVersionRoot(null);

            // Each entry is the state before its call. For example, the fifth entry already has
            // newRoot in the root slot but still the retired manager, because newManager has not
            // been registered yet.
            Assert.Equal(new[]
            {
                new object[] { Root, null, null, null },
                new object[] { Root, root, null, null },
                new object[] { Root, root, manager, null },
                new object[] { Root, root, manager, converter },
                new object[] { Root, newRoot, manager, converter },
                new object[] { Root, newRoot, newManager, converter }
            }, heard);
        }

        [Fact]
        public void AnotherInstanceForwardsEveryCallToRoot()
        {
            // A second instance whose handler must hear events raised through Root, with Root
            // rather than this instance as the sender.
            EntryPoint other = new EntryPoint();
            List<object> senders = new List<object>();
            RootConfigurationChangedEventHandler handler = (sender, e) => senders.Add(sender);
            other.RootConfigurationChanged += handler;
            Component component = new Component();
            other.InitVersionRoot(component);
            other.InitVersionManager(component);
            other.InitVersionConverterRoot(component);
            Assert.Same(component, Root.VersionRoot);
            Assert.Same(component, Root.VersionManager);
            Assert.Same(component, Root.VersionConverterRoot);

            component.IsActual = false;
            Component replacement = new Component();
            Root.InitVersionRoot(replacement);
            Root.InitVersionManager(replacement);
            Root.InitVersionConverterRoot(replacement);
            Assert.Same(replacement, other.VersionRoot);
            Assert.Same(replacement, other.VersionManager);
            Assert.Same(replacement, other.VersionConverterRoot);
            // Six events: three fills through the other instance into the empty slots, then three
            // replacements through Root.
            Assert.Equal(new object[] { Root, Root, Root, Root, Root, Root }, senders);

            // Removing the handler through the other instance must also reach Root, so the later
            // replacement leaves the count at six.
            other.RootConfigurationChanged -= handler;
            replacement.IsActual = false;
            Root.InitVersionRoot(null);
            Assert.Equal(6, senders.Count);
        }

        [Fact]
        public void AnEntryPointInAnotherDomainIsUsedThroughAProxyWithoutALease()
        {
            // The new domain reuses the current setup so that it can load this assembly. Static
            // fields are per domain, so this domain gets its own EntryPoint.Root.
            AppDomain domain = AppDomain.CreateDomain("Second", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                EntryPoint proxy = (EntryPoint)domain.CreateInstanceAndUnwrap(
                    typeof(EntryPoint).Assembly.FullName, typeof(EntryPoint).FullName);
                // Getting a transparent proxy rather than a copy means EntryPoint is marshalled by
                // reference.
                Assert.True(RemotingServices.IsTransparentProxy(proxy));
                // Null because the other domain's registry has never been initialized, whatever
                // this domain holds.
                Assert.Null(proxy.VersionManager);
                // A null lifetime service means the remote object has no lease, so it is not
                // disconnected when a lease expires.
                Assert.Null(RemotingServices.GetLifetimeService(proxy));
            }
            finally
            {
                // Unloading in finally keeps the domain from outliving the test, even when an
                // assertion fails.
                AppDomain.Unload(domain);
            }
        }

        /// <summary>
        /// Stands in for all three components; only IsActual is used by the registry.
        /// </summary>
        private sealed class Component : IVersionRoot, IVersionManager, IVersionConverterRoot
        {
            /// <summary>
            /// Starts true, so a new component blocks replacement until a test clears it.
            /// </summary>
            private bool isActual = true;

            public bool IsActual
            {
                get
                {
                    return isActual;
                }
                set
                {
                    isActual = value;
                }
            }
            /// <summary>
            /// The remaining members throw instead of returning defaults, so any registry call
            /// beyond IsActual fails the test.
            /// </summary>
            public IServiceProvider ServiceProvider
            {
                get
                {
                    throw new NotSupportedException();
                }
            }
            public IVersionProvider VersionProvider
            {
                get
                {
                    throw new NotSupportedException();
                }
            }
            public IVersionLoader VersionLoader
            {
                get
                {
                    throw new NotSupportedException();
                }
            }
            public string[] RegisteredVersions
            {
                get
                {
                    throw new NotSupportedException();
                }
            }

            public object GetService(string name, string type, params object[] arguments)
            {
                throw new NotSupportedException();
            }
            public IVersionRoot GetVersionRoot(string version)
            {
                throw new NotSupportedException();
            }
            public IVersionRoot GetVersionRoot(IVersionLoader versionLoader)
            {
                throw new NotSupportedException();
            }
            public bool CanPrepareVersionSpecificData(string versionFrom, string versionInto, string dataType)
            {
                throw new NotSupportedException();
            }
            public object PrepareVersionSpecificData(string versionFrom, string versionInto, string dataType, object dataToPrepare)
            {
                throw new NotSupportedException();
            }
            public void AttachVersionConverter(IVersionConverter versionConverter)
            {
                throw new NotSupportedException();
            }
            public void DetachVersionConverter(IVersionConverter versionConverter)
            {
                throw new NotSupportedException();
            }
        }
    }
}

/*
 * Creates an EntryPoint, subscribes a handler that prints each RootConfigurationChanged event, and
 * then calls InitVersionManager three times. After each call it reads EntryPoint.Root to print
 * which manager is held. Whether a call takes effect depends only on the IsActual flag of the
 * manager already held, which the demo clears between the second and third calls.
 */
using System;

namespace DataExchange.Root
{
    /// <summary>
    /// Plays the library's caller: registers a version manager, is refused a second one while the
    /// first is actual, then retires the first and registers the second.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            // The registry is used only through IRoot. The tests show that any EntryPoint instance
            // forwards to EntryPoint.Root, so the reads from EntryPoint.Root below show what this
            // instance did.
            IRoot registry = new EntryPoint();
            // Prints whether the sender is EntryPoint.Root and the three components held before
            // the change. The tests expect no event for a refused call, so the second call prints
            // no event line.
            registry.RootConfigurationChanged += (sender, e) =>
                Console.WriteLine("  event from Root: {0}; version root {1}, version manager {2}, converter root {3}",
                    sender == EntryPoint.Root, Describe(e.OldVersionRoot), Describe(e.OldVersionManager),
                    Describe(e.OldVersionConverterRoot));

            VersionManager first = new VersionManager("first");
            VersionManager second = new VersionManager("second");

            Console.WriteLine("InitVersionManager(first)");
            registry.InitVersionManager(first);
            Console.WriteLine("  registry holds: {0}", Describe(EntryPoint.Root.VersionManager));

            // The first manager is still actual here, so the registry keeps it and ignores the
            // second one.
            Console.WriteLine("InitVersionManager(second) while first is actual");
            registry.InitVersionManager(second);
            Console.WriteLine("  registry holds: {0}", Describe(EntryPoint.Root.VersionManager));

            Console.WriteLine("first retired, InitVersionManager(second)");
            // Clearing the flag on the held manager is the only step that lets the next call
            // replace it. The second manager stays actual.
            first.IsActual = false;
            registry.InitVersionManager(second);
            Console.WriteLine("  registry holds: {0}", Describe(EntryPoint.Root.VersionManager));
        }

        /// <summary>
        /// Maps null to "none" so that empty slots print readably. Otherwise it uses ToString,
        /// which VersionManager overrides to show its name and state.
        /// </summary>
        private static string Describe(object component)
        {
            return component == null ? "none" : component.ToString();
        }

        /// <summary>
        /// The demo relies only on IsActual and ToString. RegisteredVersions returns an empty array
        /// and both GetVersionRoot overloads return null.
        /// </summary>
        private sealed class VersionManager : IVersionManager
        {
            private readonly string name;
            /// <summary>
            /// Starts true, so a new manager counts as actual and blocks replacement until it is
            /// retired.
            /// </summary>
            private bool isActual = true;

            public VersionManager(string name)
            {
                this.name = name;
            }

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
            public string[] RegisteredVersions
            {
                get
                {
                    return new string[0];
                }
            }

            public IVersionRoot GetVersionRoot(string version)
            {
                return null;
            }
            public IVersionRoot GetVersionRoot(IVersionLoader versionLoader)
            {
                return null;
            }
            public override string ToString()
            {
                return name + (isActual ? " (actual)" : " (retired)");
            }
        }
    }
}

using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using Torritix.Tuning.Common.Applications.Tab;
using Xunit;

// The library keeps state in statics (registered controllers, the trace log, the database type):
// the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Torritix.Tests
{
    /// <summary>
    /// Composes the library as a client does: a catalog of its assembly and the caller's parts,
    /// and a container that holds itself.
    /// </summary>
    internal static class Composition
    {
        public static CompositionContainer Create(params Type[] aCallerParts)
        {
            AggregateCatalog lCatalog = new AggregateCatalog(
                new AssemblyCatalog(typeof(TabService).Assembly), new TypeCatalog(aCallerParts));
            CompositionContainer lContainer = new CompositionContainer(lCatalog);
            lContainer.ComposeExportedValue(lContainer);
            return lContainer;
        }
    }
}

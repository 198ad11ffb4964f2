using System.IO;
using Evdania.Extran.Simulation;
using Xunit;

namespace FOG.Tests
{
    public class ExtranSimulationTests
    {
        [Fact]
        public void FactoryLoadsTheEngineNamedInItsSettingsAndFailsWhenItIsNotInstalled()
        {
            ExtranFabrik factory = ExtranFabrik.GetFactory();

            Assert.Same(factory, ExtranFabrik.GetFactory());
            Assert.Equal("ExtranSimulation.dll", factory.Dll);
            Assert.Equal("Evdania.Extran.Simulation.ExtranSimulation", factory.Klasse);
            // the native engine (002_ATL) is not part of the build, so its file is missing
            Assert.Throws<FileNotFoundException>(() => factory.Simulation);
        }
    }
}

using System;
using System.Reflection;
using RENNELIX.Common;
using RENNELIX.DDImport;
using Xunit;

namespace RENNELIX.Tests
{
    /// <summary>
    /// Runs apart from every other test: it changes the library's process-wide environment
    /// settings, which every component reads on creation.
    /// </summary>
    [CollectionDefinition("Custom environment", DisableParallelization = true)]
    public class CustomEnvironmentCollection
    {
    }

    /// <summary>
    /// Each test starts without a custom environment and with the standard one not forced; what
    /// was there before is put back afterwards. TLibrary creates its custom environment on first
    /// use and has no member that drops it, so its private field is saved and restored here.
    /// </summary>
    [Collection("Custom environment")]
    public unsafe class CustomEnvironmentTests : IDisposable
    {
        private static readonly FieldInfo EnvironmentField = typeof(TLibrary).GetField("_environment", BindingFlags.NonPublic | BindingFlags.Static);
        private readonly object _savedEnvironment = EnvironmentField.GetValue(null);
        private readonly bool _savedStandardEnvironment = TLibrary.StandardEnvironment;

        public CustomEnvironmentTests()
        {
            EnvironmentField.SetValue(null, null);
            TLibrary.StandardEnvironment = false;
        }

        public void Dispose()
        {
            TLibrary.StandardEnvironment = _savedStandardEnvironment;
            EnvironmentField.SetValue(null, _savedEnvironment);
        }

        [Fact]
        public void ForcedStandardEnvironmentRefusesTheCustomOne()
        {
            IEnvironment environment = TLibrary.GetCustomEnvironment();
            Assert.Same(environment, TLibrary.GetCustomEnvironment());
            Assert.True(TLibrary.HasCustomEnvironment);
            TLibrary.StandardEnvironment = true;

            Assert.False(TLibrary.HasCustomEnvironment);
            Assert.Equal(TAPIError.InvalidArgument, Assert.Throws<TAPIException>(() => TLibrary.GetCustomEnvironment()).Error);
        }

        [Fact]
        public void ComponentCreatedUnderTheCustomEnvironmentGetsItsPaths()
        {
            IEnvironment environment = TLibrary.GetCustomEnvironment();
            environment.ComponentPath = "/opt/ff/bin";
            environment.CommonDataPath = "/var/lib/ff";
            environment.UserDataPath = "/home/ff";
            environment.DefaultConfigFilePath = "/etc/ff/stack.ini";
            using (var import = new TDDImport())
            {
                var stack = StandInObject.Of<StackComponent>(((IBLBase*)import.GetCFFInterface())->_object);

                Assert.Equal(new[] { "/opt/ff/bin", "/var/lib/ff", "/home/ff", "/etc/ff/stack.ini" }, stack.Environment);
            }
        }
    }
}

using RENNELIX.Common;
using RENNELIX.DDImport;
using Xunit;

namespace RENNELIX.Tests
{
    /// <summary>
    /// Runs apart from every other test: it changes the library's process-wide custom environment,
    /// which LibraryTests turns off for a moment (and every component reads on creation).
    /// </summary>
    [CollectionDefinition("Custom environment", DisableParallelization = true)]
    public class CustomEnvironmentCollection
    {
    }

    [Collection("Custom environment")]
    public unsafe class CustomEnvironmentTests
    {
        [Fact]
        public void ComponentCreatedUnderTheCustomEnvironmentGetsItsPaths()
        {
            IEnvironment environment = TLibrary.GetCustomEnvironment();
            string[] saved = { environment.ComponentPath, environment.CommonDataPath, environment.UserDataPath, environment.DefaultConfigFilePath };
            try
            {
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
            finally
            {
                environment.ComponentPath = saved[0];
                environment.CommonDataPath = saved[1];
                environment.UserDataPath = saved[2];
                environment.DefaultConfigFilePath = saved[3];
            }
        }
    }
}

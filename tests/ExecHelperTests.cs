/*
 * Runs shell commands through ExecHelper.ExecByServices to check the working folder, extra
 * environment, waiting for exit, and a false result for a program that is not there.
 */
using System.Collections.Specialized;
using System.IO;
using ZALRELIN.DriverInstall;
using Xunit;

namespace ZALRELIN.Addins.Tests
{
    public class ExecHelperTests
    {
        [Fact]
        public void StartsInTheFolderWithTheEnvironmentAndWaitsForTheEnd()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            StringDictionary environment = new StringDictionary();
            environment["addin_value"] = "from host";

            // sleep 1 delays writing out.txt, so reading it right after the call only works if the
            // call waited; echo adds the trailing newline.
            bool ret = ExecHelper.ExecByServices(0, "/bin/sh", "-c \"sleep 1; echo \\\"$addin_value\\\" > out.txt\"", folder, environment,
                false, ExecWait.WaitUntilTerminated);

            Assert.True(ret);
            Assert.Equal("from host\n", File.ReadAllText(Path.Combine(folder, "out.txt")));
            Directory.Delete(folder, true);
        }

        [Fact]
        public void AProgramThatDoesNotExistGivesFalse()
        {
            Assert.False(ExecHelper.ExecByServices(0, "/no/such/program", "", null, null, false, ExecWait.NoWait));
        }
    }
}

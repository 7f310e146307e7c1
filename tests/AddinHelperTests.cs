/*
 * Loads AddinHelper into a separate application domain, as a host would, and checks add-in
 * detection, starting the example add-in, and the failure case for an assembly without an entry
 * point. xUnit makes a new instance for each test, so every test gets a fresh domain, which
 * Dispose unloads. Console output in that domain is sent back to a local StringWriter through
 * ConsoleRedirect.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.Remoting;
using AddinExample;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZALRELIN.Addins.Tests
{
    /// <summary>Sets Console.Out in the add-in's domain.</summary>
    public class ConsoleRedirect : MarshalByRefObject
    {
        public void SetOut(TextWriter writer) { Console.SetOut(writer); }
    }

    /// <summary>AddinHelper created in a new application domain, as a host does.</summary>
    public class AddinHelperTests : IDisposable
    {
        static readonly string folder = AppDomain.CurrentDomain.BaseDirectory;
        static readonly string examplePath = Path.Combine(folder, "AddinExample.exe");
        static readonly string noEntryPointPath = Path.Combine(folder, "ZALRELIN.Addins.dll");
        readonly AppDomain domain = AppDomain.CreateDomain("Add-in", null, new AppDomainSetup { ApplicationBase = folder });

        T CreateInDomain<T>()
        {
            return (T)domain.CreateInstanceAndUnwrap(typeof(T).Assembly.FullName, typeof(T).FullName);
        }

        public void Dispose()
        {
            AppDomain.Unload(domain);
        }

        [Fact]
        public void IsAddinClientMatchesTheEntryClassInterfacesByGuid()
        {
            AddinHelper helper = CreateInDomain<AddinHelper>();

            Assert.True(helper.IsAddinClient(examplePath));
            Assert.False(helper.IsAddinClient(noEntryPointPath));
            Assert.False(helper.IsAddinClient(examplePath, typeof(IAddinHost)));
        }

        [Fact]
        public void StartAssemblyStartsTheClientWithHostIdAndArgs()
        {
            AddinHelper helper = CreateInDomain<AddinHelper>();
            StringWriter output = new StringWriter();
            // StringWriter is a MarshalByRefObject, so the add-in domain's Console writes land in
            // this test's writer.
            CreateInDomain<ConsoleRedirect>().SetOut(output);

            using (HostForm host = new HostForm())
            {
                // Showing the form creates its handle; without it an invalidation raises no
                // Invalidated event and the rectangle stays empty.
                host.Show();
                Rectangle invalidated = Rectangle.Empty;
                host.Invalidated += (sender, e) => invalidated = e.InvalidRect;

                IAddinClient client;
                Assert.True(helper.StartAssembly(examplePath, host, "client-7", "a b", out client));

                // The client is a proxy, since it lives in the add-in domain.
                Assert.True(RemotingServices.IsTransparentProxy(client));
                Assert.Contains("Add-in client-7 started with \"a b\" in domain Add-in", output.ToString());
                Assert.Equal(new Rectangle(5, 5, 20, 10), invalidated);
            }
        }

        [Fact]
        public void GetClientIsFalseForAnAssemblyWithNoEntryPoint()
        {
            IAddinClient client;

            Assert.False(CreateInDomain<AddinHelper>().GetClient(noEntryPointPath, out client));
            Assert.Null(client);
        }
    }
}

/*
 * Gives each test a fresh application host wired to its own in-process MongoDB server. xUnit
 * creates a new instance per test, so the server field starts a new listener on a free port for
 * that test alone. InitializeAsync then points the ZwProductMasterDb connection string at that
 * port and boots the host module with Autofac. DisposeAsync shuts the host down before it stops
 * the server. Tests resolve services through Get and build single-language names with En.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using MongoServerStub;
using Volo.Abp;
using Xunit;
using ZENVELIX.Common.Objects.Shared;

namespace ZENVELIX.Common.ProductMasterSettings.Tests
{
    /// <summary>
    /// Each test boots the host module against its own in-memory MongoDB stand-in, so every test starts
    /// with an empty store.
    /// </summary>
    public abstract class AppServiceTestBase : IAsyncLifetime
    {
        private readonly MongoServer _server = new();
        private IAbpApplicationWithInternalServiceProvider _application;

        public async Task InitializeAsync()
        {
            // This sets a process-wide environment variable, so it stays set for every later test
            // in the same run.
            Environment.SetEnvironmentVariable("Abp__Telemetry__IsEnabled", "false");
            var configuration = new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string>
            {
                ["ConnectionStrings:ZwProductMasterDb"] = $"mongodb://127.0.0.1:{_server.Port}/ZwProductMasterDb"
            }).Build();
            _application = await AbpApplicationFactory.CreateAsync<ProductMasterSettingsLibHostModule>(options =>
            {
                options.UseAutofac();
                options.Services.ReplaceConfiguration(configuration);
            });
            await _application.InitializeAsync();
        }

        public async Task DisposeAsync()
        {
            // The host shuts down while the server still listens, so anything it sends on shutdown
            // still reaches an open port.
            await _application.ShutdownAsync();
            _application.Dispose();
            _server.Dispose();
        }

        protected T Get<T>() => _application.ServiceProvider.GetRequiredService<T>();

        /// <summary>
        /// Builds a name map holding only the "en" key, which the tests read back as Category["en"]
        /// or Reason["en"].
        /// </summary>
        protected static Dictionary<string, NameProperty> En(string name) => new() { ["en"] = new NameProperty { Name = name } };
    }
}

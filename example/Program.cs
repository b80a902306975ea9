// Boots the library, creates a product configuration and a country STB policy through the app services,
// and prints them read back from MongoDB. Without ConnectionStrings__ZwProductMasterDb set, it starts the
// in-memory MongoDB stand-in on 127.0.0.1 and uses that.
using Microsoft.Extensions.DependencyInjection;
using MongoServerStub;
using Volo.Abp;
using ZENVELIX.Common.Enums.Shared;
using ZENVELIX.Common.Objects.Shared;
using ZENVELIX.Common.ProductMasterSettings;
using ZENVELIX.Common.ProductMasterSettings.Application.Contracts.Base;
using ZENVELIX.Common.ProductMasterSettings.Application.Contracts.ProductConfigurations;
using ZENVELIX.Common.ProductMasterSettings.Application.Contracts.SeparationCategoryReasons;
using ZENVELIX.Common.ProductMasterSettings.Application.Contracts.SeparationReasons;
using ZENVELIX.Common.ProductMasterSettings.Application.Contracts.STBPolicySettings;
using ZENVELIX.Common.ProductMasterSettings.Domain.Shared.STBPolicySettings;

// This is set before the application is created so that its configuration sees it; the double
// underscores map to the Abp:Telemetry:IsEnabled key.
Environment.SetEnvironmentVariable("Abp__Telemetry__IsEnabled", "false");
MongoServer server = null;
// The local server starts only when the environment names no database. Its port then goes into the
// same variable, which maps to ConnectionStrings:ZwProductMasterDb, the name the MongoDB context
// asks for.
if (Environment.GetEnvironmentVariable("ConnectionStrings__ZwProductMasterDb") == null)
{
    server = new MongoServer();
    Environment.SetEnvironmentVariable("ConnectionStrings__ZwProductMasterDb", $"mongodb://127.0.0.1:{server.Port}/ZwProductMasterDb");
}

// Builds the module graph from the host module with Autofac as the container; InitializeAsync must
// run before any service is resolved.
using var application = await AbpApplicationFactory.CreateAsync<ProductMasterSettingsLibHostModule>(options => options.UseAutofac());
await application.InitializeAsync();
var services = application.ServiceProvider;

// Each call builds a new dictionary with a single "en" entry, the language key that the prints
// below read.
static Dictionary<string, NameProperty> En(string name) => new() { ["en"] = new NameProperty { Name = name } };

var configurations = services.GetRequiredService<IProductConfigurationAppService>();
var created = await configurations.CreateAsync(new List<SeparationCategoryReasonCreateDto>
{
    new()
    {
        Category = En("Voluntary"),
        SeparationReasons = new List<BaseSeparationReasonCreateDto> { new() { Reason = En("Resignation") }, new() { Reason = En("Retirement") } }
    }
});
// Read back by the returned id, so what prints is what the database stored, not the object passed
// in.
var configuration = await configurations.GetAsync(created.Id);
Console.WriteLine($"Product configuration {configuration.Id}:");
foreach (var category in configuration.SeparationCategoryReasons)
{
    // Indexing by "en" throws KeyNotFoundException for any category or reason stored without an
    // English name.
    Console.WriteLine($"  category {category.Category["en"].Name}: {string.Join(", ", category.SeparationReasons.Select(r => r.Reason["en"].Name))}");
}

var policies = services.GetRequiredService<ISTBPolicySettingsAppService>();
await policies.CreateAsync(new STBPolicySettingCreateDto
{
    Country = CountryEnum.Singapore,
    CountryCode = "SG",
    Name = En("Singapore STB"),
    ShortCode = "SG-STB",
    BenefitsAccuralPolicies = new List<AccuralPolicy> { new() { ServiceFrom = 0, ServiceTo = 5, Percentage = 50 } },
    SeparationReasons = new List<SeparationReasonDto>
    {
        new()
        {
            Reason = En("Resignation"),
            ShortCode = "RES",
            IsActive = true,
            Applicables = new List<Applicability> { new() { Type = nameof(GenderEnum), Value = (int)GenderEnum.Female } },
            EntitlementPolicies = new List<EntitlementPolicy> { new() { ServiceFrom = 1, Percentage = 100 } }
        }
    }
});
// Looked up by the country code given at creation, not by id.
var policy = await policies.GetAsync("SG");
Console.WriteLine($"STB policy {policy.Id} for {policy.Country} ({policy.CountryCode}): {policy.Name["en"].Name}, reasons: {string.Join(", ", policy.SeparationReasons.Select(r => r.Reason["en"].Name))}");

// The application stops before the server it uses is disposed; server stays null when the
// connection string came from the environment.
await application.ShutdownAsync();
server?.Dispose();

/*
 * Tests that exercise the STB policy settings and separation reason application services end to
 * end, getting both services from the test base. Small builder helpers make a policy for one
 * country with a fixed accrual band and any number of active reasons, each with one entitlement
 * band. Each test creates policies through the service and then checks reads, updates and business
 * error codes. The codes are compared on the CustomBusinessException that is thrown.
 */
using Microsoft.Extensions.Localization;
using ZENVELIX.Common.Enums.Shared;
using ZENVELIX.Common.Exceptions;
using ZENVELIX.Common.ProductMasterSettings.Application.Contracts.SeparationReasons;
using ZENVELIX.Common.ProductMasterSettings.Application.Contracts.STBPolicySettings;
using ZENVELIX.Common.ProductMasterSettings.Domain.Shared.Exceptions;
using ZENVELIX.Common.ProductMasterSettings.Domain.Shared.Localization;
using ZENVELIX.Common.ProductMasterSettings.Domain.Shared.STBPolicySettings;
using Xunit;

namespace ZENVELIX.Common.ProductMasterSettings.Tests
{
    public class STBPolicySettingsTests : AppServiceTestBase
    {
        private ISTBPolicySettingsAppService Policies => Get<ISTBPolicySettingsAppService>();
        private ISeparationReasonAppService Reasons => Get<ISeparationReasonAppService>();

        /// <summary>
        /// Builds an active reason whose applicability rules come from (type name, enum value)
        /// pairs; with no pairs the reason has no rules. The single entitlement band at 100 percent
        /// is what the one-reason read test expects.
        /// </summary>
        private static SeparationReasonDto Reason(string name, params (string Type, int Value)[] applicables) => new()
        {
            Reason = En(name),
            IsActive = true,
            Applicables = applicables.Select(a => new Applicability { Type = a.Type, Value = a.Value }).ToList(),
            EntitlementPolicies = [new EntitlementPolicy { ServiceFrom = 1, Percentage = 100 }]
        };

        /// <summary>
        /// Name and short code are derived from the code, so "SG" gives name "SG STB" and short
        /// code "SG-STB". The one accrual band at 50 percent is what the read test checks.
        /// </summary>
        private static STBPolicySettingCreateDto Policy(CountryEnum country, string code, params SeparationReasonDto[] reasons) => new()
        {
            Country = country,
            CountryCode = code,
            Name = En(code + " STB"),
            ShortCode = code + "-STB",
            BenefitsAccuralPolicies = [new AccuralPolicy { ServiceFrom = 0, ServiceTo = 5, Percentage = 50 }],
            SeparationReasons = reasons
        };

        /// <summary>
        /// Assert.ThrowsAsync matches the exact exception type, so a subclass of
        /// CustomBusinessException would fail the assertion; the Code is then compared as an
        /// ordinal string.
        /// </summary>
        private static async Task AssertFailsWith(string code, Func<Task> call)
        {
            Assert.Equal(code, (await Assert.ThrowsAsync<CustomBusinessException>(call)).Code);
        }

        [Fact]
        public async Task Policy_is_created_and_read_by_id_country_code_and_country()
        {
            // A Malaysia policy is created first so that each lookup must pick the Singapore one
            // out of two stored policies.
            await Policies.CreateAsync(Policy(CountryEnum.Malaysia, "MY", Reason("Resignation")));
            var created = await Policies.CreateAsync(Policy(CountryEnum.Singapore, "SG", Reason("Resignation"), Reason("Retirement")));

            // The same checks run on all three lookups (by id, by country code and by country
            // enum), so they must return the same data.
            foreach (var read in new[] { await Policies.GetAsync(created.Id), await Policies.GetAsync("SG"), await Policies.GetAsync(CountryEnum.Singapore) })
            {
                Assert.Equal((created.Id, CountryEnum.Singapore, "SG", "SG STB"), (read.Id, read.Country, read.CountryCode, read.Name["en"].Name));
                Assert.Equal(50, Assert.Single(read.BenefitsAccuralPolicies).Percentage);
                // The names are sorted before comparison, so the order in which the service
                // returns the reasons does not matter.
                Assert.Equal(["Resignation", "Retirement"], read.SeparationReasons.Select(r => r.Reason["en"].Name).Order());
            }
        }

        [Fact]
        public async Task Policy_update_sets_country_name_and_reasons_and_keeps_the_code()
        {
            var created = await Policies.CreateAsync(Policy(CountryEnum.Singapore, "SG", Reason("Resignation")));
            var kept = Reason("Early resignation");
            kept.Id = created.SeparationReasons.Single().Id;

            await Policies.UpdateAsync(created.Id, new STBPolicySettingUpdateDto
            {
                Country = CountryEnum.India,
                Name = En("India STB"),
                BenefitsAccuralPolicies = [],
                SeparationReasons = [kept, Reason("Retirement"), Reason("Redundancy")]
            });

            var read = await Policies.GetAsync(created.Id);
            Assert.Equal((CountryEnum.India, "SG", "India STB"), (read.Country, read.CountryCode, read.Name["en"].Name));
            Assert.Empty(read.BenefitsAccuralPolicies);
            Assert.Equal(["Early resignation", "Redundancy", "Retirement"], read.SeparationReasons.Select(r => r.Reason["en"].Name).Order());
            Assert.Equal("Early resignation", read.SeparationReasons.Single(r => r.Id == kept.Id).Reason["en"].Name);
            // The kept reason is found under the policy's new country, India.
            Assert.Equal("Early resignation", (await Reasons.GetAsync(CountryEnum.India, created.Id, kept.Id)).Reason["en"].Name);
            // After the move to India, looking up by the old country no longer finds the policy.
            await AssertFailsWith(ExceptionCodes.STBPolicySettings_Er0002_STBSettingsNotExistsForThisCountry, () => Policies.GetAsync(CountryEnum.Singapore));
        }

        [Fact]
        public async Task Applicable_reasons_are_filtered_by_gender_and_by_contract_term_only_when_set()
        {
            var female = (nameof(GenderEnum), (int)GenderEnum.Female);
            var male = (nameof(GenderEnum), (int)GenderEnum.Male);
            var contract = (nameof(ContractTermEnum), (int)ContractTermEnum.Contract);
            // "Contract end" carries both a male gender rule and a contract term rule, while the
            // Malaysia policy's female reason must never appear because the query is for
            // Singapore.
            await Policies.CreateAsync(Policy(CountryEnum.Singapore, "SG", Reason("Maternity", female), Reason("Contract end", male, contract), Reason("Retirement", male)));
            await Policies.CreateAsync(Policy(CountryEnum.Malaysia, "MY", Reason("Other", female)));

            async Task<IEnumerable<string>> Applicable(GetSeparationReasonDetailsRequestDto input) =>
                (await Reasons.getApplicablePoliciesAsync(CountryEnum.Singapore, input)).Select(r => r.Reason["en"].Name).Order();

            // With only Gender set to Female, only "Maternity" matches, and the male-only reasons
            // are left out.
            Assert.Equal(["Maternity"], await Applicable(new() { Gender = GenderEnum.Female }));
            // Adding ContractTerm brings in "Contract end" even though its gender rule is Male, so
            // the test expects a reason to match when any one of its rules matches a criterion
            // that is set.
            Assert.Equal(["Contract end", "Maternity"], await Applicable(new() { Gender = GenderEnum.Female, ContractTerm = ContractTermEnum.Contract }));
        }

        [Fact]
        public async Task One_reason_of_a_policy_is_read_by_country_policy_and_reason()
        {
            var created = await Policies.CreateAsync(Policy(CountryEnum.Singapore, "SG", Reason("Resignation"), Reason("Retirement")));
            var wanted = created.SeparationReasons.Single(r => r.Reason["en"].Name == "Retirement");

            var read = await Reasons.GetAsync(CountryEnum.Singapore, created.Id, wanted.Id);

            Assert.Equal((wanted.Id, "Retirement"), (read.Id, read.Reason["en"].Name));
            // The reason read on its own still has the single entitlement band built by the
            // helper.
            Assert.Equal(100, Assert.Single(read.EntitlementPolicies).Percentage);
        }

        [Fact]
        public async Task Create_and_update_without_reasons_fail_with_Er0003()
        {
            var created = await Policies.CreateAsync(Policy(CountryEnum.Singapore, "SG", Reason("Resignation")));
            var code = ExceptionCodes.STBPolicySettings_Er0003_SeparationReasonListWasEmpty;

            await AssertFailsWith(code, () => Policies.CreateAsync(Policy(CountryEnum.Malaysia, "MY")));
            // A DTO with no reason list at all fails with the same code as an empty array.
            await AssertFailsWith(code, () => Policies.CreateAsync(new STBPolicySettingCreateDto { Country = CountryEnum.Malaysia, CountryCode = "MY" }));
            await AssertFailsWith(code, () => Policies.UpdateAsync(created.Id, new STBPolicySettingUpdateDto { Country = CountryEnum.Singapore, SeparationReasons = [] }));
            await AssertFailsWith(code, () => Policies.UpdateAsync(created.Id, new STBPolicySettingUpdateDto { Country = CountryEnum.Singapore }));
            // The failed creates leave no Malaysia policy behind.
            await AssertFailsWith(ExceptionCodes.STBPolicySettings_Er0002_STBSettingsNotExistsForThisCountry, () => Policies.GetAsync("MY"));
            // The error code also serves as the localization key for its user-facing message.
            Assert.Equal("The separation reason list was empty.", Get<IStringLocalizer<ProductMasterSettingsLibResource>>()[code].Value);
        }

        [Fact]
        public async Task Second_policy_for_a_country_fails_with_Er0001()
        {
            await Policies.CreateAsync(Policy(CountryEnum.Singapore, "SG", Reason("Resignation")));

            // The clash is detected by country, because the second policy uses a different code,
            // "SG2".
            await AssertFailsWith(ExceptionCodes.STBPolicySettings_Er0001_STBSettingsExistsAlreadyForThisCountry,
                () => Policies.CreateAsync(Policy(CountryEnum.Singapore, "SG2", Reason("Retirement"))));
        }

        [Fact]
        public async Task Missing_policy_fails_with_Er0002()
        {
            var code = ExceptionCodes.STBPolicySettings_Er0002_STBSettingsNotExistsForThisCountry;

            await AssertFailsWith(code, () => Policies.GetAsync(Guid.NewGuid()));
            await AssertFailsWith(code, () => Policies.GetAsync("SG"));
            await AssertFailsWith(code, () => Policies.GetAsync(CountryEnum.Singapore));
            // The unknown id is reported as Er0002 even though the reason list is valid.
            await AssertFailsWith(code, () => Policies.UpdateAsync(Guid.NewGuid(), new STBPolicySettingUpdateDto { SeparationReasons = [Reason("Retirement")] }));
        }

        [Fact]
        public async Task Missing_reason_of_a_policy_fails()
        {
            var created = await Policies.CreateAsync(Policy(CountryEnum.Singapore, "SG", Reason("Resignation")));
            var reasonId = created.SeparationReasons.Single().Id;
            var code = "STBPolicySettings_Couldn't find this Separation Reason";

            // The expected code is a literal string, not an ExceptionCodes constant.
            await AssertFailsWith(code, () => Reasons.GetAsync(CountryEnum.Singapore, created.Id, Guid.NewGuid()));
            // A real reason id still fails when the country or the policy id does not match the
            // policy that owns the reason.
            await AssertFailsWith(code, () => Reasons.GetAsync(CountryEnum.Malaysia, created.Id, reasonId));
            await AssertFailsWith(code, () => Reasons.GetAsync(CountryEnum.Singapore, Guid.NewGuid(), reasonId));
        }
    }
}

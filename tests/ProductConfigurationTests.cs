using Volo.Abp.Domain.Entities;
using ZENVELIX.Common.ProductMasterSettings.Application.Contracts.Base;
using ZENVELIX.Common.ProductMasterSettings.Application.Contracts.ProductConfigurations;
using ZENVELIX.Common.ProductMasterSettings.Application.Contracts.SeparationCategoryReasons;
using ZENVELIX.Common.ProductMasterSettings.Domain.Base;
using ZENVELIX.Common.ProductMasterSettings.Domain.SeparationCategoryReasons;
using Xunit;

namespace ZENVELIX.Common.ProductMasterSettings.Tests
{
    public class ProductConfigurationTests : AppServiceTestBase
    {
        /// <summary>
        /// Each access resolves the service afresh from the current test's container.
        /// </summary>
        private IProductConfigurationAppService Configurations => Get<IProductConfigurationAppService>();
        private ISeparationCategoryReasonAppService Categories => Get<ISeparationCategoryReasonAppService>();
        private IBaseSeparationReasonAppService Reasons => Get<IBaseSeparationReasonAppService>();

        /// <summary>
        /// Builds a create request whose reasons keep the order of the names given, each name in
        /// English only.
        /// </summary>
        private static SeparationCategoryReasonCreateDto Category(string name, params string[] reasons) => new()
        {
            Category = En(name),
            SeparationReasons = reasons.Select(r => new BaseSeparationReasonCreateDto { Reason = En(r) }).ToList()
        };

        /// <summary>
        /// Single fails the test unless the created configuration comes back with exactly the one
        /// category sent.
        /// </summary>
        private async Task<(Guid ConfigId, SeparationCategoryReasonDto Category)> CreateConfigurationAsync()
        {
            var created = await Configurations.CreateAsync([Category("Voluntary", "Resignation", "Retirement")]);
            return (created.Id, created.SeparationCategoryReasons.Single());
        }

        [Fact]
        public async Task Configuration_is_created_with_its_categories_and_reasons_and_read_back()
        {
            var (configId, _) = await CreateConfigurationAsync();
            // A second configuration makes the count of 2 below meaningful and shows that GetAsync
            // returns only the addressed one.
            await CreateConfigurationAsync();

            var read = await Configurations.GetAsync(configId);

            var category = Assert.Single(read.SeparationCategoryReasons);
            Assert.Equal("Voluntary", category.Category["en"].Name);
            Assert.True(category.IsActive);
            // Reasons come back in the order they were sent. Both they and the category are active
            // without the request setting it.
            Assert.Equal(["Resignation", "Retirement"], category.SeparationReasons.Select(r => r.Reason["en"].Name));
            Assert.All(category.SeparationReasons, r => Assert.True(r.IsActive));
            Assert.Equal(2, (await Configurations.GetAllAsync()).Count);
            await Assert.ThrowsAsync<EntityNotFoundException>(() => Configurations.GetAsync(Guid.NewGuid()));
        }

        [Fact]
        public async Task Configuration_update_replaces_its_categories()
        {
            var (configId, _) = await CreateConfigurationAsync();
            // The update takes domain entities with ids chosen here, so the test can check that
            // the stored category keeps this id rather than getting a new one.
            var replacement = new SeparationCategoryReason(Guid.NewGuid())
            {
                Category = En("Involuntary"),
                IsActive = true,
                SeparationReasons = [new BaseSeparationReason(Guid.NewGuid()) { Reason = En("Dismissal"), IsActive = true }]
            };

            await Configurations.UpdateAsync(configId, [replacement]);

            // Single shows the Voluntary category was dropped, not kept beside the replacement.
            var category = Assert.Single((await Configurations.GetAsync(configId)).SeparationCategoryReasons);
            Assert.Equal(replacement.Id, category.Id);
            Assert.Equal("Dismissal", Assert.Single(category.SeparationReasons).Reason["en"].Name);
        }

        [Fact]
        public async Task Category_is_added_read_listed_and_hidden_once_deleted()
        {
            var (configId, first) = await CreateConfigurationAsync();

            var added = await Categories.CreateAsync(configId, Category("Involuntary", "Dismissal"));

            var read = await Categories.GetAsync(configId, added.Id);
            Assert.Equal("Involuntary", read.Category["en"].Name);
            Assert.Equal("Dismissal", Assert.Single(read.SeparationReasons).Reason["en"].Name);
            // Listing keeps insertion order: the configuration's own category first, then the one
            // added afterwards.
            Assert.Equal([first.Id, added.Id], (await Categories.GetAllAsync(configId)).Select(c => c.Id));

            await Categories.DeleteAsync(configId, first.Id);

            Assert.Null(await Categories.GetAsync(configId, first.Id));
            Assert.Equal([added.Id], (await Categories.GetAllAsync(configId)).Select(c => c.Id));
            Assert.Empty(await Categories.GetAllAsync(Guid.NewGuid()));
        }

        [Fact]
        public async Task Category_update_replaces_only_the_addressed_category()
        {
            var (configId, first) = await CreateConfigurationAsync();
            var second = await Categories.CreateAsync(configId, Category("Involuntary", "Dismissal"));
            // A reason id taken from the first category is reused in the second category's update,
            // and the result keeps that id.
            var kept = first.SeparationReasons.First();

            // The update replaces the category's whole reason list, so Dismissal is gone and only
            // the one listed reason remains.
            var updated = await Categories.UpdateAsync(configId, second.Id, new SeparationCategoryReasonUpdateDto
            {
                Category = En("Redundancy"),
                SeparationReasons = [new BaseSeparationReasonUpdateDto { Id = kept.Id, Reason = En("Layoff") }]
            });

            Assert.Equal("Redundancy", updated.Category["en"].Name);
            Assert.Equal((kept.Id, "Layoff"), (Assert.Single(updated.SeparationReasons).Id, updated.SeparationReasons.Single().Reason["en"].Name));
            // The other category in the same configuration keeps its name.
            Assert.Equal("Voluntary", (await Categories.GetAsync(configId, first.Id)).Category["en"].Name);
            var unknown = new SeparationCategoryReasonUpdateDto { Category = En("Unknown"), SeparationReasons = [] };
            Assert.Null(await Categories.UpdateAsync(configId, Guid.NewGuid(), unknown));
            Assert.Null(await Categories.UpdateAsync(Guid.NewGuid(), first.Id, unknown));
        }

        [Fact]
        public async Task Category_is_disabled_and_enabled_again()
        {
            var (configId, category) = await CreateConfigurationAsync();
            var other = await Categories.CreateAsync(configId, Category("Involuntary", "Dismissal"));

            // EnableDisableAsync returns the category with its new flag; the next two reads show
            // that the sibling category stays active.
            Assert.False((await Categories.EnableDisableAsync(configId, other.Id, false)).IsActive);
            Assert.True((await Categories.GetAsync(configId, category.Id)).IsActive);
            Assert.False((await Categories.GetAsync(configId, other.Id)).IsActive);
            Assert.True((await Categories.EnableDisableAsync(configId, other.Id, true)).IsActive);
            Assert.Null(await Categories.EnableDisableAsync(configId, Guid.NewGuid(), false));
            Assert.Null(await Categories.EnableDisableAsync(Guid.NewGuid(), other.Id, false));
        }

        [Fact]
        public async Task Reason_is_added_read_listed_and_hidden_once_deleted()
        {
            var (configId, category) = await CreateConfigurationAsync();
            var other = await Categories.CreateAsync(configId, Category("Involuntary", "Dismissal"));

            // The reason goes to the second category, not to the one the configuration was created
            // with.
            var added = await Reasons.CreateAsync(configId, other.Id, new BaseSeparationReasonCreateDto { Reason = En("Misconduct") });

            Assert.Equal("Misconduct", (await Reasons.GetAsync(configId, other.Id, added.Id)).Reason["en"].Name);
            // Reason lookup is scoped to its category: the right reason id under another category
            // reads as null.
            Assert.Null(await Reasons.GetAsync(configId, category.Id, added.Id));
            // The new reason is appended after the category's existing one.
            Assert.Equal(["Dismissal", "Misconduct"], (await Reasons.GetAllAsync(configId, other.Id)).Select(r => r.Reason["en"].Name));

            await Reasons.DeleteAsync(configId, other.Id, added.Id);

            Assert.Null(await Reasons.GetAsync(configId, other.Id, added.Id));
            Assert.Equal(["Dismissal"], (await Reasons.GetAllAsync(configId, other.Id)).Select(r => r.Reason["en"].Name));
            // The first category still has both of its original reasons.
            Assert.Equal(2, (await Reasons.GetAllAsync(configId, category.Id)).Count);
        }

        [Fact]
        public async Task Reasons_of_a_deleted_category_are_hidden()
        {
            var (configId, category) = await CreateConfigurationAsync();

            // Only the category is deleted, yet both reads below find nothing under it, even with
            // a reason id that was valid before.
            await Categories.DeleteAsync(configId, category.Id);

            Assert.Empty(await Reasons.GetAllAsync(configId, category.Id));
            Assert.Null(await Reasons.GetAsync(configId, category.Id, category.SeparationReasons.First().Id));
        }

        [Fact]
        public async Task Reason_update_changes_only_the_addressed_reason()
        {
            var (configId, category) = await CreateConfigurationAsync();
            // Creation order makes these Resignation and Retirement.
            var (first, second) = (category.SeparationReasons.First(), category.SeparationReasons.Last());

            var updated = await Reasons.UpdateAsync(configId, category.Id, second.Id, new BaseSeparationReasonUpdateDto { Reason = En("Early retirement") });

            // The id stays the same while the name changes.
            Assert.Equal((second.Id, "Early retirement"), (updated.Id, updated.Reason["en"].Name));
            Assert.Equal("Resignation", (await Reasons.GetAsync(configId, category.Id, first.Id)).Reason["en"].Name);
        }

        [Fact]
        public async Task Reason_is_disabled_and_enabled_again()
        {
            var (configId, category) = await CreateConfigurationAsync();
            var (first, second) = (category.SeparationReasons.First(), category.SeparationReasons.Last());

            Assert.False((await Reasons.EnableDisableAsync(configId, category.Id, second.Id, false)).IsActive);
            // Only the disabled reason changes, and the list keeps creation order.
            Assert.Equal([true, false], (await Reasons.GetAllAsync(configId, category.Id)).Select(r => r.IsActive));
            Assert.True((await Reasons.EnableDisableAsync(configId, category.Id, second.Id, true)).IsActive);
            // Re-enabling the second reason leaves the first one active.
            Assert.True((await Reasons.GetAsync(configId, category.Id, first.Id)).IsActive);
        }
    }
}

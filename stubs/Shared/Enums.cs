// Stand-in for the maker's shared ZENVELIX.Common.Enums.Shared enums, which no registry serves.
// 0 means "not set" in each.
namespace ZENVELIX.Common.Enums.Shared
{
    public enum CountryEnum
    {
        None = 0,
        Singapore = 1,
        Malaysia = 2,
        India = 3
    }

    public enum GenderEnum
    {
        None = 0,
        Male = 1,
        Female = 2
    }

    public enum ContractTermEnum
    {
        None = 0,
        Permanent = 1,
        Contract = 2
    }
}

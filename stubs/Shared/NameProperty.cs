// Stand-in for the maker's shared ZENVELIX.Common.Objects.Shared.NameProperty, which no registry serves.
namespace ZENVELIX.Common.Objects.Shared
{
    public class NameProperty
    {
        public string Name { get; set; }
    }
}

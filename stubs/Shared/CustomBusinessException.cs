// Stand-in for the maker's shared ZENVELIX.Common.Exceptions.CustomBusinessException, which no registry
// serves: a business exception that keeps the given code as its error code.
using Volo.Abp;

namespace ZENVELIX.Common.Exceptions
{
    public class CustomBusinessException : BusinessException
    {
        public CustomBusinessException(string code) : base(code)
        {
        }
    }
}

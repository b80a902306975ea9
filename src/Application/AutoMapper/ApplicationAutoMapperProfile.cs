/*
 * Registers AutoMapper maps between the domain entities for policy settings, separation reasons,
 * categories and product configurations and their application DTOs. Each map uses ReverseMap, so
 * conversion works in both directions. Mapper calls in the application services need a map
 * declared here for each entity and DTO pair they use.
 */
using AutoMapper;
using ZENVELIX.Common.ProductMasterSettings.Application.Contracts.Base;
using ZENVELIX.Common.ProductMasterSettings.Application.Contracts.ProductConfigurations;
using ZENVELIX.Common.ProductMasterSettings.Application.Contracts.SeparationCategoryReasons;
using ZENVELIX.Common.ProductMasterSettings.Application.Contracts.SeparationReasons;
using ZENVELIX.Common.ProductMasterSettings.Application.Contracts.STBPolicySettings;
using ZENVELIX.Common.ProductMasterSettings.Domain.Base;
using ZENVELIX.Common.ProductMasterSettings.Domain.ProductConfigurations;
using ZENVELIX.Common.ProductMasterSettings.Domain.SeparationCategoryReasons;
using ZENVELIX.Common.ProductMasterSettings.Domain.SeparationReasons;
using ZENVELIX.Common.ProductMasterSettings.Domain.STBPolicySettings;

namespace ZENVELIX.Common.ProductMasterSettings.Application.AutoMapper
{
    public class ApplicationAutoMapperProfile : Profile
    {
        public ApplicationAutoMapperProfile()
        {
            CreateMap<STBPolicySetting, STBPolicySettingDto>().ReverseMap();

            // SeparationReason gets its own map to each DTO in the chain BaseSeparationReasonDto,
            // SeparationReasonWithEntitimentsDto and SeparationReasonDto, so each target type is
            // mapped explicitly.
            CreateMap<SeparationReason, BaseSeparationReasonDto>().ReverseMap();
            CreateMap<SeparationReason, SeparationReasonWithEntitimentsDto>().ReverseMap();
            CreateMap<SeparationReason, SeparationReasonDto>().ReverseMap();

            CreateMap<ProductConfiguration, ProductConfigurationDto>().ReverseMap();
            CreateMap<SeparationCategoryReason, SeparationCategoryReasonDto>().ReverseMap();
            // BaseSeparationReasonAppService maps with this pair on every call that returns data.
            CreateMap<BaseSeparationReason, BaseSeparationReasonDto>().ReverseMap();
        }
    }
}

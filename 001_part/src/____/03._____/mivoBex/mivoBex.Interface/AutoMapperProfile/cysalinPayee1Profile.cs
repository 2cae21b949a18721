using AutoMapper;
using mivoBex.Domain.DTOs;
using mivoBex.Domain;

namespace mivoBex.Interface.AutoMapperProfile
{
    public class cysalinPayee1Profile : Profile
    {
        // 設定 Mapping 關係
        protected override void Configure()
        {
           Mapper.CreateMap<cysalinPayee1, cysalinPayee1DTO>();
           Mapper.CreateMap<cysalinPayee1DTO, cysalinPayee1>();
        }
    }
}

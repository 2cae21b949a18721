/*
 * Registers AutoMapper maps both ways between cysalinPayee1 and cysalinPayee1DTO.
 */
using AutoMapper;
using mivoBex.Domain.DTOs;
using mivoBex.Domain;

namespace mivoBex.Interface.AutoMapperProfile
{
    public class cysalinPayee1Profile : Profile
    {
        // 設定 Mapping 關係
        public cysalinPayee1Profile()
        {
           CreateMap<cysalinPayee1, cysalinPayee1DTO>();
           // The reverse map lets DTO data become a cysalinPayee1 again.
           CreateMap<cysalinPayee1DTO, cysalinPayee1>();
        }
    }
}

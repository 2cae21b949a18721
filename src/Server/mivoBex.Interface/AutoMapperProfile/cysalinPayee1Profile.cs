/*
 * Registers two-way AutoMapper mappings between cysalinPayee1 and cysalinPayee1DTO through the
 * static Mapper.
 */
using AutoMapper;
using mivoBex.Domain;
using mivoBex.Domain.DTOs;

namespace mivoBex.Interface.AutoMapperProfile
{
    public class cysalinPayee1Profile : Profile
    {
        protected override void Configure() {
            Mapper.CreateMap<cysalinPayee1, cysalinPayee1DTO>();
            // The reverse map lets DTOs be converted back into cysalinPayee1 objects, matching
            // members by name.
            Mapper.CreateMap<cysalinPayee1DTO, cysalinPayee1>();
        }
    }
}

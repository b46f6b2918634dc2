/*
 * Declares two lookups, GetAllDivision and GetAllDistrict, each of which returns a List.
 */
using System.Collections.Generic;
using BRARERIX.Entity;
using BRARERIX.Entity.Common;

namespace BRARERIX.Service.Common
{
	public interface IGeoLocationService
	{
        List<Division> GetAllDivision();
        List<District> GetAllDistrict();
	}
}

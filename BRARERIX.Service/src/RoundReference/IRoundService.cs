/*
 * Declares list, lookup by integer id, insert, update and delete for Round records. GetAll returns
 * a materialized list.
 */
using System.Collections.Generic;
using BRARERIX.Entity.RoundReference;

namespace BRARERIX.Service.RoundReference
{
    public interface IRoundService
    {
        List<Round> GetAll();
        Round GetById(int id);
        void Insert(Round model);
        void Update(Round model);
        void Delete(Round model);
    }
}

/*
 * Declares the create, read, update, delete and predicate-search operations for
 * TraineeAssingExtendInfo records.
 */
using BRARERIX.Entity.Intake;
using System;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;

namespace BRARERIX.Service.Intake
{
    public interface ITraineeAssingExtendInfoService
    {
        IQueryable<TraineeAssingExtendInfo> GetAll();
        /// <summary>
        /// Returns one record by id. What a missing id yields is left to the implementation.
        /// </summary>
        TraineeAssingExtendInfo GetById(int id);
        void Insert(TraineeAssingExtendInfo model);
        void Update(TraineeAssingExtendInfo model);
        void Delete(TraineeAssingExtendInfo model);
        IQueryable<TraineeAssingExtendInfo> Search(Expression<Func<TraineeAssingExtendInfo, bool>> predicate);
    }
}

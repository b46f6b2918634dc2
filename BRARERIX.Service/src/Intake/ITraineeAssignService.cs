/*
 * Declares operations on TraineeAssign records, offering both single and multi-record forms of
 * Insert, Update and Delete.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using BRARERIX.Entity.Intake;

namespace BRARERIX.Service.Intake
{
    public interface ITraineeAssignService
    {
        IQueryable<TraineeAssign> GetAll(bool include = false);
        TraineeAssign GetById(int id);
        void Insert(TraineeAssign model);
        void Insert(List<TraineeAssign> model);
        void Update(TraineeAssign model);
        void Update(List<TraineeAssign> model);
        void Delete(TraineeAssign model);
        /// <summary>
        /// Delete takes any IEnumerable, while Insert and Update need a List, so a LINQ query
        /// result can be passed here without conversion.
        /// </summary>
        void Delete(IEnumerable<TraineeAssign> model);
        IQueryable<TraineeAssign> Search(Expression<Func<TraineeAssign, bool>> predicate);
    }
}

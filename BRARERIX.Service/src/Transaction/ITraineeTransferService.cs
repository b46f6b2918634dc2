/*
 * Contract for TraineeTransfer records with create, read, update, delete, list insert and an
 * expression-based search returned as a composable IQueryable.
 */
namespace BRARERIX.Service.Transaction
{
using System;
using System.Collections.Generic;
using System.Linq;
using BRARERIX.Entity.Transaction;
using System.Linq.Expressions;
    
	public interface ITraineeTransferService
    {
        IQueryable<TraineeTransfer> GetAll();
        TraineeTransfer GetById(int id);
        void Insert(TraineeTransfer model);
        /// <summary>
        /// Bulk insert overload taking a list of transfers.
        /// </summary>
        void Insert(List<TraineeTransfer> models);
        void Update(TraineeTransfer model);
        void Delete(TraineeTransfer model);
        IQueryable<TraineeTransfer> Search(Expression<Func<TraineeTransfer, bool>> predicate);
    }
}

/*
 * Declares the data-access contract for VceExaminationMarks: create, read, update and delete,
 * composable queries, and a lookup of withheld trainees across batches.
 */
namespace BRARERIX.Service.Schedule
{
using System;
using System.Collections.Generic;
using System.Linq;
using BRARERIX.Entity.Examination;
using System.Linq.Expressions;

    public interface IVceExaminationMarksService
    {
        IQueryable<VceExaminationMarks> GetAll();
        VceExaminationMarks GetById(int id);
        void Insert(VceExaminationMarks model);
        void Update(VceExaminationMarks model);
        void Delete(VceExaminationMarks model);
        IQueryable<VceExaminationMarks> Search(Expression<Func<VceExaminationMarks, bool>> predicate);
        /// <summary>
        /// Takes an array of batch ids, so one call can cover several batches.
        /// </summary>
        List<VceExaminationMarks> GetWithheldTrainees(int[] batchId);
    }
}

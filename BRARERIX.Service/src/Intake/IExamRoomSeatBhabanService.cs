/*
 * Declares read, write and predicate-search operations for ExamRoomSeatBhaban records. Unlike some
 * sibling services, GetAll here takes no include flag.
 */
using BRARERIX.Entity.Intake;
using System;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;

namespace BRARERIX.Service.Intake
{
    public interface IExamRoomSeatBhabanService
    {
        IQueryable<ExamRoomSeatBhaban> GetAll();
        ExamRoomSeatBhaban GetById(int id);
        void Insert(ExamRoomSeatBhaban model);
        void Update(ExamRoomSeatBhaban model);
        void Delete(ExamRoomSeatBhaban model);
        /// <summary>
        /// The predicate is an expression tree, so a LINQ provider can translate it instead of
        /// running it in memory.
        /// </summary>
        IQueryable<ExamRoomSeatBhaban> Search(Expression<Func<ExamRoomSeatBhaban, bool>> predicate);
    }
}

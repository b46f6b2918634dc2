/*
 * Thin service over the exam room seat repository: reads come back as IQueryable or as a single
 * entity by id, and insert, update and delete first reject a null model with
 * ArgumentNullException. There is no eager-loading option, so related data is not loaded by these
 * queries.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using BRARERIX.Data;
using BRARERIX.Entity;
using BRARERIX.Entity.Intake;

namespace BRARERIX.Service.Intake
{
    public class ExamRoomSeatBhabanService : IExamRoomSeatBhabanService
    {
        private readonly IRepository<ExamRoomSeatBhaban> _examRoomSeatBhabanRepository;

        public ExamRoomSeatBhabanService(IRepository<ExamRoomSeatBhaban> examRoomSeatBhabanRepository)
        {
            _examRoomSeatBhabanRepository = examRoomSeatBhabanRepository;
        }
        public IQueryable<ExamRoomSeatBhaban> GetAll()
        {
            // Returned unexecuted and without any Include, so callers can filter, sort or page
            // before it runs.
            return _examRoomSeatBhabanRepository.GetAll();
        }

        /// <summary>
        /// Get ExamRoomSeatBhaban by Id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public ExamRoomSeatBhaban GetById(int id)
        {
            // Zero is answered with null without a repository call.
            if (id == 0)
            {
                return null;
            }
            return _examRoomSeatBhabanRepository.GetById(id);
        }
        /// <summary>
        /// Insert ExamRoomSeatBhaban
        /// </summary>
        /// <param name="model"></param>
        public void Insert(ExamRoomSeatBhaban model)
        {
            if (model == null)
            {
                // This text becomes the exception's ParamName, so it is what appears in the error
                // message.
                throw new ArgumentNullException("Exam Room Seat Bhaban");
            }
            _examRoomSeatBhabanRepository.Insert(model);
        }
        /// <summary>
        /// Search ExamRoomSeatBhaban
        /// </summary>
        /// <param name="predicate"></param>
        /// <returns></returns>
        public IQueryable<ExamRoomSeatBhaban> Search(Expression<Func<ExamRoomSeatBhaban, bool>> predicate)
        {
            // The predicate goes to the repository unchanged; unlike the other intake services
            // there is no fallback to GetAll when it is null.
            return _examRoomSeatBhabanRepository.Search(predicate);
        }
        /// <summary>
        /// Update ExamRoomSeatBhaban
        /// </summary>
        /// <param name="model"></param>
        public void Update(ExamRoomSeatBhaban model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("Exam Room Seat Bhaban");
            }
            _examRoomSeatBhabanRepository.Update(model);
        }
        /// <summary>
        /// Delete ExamRoomSeatBhaban
        /// </summary>
        /// <param name="model"></param>
        public void Delete(ExamRoomSeatBhaban model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("Exam Room Seat Bhaban");
            }
            _examRoomSeatBhabanRepository.Delete(model);
        }
    }
}

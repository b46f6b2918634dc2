/*
 * Manages instructor feedback records through one repository, with argument checks before each
 * write. GetAll loads the related batch, its round course and round, and the faculty in the same
 * query, so callers can read them without further loads. Delete keeps the row and marks it, while
 * Insert and Update pass the model straight to the repository.
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using BRARERIX.Entity;
using BRARERIX.Entity.Participant;

namespace BRARERIX.Service.Participant
{
    public class InstructorFeedbackService : IInstructorFeedbackService
    {
        private readonly IRepository<InstructorFeedback> _instructorFeedback;
        public InstructorFeedbackService(IRepository<InstructorFeedback> instructorFeedback)
        {
            _instructorFeedback = instructorFeedback;
        }

        public IQueryable<InstructorFeedback> GetAll()
        {
            // The Include paths come from System.Data.Entity. The path through
            // Batch.RoundCourse.Round loads every level on that path, and Faculty is loaded
            // separately.
            return _instructorFeedback.GetAll().Include(x => x.Batch).Include(x => x.Batch.RoundCourse).Include(x => x.Batch.RoundCourse.Round).Include(x => x.Faculty);
        }

        /// <summary>
        /// Unlike GetAll, this lookup loads no related entities. An id of 0 returns null without a
        /// query.
        /// </summary>
        public InstructorFeedback GetById(int id)
        {
            if (id == 0) return null;
            return _instructorFeedback.GetById(id);
        }

        public void Insert(InstructorFeedback model)
        {
            if (model == null) throw new ArgumentNullException("InstructorFeedback");
            _instructorFeedback.Insert(model);
        }

        /// <summary>
        /// The result is a plain repository query without the Includes added in GetAll, so related
        /// entities are not loaded with it.
        /// </summary>
        public IQueryable<InstructorFeedback> Search(Expression<Func<InstructorFeedback, bool>> predicate)
        {
            return _instructorFeedback.Search(predicate);
        }

        public void Update(InstructorFeedback model)
        {
            if (model == null) throw new ArgumentNullException("InstructorFeedback");
            _instructorFeedback.Update(model);
        }

        /// <summary>
        /// Soft delete: the feedback is flagged with the UTC time and saved through Update, so the
        /// row stays in the table.
        /// </summary>
        public void Delete(InstructorFeedback model)
        {
            if (model == null) throw new ArgumentNullException("InstructorFeedback");
            // Both fields must be set before the Update call, because that call is what saves
            // them.
            model.Deleted = true;
            model.DeleteDate = DateTime.UtcNow;
            _instructorFeedback.Update(model);
        }
    }
}

/*
 * Wraps the repository for aptitude test schedules with null checks and an eager load of each
 * schedule's exam venue. GetAll, GetById and Search read through the repository, and Insert,
 * Update and Delete pass a non-null entity straight to it.
 */
using System;
using System.Linq;
using BRARERIX.Entity;
using BRARERIX.Entity.Intake;
using System.Data.Entity;
using System.Linq.Expressions;


namespace BRARERIX.Service.Intake
{
    public class RoundAptitudeTestShcheduleService : IRoundAptitudeTestShcheduleService
    {

        #region -----------------CTOR--------------
        private IRepository<BRARERIX.Entity.Intake.RoundAptitudeTestShchedule> _roundAptitudeTestShcheduleRepository;

        public RoundAptitudeTestShcheduleService(IRepository<BRARERIX.Entity.Intake.RoundAptitudeTestShchedule> roundAptitudeTestShcheduleRepository)
        {
            this._roundAptitudeTestShcheduleRepository = roundAptitudeTestShcheduleRepository;
        }
        #endregion


        public IQueryable<RoundAptitudeTestShchedule> GetAll()
        {
            // Include from System.Data.Entity brings the ExamVenue navigation back in the same
            // query; the result stays deferred until it is enumerated.
            return _roundAptitudeTestShcheduleRepository.GetAll().Include(x=>x.ExamVenue);
        }

        public RoundAptitudeTestShchedule GetById(int id)
        {
            // Id 0 short-circuits to null without touching the repository.
            if (id == 0)
                return null;

            return _roundAptitudeTestShcheduleRepository.GetById(id);
        }

        public void Insert(RoundAptitudeTestShchedule model)
        {
            if (model == null)
            {
                // A null model throws before the repository is reached; Update and Delete guard
                // the same way.
                throw new ArgumentNullException("Apttitude Test Schedule");
            }
            _roundAptitudeTestShcheduleRepository.Insert(model);
        }

        public IQueryable<RoundAptitudeTestShchedule> Search(Expression<Func<RoundAptitudeTestShchedule, bool>> predicate)
        {
            // The predicate goes to the repository's own Search, so this method adds no ExamVenue
            // Include the way GetAll does.
            return _roundAptitudeTestShcheduleRepository.Search(predicate);
        }

        public void Update(RoundAptitudeTestShchedule model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("Apttitude Test Schedule");
            }
            _roundAptitudeTestShcheduleRepository.Update(model);
        }

        public void Delete(RoundAptitudeTestShchedule model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("Apttitude Test Schedule");
            }
            _roundAptitudeTestShcheduleRepository.Delete(model);

        }
    }
}

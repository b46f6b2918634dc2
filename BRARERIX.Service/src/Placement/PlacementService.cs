/*
 * Gives controllers one entry point over sixteen injected repositories for trainee placements,
 * partner organizations, visits and their feedback, trainee communication records and lookup
 * tables. Most members pass through to a repository after a null-model or zero-id guard. The
 * reporting methods PlacementStatus, YetToPlacement, PlacementSummary and ContinuedTrainees build
 * EF6 queries across trainees, enrolments (TraineeBatch), batches, rounds, withdrawals and
 * placements. They mostly skip rows flagged Deleted by filtering on that flag. Members that return
 * IQueryable run nothing until enumerated, so any filters a caller adds become part of the same
 * SQL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity.SqlServer;
using BRARERIX.Entity;
using BRARERIX.Data;
using PagedList;
using BRARERIX.Entity.RoundReference;
using BRARERIX.Entity.Participant;
using BRARERIX.Entity.Transaction;
using BRARERIX.Entity.Placement;
using BRARERIX.Entity.Enumeration;
using System.Text.RegularExpressions;
using System.Linq.Expressions;
using System.Data.Entity;
namespace BRARERIX.Service.Placement
{
    /// <summary>
    /// The repositories are the class's only state, all set once in the constructor, so each result
    /// depends only on the arguments and the database contents.
    /// </summary>
    public class PlacementService : IPlacementService
    {
        private readonly IRepository<TraineePlacement> _traineePlacementRepository;
        private readonly IRepository<TraineeBatch> _traineeBatchRepository;
        private readonly IRepository<Batch> _batchRepository;
        private readonly IRepository<Organization> _organizationRepository;
        private readonly IRepository<RoundCourse> _roundCourseRepository;
        private readonly IRepository<Round> _roundRepository;
        private readonly IRepository<TraineeWithdrawl> _traineeWithdrawlRepository;
        private readonly IRepository<Trainee> _traineeRepository;
        private readonly IRepository<Course> _courseRepository;
        private readonly IRepository<TraineeCommunicated> _traineeCommunicatedRepository;
        private readonly IRepository<OrganizationVisit> _organizationVisitRepository;
        private readonly IRepository<TraineeTraceCategory> _traineeTraceCategoryRepository;
        private readonly IRepository<OrganizationPlacement> _organizationPlacementRepository;
        private readonly IRepository<OrganizationPlacementType> _organizationPlacementTypeRepository;
        private readonly IRepository<OrganizationFeedbackCategory> _organizationFeedbackCategoryRepository;
        private readonly IRepository<OrganizationVisitFeedback> _organizationVisitFeedbackRepository;

        /// <summary>
        /// Arguments are stored as given with no null checks, so a null repository only throws when
        /// a method reading that field runs.
        /// </summary>
        public PlacementService(IRepository<TraineePlacement> traineePlacementRepository, 
            IRepository<TraineeBatch> traineeBatchRepository, 
            IRepository<Batch> batchRepository, 
            IRepository<Organization> organizationRepository, 
            IRepository<RoundCourse> roundCourseRepository, 
            IRepository<Round> roundRepository, 
            IRepository<TraineeWithdrawl> traineeWithdrawlRepository,
            IRepository<Trainee> traineeRepository, 
            IRepository<Course> courseRepository,
            IRepository<TraineeCommunicated> traineeCommunicatedRepository,
            IRepository<OrganizationVisit> organizationVisitRepository,
            IRepository<TraineeTraceCategory> traineeTraceCategoryRepository,
            IRepository<OrganizationPlacement> organizationPlacementRepository,
            IRepository<OrganizationPlacementType> organizationPlacementTypeRepository,
            IRepository<OrganizationFeedbackCategory> organizationFeedbackCategoryRepository,
            IRepository<OrganizationVisitFeedback> organizationVisitFeedbackRepository
            )
        {
            _traineePlacementRepository = traineePlacementRepository;
            _traineeBatchRepository = traineeBatchRepository;
            _batchRepository = batchRepository;
            _organizationRepository = organizationRepository;
            _roundCourseRepository = roundCourseRepository;
            _roundRepository = roundRepository;
            _traineeWithdrawlRepository = traineeWithdrawlRepository;
            _traineeRepository = traineeRepository;
            _courseRepository = courseRepository;
            _traineeCommunicatedRepository = traineeCommunicatedRepository;
            _organizationVisitRepository = organizationVisitRepository;
            _traineeTraceCategoryRepository = traineeTraceCategoryRepository;
            _organizationPlacementRepository = organizationPlacementRepository;
            _organizationPlacementTypeRepository = organizationPlacementTypeRepository;
            _organizationFeedbackCategoryRepository = organizationFeedbackCategoryRepository;
            _organizationVisitFeedbackRepository = organizationVisitFeedbackRepository;
        }

        #region TraineePlacement Service Implementation

        /// <summary>
        /// The enrolment, its trainee and the job histories are eager-loaded so reading them does
        /// not cost one query per row. This method adds no Deleted filter, so ContinuedTrainees,
        /// which builds on it, filters Deleted itself.
        /// </summary>
        public IQueryable<TraineePlacement> GetAll()
        {
            return _traineePlacementRepository.GetAll()
                .Include(x => x.TraineeBatch)
                .Include(x => x.TraineeBatch.Trainee)
                .Include(x => x.JobHistories);
        }

        public TraineePlacement GetById(int id)
        {
            // Zero means "no id" and returns null without touching the database; a negative id
            // still goes to the repository.
            if (id == 0) return null;
            return _traineePlacementRepository.GetById(id);
        }

        public void Insert(TraineePlacement model)
        {
            if (model == null)
                throw new ArgumentNullException("TraineePlacement");

            _traineePlacementRepository.Insert(model);
        }

        public void Update(TraineePlacement model)
        {
            if (model == null)
                throw new ArgumentNullException("TraineePlacement");
            _traineePlacementRepository.Update(model);
        }

        public void Delete(TraineePlacement model)
        {
            if (model == null)
                throw new ArgumentNullException("TraineePlacement");
            _traineePlacementRepository.Update(model);
        }

        /// <summary>
        /// The caller's predicate must be one EF can translate, because it runs in SQL over the
        /// whole table. Deleted rows remain unless the predicate excludes them, and the result is
        /// materialised with enrolment, trainee and organization loaded.
        /// </summary>
        public List<TraineePlacement> Search(Expression<Func<TraineePlacement, bool>> predicate)
        {
            return _traineePlacementRepository.Table
                .Include(x => x.TraineeBatch)
                .Include(x => x.TraineeBatch.Trainee)
                .Include(x => x.Organization)
                .Where(predicate)
                .ToList();

        }
        #endregion

        /// <summary>
        /// Undeleted placements with their trainee, batch and organization, ordered by trainee
        /// number and placement date. Only the filters that are set apply: roundId only when no
        /// batch is chosen (a batch belongs to one round), placedOnly on Placed, the first date
        /// pair on PlacementDate and the second on CreateDate (each to-date takes in its whole
        /// day), and each int filter when above zero (salary bounds inclusive).
        /// </summary>
        public List<TraineePlacement> PlacementStatus(int roundId, int batchId, bool? placedOnly, DateTime? fromDate, DateTime? toDate, DateTime? fromCreateDate, DateTime? toCreateDate, int salaryFrom = 0, int salaryTo = 0, int jobSource = 0, int jobSector = 0, int organizationId = 0, int jobType = 0)
        {
            // Every filter below is AND-ed onto this one query, and nothing reaches the database
            // until the ToList at the end.
            var query = _traineePlacementRepository.Table
                .Include(x => x.TraineeBatch)
                .Include(x => x.TraineeBatch.Trainee)
                .Include(x => x.TraineeBatch.Batch)
                .Include(x => x.Organization)
                .Where(x => !x.Deleted);

            // Trace: roundId 3 with batchId 0 keeps every batch of round 3. roundId 3 with batchId
            // 12 keeps only batch 12, and roundId is ignored even if batch 12 sits in another
            // round.
            if (roundId > 0 && batchId == 0) query = query.Where(x => x.TraineeBatch.Batch.RoundCourse.RoundId == roundId);
            if (batchId > 0) query = query.Where(x => x.TraineeBatch.BatchId == batchId);
            if (placedOnly.HasValue)
            {
                // The value is copied into a local so the lambda captures a plain bool, which EF
                // sends as a parameter.
                var placed = placedOnly.Value;
                query = query.Where(x => x.Placed == placed);
            }
            if (fromDate.HasValue)
            {
                var from = fromDate.Value;
                // Unlike the to-date, the from-date keeps its time of day. A from value at noon
                // drops placements made earlier that same day.
                query = query.Where(x => x.PlacementDate >= from);
            }
            if (toDate.HasValue)
            {
                // A to-date of day D at 14:30 becomes midnight at the start of D+1. With the
                // strict less-than, every placement on day D passes whatever its time, and the
                // time part of toDate is ignored.
                var beforeDay = toDate.Value.Date.AddDays(1);
                query = query.Where(x => x.PlacementDate < beforeDay);
            }
            if (fromCreateDate.HasValue)
            {
                var from = fromCreateDate.Value;
                // CreateDate uses the same rules as PlacementDate above: the from-bound keeps its
                // time and the to-bound is widened to its whole day.
                query = query.Where(x => x.CreateDate >= from);
            }
            if (toCreateDate.HasValue)
            {
                var beforeDay = toCreateDate.Value.Date.AddDays(1);
                query = query.Where(x => x.CreateDate < beforeDay);
            }
            // Zero cannot serve as a bound because it means "no filter". With salaryFrom 20000 and
            // salaryTo 0 only the lower bound applies, and if salaryFrom exceeds salaryTo no row
            // matches.
            if (salaryFrom > 0) query = query.Where(x => x.Salary >= salaryFrom);
            if (salaryTo > 0) query = query.Where(x => x.Salary <= salaryTo);
            if (jobSource > 0) query = query.Where(x => x.JobSource == jobSource);
            if (jobSector > 0) query = query.Where(x => x.JobSector == jobSector);
            if (organizationId > 0) query = query.Where(x => x.OrgainzationId == organizationId);
            if (jobType > 0) query = query.Where(x => x.JobTypeId == jobType);

            // Ordering by placement date after trainee number puts one trainee's several
            // placements together in date order.
            return query
                .OrderBy(x => x.TraineeBatch.Trainee.TraineeNo)
                .ThenBy(x => x.PlacementDate)
                .ToList();
        }

        /// <summary>
        /// Undeleted trainees still to be placed, ordered by trainee number: those with an
        /// undeleted enrolment (in a batch of the course, when courseId is given) that has no
        /// undeleted withdrawal other than one for the Trace cause, and with no undeleted placement
        /// flagged Placed. The same rules as ContinuedTrainees, across batches.
        /// </summary>
        public IQueryable<Trainee> YetToPlacement(int? courseId = null)
        {
            // The enum is cast into a local int so the comparison inside the expression is against
            // a plain integer.
            var trace = (int)WithDrawnCauseEnum.Trace;
            // An enrolment qualifies when it is undeleted and has no undeleted withdrawal, or has
            // only withdrawals whose cause is Trace. This query is not run on its own; it is
            // composed into the trainee query below as an existence test.
            var enrolments = _traineeBatchRepository.Table
                .Where(tb => !tb.Deleted && !tb.TraineeWithdrawls.Any(w => !w.Deleted && w.WithDrawlCause != trace));
            if (courseId.HasValue)
            {
                var course = courseId.Value;
                enrolments = enrolments.Where(tb => tb.Batch.RoundCourse.CourseId == course);
            }

            // The placed test looks at every enrolment of the trainee, including deleted ones and
            // ones in other courses. Example: a trainee placed from a course-4 enrolment is
            // excluded even when courseId is 7. The query comes back unexecuted so callers can
            // page or filter it further.
            return _traineeRepository.Table
                .Where(t => !t.Deleted
                    && enrolments.Any(tb => tb.TraineeId == t.Id)
                    && !t.TraineeBatches.Any(tb => tb.TraineePlacements.Any(p => p.Placed && !p.Deleted)))
                .OrderBy(t => t.TraineeNo);
        }

        /// <summary>
        /// One row per round, by round id. Trainees are counted once per round over its undeleted
        /// enrolments: Withdrawn have an undeleted withdrawal, Completed are the rest, Placed and
        /// Not Placed have an undeleted placement flagged Placed or not, and Appointment Letter one
        /// with the letter received. Batches counts the undeleted batches of the round.
        /// </summary>
        public IEnumerable<PlacementSummary> PlacementSummary()
        {
            // Every round gets a row, including rounds with no batches or enrolments (all counts
            // zero), and this list applies no Deleted filter to rounds.
            var roundIds = _roundRepository.Table.Select(r => r.Id).OrderBy(id => id).ToList();
            // Only the round id of each undeleted batch is read, so the per-round batch count
            // below is done in memory over a list of ints.
            var batchRoundIds = _batchRepository.Table
                .Where(b => !b.Deleted)
                .Select(b => b.RoundCourse.RoundId)
                .ToList();
            // One database round trip fetches every undeleted enrolment with its four flags
            // computed in SQL. The per-round grouping below then runs in memory on this list.
            var enrolments = _traineeBatchRepository.Table
                .Where(tb => !tb.Deleted)
                .Select(tb => new
                {
                    tb.Batch.RoundCourse.RoundId,
                    tb.TraineeId,
                    Withdrawn = tb.TraineeWithdrawls.Any(w => !w.Deleted),
                    Placed = tb.TraineePlacements.Any(p => !p.Deleted && p.Placed),
                    NotPlaced = tb.TraineePlacements.Any(p => !p.Deleted && !p.Placed),
                    AppointmentLetter = tb.TraineePlacements.Any(p => !p.Deleted && p.AppLetterRec)
                })
                .ToList();

            // Each round rescans the whole enrolment list, so the work grows with rounds times
            // enrolments.
            return roundIds.Select(roundId =>
            {
                var roundEnrolments = enrolments.Where(e => e.RoundId == roundId).ToList();
                // Any undeleted withdrawal counts here, including the Trace cause that
                // YetToPlacement ignores. Trace: a trainee with two enrolments in round 2, one
                // withdrawn, gives Assigned 1, Withdrawn 1 and Completed 0.
                var withdrawn = roundEnrolments.Where(e => e.Withdrawn).Select(e => e.TraineeId).Distinct().ToList();
                // A trainee with one placed and one unplaced placement counts in both Placed and
                // Not Placed. These two counts therefore need not add up to Assigned or Completed.
                return new PlacementSummary
                {
                    RoundId = roundId,
                    BatchCount = batchRoundIds.Count(id => id == roundId),
                    AssignedTraineeCount = roundEnrolments.Select(e => e.TraineeId).Distinct().Count(),
                    WithdrawnTraineeCount = withdrawn.Count,
                    CompletedTraineeCount = roundEnrolments.Select(e => e.TraineeId).Distinct().Count(id => !withdrawn.Contains(id)),
                    PlacedTraineeCount = roundEnrolments.Where(e => e.Placed).Select(e => e.TraineeId).Distinct().Count(),
                    NotPlacedTraineeCount = roundEnrolments.Where(e => e.NotPlaced).Select(e => e.TraineeId).Distinct().Count(),
                    AppointmentLatterCount = roundEnrolments.Where(e => e.AppointmentLetter).Select(e => e.TraineeId).Distinct().Count()
                };
            }).ToList();
        }

        #region Organization Service Implementation



        public IQueryable<Organization> GetAllOrganization()
        {
            return _organizationRepository.GetAll();
        }

        /// <summary>
        /// Whatever the repository's Search returns is materialised here, so the predicate runs
        /// when this method is called.
        /// </summary>
        public List<Organization> SearchOrganization(Expression<Func<Organization, bool>> predicate)
        {
            return _organizationRepository.Search(predicate)
                .ToList();
        }

        #endregion

        #region OrganizationPlacement Service Implementation

        public OrganizationPlacement GetByIdPlacement(int id)
        {
            // Id zero returns null without a query, matching the other GetById methods.
            if (id == 0) return null;
            return _organizationPlacementRepository.GetById(id);
        }

        public void InsertPlacement(OrganizationPlacement model)
        {
            if (model == null)
                throw new ArgumentNullException("OrganizationPlacement");

            _organizationPlacementRepository.Insert(model);
        }

        public void UpdatePlacement(OrganizationPlacement model)
        {
            if (model == null)
                throw new ArgumentNullException("OrganizationPlacement");
            _organizationPlacementRepository.Update(model);
        }

        public void DeletePlacement(OrganizationPlacement model)
        {
            if (model == null)
                throw new ArgumentNullException("OrganizationPlacement");
            _organizationPlacementRepository.Delete(model);
        }

        public IQueryable<OrganizationPlacement> GetAllOrganizationPlacement()
        {
            return _organizationPlacementRepository.GetAll();
        }

        public List<OrganizationPlacement> SearchOrganizationPlacement(Expression<Func<OrganizationPlacement, bool>> predicate)
        {
            return _organizationPlacementRepository.Search(predicate).ToList();
        }

        /// <summary>
        /// A pageSize of 0 becomes 50. The sort by company name gives PagedList the defined order
        /// that EF needs before skipping rows. Example: pageNo 3, pageSize 0 returns rows 101 to
        /// 150. With no predicate the whole table is paged, deleted rows included.
        /// </summary>
        public IPagedList<OrganizationPlacement> SearchOrganizationPlacement(int pageNo, int pageSize, Expression<Func<OrganizationPlacement, bool>> predicate = null)
        {
            pageSize = pageSize == 0 ? 50 : pageSize;
            return new PagedList<OrganizationPlacement>(
                (predicate != null ? _organizationPlacementRepository.Search(predicate) : _organizationPlacementRepository.Table)
                .OrderBy(x => x.CompanyName), pageNo, pageSize);
        }

        /// <summary>
        /// The filters combine with AND. ActivityAfter takes precedence over NoActivityAfter when
        /// both are given, and Status 0 means any row, 1 only undeleted rows, and any other value
        /// only deleted ones.
        /// </summary>
        public IPagedList<OrganizationPlacement> SearchOrganizationPlacement(int pageNo, int pageSize, string searchKeyword, DateTime? NoActivityAfter, DateTime? ActivityAfter, int Status = 0, int? CompanyTypeId = default(int?), bool emailRequired = false, bool contactPersonRequired = false)
        {
            var org = _organizationPlacementRepository.Table;
            // Zero is replaced with the same default page size of 50 as the overload above.
            pageSize = pageSize == 0 ? 50 : pageSize;

            if (!String.IsNullOrEmpty(searchKeyword))
            {
                // Contains becomes a SQL LIKE with the keyword inside wildcards, so case handling
                // follows the column collation. A null column simply fails its own test while the
                // other columns can still match.
                org = org.Where(x => 
                    x.CompanyName.Contains(searchKeyword) 
                    || x.Email.Contains(searchKeyword) 
                    || x.MobileNo.Contains(searchKeyword) 
                    || x.OfficePhone.Contains(searchKeyword)
                    || x.Area.Contains(searchKeyword));

            }
            if (ActivityAfter.HasValue)
            {
                // Activity means a trainee placement at this organization created strictly after
                // the date. A placement created at exactly that instant does not count.
                org = org.Where(x => x.TraineePlacements.Where(y => y.CreateDate > ActivityAfter.Value).Any());
            }
            else if (NoActivityAfter.HasValue)
            {
                // Organizations with no placements at all pass this filter, as do those whose
                // placements were all created on or before the date.
                org = org.Where(x => !x.TraineePlacements.Where(y => y.CreateDate > NoActivityAfter.Value).Any());
            }
            if (Status != 0)
            {
                if (Status == 1)
                {
                    org = org.Where(x => !x.Deleted);
                }
                else
                {
                    org = org.Where(x => x.Deleted);
                }
            }
            // A zero or negative type id is treated as no filter.
            if (CompanyTypeId.HasValue && CompanyTypeId.Value>0)
            {
                org = org.Where(x => x.CompanyTypeId == CompanyTypeId);
            }
            // PatIndex returns 0 when there is no match and a positive position when there is one,
            // so this branch keeps rows where Email or OptionalEmail has no character outside the
            // pattern's set.
            if (emailRequired)
            {
                string emailPattern = "%[^a-z,0-9,@,.,_,\\-]%";
                // One passing address is enough. PATINDEX returns NULL for a NULL column, so a
                // null Email or OptionalEmail fails its own side while the other side can still
                // pass.
                org = org.Where(x => SqlFunctions.PatIndex(emailPattern, x.Email) == 0 || SqlFunctions.PatIndex(emailPattern, x.OptionalEmail) == 0);
            }
            if (contactPersonRequired)
            {
                // Only null is excluded; an empty contact person string still passes.
                org = org.Where(x => x.ContactPerson != null);
            }

            // The order is applied last so that it sits over every filter and gives PagedList a
            // stable sequence to page.
            org = org.OrderBy(x => x.CompanyName);

            return new PagedList<OrganizationPlacement>(org, pageNo, pageSize);
        }

        private static bool ValidEmail(string email)
        {
            if (email == "") return false; // string is not valid email
            var emailPattern = "^[\\w-\\.]+@([\\w-]+\\.)+[\\w-]{2,6}$";
            Regex regex = new Regex(emailPattern);
            return regex.IsMatch(email);
        }

        #endregion

        #region TraineeCommunicated Service Implementation

        /// <summary>
        /// With include false the bare table comes back. ContinuedTrainees uses this form because
        /// it only needs ids and navigation tests that run in SQL.
        /// </summary>
        public IQueryable<TraineeCommunicated> TraineeCommunicatedGetAll(bool include = true)
        {
            if (include)
                return _traineeCommunicatedRepository.Table
                    .Include(x => x.Trainee)
                    .Include(x => x.Trainee.PersonalDetail)
                    .Include(x => x.TraineeTraceCategory);
            else
                return _traineeCommunicatedRepository.Table;
        }

        public TraineeCommunicated TraineeCommunicatedGetById(int id)
        {
            if (id == 0) return null;
            return _traineeCommunicatedRepository.GetById(id);
        }

        public void TraineeCommunicatedInsert(TraineeCommunicated model)
        {
            if (model == null)
                throw new ArgumentNullException("TraineeCommunicated");

            _traineeCommunicatedRepository.Insert(model);
        }

        public void TraineeCommunicatedUpdate(TraineeCommunicated model)
        {
            if (model == null)
                throw new ArgumentNullException("TraineeCommunicated");

            _traineeCommunicatedRepository.Update(model);
        }

        public void TraineeCommunicatedDelete(TraineeCommunicated model)
        {
            if (model == null)
                throw new ArgumentNullException("TraineeCommunicated");

            _traineeCommunicatedRepository.Delete(model);
        }

        /// <summary>
        /// The include flag works as in TraineeCommunicatedGetAll, but this variant also loads the
        /// trainee's enrolments. The list is materialised, so the predicate runs immediately.
        /// </summary>
        public List<TraineeCommunicated> TraineeCommunicatedSearch(Expression<Func<TraineeCommunicated, bool>> predicate, bool include = true)
        {
            // EF6 cannot filter an Include, so all of the trainee's enrolments come, not only the current one.
            if (include)
                return _traineeCommunicatedRepository.Table
                        .Include(x=>x.Trainee)
                        .Include(x => x.Trainee.PersonalDetail)
                        .Include(x => x.Trainee.TraineeBatches)
                        .Include(x => x.TraineeTraceCategory)
                        .Where(predicate)
                        .ToList();
            else
                return _traineeCommunicatedRepository.Table
                    .Where(predicate)
                    .ToList();
        }

        #endregion

        #region OrganizationVisit Service Implementation

        public IQueryable<OrganizationVisit> OrganizationVisitGetAll()
        {
            return _organizationVisitRepository.GetAll();
        }

        public OrganizationVisit OrganizationVisitGetById(int id)
        {
            if (id == 0) return null;
            return _organizationVisitRepository.GetById(id);
        }

        public void OrganizationVisitInsert(OrganizationVisit model)
        {
            if (model == null)
                throw new ArgumentNullException("OrganizationVisit");

            _organizationVisitRepository.Insert(model);
        }

        public void OrganizationVisitUpdate(OrganizationVisit model)
        {
            if (model == null)
                throw new ArgumentNullException("OrganizationVisit");

            _organizationVisitRepository.Update(model);
        }

        public void OrganizationVisitDelete(OrganizationVisit model)
        {
            if (model == null)
                throw new ArgumentNullException("OrganizationVisit");

            _organizationVisitRepository.Delete(model);
        }

        /// <summary>
        /// Each visit comes with its organization loaded. No Deleted filter is added, so the
        /// predicate decides which visits are kept.
        /// </summary>
        public List<OrganizationVisit> OrganizationVisitSearch(Expression<Func<OrganizationVisit, bool>> predicate)
        {
            return _organizationVisitRepository.Table
                .Include(x => x.Organization)
                .Where(predicate)
                .ToList();
        }

        /// <summary>
        /// Loads each feedback row with its category and visit. Deleted rows are not filtered out.
        /// </summary>
        public IQueryable<OrganizationVisitFeedback> OrganizationVisitFeedbackGetAll()
        {

            return _organizationVisitFeedbackRepository.Table
                    .Include(x => x.OrganizationFeedbackCategory)
                    .Include(x => x.OrganizationVisit);
        }

        /// <summary>
        /// Every feedback row of the visit is removed through one repository Delete call per row.
        /// Id 0 or an unknown visit yields an empty list, so nothing happens.
        /// </summary>
        public void OrganizationVisitFeedbackDeleteByVisitId(int id)
        {
            // ToList reads all rows out first, so the deletes below do not alter a query that is
            // still being enumerated.
            var deleteList = _organizationVisitFeedbackRepository.Table.Where(x => x.OrganizationVisitId == id).ToList();

            foreach (var item in deleteList)
            {
                _organizationVisitFeedbackRepository.Delete(item);
            }
        }
        #endregion

        #region TraineeTraceCategory Service Implementation

        public IQueryable<TraineeTraceCategory> TraineeTraceCategoryGetAll()
        {
            return _traineeTraceCategoryRepository.GetAll();
        }

        public TraineeTraceCategory TraineeTraceCategoryGetById(int id)
        {
            if (id == 0) return null;
            return _traineeTraceCategoryRepository.GetById(id);
        }

        public void TraineeTraceCategoryInsert(TraineeTraceCategory model)
        {
            if (model == null)
                throw new ArgumentNullException("TraineeTraceCategory");

            _traineeTraceCategoryRepository.Insert(model);
        }

        public void TraineeTraceCategoryUpdate(TraineeTraceCategory model)
        {
            if (model == null)
                throw new ArgumentNullException("TraineeTraceCategory");

            _traineeTraceCategoryRepository.Update(model);
        }

        public void TraineeTraceCategoryDelete(TraineeTraceCategory model)
        {
            if (model == null)
                throw new ArgumentNullException("TraineeTraceCategory");

            _traineeTraceCategoryRepository.Update(model);
        }

        public List<TraineeTraceCategory> TraineeTraceCategorySearch(Expression<Func<TraineeTraceCategory, bool>> predicate)
        {
            // Runs the predicate in SQL and materialises the result; deleted categories stay
            // unless the predicate excludes them.
            return _traineeTraceCategoryRepository.Table
                .Where(predicate)
                .ToList();
        }

        #endregion

        public List<Trainee> ContinuedTrainees(int batchId)
        {
            // A trainee is excluded when they have any communication record and a current
            // enrolment in this batch. Example: a trainee with a record whose batch-12 enrolment
            // is not current is not excluded. The inner ToList runs the filter in the database
            // before the ids are taken in memory.
            var traceTrainees = new HashSet<int>(
                TraineeCommunicatedGetAll(false).Where(x => x.Trainee.TraineeBatches.Any(y => y.BatchId == batchId && y.CurrentBatch)).ToList().Select(x => x.TraineeId).ToList());
            
            // Withdrawals for the Trace cause are ignored, as in YetToPlacement; any other
            // undeleted withdrawal in this batch excludes the trainee.
            var withdrawnTrainees = new HashSet<int>(_traineeWithdrawlRepository.Table.Where(x => x.TraineeBatch.BatchId == batchId && !x.Deleted && x.WithDrawlCause != (int)WithDrawnCauseEnum.Trace).ToList().Select(x => x.TraineeBatch.TraineeId).ToList());
            // Only placements flagged Placed, undeleted and made through an enrolment in this same
            // batch exclude a trainee. A placement from another batch does not, unlike in
            // YetToPlacement.
            var alreadyPlaced = new HashSet<int>(
            GetAll().Where( x =>x.Placed &&  x.TraineeBatch.BatchId == batchId && !x.Deleted).ToList().Select(x=>x.TraineeBatch.TraineeId).ToList() );

            // Each undeleted enrolment of the batch that clears all three id sets yields its
            // trainee, ordered by trainee number. Distinct compares enrolment rows, so it does not
            // merge a trainee enrolled twice. Example: trainee 5 in batch 12 with only a Trace
            // withdrawal, no record and no placement is returned.
            return _traineeBatchRepository.GetAll()
                .Where( b => !b.Deleted && b.BatchId==batchId
                    && !traceTrainees.Contains(b.TraineeId)
                    && !withdrawnTrainees.Contains(b.TraineeId)
                    && !alreadyPlaced.Contains(b.TraineeId))
                .Distinct()
                .OrderBy(b => b.Trainee.TraineeNo)
                .ToList()
                .Select(b => b.Trainee)
                .ToList();
        }

        public OrganizationPlacementType GetByIdOrganizationPlacementType(int id)
        {
            // Id zero returns null without a query.
            if (id == 0) return null;
            return _organizationPlacementTypeRepository.GetById(id);
        }

        public void InsertOrganizationPlacementType(OrganizationPlacementType model)
        {
            if (model == null)
                throw new ArgumentNullException("Organization Placement Type");

            _organizationPlacementTypeRepository.Insert(model);
        }

        public void UpdateOrganizationPlacementType(OrganizationPlacementType model)
        {
            if (model == null)
                throw new ArgumentNullException("Organization Placement Type");

            _organizationPlacementTypeRepository.Update(model);
        }

        public void DeleteOrganizationPlacementType(OrganizationPlacementType model)
        {
            if (model == null)
                throw new ArgumentNullException("Organization Placement Type");
            // Soft delete: the row stays in the table with the flag and a UTC time set, and Update
            // saves it. GetAllOrganizationPlacementType then hides it.
            model.Deleted = true;
            model.DeleteDate = DateTime.UtcNow;

            _organizationPlacementTypeRepository.Update(model);
        }

        public IQueryable<OrganizationPlacementType> GetAllOrganizationPlacementType()
        {
            // Only undeleted types come back. SearchOrganizationPlacementType below adds no such
            // filter, so its predicate decides whether deleted types appear.
            return _organizationPlacementTypeRepository.GetAll().Where(x => !x.Deleted);
        }

        public IQueryable<OrganizationPlacementType> SearchOrganizationPlacementType(Expression<Func<OrganizationPlacementType, bool>> predicate)
        {
            return _organizationPlacementTypeRepository.Search(predicate);
        }

        public IQueryable<OrganizationFeedbackCategory> OrganizationFeedbackCategoryGetAll()
        {
            // The bare table is returned, with no includes and no Deleted filter.
            return _organizationFeedbackCategoryRepository.Table;
        }

        public OrganizationFeedbackCategory OrganizationFeedbackCategoryGetById(int id)
        {
            // Id zero returns null without a query, like the other lookups.
            if (id == 0) return null;
            return _organizationFeedbackCategoryRepository.GetById(id);
        }

        public void OrganizationFeedbackCategoryInsert(OrganizationFeedbackCategory model)
        {
            if (model == null)
                throw new ArgumentNullException("OrganizationFeedbackCategory");

            _organizationFeedbackCategoryRepository.Insert(model);
        }

        public void OrganizationFeedbackCategoryUpdate(OrganizationFeedbackCategory model)
        {
            if (model == null)
                throw new ArgumentNullException("OrganizationFeedbackCategory");

            _organizationFeedbackCategoryRepository.Update(model);
        }
    }
}

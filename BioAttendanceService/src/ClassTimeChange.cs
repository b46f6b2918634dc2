/*
 * Keeps per-batch class time assignments, review classes and class schedule rows, all through
 * repositories built on one data context that the instance creates. Every date stored or compared
 * is first converted to Bangladesh Standard Time and cut to its date part, so existence checks
 * match on batch and calendar day only. The add and insert methods for time assignments and review
 * classes do no duplicate check of their own; the matching IsExist methods do it as a separate
 * call. CourseClassSchedule lists a batch's remaining course schedule entries with any recorded
 * class date, and SaveNewClassSchedule records today's class for a batch, reporting the outcome as
 * a message string instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BioAttendanceService.DataContractClass;
using BRARERIX.Entity;
using BRARERIX.Entity.ApplicationSetup;
using BRARERIX.Entity.Participant;
using BRARERIX.Entity.RoundReference;
using BRARERIX.Entity.Schedule;
using BRARERIX.Entity.Transaction.Attendance;

namespace BioAttendanceService
{
    /// <summary>
    /// Instances are not shared between threads by anything shown here, and each one opens its own
    /// context through the field initializer below.
    /// </summary>
    public class ClassTimeChange : IClassTimeChange
    {
        IRepository<DailyAttendance> dailyAttendanceRepository;
        IRepository<Trainee> traineeRepository;
        IRepository<RawAttendance> rawAttendanceRepository;
        IRepository<ClassTimeAssign> classTimeAssignRepository;
        IRepository<TrainingServiceProvider> trainingServiceProviderRepository;
        IRepository<Batch> batchRepository;
        IRepository<AttendanceBatchSetup> attendanceBatchSetupRepository;
        IRepository<TspBioReader> tspBioReaderRepository;
        IRepository<ReviewClass> reviewClassRepository;
        IRepository<CourseSchedule> courseScheduleRepository;
        IRepository<ClassSchedule> classScheduleRepository;
        IRepository<BatchFaculty> batchFacultyRepository;
        /// <summary>
        /// Every repository below wraps this same context, so the proxy switch flipped in GetAll
        /// and GetById applies to all of them while it is off.
        /// </summary>
        private BRARERIX.Data.DataContext _context = new BRARERIX.Data.DataContext();

        public ClassTimeChange()
        {
            dailyAttendanceRepository = new BRARERIX.Data.RepositoryService<DailyAttendance>(_context);
            traineeRepository = new BRARERIX.Data.RepositoryService<Trainee>(_context);
            rawAttendanceRepository = new BRARERIX.Data.RepositoryService<RawAttendance>(_context);
            classTimeAssignRepository = new BRARERIX.Data.RepositoryService<ClassTimeAssign>(_context);
            trainingServiceProviderRepository = new BRARERIX.Data.RepositoryService<TrainingServiceProvider>(_context);
            batchRepository = new BRARERIX.Data.RepositoryService<Batch>(_context);
            attendanceBatchSetupRepository = new BRARERIX.Data.RepositoryService<AttendanceBatchSetup>(_context);
            tspBioReaderRepository = new BRARERIX.Data.RepositoryService<TspBioReader>(_context);
            reviewClassRepository = new BRARERIX.Data.RepositoryService<ReviewClass>(_context);
            courseScheduleRepository = new BRARERIX.Data.RepositoryService<CourseSchedule>(_context);
            classScheduleRepository = new BRARERIX.Data.RepositoryService<ClassSchedule>(_context);
            batchFacultyRepository = new BRARERIX.Data.RepositoryService<BatchFaculty>(_context);
        }

        /// <summary>
        /// True when at least one faculty row for the batch and module has Recommendation set, and
        /// its CvApproved is either null or true; a null CvApproved counts as not rejected.
        /// </summary>
        private bool isModuleFacultyRecommended(int moduleId, int batchId)
        {
            return batchFacultyRepository.Search(x => x.BatchId == batchId && x.ModuleId == moduleId
                && (!x.CvApproved.HasValue || x.CvApproved.Value != false)
                && x.Recommendation.Value).Any();
        }
        

        #region Class Time Change Method
        /// <summary>
        /// Stores only the date part of the converted ClassDate, so the time of day in the model is
        /// dropped; the start and end times are copied as given.
        /// </summary>
        public void AddClassTimeAssing(ClassTimeAssignDatacontract model)
        {
            if (model == null)
                throw new ArgumentNullException("Class Time Assing");

            DateTime classDate = model.ClassDate;
            // This is the Windows time zone id; FindSystemTimeZoneById throws
            // TimeZoneNotFoundException when the host does not know it.
            TimeZoneInfo tzi = TimeZoneInfo.FindSystemTimeZoneById("Bangladesh Standard Time");
            // ConvertTime reads the source zone from the value's Kind, so a UTC value of 20:00
            // becomes 02:00 the next day at UTC+6 and the stored ClassDate moves forward one day.
            DateTime convertedTime = TimeZoneInfo.ConvertTime(classDate, tzi);

            var timeAssing = new ClassTimeAssign
            {
                BatchId = model.BatchId,
                Approved = model.Approved,
                ClassDate = convertedTime.Date,
                ClassEndTime = model.ClassEndTime,
                ClassStartTime = model.ClassStartTime,
                Deleted = false
            };
            classTimeAssignRepository.Insert(timeAssing);

        }
        /// <summary>
        /// Builds the same converted date as AddClassTimeAssing so the two agree, then matches on
        /// BatchId and that date only; Approved, times and the Deleted flag play no part, so
        /// soft-deleted rows still count.
        /// </summary>
        public bool IsExistClassTimeAssing(ClassTimeAssignDatacontract model)
        {
            if (model == null)
                throw new ArgumentNullException("Class Time Assing");

            var timeAssing = new ClassTimeAssign
            {
                BatchId = model.BatchId,
                Approved = model.Approved,
                ClassDate = TimeZoneInfo.ConvertTime(model.ClassDate, TimeZoneInfo.FindSystemTimeZoneById("Bangladesh Standard Time")).Date,
                ClassEndTime = model.ClassEndTime,
                ClassStartTime = model.ClassStartTime,
                Deleted = false
            };

            if (classTimeAssignRepository.Search(x =>
                x.BatchId == timeAssing.BatchId && x.ClassDate == timeAssing.ClassDate).Any())
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Approved and Deleted keep their stored values; only batch, date and times are
        /// overwritten, with the date converted the same way as on insert.
        /// </summary>
        public void UpdateClassTimeAssing(ClassTimeAssignDatacontract model)
        {
            if (model == null)
                throw new ArgumentNullException("Class Time Assing");
            var timechange = classTimeAssignRepository.GetById(model.Id);
            timechange.BatchId = model.BatchId;
            timechange.ClassDate = TimeZoneInfo.ConvertTime(model.ClassDate, TimeZoneInfo.FindSystemTimeZoneById("Bangladesh Standard Time")).Date;
            timechange.ClassEndTime = model.ClassEndTime;
            timechange.ClassStartTime = model.ClassStartTime;
            classTimeAssignRepository.Update(timechange);
        }
        /// <summary>
        /// Takes the entity itself, not a data contract, and hands it straight to the repository.
        /// </summary>
        public void DeleteClassTimeAssing(ClassTimeAssign model)
        {
            if (model == null)
                throw new ArgumentNullException("Class Time Assing");

            classTimeAssignRepository.Delete(model);
        }
        /// <summary>
        /// Open batches are those with no BatchEndDate, across every provider; only Id and BatchNo
        /// are filled, the other contract fields keep their defaults.
        /// </summary>
        public List<BatchDataContract> GetAllTspBatches()
        {
            List<BatchDataContract> batches = batchRepository.Table.Where(x => !x.BatchEndDate.HasValue)
                         .Select(x => new BatchDataContract
                         {
                             Id = x.Id,
                             BatchNo = x.BatchNo,
                         }).ToList();
            return batches;
        }
        public List<BatchDataContract> GetTspBatches(string readerId)
        {
            // The cast to int? makes an unknown reader id give null rather than 0 from
            // FirstOrDefault.
            var tspId = tspBioReaderRepository.GetAll().Where(x => x.ReaderId == readerId).Select(x => (int?)x.TspId).FirstOrDefault();

            List<BatchDataContract> batches = batchRepository.Table.Where(x => x.TrainingServiceProviderId == tspId && !x.BatchEndDate.HasValue)
                        .Select(x => new BatchDataContract
                        {
                            Id = x.Id,
                            BatchNo = x.BatchNo,
                        }).ToList();
            return batches;
        }

        public List<ClassTimeAssign> GetAll()
        {
            // With proxy creation off the returned entities are plain types, not Entity Framework
            // dynamic proxies; it is turned back on afterwards because the context is shared by
            // every repository.
            _context.Configuration.ProxyCreationEnabled = false;
            var rows = classTimeAssignRepository.GetAll().ToList();
            _context.Configuration.ProxyCreationEnabled = true;
            return rows;

        }
        /// <summary>
        /// Same proxy switch as GetAll, applied to one row looked up by key.
        /// </summary>
        public ClassTimeAssign GetById(object id)
        {
            _context.Configuration.ProxyCreationEnabled = false;
            var row = classTimeAssignRepository.GetById(id);
            _context.Configuration.ProxyCreationEnabled = true;
            return row;
        }

        #endregion

        #region Review Class

        /// <summary>
        /// The class date is always today in Bangladesh time, taken from the clock rather than the
        /// model; the model gives only batch, deleted flag, note and exam type.
        /// </summary>
        public void InsertReviewClass(ReviewClassDataContract model)
        {
            // UtcNow has Kind Utc, so ConvertTime shifts it from UTC into the target zone.
            DateTime utcNow = DateTime.UtcNow;
            TimeZoneInfo tzi = TimeZoneInfo.FindSystemTimeZoneById("Bangladesh Standard Time");
            var convertedTime = TimeZoneInfo.ConvertTime(utcNow, tzi);

            var reviewClass = new ReviewClass
            {
                BatchId = model.BatchId,
                ClassDate = convertedTime.Date,
                Deleted = model.Deleted,
                Note = model.Note,
                ExamType = model.ExamType
            };
            reviewClassRepository.Insert(reviewClass);
        }

        /// <summary>
        /// Answers whether the batch already has a review class dated today in Bangladesh time; the
        /// model's fields other than BatchId are ignored and deleted rows still count.
        /// </summary>
        public bool IsExistReviewClass(ReviewClassDataContract model)
        {
            DateTime utcNow = DateTime.UtcNow;
            TimeZoneInfo tzi = TimeZoneInfo.FindSystemTimeZoneById("Bangladesh Standard Time");
            var convertedTime = TimeZoneInfo.ConvertTime(utcNow, tzi);
            var date = convertedTime.Date;

            if (reviewClassRepository.Search(x =>
                x.BatchId == model.BatchId && x.ClassDate == date).Any())
            {
                return true;
            }

            return false;
        }

        #endregion

        #region Class Schedule
        /// <summary>
        /// Returns the round course's schedule entries for the batch in Id order, after the ones
        /// its ClassStartingNo places before it, keeping only entries whose module has a
        /// recommended faculty for the batch.
        /// </summary>
        public List<CourseClassScheduleDataContract> CourseClassSchedule(int batchId)
        {
            var batch = batchRepository.GetById(batchId);
            var actualDay = batch.ClassStartingNo;
            // ClassStartingNo counts from 1, so it becomes a skip count: 5 skips the first 4
            // entries, while 1 and 0 skip none.
            actualDay = actualDay > 0 ? (actualDay - 1) : actualDay;
            // ToList runs the query before Skip and the mapping, so skipping happens in memory and
            // isModuleFacultyRecommended, which a query provider cannot translate, runs once per
            // remaining entry as its own query.
            List<CourseClassScheduleDataContract> result = courseScheduleRepository.Table.Where(cs => cs.RoundCourseId == batch.RoundCourseId)
                .OrderBy(cs => cs.Id)
                .Select(x => new { x, module = x.Module, classSchedules = x.ClassSchedules.Where(y => y.BatchId == batchId) })
                .ToList()
                .Skip(actualDay)
                .Select(cs =>
               {

                   // Both date fields hold the first matching class schedule's TSP date as
                   // dd/MM/yyyy or an empty string, and ClassScheduleId stays 0 when the batch has
                   // no class schedule for the entry.
                   return new CourseClassScheduleDataContract
                   {
                       Id = cs.x.Id,
                       ModuleName = cs.module.ModuleName,
                       CompetencyUnit = cs.x.CompetencyUnit,
                       CourseScheduleDate = cs.x.ScheduleDate,
                       AcutalDateByTsp = cs.classSchedules.Any() && cs.classSchedules.FirstOrDefault().AcutalDateByTsp.HasValue ? cs.classSchedules.FirstOrDefault().AcutalDateByTsp.Value.ToString(BrarerixApplication.DateFromatInfo.ShortDatePattern) : "",
                       ActualDate = cs.classSchedules.Any() ? (cs.classSchedules.FirstOrDefault().AcutalDateByTsp.HasValue ? cs.classSchedules.FirstOrDefault().AcutalDateByTsp.Value.ToString(BrarerixApplication.DateFromatInfo.ShortDatePattern) : "") : "",
                       ClassScheduleId = cs.classSchedules.Any() ? cs.classSchedules.FirstOrDefault().Id : 0,
                       ClassDate = null,
                       FacultyApproved = isModuleFacultyRecommended(cs.x.ModuleId, batchId)
                   };
               })
               .Where(x => x.FacultyApproved)
               .ToList();
            return result;
        }

        /// <summary>
        /// Steps run in order: find the batch's current shift, refuse a second class on the same
        /// Bangladesh day, then store the row; any exception, including one from a missing batch,
        /// comes back as a message string.
        /// </summary>
        public string SaveNewClassSchedule(ClassScheduleDataContract model)
        {
            try
            {
                // DateTime.Now has Kind Local, so ConvertTime shifts from the server's zone into
                // Bangladesh time.
                DateTime now = DateTime.Now;
                var batch = batchRepository.GetById(model.BatchId);
                // When more than one row is marked IsCurrentShift, FirstOrDefault takes whichever
                // the query returns first.
                var currentShift = attendanceBatchSetupRepository.GetAll().Where(x => x.BatchId == model.BatchId && x.IsCurrentShift).FirstOrDefault();

                if (currentShift == null)
                {
                    return "Batch attendance setup not found.";
                }

                TimeZoneInfo tzi = TimeZoneInfo.FindSystemTimeZoneById("Bangladesh Standard Time");
                DateTime convertedTime = TimeZoneInfo.ConvertTime(now, tzi);

                // Allows one class schedule per batch per Bangladesh day whatever CourseScheduleId
                // is given.
                if (IsClassScheduleExist(model.BatchId, convertedTime))
                {
                    return "Already exist";
                }

                // Online batches are paid at the round course's online rate, others at its normal
                // rate.
                var hourlyRate = (batch.IsOnlineClass) ? batch.RoundCourse.OnlineHourlyRate : batch.RoundCourse.HourlyRate;

                // The TSP date is today's converted date; the date fields on the model are not
                // read.
                var classSchedule = new ClassSchedule
                {
                    CourseScheduleId = model.CourseScheduleId,
                    AcutalDateByTsp = convertedTime.Date,
                    BatchId = model.BatchId,
                    AttendanceBatchSetupId = currentShift.Id,
                    HourlyRate = hourlyRate,
                    Deleted = false
                };

                classScheduleRepository.Insert(classSchedule);
                return "Successfully Saved";
            }
            catch (Exception ex)
            {
                return string.Format("Error Description: \n {0}", ex.Message);
            }
        }

        /// <summary>
        /// Compares year, month and day separately so the stored time of day does not matter; rows
        /// marked Deleted are skipped.
        /// </summary>
        private bool IsClassScheduleExist(int batchId, DateTime ActualDate )
        {
            if (classScheduleRepository.Search(x => 
                x.BatchId == batchId 
                && x.AcutalDateByTsp.Value.Year==ActualDate.Date.Year 
                && x.AcutalDateByTsp.Value.Month == ActualDate.Date.Month 
                && x.AcutalDateByTsp.Value.Day == ActualDate.Date.Day
                && x.Deleted==false).Any())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// True only when the course schedule's planned date is strictly later than actualDate; an
        /// equal date gives false.
        /// </summary>
        private bool IsScheduleDateAdvance(int courseScheduleId, DateTime actualDate)
        {
            var schedule = courseScheduleRepository.GetById(courseScheduleId);

            if (schedule.ScheduleDate > actualDate)
            {
                return true;
            }
            return false;
        }
        #endregion
        
    }
}

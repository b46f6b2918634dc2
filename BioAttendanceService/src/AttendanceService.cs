/*
 * Serves round, batch, trainee and attendance data to callers of the service contract. Each public
 * list method first checks the user name and password with ASP.NET Membership and returns an empty
 * list when that check fails. Every repository is built in the constructor over the one
 * DataContext owned by the instance. Results are projected into data-contract objects inside the
 * queries. Trainee numbers arrive as integers and are turned into strings before being compared
 * with stored numbers, and a reader id limits a match to batches whose training service provider
 * has that bio reader.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using BRARERIX.Data;
using BRARERIX.Entity;
using BRARERIX.Entity.ApplicationSetup;
using BRARERIX.Entity.Transaction;
using BioAttendanceService.DataContractClass;
using BRARERIX.Entity.Participant;
using System.Linq;
using System.ServiceModel.Description;
using BRARERIX.Entity.RoundReference;
using BRARERIX.Entity.Transaction.Attendance;

namespace BioAttendanceService
{
    public class AttendanceService : IAttendanceService
    {
        IRepository<Round> _roundRepository;
        IRepository<Trainee> _traineeRepository;
        IRepository<TraineeBatch> _traineeBatchRepository;
        IRepository<Batch> _batchRepository;
        IRepository<RawAttendance> rawAttendanceRepository;
        IRepository<AttendanceBatchSetup> _attendanceBatchSetupRepository;
        IRepository<AttendanceSetup> _attendanceSetupRepository;
        IRepository<TraineeTransfer> _traineeTransferRepository;
        IRepository<BatchFaculty> _batchFacultyRepository;
        IRepository<DailyAttendance> _dailyAttendanceRepository;
        /// <summary>
        /// One context is passed to every repository below, so all of them work through this same
        /// context.
        /// </summary>
        private DataContext _context = new DataContext();

        public AttendanceService()
        {
            _roundRepository = new RepositoryService<Round>(_context);
            _traineeRepository = new RepositoryService<Trainee>(_context);
            rawAttendanceRepository = new RepositoryService<RawAttendance>(_context);
            _batchRepository = new RepositoryService<Batch>(_context);
            _traineeBatchRepository = new RepositoryService<TraineeBatch>(_context);
            _attendanceBatchSetupRepository = new RepositoryService<AttendanceBatchSetup>(_context);
            _attendanceSetupRepository = new RepositoryService<AttendanceSetup>(_context);
            _traineeTransferRepository = new RepositoryService<TraineeTransfer>(_context);
            _batchFacultyRepository = new RepositoryService<BatchFaculty>(_context);
            _dailyAttendanceRepository = new RepositoryService<DailyAttendance>(_context);
        }
		/// <summary>
		/// Four-digit numbers are looked up as faculty of a batch with no end date, and other
		/// numbers as trainee enrolments. Either way, the batch's provider must own a bio reader
		/// with ReaderId. It returns a BatchFaculty Id or a TraineeBatch Id, which come from
		/// different tables, or 0 when nothing matches. Example: 1234 becomes "1234", which has
		/// length 4, so the faculty branch runs; 20145 takes the trainee branch.
		/// </summary>
		private int FindTraineeByNo(int traineeNo,string ReaderId)
        {
            // find in teinee
            // find in teiner transfer
            // find in batch faculty
            string stringTraineeNo = traineeNo.ToString();
            if (stringTraineeNo.Length == 4)
            {
                // batch faculty
                var batchFaculty = _batchFacultyRepository.Table.Where(x => !x.Batch.BatchEndDate.HasValue && x.Batch.TrainingServiceProvider.TspBioReaders.Where(y => y.ReaderId == ReaderId).Any() && x.Faculty.TraineeNo == stringTraineeNo).FirstOrDefault();
                if (batchFaculty != null)
                {
                    return batchFaculty.Id;
                }
            }
            else
            {
                // Unlike TraineeReaderValid, there is no CurrentBatch condition here, so an
                // enrolment in any batch of that provider can match.
                var traineeBatch = _traineeBatchRepository.Table.Where(x => x.Trainee.TraineeNo == stringTraineeNo && x.Batch.TrainingServiceProvider.TspBioReaders.Where(y => y.ReaderId == ReaderId).Any()).FirstOrDefault();
                if (traineeBatch != null)
                {
                    return traineeBatch.Id;
                }
               
            }
            return 0;
        }
		/// <summary>
		/// Returns true when the number, compared as its decimal string, belongs to an enrolment
		/// marked CurrentBatch whose provider has a bio reader with this ReaderId.
		/// </summary>
		public bool TraineeReaderValid(int traineeNo, string ReaderId)
        {

           
            string stringTraineeNo = traineeNo.ToString();
          
            if (_traineeBatchRepository.GetAll().Where(x => x.Trainee.TraineeNo == stringTraineeNo && x.CurrentBatch == true && x.Batch.TrainingServiceProvider.TspBioReaders.Where(y=>y.ReaderId == ReaderId).Count()>0).Any())
            {
                //Trainee Found
                return true;
            }
            return false;
        }
        /// <summary>
        /// Returns the fixed expiry message whatever the arguments. The catch turns any exception
        /// into a text reply, for example FindSystemTimeZoneById not finding the Bangladesh zone on
        /// the host.
        /// </summary>
        public string AttendanceEntry(string userName, string pwd, string accessKey, int traineeNo, string readerNo)
        {
            try
            {
                System.DateTime time = System.DateTime.UtcNow;
                TimeZoneInfo time_zone_info = TimeZoneInfo.FindSystemTimeZoneById("Bangladesh Standard Time");
                DateTime now = TimeZoneInfo.ConvertTime(time, time_zone_info);

                return string.Format("Date Expired: Please with Administrator, or check for update of new Version.");
            }
            catch (Exception ex)
            {
                return string.Format("Unable to Save Due to Following error. \n{0}", ex.Message);

            }


        }
        /// <summary>
        /// Lists every round, highest RoundNo first. Failed credentials also give an empty list,
        /// which looks the same to the caller as having no rounds.
        /// </summary>
        public List<RoundDataContact> GetRounds(string userName, string pwd, string accessKey)
        {
            if (!System.Web.Security.Membership.ValidateUser(userName, pwd))
            {
                return new List<RoundDataContact>();
            }
            var data = _roundRepository.GetAll().OrderByDescending(r => r.RoundNo).Select(x=>new RoundDataContact()
            {
                Id = x.Id,
                RoundNo = x.RoundNo,
                RoundStartDate = x.RoundStartDate,
                RoundCompleteDate = x.RoundCompleteDate,
                RoundComplete = x.RoundComplete});
            return data.ToList();
        }
        public List<BatchDataContact> GatBatchesSelect(string userName, string pwd, string accessKey, int roundId)
        {
            if (!System.Web.Security.Membership.ValidateUser(userName, pwd))
            {
                return new List<BatchDataContact>();
            }


            // Every row shares the filtered RoundId, so the descending RoundId order has no effect
            // and batches come out by BatchNo.
            var data = _batchRepository.Search(x => x.RoundCourse.RoundId == roundId).OrderByDescending(r => r.RoundCourse.RoundId).ThenBy(b=>b.BatchNo).Select(x => new BatchDataContact()
            {
                Id = x.Id,
                BatchNo = x.BatchNo
            });
            return data.ToList();

        }
        /// <summary>
        /// Uses the same filter and order as GatBatchesSelect but also returns the dates,
        /// ClassStartingNo and NumberOfTrainee, where GatBatchesSelect carries only Id and BatchNo.
        /// </summary>
        public List<BatchDataContact> GatBatches(string userName, string pwd, string accessKey, int roundId)
        {
            if (!System.Web.Security.Membership.ValidateUser(userName, pwd))
            {
                return new List<BatchDataContact>();
            }


            var data = _batchRepository.Search(x => x.RoundCourse.RoundId == roundId).OrderByDescending(r => r.RoundCourse.RoundId).ThenBy(b => b.BatchNo).Select(x => new BatchDataContact()
            {
                Id = x.Id,
                BatchNo = x.BatchNo,
                BatchStartDate = x.BatchStartDate,
                BatchEndDate = x.BatchEndDate,
                ClassStartingNo = x.ClassStartingNo,
                NumberOfTrainee = x.NumberOfTrainee
            });
            return data.ToList();

        }
        /// <summary>
        /// The trainees of a batch of the round, each with the status of its latest attendance
        /// (none yet: status 0).
        /// </summary>
        public List<DailyAttendanceDataContact> GetTraineesWithStatus(string userName, string pwd, string accessKey, int roundId, int batchId)
        {
            if (!System.Web.Security.Membership.ValidateUser(userName, pwd))
            {
                return new List<DailyAttendanceDataContact>();
            }
            // Keeps only non-deleted enrolments whose batch belongs to roundId. Ordering by
            // TraineeNo sorts the number strings as text, so "100" comes before "99".
            var traineeBatches = _traineeBatchRepository.Search(x => x.BatchId == batchId && x.Batch.RoundCourse.RoundId == roundId && !x.Deleted)
                .OrderBy(x => x.Trainee.TraineeNo)
                .Select(x => new TraineeBatchDataContact()
                {
                    Id = x.Id,
                    BatchId = x.BatchId,
                    TraineeId = x.TraineeId,
                    CurrentBatch = x.CurrentBatch,
                    Trainee = new TraineeDataContact() { Id = x.Trainee.Id, TraineeNo = x.Trainee.TraineeNo, Name = x.Trainee.Name }
                }).ToList();
            // ToList brings the batch's non-deleted attendance rows into memory, so grouping and
            // ToDictionary run there. The result holds one entry per TraineeBatchId: its row with
            // the highest ClassScheduleId. Example: rows for enrolment 7 with schedules 3 and 5
            // leave the schedule-5 row as its entry.
            var latest = _dailyAttendanceRepository.Search(x => x.TraineeBatch.BatchId == batchId && !x.Deleted)
                .ToList()
                .GroupBy(x => x.TraineeBatchId)
                .ToDictionary(g => g.Key, g => g.OrderByDescending(x => x.ClassScheduleId).First());
            return traineeBatches.Select(tb =>
            {
                DailyAttendance attendance;
                // An enrolment with no attendance row leaves attendance null, so schedule and
                // status become 0 and the other fields null.
                latest.TryGetValue(tb.Id, out attendance);
                return new DailyAttendanceDataContact()
                {
                    TraineeBatchId = tb.Id,
                    TraineeBatch = tb,
                    ClassScheduleId = attendance != null ? attendance.ClassScheduleId : 0,
                    BatchNo = attendance != null ? attendance.BatchNo : null,
                    AttendenceEntryTime = attendance != null ? attendance.AttendenceEntryTime : null,
                    AttendaceOutTime = attendance != null ? attendance.AttendaceOutTime : null,
                    AttendanceStatus = attendance != null ? attendance.AttendanceStatus : 0,
                    Remark = attendance != null ? attendance.Remark : null
                };
            }).ToList();
        }
        /// <summary>
        /// Get up to 500 trainees whose id is greater than lastTraineeId
        /// </summary>
        public List<TraineeDataContact> GetTrainees(string userName, string pwd, string accessKey, int lastTraineeId)
        {
            if (!System.Web.Security.Membership.ValidateUser(userName, pwd))
            {
                return new List<TraineeDataContact>();
            }
            // Keyset paging: callers pass the largest Id from the previous page, or 0 to start
            // when Ids are positive. A page shorter than 500 means the end was reached. Ordering
            // by Id before Take keeps pages stable. Example: lastTraineeId 1500 returns up to 500
            // trainees with Id above 1500.
            var alldata = _traineeRepository.Table.Where(x => x.Id > lastTraineeId).OrderBy(x => x.Id).Select(x => new TraineeDataContact()
            {
                Id = x.Id,
                Name = x.Name,
                TraineeNo = x.TraineeNo,
                Email = x.Email,
                PhoneNo = x.PholeNo,
                RetakeAvailable = x.RetakeAvailable,
                TraineeStatus = x.TraineeStatus,
                Gender = x.Gender
            }).Take(500);
            return alldata.ToList();
        }
    }

}

/*
 * Builds one day's attendance summary for the managers of a set of training service providers from
 * raw punch records. It loads the providers' non-deleted managers first, then fetches all their
 * punches for the day in one query and groups them per manager in memory. Each manager yields
 * exactly one row, whose entry, exit and worked time come from the earliest and latest punch.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using BRARERIX.Entity;
using BRARERIX.Entity.Transaction.Attendance;
using BRARERIX.Entity.Participant;

namespace BRARERIX.Service.Transaction.Attendance
{
    /// <summary>
    /// Holds the raw attendance, manager, trainee and provider repositories that centre manager
    /// attendance processing draws on.
    /// </summary>
    public class CenterManagerAttendanceService : ICenterManagerAttendanceService
    {

        private IRepository<RawAttendance> _rawAttendanceRepository;
        private IRepository<TspManager> _tspManagerRepository;
        private IRepository<Trainee> _traineeRepository;
        private IRepository<TrainingServiceProvider> _trainingServiceProviderRepository;
        
        /// <summary>
        /// All four repositories are injected and stored here; the constructor does not check them
        /// for null.
        /// </summary>
        public CenterManagerAttendanceService(
              IRepository<RawAttendance> rawAttendanceRepository
            , IRepository<TspManager> tspManagerRepository
            , IRepository<Trainee> traineeRepository
            , IRepository<TrainingServiceProvider> trainingServiceProviderRepository
            )
        {

            _rawAttendanceRepository = rawAttendanceRepository;
            _tspManagerRepository = tspManagerRepository;
            _traineeRepository = traineeRepository;
            _trainingServiceProviderRepository = trainingServiceProviderRepository;
        }

        /// <summary>
        /// One row per manager of the given providers for the day: in-time the first punch,
        /// out-time the last, worked time between them; a manager with no punch is absent.
        /// </summary>
        public List<CenterManagerAttendance> ViewRawAttendance(int[] tspIds, DateTime actualDate)
        {
            var fromDate = actualDate.Date;
            // The window is half-open, from midnight up to but not including the next midnight, so
            // any time of day in actualDate is ignored.
            var toDate = fromDate.AddDays(1);
            // This ordering, by provider and then SortOrder, is the order of the returned rows.
            var managers = _tspManagerRepository.Table
                                                .Include(x => x.Trainee)
                                                .Include(x => x.TrainingServiceProvider)
                                                .Where(x => !x.Deleted && tspIds.Contains(x.TrainingServiceProviderId))
                                                .OrderBy(x => x.TrainingServiceProviderId).ThenBy(x => x.SortOrder)
                                                .ToList();
            // Punches are matched on their TraineeId, so these manager ids must be the ids
            // managers punch under.
            var managerIds = managers.Select(x => x.ManagerId).ToList();
            // A single query covers every manager, rather than one query per manager.
            var punches = _rawAttendanceRepository.Table
                .Where(x => managerIds.Contains(x.TraineeId) && x.AttendanceDate >= fromDate && x.AttendanceDate < toDate)
                .ToList();

            List<CenterManagerAttendance> centerManagerAttendances = new List<CenterManagerAttendance>();
            foreach (var manager in managers)
            {
                // Two manager rows sharing a ManagerId would each receive the same punches.
                var own = punches.Where(x => x.TraineeId == manager.ManagerId).ToList();
                // A single punch gives equal entry and exit times, so the manager is present with
                // zero worked time.
                DateTime? inTime = own.Any() ? own.Min(x => x.AttendanceDate) : (DateTime?)null;
                DateTime? outTime = own.Any() ? own.Max(x => x.AttendanceDate) : (DateTime?)null;
                // outTime.Value cannot fail here because a set inTime means punches exist. With
                // punches at 09:15 and 17:40, worked is 8:25, giving TotalHour 8 and TotalMinute
                // 25.
                TimeSpan worked = inTime.HasValue ? outTime.Value - inTime.Value : TimeSpan.Zero;
                centerManagerAttendances.Add(new CenterManagerAttendance
                {
                    CenterManagerId = manager.Id,
                    TspManager = manager,
                    AttendenceEntryTime = inTime,
                    AttendaceOutTime = outTime,
                    AttendanceStatus = inTime.HasValue ? (int)AttendanceStatus.Present : (int)AttendanceStatus.Absent,
                    Remark = string.Empty,
                    Deleted = false,
                    TotalHour = (int)worked.TotalHours,
                    TotalMinute = worked.Minutes
                });
            }
            // An empty tspIds array finds no managers and returns an empty list.
            return centerManagerAttendances;
        }
    }
}

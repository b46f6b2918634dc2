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
    }
}

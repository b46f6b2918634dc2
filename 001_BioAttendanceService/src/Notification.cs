using System;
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
using BRARERIX.Entity.Transaction.Invoice;
using BRARERIX.Entity.Examination;
namespace BioAttendanceService
{
    public class Notification : INotificationService
    {
        IRepository<Round> _rouRepository;
        IRepository<Trainee> _traineeRepository;
        IRepository<TraineeBatch> _traineeBatchRepository;
        IRepository<Batch> _batchRepository;
        IRepository<RawAttendance> rawAttendanceRepository;
        IRepository<AttendanceBatchSetup> _attendanceBatchSetupRepository;
        IRepository<AttendanceSetup> _attendanceSetupRepository;
        IRepository<TraineeTransfer> _traineeTransferRepository;
        IRepository<BatchExamination> _batchExaminationRepository;
        IRepository<InvoiceStatus> _invoiceStatusRepository;
        IRepository<TrainingServiceProvider> _trainingServiceProviderRepository;
        IRepository<EmailLog> _emailLogRepository;
        IRepository<BatchRetaintionInvoice> _batchRetaintionInvoiceepository;
        IRepository<TspManager> tspManagerRepository;
        private DataContext _context = new DataContext();

        public Notification()
        {
            _rouRepository = new RepositoryService<Round>(_context);
            _traineeRepository = new RepositoryService<Trainee>(_context);
            rawAttendanceRepository = new RepositoryService<RawAttendance>(_context);
            _batchRepository = new RepositoryService<Batch>(_context);
            _traineeBatchRepository = new RepositoryService<TraineeBatch>(_context);
            _attendanceBatchSetupRepository = new RepositoryService<AttendanceBatchSetup>(_context);
            _attendanceSetupRepository = new RepositoryService<AttendanceSetup>(_context);
            _traineeTransferRepository = new RepositoryService<TraineeTransfer>(_context);
            _batchExaminationRepository = new RepositoryService<BatchExamination>(_context);
            _invoiceStatusRepository = new RepositoryService<InvoiceStatus>(_context);
            _trainingServiceProviderRepository = new RepositoryService<TrainingServiceProvider>(_context);
            _emailLogRepository = new RepositoryService<EmailLog>(_context);
            _batchRetaintionInvoiceepository = new RepositoryService<BatchRetaintionInvoice>(_context);
            tspManagerRepository = new RepositoryService<TspManager>(_context);
        }
        private string TspTechnicalContactEmails(int TrainingServiceProviderId)
        {
            TrainingServiceProvider tsp = _trainingServiceProviderRepository.GetById(TrainingServiceProviderId);
            if (tsp == null)
            {
                throw new Exception("Tsp information not found.");
            }
            TspManager tspMager = tspManagerRepository.GetAll().FirstOrDefault(x => x.TrainingServiceProviderId == TrainingServiceProviderId && x.Deleted == false && x.SortOrder == 0);
            if (tspMager != null)
            {
                return string.Format("{0},{1}", tsp.BusinessEmail, tspMager.Trainee.Email);
            }
            return string.Format("{0},{1}", tsp.BusinessEmail, tsp.TechnicalEmail);
        }
    }
}

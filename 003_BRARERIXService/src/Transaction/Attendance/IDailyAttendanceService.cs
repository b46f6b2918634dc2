using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using BRARERIX.Entity.Participant;
using BRARERIX.Entity.Transaction.Attendance;
using BRARERIX.Entity;
using BRARERIX.Entity.ApplicationSetup;
using BRARERIX.Entity.Schedule;
using BRARERIX.Entity.Transaction.Alarm;

namespace BRARERIX.Service.Transaction.Attendance
{
    /// <summary>
    /// Attendance data service: daily attendance rows, raw reader punches, class time assignments,
    /// attendance setups and reader mismatch reports.
    /// </summary>
    public interface IDailyAttendanceService
    {
        IQueryable<DailyAttendance> GetAll();
        DailyAttendance GetById(long id);
        void Insert(DailyAttendance model);
        void Insert(List<DailyAttendance> models);
        void Update(DailyAttendance model);
        void Update(List<DailyAttendance> models);
        void Delete(DailyAttendance model);
        List<DailyAttendance> GetAbsentTraineeByBatch(int BatchId);
        IEnumerable<DailyAttendance> Search(Expression<Func<DailyAttendance, bool>> predicate, bool include = false);


        IEnumerable<DailyAttendance> GetTraineesAttendance(int roundId, int batchId, DateTime? fromDate, DateTime? toDate, string traineeNo, int tspId);
        /// <summary>
        /// Returns only rows whose status is 1 or 6, limited to the caller's providers when the
        /// caller is in the TSP role.
        /// </summary>
        IEnumerable<DailyAttendance> GetAbsentTrainees(int roundId, int batchId, DateTime? fromDate, DateTime? toDate, string traineeNo, int tspId);
        IQueryable<RawAttendance> GetRawAttendaces();
        /// <summary>
        /// The implementation shown has an empty body, so calling this changes nothing.
        /// </summary>
        void IncompleteSwap(int[] traineeIds, DateTime attendaceDate);
        void IncompleteTime(int[] traineeIds, DateTime attendaceDate);
        void AddRawAttendace(RawAttendance model);
        void AddRawAttendaces(List<RawAttendance> model);
        /// <summary>
        /// Builds one unsaved DailyAttendance per trainee per punch day from raw punches, with
        /// ClassScheduleId set to 0.
        /// </summary>
        List<DailyAttendance> ViewRawAttendance(HashSet<int> traineeIds, DateTime? actualDate, DateTime? toActualDate);
        void RawAttendanceSendMail(string sender, string[] to, string[] cc, string subject, StringBuilder body, string Organization);

        IQueryable<ClassTimeAssign> GetAllClassTimeAsign();
        IQueryable<ClassTimeAssign> SearchAllClassTimeAsign(Expression<Func<ClassTimeAssign, bool>> predicate);
        ClassTimeAssign GetByIdClassTimeAsign(int id);
        void InsertClassTimeAsign(ClassTimeAssign model);
        void UpdateClassTimeAsign(ClassTimeAssign model);
        void DeleteClassTimeAsign(ClassTimeAssign model);

        IQueryable<AttendanceSetup> GetAllAttendanceSetups();
        void InsertAttendanceSetup(AttendanceSetup model);
        void UpdateAttendanceSetup(AttendanceSetup model);

        AttendanceBatchSetup GetByIdAttendanceBatchSetup(int id);
        IQueryable<AttendanceBatchSetup> GetAllAttendanceBatchSetups();
        IQueryable<AttendanceBatchSetup> GetAttendanceBatchSetups(Expression<Func<AttendanceBatchSetup, bool>> predicate);
        void InsertAttendanceBatchSetup(AttendanceBatchSetup model);
        void UpdateBatchAttendanceSetup(AttendanceBatchSetup model);

        /// <summary>
        /// Lists recent punches made on a reader that is not one of the trainee's current batch
        /// provider's readers.
        /// </summary>
        List<AttendanceReaderMissmatch> AttendanceReaderMissmatchGetAll();
    }
}

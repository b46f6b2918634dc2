/*
 * Declares the attendance operations that DailyAttendanceService implements: stored daily rows,
 * raw punches, class time assignments, attendance setups and reports. The ViewRaw methods return
 * unsaved rows built from punches; AttendanceProcess stores such rows against one class.
 */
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
    /// Daily trainee attendance, raw reader data, class time assignment and attendance setup.
    /// </summary>
    public interface IDailyAttendanceService
    {
        /// <summary>
        /// Undeleted rows as a query that runs when enumerated.
        /// </summary>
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
        /// Keyed by trainee batch; each value is {absent count, row count}, and AbsentCount is an
        /// inclusive threshold.
        /// </summary>
        IDictionary<TraineeBatch, int[]> GetAbsentCountByTrainee(int AbsentCount, DateTime? lastDate = null, int? roundId = null, int? batchid = null);

        /// <summary>
        /// With no round, batch, date or trainee filter the result holds only the 1000 newest rows.
        /// </summary>
        IEnumerable<DailyAttendance> GetAbsentTrainees(int roundId, int batchId, DateTime? fromDate, DateTime? toDate, string traineeNo, int tspId);
        /// <summary>
        /// Keyed by TraineeBatchId; true when absent in any of that day's classes.
        /// </summary>
        IDictionary<int, bool> GetAbsentCountByBatch(int batchId, DateTime attendanceDate);

        // Raw Attendace 
        IQueryable<RawAttendance> GetRawAttendaces();
        /// <summary>
        /// Status Incomplete for the trainees' rows of that date's classes: IncompleteSwap where
        /// only the in-punch was taken, IncompleteTime where the minutes fall short of the shift's
        /// MinimumTime.
        /// </summary>
        void IncompleteSwap(int[] traineeIds, DateTime attendaceDate);
        void IncompleteTime(int[] traineeIds, DateTime attendaceDate);
        void AddRawAttendace(RawAttendance model);
        void AddRawAttendaces(List<RawAttendance> model);


        /// <summary>
        /// Class days only; ViewRawNonScheduleAttendance returns the other punch days of the same
        /// batch.
        /// </summary>
        List<DailyAttendance> ViewRawAttendance(int batchId, DateTime? ActualDate, bool display = false);
        List<DailyAttendance> ViewRawNonScheduleAttendance(int batchId, DateTime? actualDate, bool display = false);
        /// <summary>
        /// A null date takes every punch day of the trainees.
        /// </summary>
        List<DailyAttendance> ViewRawAttendance(HashSet<int> traineeIds, DateTime? actualDate);
        /// <summary>
        /// A null actualDate ignores the range; a null toActualDate leaves its end open.
        /// </summary>
        List<DailyAttendance> ViewRawAttendance(HashSet<int> traineeIds, DateTime? actualDate, DateTime? toActualDate);
        /// <summary>
        /// Counts only punches on the readers of the batch's provider.
        /// </summary>
        List<DailyAttendance> ViewRawAttendanceFromService(int batchId, DateTime? actualDate);
        List<DailyAttendance> ViewRawAttendance(int roundId, int batchId, DateTime actualDate);
        List<DailyAttendance> ViewRawAttendance(int roundId, int batchId, DateTime actualDate, DateTime toActualDate);
        /// <summary>
        /// Appends two HTML line breaks to body, then sends it as HTML.
        /// </summary>
        void RawAttendanceSendMail(string sender, string[] to, string[] cc, string subject, StringBuilder body, string Organization);
        /// <summary>
        /// A rerun for the same class updates the rows already stored instead of adding new ones.
        /// </summary>
        List<DailyAttendance> AttendanceProcess(int batchId, int[] traineeIds, DateTime attendaceDate, int classScheduleId);

        // Class Time Assign
        IQueryable<ClassTimeAssign> GetAllClassTimeAsign();
        IQueryable<ClassTimeAssign> SearchAllClassTimeAsign(Expression<Func<ClassTimeAssign, bool>> predicate);
        ClassTimeAssign GetByIdClassTimeAsign(int id);
        void InsertClassTimeAsign(ClassTimeAssign model);
        void UpdateClassTimeAsign(ClassTimeAssign model);
        void DeleteClassTimeAsign(ClassTimeAssign model);

        // Attendce Setup 
        List<AttendanceCalculationMethod> GetAllAttendanceCalculationMethods();
        IQueryable<AttendanceSetup> GetAllAttendanceSetups();
        void InsertAttendanceSetup(AttendanceSetup model);
        void UpdateAttendanceSetup(AttendanceSetup model);



        // Attendance Batch Setup
        AttendanceBatchSetup GetByIdAttendanceBatchSetup(int id);
        IQueryable<AttendanceBatchSetup> GetAllAttendanceBatchSetups();
        IQueryable<AttendanceBatchSetup> GetAttendanceBatchSetups(Expression<Func<AttendanceBatchSetup, bool>> predicate);
        void InsertAttendanceBatchSetup(AttendanceBatchSetup model);
        void UpdateBatchAttendanceSetup(AttendanceBatchSetup model);

        /// <summary>
        /// type 0 takes every course type; toDate is inclusive.
        /// </summary>
        List<AttendanceSummary> ShowAttendanceSummary(int type, DateTime fromDate, DateTime toDate);
        /// <summary>
        /// At most 200000 rows, from the last seven days.
        /// </summary>
        List<AttendanceReaderMissmatch> AttendanceReaderMissmatchGetAll();
    }
}

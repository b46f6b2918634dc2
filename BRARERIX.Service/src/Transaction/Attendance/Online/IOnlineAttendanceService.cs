/*
 * Contract for online attendance: read, single and list insert, update and delete of
 * OnlineAttendance, plus a query over trainee-level attendance rows.
 */
namespace BRARERIX.Service.Transaction.Attendance.Online
{
using System.Collections.Generic;
using System.Linq;
using BRARERIX.Entity.Transaction.Attendance.Online;
using System.Linq.Expressions;

public interface IOnlineAttendanceService
{
    /// <summary>
    /// include defaults to false here, unlike the services in this layer where it defaults to true.
    /// </summary>
    IQueryable<OnlineAttendance> GetAll(bool include = false);
    OnlineAttendance GetById(long id);
    IQueryable<OnlineTraineeAttendance> GetAllTraineeAttendance(bool include = false);
    void Insert(OnlineAttendance model);
    void Insert(List<OnlineAttendance> models);
    void Update(OnlineAttendance model);
    void Delete(OnlineAttendance model);
}
}

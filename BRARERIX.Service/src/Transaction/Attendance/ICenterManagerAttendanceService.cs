/*
 * Exposes one read operation: raw center-manager attendance rows across several TSP ids for a
 * single actual date.
 */
namespace BRARERIX.Service.Transaction.Attendance
{
    using System;
    using System.Collections.Generic;
    using BRARERIX.Entity.ApplicationSetup;
    using BRARERIX.Entity.Participant;
    using BRARERIX.Entity.Transaction.Attendance;
    using System.Linq.Expressions;

    public interface ICenterManagerAttendanceService
    {
        List<CenterManagerAttendance> ViewRawAttendance(int[] tspIds, DateTime actualDate);
    }
}

/*
 * Checks that ICenterManagerAttendanceService.ViewRawAttendance gives a row for each manager of
 * the providers asked for, with the first and last punch of the asked day. Manager stores a
 * manager with its own trainee and provider.
 */
using System;
using System.Linq;
using BRARERIX.Entity.Participant;
using BRARERIX.Entity.Transaction.Attendance;
using BRARERIX.Service.Transaction.Attendance;
using Xunit;

namespace BRARERIX.Tests
{
    public class CenterManagerAttendanceTests : TestDatabase
    {
        [Fact]
        public void ViewListsTheManagersOfTheGivenProvidersWithTheirPunchesOfTheDay()
        {
            var day = new DateTime(2020, 3, 2);
            var punched = Manager("M1");
            var absent = Manager("M2");
            var other = Manager("M3");
            // M1 punches at 09:00 and 17:30 on the day and at 20:00 the next day, each keyed by
            // the ManagerId put into TraineeId.
            foreach (var at in new[] { day.AddHours(9), day.AddHours(17.5), day.AddDays(1).AddHours(20) })
                Add(new RawAttendance { TraineeId = punched.ManagerId, AttendanceDate = at, ReaderId = "R1" });
            // M3 punches too, but its provider is not in the list asked for.
            Add(new RawAttendance { TraineeId = other.ManagerId, AttendanceDate = day.AddHours(9), ReaderId = "R1" });

            var rows = Resolve<ICenterManagerAttendanceService>().ViewRawAttendance(new[] { punched.TrainingServiceProviderId, absent.TrainingServiceProviderId }, day.AddHours(12));

            Assert.Equal(new[] { punched.Id, absent.Id }, rows.Select(x => x.CenterManagerId));
            // 09:00 to 17:30 gives 8 hours 30 minutes; the noon time in the query does not cut off
            // the 17:30 punch.
            Assert.Equal(new object[] { 0, day.AddHours(9), day.AddHours(17.5), 8, 30 },
                new object[] { rows[0].AttendanceStatus, rows[0].AttendenceEntryTime, rows[0].AttendaceOutTime, rows[0].TotalHour, rows[0].TotalMinute });
            Assert.Equal(1, rows[1].AttendanceStatus);
            Assert.Null(rows[1].AttendenceEntryTime);
        }

        private static TspManager Manager(string name)
        {
            return Add(new TspManager { Trainee = new Trainee { TraineeNo = name, Name = name }, TrainingServiceProvider = new TrainingServiceProvider { ShortName = name } });
        }
    }
}

/*
 * Tests the faculty attendance service against the test database. Each test builds one batch with
 * one module and one class on a chosen day, adds faculty of that module, and then checks the rows
 * the service calculates or looks up. Faculty members are given the morning shift by default and
 * an optional raw punch. NewClassDay must run first, because Faculty and Calculate read the batch,
 * module and class it stores in the fields. Calculate always passes an empty list of batch faculty
 * attendance, so every result comes from stored rows alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRARERIX.Entity.Participant;
using BRARERIX.Entity.RoundReference;
using BRARERIX.Entity.Schedule;
using BRARERIX.Entity.Transaction.Attendance;
using BRARERIX.Service.Transaction.Attendance;
using Xunit;

namespace BRARERIX.Tests
{
    public class FacultyAttendanceTests : TestDatabase
    {
        /// <summary>
        /// Set by NewClassDay. They stay null until a test calls it, so Faculty and Calculate need
        /// it to have run first.
        /// </summary>
        private Batch _batch;
        private Module _module;
        private ClassSchedule _class;

        private void NewClassDay(DateTime day)
        {
            _batch = ScheduleTests.NewBatch("B1");
            _module = Add(new Module { ModuleNo = "M1" });
            // The class is built on a course schedule for this batch and module on the given day.
            // The class id is what every calculated row is expected to carry.
            _class = ScheduleTests.NewClass(_batch, ScheduleTests.NewCourseSchedule(_batch, _module, day));
        }

        /// <summary>
        /// A faculty of the batch's module on the morning shift (09:00-13:00, 10 minutes' grace),
        /// with a punch at the given in and out times of the class day, or none.
        /// </summary>
        private BatchFaculty Faculty(string no, DateTime day, string inTime, string outTime = "13:00", bool withShift = true)
        {
            var faculty = Add(new Trainee { TraineeNo = no, Name = "Faculty " + no });
            // With withShift false the faculty has no shift. The past-day test expects that
            // faculty's row to get an empty Shift string rather than to be left out.
            var shift = withShift ? new BatchFacultyShift { Shift = "Morning", StartTime = "09:00", EndTime = "13:00", GraceTime = 10 } : null;
            var batchFaculty = Add(new BatchFaculty { BatchId = _batch.Id, ModuleId = _module.Id, FacultyId = faculty.Id, BatchFacultyShift = shift });
            // A null inTime adds no punch at all, which is how an absent faculty is built. The in
            // time is the day plus the parsed clock time, so "09:05" becomes 09:05 on that day,
            // while OutTime is stored as the raw string.
            if (inTime != null)
                Add(new RawAttendance { AttendanceDate = day, BatchId = _batch.Id, classScheduleId = _class.Id, FacultyId = faculty.Id, TraineeNo = no, Name = faculty.Name, InTime = day.Add(TimeSpan.Parse(inTime)), OutTime = outTime, GraceInTime = "09:10" });
            return batchFaculty;
        }

        private List<FacultyAttendance> Calculate(DateTime day)
        {
            // The empty list means no attendance is handed in by the caller.
            return Resolve<IFacultyAttendanceService>().CalculateFacultyAttendance(day, _batch.Id, new List<BatchFacultyAttendance>());
        }

        [Fact]
        public void FacultyPunchesGiveAStatusPerClassAndReplaceTheOldRows()
        {
            // A future day. Here a 09:05 punch with the default 13:00 out time is expected to
            // count as Present. A 09:30 punch, after the 09:10 grace end, is expected to count as
            // Absent.
            var day = DateTime.Today.AddDays(30);
            NewClassDay(day);
            var onTime = Faculty("1001", day, "09:05");
            var late = Faculty("1002", day, "09:30");
            // An earlier row for the on-time faculty on the same class. After the calculation it
            // is expected to stay stored with Deleted set.
            var old = Add(new FacultyAttendance { BatchFacultyId = onTime.Id, ClassScheduleId = _class.Id });

            var rows = Calculate(day).ToDictionary(x => x.BatchFacultyId);

            Assert.Equal(2, rows.Count);
            // 545 minutes is 9 hours 5 minutes, so the entry time is the 09:05 punch on that day.
            Assert.Equal(day.AddMinutes(545), rows[onTime.Id].AttendenceEntryTime);
            Assert.Equal((int)AttendanceStatus.Present, rows[onTime.Id].Status);
            Assert.Equal((int)AttendanceStatus.Absent, rows[late.Id].Status);
            Assert.Equal("Morning", rows[late.Id].Shift);
            Assert.All(rows.Values, x => Assert.Equal(_class.Id, x.ClassScheduleId));
            // A fresh context reads what was saved, not the entity instance the test holds.
            using (var context = NewContext())
                Assert.True(context.Set<FacultyAttendance>().Find(old.Id).Deleted);
        }

        [Fact]
        public void FacultyStatusOnAPastDayNeedsOnTimeInAndOutAfterTheShift()
        {
            var day = DateTime.Today.AddDays(-30);
            NewClassDay(day);
            // A second batch with a class of the same module on the same day. The assertion below
            // expects that only this batch's class appears in the rows.
            var other = ScheduleTests.NewBatch("B2");
            ScheduleTests.NewClass(other, ScheduleTests.NewCourseSchedule(other, _module, day));
            var onTime = Faculty("1001", day, "09:05", "13:10");
            // 1002 comes in at 09:30, after the grace end. 1003 comes in on time but leaves at
            // 12:30, before the 13:00 shift end. 1004 has no punch.
            var absent = new[] { Faculty("1002", day, "09:30", "13:10"), Faculty("1003", day, "09:05", "12:30"), Faculty("1004", day, null) };
            var noShift = Faculty("1005", day, "09:05", "13:10", false);

            var rows = Calculate(day);

            Assert.All(rows, x => Assert.Equal(_class.Id, x.ClassScheduleId));
            var status = rows.ToDictionary(x => x.BatchFacultyId, x => x.Status);
            Assert.Equal((int)AttendanceStatus.Present, status[onTime.Id]);
            Assert.All(absent, f => Assert.Equal((int)AttendanceStatus.Absent, status[f.Id]));
            // The faculty without a shift still gets a row, with an empty Shift.
            Assert.Equal("", rows.Single(x => x.BatchFacultyId == noShift.Id).Shift);
        }

        [Fact]
        public void LookupsReturnTheRowsTheyName()
        {
            var day = DateTime.Today;
            NewClassDay(day);
            var first = Faculty("1001", day, "09:05");
            var second = Faculty("1002", day, "09:10");
            var otherModule = Add(new Module { ModuleNo = "M2" });
            var otherClass = ScheduleTests.NewClass(_batch, ScheduleTests.NewCourseSchedule(_batch, otherModule, day.AddDays(1)));
            // The second faculty is also assigned to the other module, so row c belongs to the
            // class of that module, one day later.
            var secondOther = Add(new BatchFaculty { BatchId = _batch.Id, ModuleId = otherModule.Id, FacultyId = second.FacultyId });
            var a = Add(new FacultyAttendance { BatchFacultyId = first.Id, ClassScheduleId = _class.Id });
            var b = Add(new FacultyAttendance { BatchFacultyId = second.Id, ClassScheduleId = _class.Id });
            var c = Add(new FacultyAttendance { BatchFacultyId = secondOther.Id, ClassScheduleId = otherClass.Id });
            // A deleted duplicate of row a. The lookups below are expected to leave it out.
            Add(new FacultyAttendance { BatchFacultyId = first.Id, ClassScheduleId = _class.Id, Deleted = true });
            // A punch two days later with no batch or class. It only matters to the raw attendance
            // lookups by date.
            Add(new RawAttendance { AttendanceDate = day.AddDays(2), FacultyId = first.FacultyId, InTime = day.AddDays(2) });
            var service = Resolve<IFacultyAttendanceService>();
            // Sorting the ids makes the comparisons independent of the order the service returns
            // rows in.
            Func<List<FacultyAttendance>, IEnumerable<int>> ids = rows => rows.Select(x => x.Id).OrderBy(x => x);

            // By faculty id, the lookup spans both modules, giving b and c.
            Assert.Equal(new[] { b.Id, c.Id }, ids(service.GetFacultyAttendance(second.FacultyId)));
            // The int? cast selects the batch-and-day overload. Row c is on the next day, so only
            // a and b match.
            Assert.Equal(new[] { a.Id, b.Id }, ids(service.GetFacultyAttendance((int?)_batch.Id, day)));
            Assert.Equal(new[] { a.Id, b.Id }, ids(service.GetFacultyAttendance(_module.Id, null, day)));
            // The other module's class is on the next day, so nothing matches on this day.
            Assert.Empty(service.GetFacultyAttendance(otherModule.Id, _batch.Id, day));
            // Both class ids are given, but only c falls on day + 1.
            Assert.Equal(new[] { c.Id }, ids(service.GetFacultyAttendance(new HashSet<long> { _class.Id, otherClass.Id }, day.AddDays(1))));
            // The first faculty's punch from Faculty is the only one on this day. Adding the punch
            // two days later gives 2 below.
            Assert.Single(service.GetFacultyRawAttendance(first.FacultyId, day));
            Assert.Equal(2, service.GetFacultyRawAttendance(first.FacultyId, new[] { day, day.AddDays(2) }).Count);
            Assert.Empty(service.GetFacultyRawAttendance(second.FacultyId, day.AddDays(2)));
        }
    }
}

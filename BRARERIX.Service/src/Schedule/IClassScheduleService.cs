/*
 * Declares class schedule storage plus lookups for next and last classes, schedules pending
 * approval and incomplete classes. GetById takes a long id, unlike the int keys of most other
 * services here. Search returns a queryable, while FindClassSchedule returns a list built from
 * round, batch and a nullable class date.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using BRARERIX.Entity.ApplicationSetup;
using BRARERIX.Entity.Participant;
using BRARERIX.Entity.Schedule;

namespace BRARERIX.Service.Schedule
{
    public interface IClassScheduleService
    {
        List<AttendanceCalculationMethod> GetAllAttendanceCalculationMethod();
        IQueryable<ClassSchedule> GetAll();
        ClassSchedule GetById(long id);
        void Insert(ClassSchedule model);
        void Update(ClassSchedule model);
        void Delete(ClassSchedule model);
        IQueryable<ClassSchedule> Search(Expression<Func<ClassSchedule, bool>> predicate);
        IList<NextClassSchedule> GetNextSchedules();
        IList<LastClass> GetLastScheduleClass();
        List<ClassScheduleProcess> ApprovalPanding();
        List<ClassSchedule> FindClassSchedule(int roundId, int batchId, DateTime? classDate);
        List<IncompleteClass> ImcompleteClass(int diffrent);
    }
}

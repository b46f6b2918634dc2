/*
 * Declares WCF operations for class time assignments, review classes and class schedules: add,
 * existence check, update, delete, listing and lookup, plus batch listings and a batch's course
 * class schedule. Add and update take data contracts, while delete, GetAll and GetById use the
 * ClassTimeAssign entity directly.
 */
using BioAttendanceService.DataContractClass;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using BRARERIX.Entity;
using BRARERIX.Entity.Transaction.Attendance;

namespace BioAttendanceService
{
    [ServiceContract]
    public interface IClassTimeChange
    {
        [OperationContract]
        void AddClassTimeAssing(ClassTimeAssignDatacontract model);

        [OperationContract]
        bool IsExistClassTimeAssing(ClassTimeAssignDatacontract model);


        [OperationContract]
        void UpdateClassTimeAssing(ClassTimeAssignDatacontract model);

        [OperationContract]
        void DeleteClassTimeAssing(ClassTimeAssign model);


        /// <summary>
        /// The rows are read at once and sent as a list of plain entities; deferred querying does
        /// not cross the service boundary.
        /// </summary>
        [OperationContract]
        List<ClassTimeAssign> GetAll();

        /// <summary>
        /// Typed object, so the key's actual type is set only by what each client passes.
        /// </summary>
        [OperationContract]
        ClassTimeAssign GetById(object id);

        [OperationContract]
        List<BatchDataContract> GetAllTspBatches();
        
        /// <summary>
        /// Takes a reader id as a string to narrow the batch list, unlike GetAllTspBatches.
        /// </summary>
        [OperationContract]
        List<BatchDataContract> GetTspBatches(string readerId);

        [OperationContract]
        void InsertReviewClass(ReviewClassDataContract model);

        [OperationContract]
        bool IsExistReviewClass(ReviewClassDataContract model);


        [OperationContract]
        List<CourseClassScheduleDataContract> CourseClassSchedule(int batchId);

        [OperationContract]
        string SaveNewClassSchedule(ClassScheduleDataContract model);


    }
}

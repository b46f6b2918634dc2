/*
 * Models a training batch: one training service provider teaching one round course to a set of
 * trainees. Schedule, attendance, invoice, examination, faculty and online-class records hang off
 * it as collections. A batch can point back to an earlier batch through PreviousBatchId, which
 * forms a chain. Several stored counts and flags sit beside the collections, and nothing in this
 * class keeps them in step with those collections.
 */
using System;
using System.Collections.Generic;
using BRARERIX.Entity.Examination;
using BRARERIX.Entity.Participant;
using BRARERIX.Entity.Schedule;
using BRARERIX.Entity.Transaction.Invoice;
using BRARERIX.Entity.Transaction.Attendance;
using System.ComponentModel.DataAnnotations;
using BRARERIX.Entity.Transaction;
using BRARERIX.Entity.ApplicationSetup;
using BRARERIX.Entity.Transaction.Attendance.Online;
using System.ComponentModel.DataAnnotations.Schema;
namespace BRARERIX.Entity.RoundReference
{
    public class Batch : BaseEntity<int>
    {
        public string BatchNo { get; set; }

        public int TrainingServiceProviderId { get; set; }
        public virtual TrainingServiceProvider TrainingServiceProvider { get; set; }

        public int RoundCourseId { get; set; }
        public virtual RoundCourse RoundCourse { get; set; }

        /// <summary>
        /// NumberOfTrainee is stored on its own and is not derived from TraineeBatches, so adding
        /// or removing TraineeBatch rows leaves it unchanged.
        /// </summary>
        public int NumberOfTrainee { get; set; }
        public int ClassStartingNo { get; set; }

        /// <summary>
        /// Previous batch id
        /// </summary>
        public int? PreviousBatchId { get; set; }
        /// <summary>
        /// A null PreviousBatchId means the batch has no predecessor; through the self-reference, a
        /// batch can be followed back one step at a time.
        /// </summary>
        public virtual Batch PreviousBatch { get; set; }

        public DateTime BatchStartDate { get; set; }
        /// <summary>
        /// BatchEndDate may be null, while BatchStartDate always holds a value and is
        /// DateTime.MinValue when never set.
        /// </summary>
        public DateTime? BatchEndDate { get; set; }

        public virtual ICollection<ClassSchedule> ClassSchedules { get; set; }
        public virtual ICollection<TraineeBatch> TraineeBatches { get; set; }
        public virtual ICollection<BatchExamination> BatchExaminations { get; set; }
        public virtual ICollection<InvoiceStatus> InvoiceStatuses { get; set; }
        public virtual ICollection<InvoiceRaiseRestriction> InvoiceRaiseRestrictions { get; set; }
        public virtual ICollection<AttendanceBatchSetup> AttendanceBatchSetups { get; set; }
        public virtual ICollection<VceExaminationSchedule> VceExaminationSchedules { get; set; }
        public virtual ICollection<ClassTimeAssign> ClassTimeAssigns { get; set; }
        public virtual ICollection<ReviewClass> ReviewClasses { get; set; }
        public virtual ICollection<BatchFaculty> BatchFaculties { get; set; }
        public virtual ICollection<BatchRetaintionInvoice> BatchRetaintionInvoices { get; set; }
        public virtual ICollection<OnlineAttendance> OnlineAttendances { get; set; }
        public virtual ICollection<ZoomClassLink> ZoomClassLinks { get; set; }
        public virtual ICollection<InvoiceCourseware> InvoiceCoursewares { get; set; }
        public virtual ICollection<InstructorFeedback> InstructorFeedbacks { get; set; }

        public bool IsOnlineClass { get; set; }
        public bool IsCalculateWithdrawn { get; set; }
        /// <summary>
        /// Deleted and DeleteDate are set independently; nothing here fills DeleteDate when Deleted
        /// turns true.
        /// </summary>
        public bool Deleted { get; set; }
        public DateTime? DeleteDate { get; set; }
        public int InvoiceRaiseDay { get; set; }
    }
}

/*
 * Result row for one trainee batch in one VceExaminationSchedule: status, withdrawal deadlines,
 * retake date and result, effect date and note.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using BRARERIX.Entity.RoundReference;
using BRARERIX.Entity.Participant;

namespace BRARERIX.Entity.Examination
{
    public class VceExaminationMarks : BaseEntity<int>
    {
        public int VceScheduleId { get; set; }
        public virtual VceExaminationSchedule VceExaminationSchedule { get; set; }

        public int TraineeBatchId { get; set; }
        public virtual TraineeBatch TraineeBatch { get; set; }

        /// <summary>
        /// ResultStatus is a required int, while RetakeResultStatus is nullable, so null means no
        /// retake result has been recorded.
        /// </summary>
        public int ResultStatus { get; set; }
        public DateTime? AbsentWithdrawlDadeline { get; set; } // If Absent
        public DateTime? FailedWithdrawlDadeline { get; set; } // If Failed
        public DateTime? RetakeDate { get; set; }
        public int? RetakeResultStatus { get; set; }
        /// <summary>
        /// EffectDate and Note are optional; nothing here derives them from the other fields.
        /// </summary>
        public DateTime? EffectDate { get; set; }
        public string Note { get; set; }
        public bool Deleted { get; set; }
        public DateTime? DeleteDate { get; set; }
    }
}

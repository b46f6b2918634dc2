/*
 * One scheduled examination for a Batch, with a planned ScheduleDate, a nullable ActualDate, a
 * code and a title, and its marks rows in VceExaminationMarkses.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using BRARERIX.Entity.RoundReference;
using BRARERIX.Entity.Participant;

namespace BRARERIX.Entity.Examination
{
    public class VceExaminationSchedule : BaseEntity<int>
    {
        public int BatchId { get; set; }
        public virtual Batch Batch { get; set; }

        /// <summary>
        /// ExamShortNo is an int and ExaminationCode a string, held separately.
        /// </summary>
        public int ExamShortNo { get; set; }
        public string ExaminationCode { get; set; }

        /// <summary>
        /// ScheduleDate is required, while ActualDate stays null until set.
        /// </summary>
        public DateTime ScheduleDate { get; set; }
        public DateTime? ActualDate { get; set;}

        public string ExamTitle { get; set; }

        public bool Deleted { get; set; }
        public DateTime? DeleteDate { get; set; }

        public virtual ICollection<VceExaminationMarks> VceExaminationMarkses { get; set; }
    }
}

/*
 * Places a trainee in a batch with time slot, Tsp name and three address lines, CM contact number
 * and course title. It shares round-level details through one extended-info row and lists the
 * replacement or interchange records that refer to it.
 */
using System;
using System.Collections.Generic;
using BRARERIX.Entity.OnlineApplication;

namespace BRARERIX.Entity.Intake
{
    public class TraineeAssign : BaseEntity<int>
    {
        public int TraineeId { get; set; }
        public virtual CandidateInformation CandidateInformation { get; set; }
        public string BatchId { get; set; }
        public string TimeSlot { get; set; }
        public string TspName { get; set; }
        public string TspAddress1 { get; set; }
        public string TspAddress2 { get; set; }
        public string TspAddress3 { get; set; }
        public string CmContactNo { get; set; }
        public string CourseTitle { get; set; }
        /// <summary>
        /// Not nullable, so every assignment names an extended-info row.
        /// </summary>
        public int TraineeAssingExtendInfoId { get; set; }
        public virtual TraineeAssingExtendInfo TraineeAssingExtendInfo { get; set; }
        public bool IsDeleted { get; set; }
        public DateTime SubmitDate { get; set; }

        public virtual ICollection<ReplaceOrInterchange> ReplaceOrInterchanges { get; set; }
    }
}

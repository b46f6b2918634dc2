/*
 * Per-trainee marks for one BatchExamination, identified by TraineeBatchId. Each row holds three
 * base components with a nullable grace each, nullable mid-term and project values, an int
 * ResultStatus, and an optional one-to-one SpotExaminationMarksEntry. Grace is kept apart from the
 * raw mark, and no total is stored.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using BRARERIX.Entity.RoundReference;
using BRARERIX.Entity.Participant;

namespace BRARERIX.Entity.Examination
{
    public class ExaminationMarksEntry : BaseEntity<int>
    {
        /// <summary>
        /// Sittings of a course examination, stored in BatchExamination.ExamType: a trainee who
        /// failed the original sits the re-take, one who was absent sits the absent examination,
        /// and one who did not pass either of these sits the special examination.
        /// </summary>
        public enum ExaminationTypeE
        {
            /// <summary>
            /// The explicit numbers matter because ExamType columns are ints; renumbering would
            /// change the meaning of stored rows.
            /// </summary>
            ORIGINAL = 0,
            RETAKE = 1,
            ABSENT = 2,
            SPECIAL = 3,
            /// <summary>
            /// MID_MONTHLY is a fifth value, outside the three sittings the summary describes.
            /// </summary>
            MID_MONTHLY = 4
        }

        public int BatchExaminationId { get; set; }
        public virtual BatchExamination BatchExamination { get; set; }

        public int TraineeBatchId { get; set; }
        public virtual TraineeBatch TraineeBatch { get; set; }

        /// <summary>
        /// The raw mark is non-nullable and reads 0 if unset; grace is nullable, so no grace is
        /// distinct from a grace of 0.
        /// </summary>
        public decimal EaMarks { get; set; }
        public decimal? EaMarksGrace { get; set; }
        public decimal ObjectiveMarks { get; set; }
        public decimal? ObjectiveMarksGrace { get; set; }
        public decimal DescriptiveMarks { get; set; }
        public decimal? DescriptiveMarksGrace { get; set; }

        /// <summary>
        /// All mid-term and project marks are nullable, so a row without them holds null rather
        /// than 0.
        /// </summary>
        public decimal? MidtermEaMarks { get; set; }
        public decimal? MidtermObjectiveMarks { get; set; }
        public decimal? ProjectMarks { get; set; } 


        public decimal? EaMidTerm{ get; set; }
        public decimal? DescriptiveMidTerm { get; set; }
        public decimal? ObjectiveMidTerm { get; set; }
        public decimal? ProjectMidTerm { get; set; } 


        /// <summary>
        /// An int with no enum attached in this class.
        /// </summary>
        public int ResultStatus { get; set; }
        public bool Deleted { get; set; }
        public DateTime? DeleteDate { get; set; }
        public DateTime? StatusUpdatedDate { get; set; }

        /// <summary>
        /// One-to-one with SpotExaminationMarksEntry; neither side has a key property for the
        /// other.
        /// </summary>
        public virtual SpotExaminationMarksEntry SpotExaminationMarksEntry { get; set; }
    }

    public class SpotExaminationMarksEntry : BaseEntity<int>
    {
        /// <summary>
        /// A single decimal spot mark, with a navigation back to its ExaminationMarksEntry.
        /// </summary>
        public decimal SpotMarks { get; set; }

        public virtual ExaminationMarksEntry ExaminationMarksEntry { get; set; }
    }
}

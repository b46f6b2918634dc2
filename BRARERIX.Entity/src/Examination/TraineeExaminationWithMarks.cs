/*
 * Flat read model that joins a trainee's batch examination with marks for the original, absent and
 * retake sittings into one row. NotMapped keeps the class out of the table mapping, so rows are
 * built by a query or code rather than saved. Each sitting has its own type, module, dates, three
 * marks with graces and a result status. The absent and retake sets are nullable, so a row can
 * hold the original sitting alone.
 */
using System;
using BRARERIX.Entity;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using BRARERIX.Entity.RoundReference;
using BRARERIX.Entity.Participant;

namespace BRARERIX.Entity.Examination
{
    [NotMapped]
    public class TraineeExaminationWithMarks
    {
        /// <summary>
        /// Id is declared here because this class does not inherit BaseEntity&lt;int&gt; like the
        /// mapped entities.
        /// </summary>
        public int Id { get; set; }
        public int CourseExaminationId { get; set; }

        public int BatchId { get; set; }
        public int? ExamMonth { get; set; }
        public int? ExamYear { get; set; }

        /// <summary>
        /// Nullable here, although BatchExamination.ExamType is a required int.
        /// </summary>
        public int? ExamType { get; set; }
        public string ExamModule { get; set; }
        public DateTime ExamDate { get; set; }
        public DateTime EvidanceExamDate { get; set; }
        public DateTime? PublishedDate { get; set; }

        /// <summary>
        /// Absent sitting block; every field stays null when no absent sitting is filled in.
        /// </summary>
        public int? AbsentExamType { get; set; }
        public string AbsentExamModule { get; set; }
        public DateTime? AbsentExamDate { get; set; }
        public DateTime? AbsentEvidanceExamDate { get; set; }
        public DateTime? AbsentPublishedDate { get; set; }

        /// <summary>
        /// Retake sitting block, laid out the same way as the absent block and also nullable
        /// throughout.
        /// </summary>
        public int? RetakeExamType { get; set; }
        public string RetakeExamModule { get; set; }
        public DateTime? RetakeExamDate { get; set; }
        public DateTime? RetakeEvidanceExamDate { get; set; }
        public DateTime? RetakePublishedDate { get; set; }

        public int BatchExaminationId { get; set; }
        /// <summary>
        /// These navigations sit on a NotMapped class, so they hold values only if whatever builds
        /// the row sets them.
        /// </summary>
        public virtual BatchExamination BatchExamination { get; set; }

        public int TraineeBatchId { get; set; }
        public virtual TraineeBatch TraineeBatch { get; set; }

        /// <summary>
        /// Original-sitting marks are non-nullable and read 0 when unset, unlike the absent and
        /// retake marks.
        /// </summary>
        public decimal EaMarks { get; set; }
        public decimal? EaMarksGrace { get; set; }
        public decimal ObjectiveMarks { get; set; }
        public decimal? ObjectiveMarksGrace { get; set; }
        public decimal DescriptiveMarks { get; set; }
        public decimal? DescriptiveMarksGrace { get; set; }

        public int ResultStatus { get; set; }

        public decimal? AbsentEaMarks { get; set; }
        public decimal? AbsentEaMarksGrace { get; set; }
        public decimal? AbsentObjectiveMarks { get; set; }
        public decimal? AbsentObjectiveMarksGrace { get; set; }
        public decimal? AbsentDescriptiveMarks { get; set; }
        public decimal? AbsentDescriptiveMarksGrace { get; set; }
        public int? AbsentResultStatus { get; set; }

        public decimal? RetakeEaMarks { get; set; }
        public decimal? RetakeEaMarksGrace { get; set; }
        public decimal? RetakeObjectiveMarks { get; set; }
        public decimal? RetakeObjectiveMarksGrace { get; set; }
        public decimal? RetakeDescriptiveMarks { get; set; }
        public decimal? RetakeDescriptiveMarksGrace { get; set; }
        public int? RetakeResultStatus { get; set; }

        /// <summary>
        /// A nullable date of the trainee's last class attendance, which ExaminationMarksEntry does
        /// not carry.
        /// </summary>
        public DateTime? LastClassAttendance { get; set; }

        public bool Deleted { get; set; }
        public DateTime? DeleteDate { get; set; }
    }
}

/*
 * Holds one education record of a trainee, linked through TraineeId, with exam, institute, grade
 * and year fields, a Deleted flag and an optional DeleteDate.
 */
using System;

namespace BRARERIX.Entity.Participant
{
    public class AcademicDetail : BaseEntity<int>
    {
        public int TraineeId { get; set; }
        public virtual Trainee Trainee { get; set; }
        public int LevelOfEducation { get; set; }
        public string TitleOfExam { get; set; }
        public string Major { get; set; }
        public string InstituteName { get; set; }
        public string Group { get; set; }
        /// <summary>
        /// Grade and GradeOutOf are both text, so comparing or averaging grades needs parsing
        /// first, while Result and ResultPublishYear are ints.
        /// </summary>
        public string Grade { get; set; }
        public string GradeOutOf { get; set; }
        public int Result { get; set; }
        public int ResultPublishYear { get; set; }
        public string Duration { get; set; }
        public string ExtraordinaryAchievement { get; set; }
        public bool Deleted { get; set; }
        public DateTime? DeleteDate { get; set; }

    }
}

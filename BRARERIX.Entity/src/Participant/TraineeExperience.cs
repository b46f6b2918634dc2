/*
 * Holds one work experience of a trainee, with company, position, department, responsibilities and
 * dates, and flags for teaching experience and a continuing job.
 */
using System;

namespace BRARERIX.Entity.Participant
{
    public class TraineeExperience:BaseEntity<int>
    {
        public int TraineeId { get; set; }
        public virtual Trainee Trainee { get; set; }
        public string ExperienceCatagory { get; set; }
        public string CompanyName { get; set; }
        public string CompanyBusiness { get; set; }
        public string CompanyLocation { get; set; }
        public string PositionHeld { get; set; }
        public string Depertment { get; set; }
        public string Responsibilities { get; set; }
        public DateTime From { get; set; }
        /// <summary>
        /// To is nullable and Continuing is a separate flag; nothing here ties an empty To to
        /// Continuing being true.
        /// </summary>
        public DateTime? To { get; set; }
        public bool IsTeachingExperience { get; set; }
        public string SubjectTaught { get; set; }
        public bool Continuing { get; set; }
        public bool Deleted { get; set; }
        public DateTime? DeleteDate { get; set; }
    }
}

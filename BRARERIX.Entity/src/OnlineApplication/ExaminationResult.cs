/*
 * Records one examination reported by a candidate: its type, roll number, group, board or
 * university, grade out of a scale, result, publication year and optional date and subject.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;


namespace BRARERIX.Entity.OnlineApplication
{
    public class ExaminationResult : BaseEntity<long>
    {
        public int CandidateInformationId { get; set; }

        public virtual CandidateInformation CandidateInformation { get; set; }

        public int ExaminatinType { get; set; }

        public string RollNo { get; set; }

        public int Group { get; set; } 
        
        /// <summary>
        /// Board and subject ids are nullable, so a result can exist without either; UniversityCode
        /// is a plain int with no reference behind it.
        /// </summary>
        public int? EducationBoardId { get; set; }

        public EducationBoard EducationBoard { get; set; }

        public int UniversityCode { get; set; }

        public string UniversityName { get; set; }

        public Decimal Grade { get; set; }

        public int GradeOutOf { get; set; }

        public int Result { get; set; }

        public int ResultPublishedYear { get; set; }

        public DateTime? ResultPublishedDate { get; set; }

        public int? CandidateSubjectId { get; set; }

        public virtual CandidateSubject CandidateSubject { get; set; }
    }
}

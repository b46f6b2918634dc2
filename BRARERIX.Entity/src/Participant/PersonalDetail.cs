/*
 * Holds a trainee's personal profile: birth date, nationality, two optional Address links, phone
 * numbers, two identifier entries, career text and job preferences, with Deleted, DeleteDate and
 * ModifiedDate stamps.
 */
using System;

namespace BRARERIX.Entity.Participant
{
    public class PersonalDetail:BaseEntity<int>
    {
        public Trainee Trainee { get; set; }
        public DateTime DateofBirth { get; set; }
        public string Nationality { get; set; }
        public int MaritualStatus { get; set; }
        public string Religion { get; set; }
        /// <summary>
        /// Both address ids are nullable, so a profile can exist with neither Address row, and each
        /// id pairs with its own Ref navigation.
        /// </summary>
        public int? PresentAddressId { get; set; }
        public virtual BRARERIX.Entity.Common.Address PresentAddressRef { get; set; }
        public int? ParmanentAddressId { get; set; }
        public virtual BRARERIX.Entity.Common.Address ParmanentAddressRef { get; set; }
        public string HomePhone { get; set; }
        public string OfficePhone { get; set; }
        public string FatherPhone { get; set; }
        public string MotherPhone { get; set; }

        /// <summary>
        /// The identifier fields come in two parallel sets of name, relationship and number, each a
        /// free string with no link to another entity.
        /// </summary>
        public string FirstIdentifierName { get; set; }
        public string FirstIdentifierRelationship { get; set; }
        public string SecondIdentifierName { get; set; }
        public string SecondIdentifierRelationship { get; set; }
        public string FirstIdentifierNumber { get; set; }
        public string SecondIdentifierNumber { get; set; }

        public string CareerObjective { get; set; }
        public string Experiances { get; set; }
        public string Project { get; set; }
        public string FieldsofSpecialization { get; set; }
        public string SpecializationSkillDescription { get; set; }
        public string ExtracuricularActivities { get; set; }

        public int JobType { get; set; }
        public int AvalilableFor { get; set; }
        /// <summary>
        /// CurrentSalary and ExpectedSalary are decimal, so amounts keep exact base-ten digits
        /// without binary rounding.
        /// </summary>
        public decimal CurrentSalary { get; set; }
        public decimal ExpectedSalary { get; set; }
        public string PreferredJobCategory { get; set; }
        public string PreferredLocation { get; set; }
        
        public int PictureId { get; set; }
        public bool Deleted { get; set; }
        public DateTime? DeleteDate { get; set; }
        public DateTime? ModifiedDate { get; set; }
    }
}

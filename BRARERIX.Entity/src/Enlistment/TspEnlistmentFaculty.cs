/*
 * Join row listing the faculty named on an application.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using BRARERIX.Entity.Participant;

namespace BRARERIX.Entity.Enlistment
{
    public class TspEnlistmentFaculty : BaseEntity<int>
    {
        public int TspEnlistmentApplicationId { get; set; }
        public virtual TspEnlistmentApplication TspEnlistmentApplication { get; set; }
        public int FacultyId { get; set; }
        /// <summary>
        /// The faculty member is a Trainee entity from the Participant namespace, keyed by
        /// FacultyId.
        /// </summary>
        public virtual Trainee Faculty { get; set; }
    }
}

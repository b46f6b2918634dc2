using System.Collections.Generic;
using BRARERIX.Entity.Examination;
using System;

namespace BRARERIX.Entity.Participant {
    /// <summary>
    /// Class to represent a role of a trainee
    /// </summary>
    public class TraineeRole : BaseEntity<int> {
        /// <summary>
        /// Get or set the role name
        /// </summary>
        public string RoleName { get; set; }

        /// <summary>
        /// Get or set deleted flag
        /// </summary>
        public bool Deleted { get; set; }

        /// <summary>
        /// Get or set deleted date
        /// </summary>
        public DateTime? DeletedDate { get; set; }

        /// <summary>
        /// Get or set the trainees that has this role
        /// </summary>
        public virtual ICollection<Trainee> Trainees { get; set; }
    }
}

using System;
using System.Collections.Generic;

namespace BRARERIX.Entity.MailLog
{
    /// <summary>
    /// One career-hub mail; the trainees it went to, each with the body sent, are its
    /// CareerHubMailTrainees.
    /// </summary>
    public class CareerHubMailLog : BaseEntity<int>
    {
        public DateTime CreateDate { get; set; }

        public virtual ICollection<CareerHubMailTrainee> CareerHubMailTrainees { get; set; }
    }
}

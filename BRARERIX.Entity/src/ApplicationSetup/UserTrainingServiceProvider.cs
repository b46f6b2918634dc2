using System;

namespace BRARERIX.Entity.ApplicationSetup
{
    public class UserTrainingServiceProvider : BaseEntity<int>
    {
        /// <summary>
        /// Membership user key of the user who works for the provider.
        /// </summary>
        public Guid UserId { get; set; }
        public int TrainingServiceProviderId { get; set; }
        public bool Deleted { get; set; }
    }
}

using System;

namespace BRARERIX.Entity.Participant
{
    /// <summary>
    ///     Class to represent the courses and trainings attended
    /// </summary>
    public class TrainingCertification : BaseEntity<int>
    {
        /// <summary>
        ///     Get or set the trainee id
        /// </summary>
        public int TraineeId { get; set; }

        /// <summary>
        ///     Get or set the trainee info
        /// </summary>
        public virtual Trainee Trainee { get; set; }

        /// <summary>
        ///     Get or set the training type
        /// </summary>
        public string TrainingType { get; set; }

        /// <summary>
        ///     Get or set the topics covered
        /// </summary>
        public string TopicsCovered { get; set; }

        /// <summary>
        ///     Get or set the institution name
        /// </summary>
        public string InstitutionName { get; set; }

        /// <summary>
        ///     Get or set the country
        /// </summary>
        public string Country { get; set; }

        /// <summary>
        ///     Get or set the location
        /// </summary>
        public string Location { get; set; }

        /// <summary>
        ///     Get or set the training duration
        /// </summary>
        public string TrainingDuration { get; set; }

        /// <summary>
        ///     Get or set the from value
        /// </summary>
        public DateTime? From { get; set; }

        /// <summary>
        ///     Get or set the to value
        /// </summary>
        public DateTime? To { get; set; }

        /// <summary>
        ///     Get or set the courses length
        /// </summary>
        public string CourseLength { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether this <see cref="TrainingCertification" /> is deleted.
        /// </summary>
        /// <value>
        ///     <c>true</c> if deleted; otherwise, <c>false</c>.
        /// </value>
        public bool Deleted { get; set; }

        /// <summary>
        ///     Gets or sets the delete date.
        /// </summary>
        /// <value>
        ///     The delete date.
        /// </value>
        public DateTime? DeleteDate { get; set; }
    }
}

namespace BRARERIX.Entity.Transaction
{
    /// <summary>
    /// Kinds of record an e-mail log is written for (EmailLog.EntityTypeId).
    /// </summary>
    public class EmailLogResult
    {
        public static class EmailLogEntityType
        {
            /// <summary>
            /// Mail to a training service provider, such as a batch's examination results.
            /// </summary>
            public const int TrainingServiceProvider = 1;
        }
    }
}

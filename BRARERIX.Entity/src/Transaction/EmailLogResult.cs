namespace BRARERIX.Entity.Transaction
{
    /// <summary>
    /// Codes for EmailLog.EntityTypeId: the kind of party a queued mail concerns.
    /// </summary>
    public class EmailLogResult
    {
        public static class EmailLogEntityType
        {
            public const int TrainingServiceProvider = 2;
        }
    }
}

namespace BRARERIX.Entity.Enumeration
{
    public enum JobTypeEnum { }
    public enum SlotEnum { }
    public enum StatusActivityEnum { }

    /// <summary>
    /// Causes of a withdrawal, stored in TraineeWithdrawl.WithDrawlCause.
    /// </summary>
    public enum WithDrawnCauseEnum { Health = 1, Termination, Expelled, Trace }
}

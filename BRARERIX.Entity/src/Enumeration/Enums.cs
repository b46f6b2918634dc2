namespace BRARERIX.Entity.Enumeration
{
    public enum JobTypeEnum { }
    public enum SlotEnum { }
    public enum StatusActivityEnum { }

    /// <summary>
    /// Causes of a withdrawal, stored in TraineeWithdrawl.WithDrawlCause. Health, Termination and
    /// Expelled are among the withheld causes (TraineeWithdrawlService.Withheld: 6, 12, 13, 15).
    /// </summary>
    public enum WithDrawnCauseEnum { Health = 6, Termination = 12, Expelled = 13, Trace }
}

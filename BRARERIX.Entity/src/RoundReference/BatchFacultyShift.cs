namespace BRARERIX.Entity.RoundReference
{
    /// <summary>
    /// The shift a batch faculty teaches in. Start and end are "HH:mm" strings; GraceTime is the
    /// minutes after the start that still count as on time.
    /// </summary>
    public class BatchFacultyShift : BaseEntity<int>
    {
        public string Shift { get; set; }
        public string StartTime { get; set; }
        public string EndTime { get; set; }
        public decimal? GraceTime { get; set; }
    }
}

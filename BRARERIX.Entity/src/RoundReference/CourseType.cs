namespace BRARERIX.Entity.RoundReference
{
    /// <summary>
    /// Values of Course.CourseType, as CourseService.CourseTypes lists them (0 is Computer
    /// Fundamentals).
    /// </summary>
    public enum CourseType { CF = 0, LongCourse = 1, FastTrack = 2, ShortCourse = 3 }
}

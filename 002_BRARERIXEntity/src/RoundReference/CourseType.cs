namespace BRARERIX.Entity.RoundReference
{
    /// <summary>
    /// Values of Course.CourseType, as CourseService.CourseTypes lists them. CF is the Computer
    /// Fundamentals course, the basic course of the examination result mail.
    /// </summary>
    public enum CourseType
    {
        CF = 0,
        LongCourse = 1,
        FastTrack = 2,
        ShortCourse = 3
    }
}

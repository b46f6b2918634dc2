/*
 * Hands out a new DateTimeFormatInfo on every read, with short date pattern dd/MM/yyyy.
 */
namespace BioAttendanceService
{
    public class BrarerixApplication
    {
        public static System.Globalization.DateTimeFormatInfo DateFromatInfo
        {
            get { return new System.Globalization.DateTimeFormatInfo {ShortDatePattern="dd/MM/yyyy"}; }
        }
    }
}

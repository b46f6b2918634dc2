using System;

namespace BRARERIX.Service
{
    public static class ApplicationExtention
    {
        /// <summary>
        /// Ignores the receiver's value and returns current UTC converted to Bangladesh time.
        /// </summary>
        public static DateTime GetBdCurrentDateTime(this DateTime time)
        {
            DateTime dtNow = DateTime.UtcNow;
            TimeZoneInfo infor = TimeZoneInfo.FindSystemTimeZoneById("Bangladesh Standard Time");
            time = TimeZoneInfo.ConvertTime(dtNow, infor);
            return time;
        }
    }
}

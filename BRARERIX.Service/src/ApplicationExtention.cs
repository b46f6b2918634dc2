/*
 * Extension method that ignores the DateTime it is called on and returns the current UTC time
 * converted to the Bangladesh Standard Time system zone.
 */
using System;

namespace BRARERIX.Service
{
    public static class ApplicationExtention
    {
        public static DateTime GetBdCurrentDateTime(this DateTime time)
        {
            DateTime dtNow = DateTime.UtcNow;
            TimeZoneInfo bangladeshZone = TimeZoneInfo.FindSystemTimeZoneById("Bangladesh Standard Time");
            return TimeZoneInfo.ConvertTime(dtNow, bangladeshZone);
        }
    }
}

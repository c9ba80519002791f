using System;
using System.Globalization;
using Calculator202x;

namespace ObralinDat
{
    public static class AstroManager
    {
        /// <summary>
        /// The weekday's eighth of the daytime, 1 to 8, from Sunday to Saturday.
        /// </summary>
        static readonly int[] RahuPart = { 8, 2, 7, 5, 6, 4, 3 };

        /// <summary>
        /// The day's Rahukaal as "h:mm tt To h:mm tt" (invariant culture), or "" when the sun does
        /// not rise or set that day.
        /// </summary>
        /// <param name="timezone">hours.minutes: 5.3 is 5 h 30 min, -3.3 is -3 h 30 min</param>
        /// <param name="longitude">degrees, east positive, in the current culture</param>
        /// <param name="latitude">degrees, north positive, in the current culture</param>
        public static string GetRahuKaalForDay(DateTime date, double timezone, string longitude, string latitude, string place, Calculator.AyanamshName ayanamsha)
        {
            double zoneHours = Math.Truncate(timezone);
            double zone = zoneHours + Math.Sign(timezone) * Math.Round(Math.Abs(timezone - zoneHours) * 100) / 60;
            double lon = double.Parse(longitude, CultureInfo.CurrentCulture);
            double lat = double.Parse(latitude, CultureInfo.CurrentCulture);

            double? sunrise = SunEvent(date.Date, zone, lon, lat, true);
            double? sunset = SunEvent(date.Date, zone, lon, lat, false);
            if (sunrise == null || sunset == null)
            {
                return "";
            }
            double part = (sunset.Value - sunrise.Value) / 8;
            int k = RahuPart[(int)date.DayOfWeek];
            DateTime start = date.Date.AddMinutes(Math.Round(sunrise.Value + (k - 1) * part));
            DateTime end = date.Date.AddMinutes(Math.Round(sunrise.Value + k * part));
            return start.ToString("h:mm tt", CultureInfo.InvariantCulture) + " To " + end.ToString("h:mm tt", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Minutes after local midnight at which the sun's centre is 0.833 degrees below the
        /// horizon, rising or setting (NOAA's equations), or null when it does not cross it.
        /// </summary>
        static double? SunEvent(DateTime day, double zone, double longitude, double latitude, bool rising)
        {
            // Two passes: the second takes the sun's place at the first estimate of the event.
            double minutes = rising ? 360 : 1080;
            for (int pass = 0; pass < 2; pass++)
            {
                double julianDay = day.ToOADate() + 2415018.5 + (minutes / 60 - zone) / 24;
                double t = (julianDay - 2451545) / 36525;
                double meanLongitude = (280.46646 + t * (36000.76983 + t * 0.0003032)) % 360;
                double meanAnomaly = 357.52911 + t * (35999.05029 - 0.0001537 * t);
                double eccentricity = 0.016708634 - t * (0.000042037 + 0.0000001267 * t);
                double m = Radians(meanAnomaly);
                double centre = Math.Sin(m) * (1.914602 - t * (0.004817 + 0.000014 * t)) + Math.Sin(2 * m) * (0.019993 - 0.000101 * t) + Math.Sin(3 * m) * 0.000289;
                double omega = Radians(125.04 - 1934.136 * t);
                double apparentLongitude = Radians(meanLongitude + centre - 0.00569 - 0.00478 * Math.Sin(omega));
                double obliquity = Radians(23 + (26 + (21.448 - t * (46.815 + t * (0.00059 - t * 0.001813))) / 60) / 60 + 0.00256 * Math.Cos(omega));
                double declination = Math.Asin(Math.Sin(obliquity) * Math.Sin(apparentLongitude));
                double y = Math.Pow(Math.Tan(obliquity / 2), 2);
                double l0 = Radians(meanLongitude);
                double equationOfTime = 4 * Degrees(y * Math.Sin(2 * l0) - 2 * eccentricity * Math.Sin(m) + 4 * eccentricity * y * Math.Sin(m) * Math.Cos(2 * l0)
                    - 0.5 * y * y * Math.Sin(4 * l0) - 1.25 * eccentricity * eccentricity * Math.Sin(2 * m));
                double phi = Radians(latitude);
                double cosHourAngle = Math.Cos(Radians(90.833)) / (Math.Cos(phi) * Math.Cos(declination)) - Math.Tan(phi) * Math.Tan(declination);
                if (cosHourAngle < -1 || cosHourAngle > 1)
                {
                    return null;
                }
                double hourAngle = Degrees(Math.Acos(cosHourAngle));
                double solarNoon = 720 - 4 * longitude - equationOfTime + zone * 60;
                minutes = solarNoon + (rising ? -4 : 4) * hourAngle;
            }
            return minutes;
        }

        static double Radians(double degrees) => degrees * Math.PI / 180;

        static double Degrees(double radians) => radians * 180 / Math.PI;
    }
}

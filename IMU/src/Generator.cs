using System;

namespace IMU
{
    /// <summary>
    /// Builds the sensor clock command lines. The sensor answers the get commands with
    /// "$datget#YYYYMMDD" and "$timget#HHMMSS", which Parser.TryParseDate/TryParseTime read.
    /// </summary>
    public static class Generator
    {
        public static string GenerateGetDate()
        {
            return "$datget#\r\n";
        }

        public static string GenerateGetTime()
        {
            return "$timget#\r\n";
        }

        public static string GenerateSetDate(DateTime date)
        {
            return "$datset#" + date.ToString("yyyyMMdd") + "\r\n";
        }

        public static string GenerateSetTime(DateTime time)
        {
            return "$timset#" + time.ToString("HHmmss") + "\r\n";
        }
    }
}

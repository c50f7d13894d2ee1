/*
 * Converts angles between degrees and radians, and maps a total arm length to a whole-number ratio
 * from 1 to 10 through a fixed table of thresholds.
 */
using System;

namespace MiteVex.CraneVisualization
{
    /// <summary>
    /// Summary description for Utilities.
    /// </summary>
    public static class Utilities
    {
        public static double DegreeToRadian(double angle)
        {
            return (Math.PI * angle / 180.0);
        }

        public static double RadianToDegree(double angle)
        {
            return angle * (180.0 / Math.PI);
        }

        /// <summary>
        /// Each check overwrites ratio, so the highest threshold exceeded wins, and every bound is
        /// exclusive. For example, 30 is above 14.5 and 25.5 but not 40, giving 3; exactly 40 also
        /// gives 3; anything up to 14.5, including zero or negative lengths, gives 1.
        /// </summary>
        public static int GetTrackRatioValueForTotalArmsLength(double totalLength)
        {
            int ratio = 1;
            if (totalLength > 14.50)
                ratio = 2;
            if (totalLength > 25.50)
                ratio = 3;
            if (totalLength > 40)
                ratio = 4;
            if (totalLength > 60)
                ratio = 5;
            if (totalLength > 80)
                ratio = 6;
            if (totalLength > 100)
                ratio = 7;
            if (totalLength > 120)
                ratio = 8;
            if (totalLength > 140)
                ratio = 9;
            if (totalLength > 160)
                ratio = 10;
            return ratio;
        }
    }
}

/*
 * Helpers for linear scaling and for listing divisors.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MiteVex.AppCode
{
    public static class NumberHelpers
    {
        /// <summary>
        /// Maps current linearly: 12 in the range 4–20 maps onto 0–100 as 50.
        /// </summary>
        public static double AnalogCalculator(double current, double valueMin, double valueMax, double currentMin, double currentMax)
        {
            return valueMin + (valueMax - valueMin) * ((current - currentMin) / (currentMax - currentMin));
        }

        public static IEnumerable<int> GetFactors(int value)
        {
            // 12 yields 1, 2, 3, 4, 6, 12; zero yields nothing.
            return Enumerable.Range(1, value).Where(i => value % i == 0);
        }
    }
}

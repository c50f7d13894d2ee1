/*
 * Checks that the date and time set commands embed the moment as yyyyMMdd and HHmmss, and that
 * Parser.TryParseDate reads a set-date command renamed to get back as the same date.
 */
using System;
using IMU;
using Xunit;

namespace MiteVex.Tests
{
    public class GeneratorTests
    {
        [Fact]
        public void ClockCommandsCarryTheDateAndTimeTheParserReadsBack()
        {
            var when = new DateTime(2026, 3, 7, 14, 5, 9);
            Assert.Equal("$datset#20260307\r\n", Generator.GenerateSetDate(when));
            Assert.Equal("$timset#140509\r\n", Generator.GenerateSetTime(when));
            DateTime date;
            Assert.True(Parser.TryParseDate(Generator.GenerateSetDate(when).Replace("set", "get"), out date));
            Assert.Equal(when.Date, date);
        }
    }
}

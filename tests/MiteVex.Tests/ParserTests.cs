/*
 * Feeds table rows to IMU.Parser's Try methods through small switch helpers. Each helper maps a
 * row's kind or sentence tag to one parser method, with its outputs bound to slots of a double
 * array, and Check then compares the result. Arrays start at U where a row must show a field left
 * untouched, and at zero elsewhere. Binary rows are written as hex text that Hex turns into bytes,
 * and parsed dates are folded into doubles by Stamp so they fit the same arrays.
 */
using System;
using System.Globalization;
using System.Linq;
using IMU;
using Xunit;

namespace MiteVex.Tests
{
    /// <summary>
    /// One theory per family of input that IMU.Parser reads. A row with expected values must parse
    /// to them; a row without any must give false. Outputs are listed in the order of the ref
    /// parameters of the method the row reaches.
    /// </summary>
    public class ParserTests
    {
        // Marks an output the parser must leave as it was.
        const double U = -999;

        /// <summary>
        /// An empty expected list demands false; otherwise the call must succeed and each listed
        /// output must match within 1e-4. Outputs past the listed ones are not checked.
        /// </summary>
        static void Check(bool ok, double[] actual, double[] expected)
        {
            Assert.Equal(expected.Length > 0, ok);
            for (int i = 0; i < expected.Length; i++)
                Assert.Equal(expected[i], actual[i], 1e-4);
        }

        static byte[] Hex(string hex)
        {
            // Spaces and '|' both separate bytes, so "00 90 | F4" gives three bytes; only the
            // Simrad case splits on '|' first, to cut the input into reads.
            return hex.Split(new[] { ' ', '|' }, StringSplitOptions.RemoveEmptyEntries).Select(h => Convert.ToByte(h, 16)).ToArray();
        }

        // A date output as the number yyyyMMddHHmmss, so it can sit in a row of doubles.
        static double Stamp(DateTime d)
        {
            // For example, 2026-03-07 14:05:09 becomes 20260307140509.0; a double holds a 14-digit
            // whole number exactly.
            return double.Parse(d.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Chooses the parser by the five characters after the '$'; any tag not listed, PSMCJ among
        /// them, goes to TryParsePSMCJ.
        /// </summary>
        static bool Sentence(string line, double[] v)
        {
            var date = DateTime.MinValue;
            // The int serial starts at U, and v[0] receives it after TryParsePSMCF whatever the
            // result, so a failed PSMCF row still leaves U there.
            var serial = (int)U;
            bool ok;
            switch (line.Substring(1, 5))
            {
                case "PSMCA": return Parser.TryParsePSMCA(ref line, ref v[0], ref v[1], ref v[2], ref v[3], ref v[4]);
                case "PSMCC": return Parser.TryParsePSMCC(ref line, ref v[0], ref v[1], ref v[2], ref v[3], ref v[4], ref v[5], ref v[6], ref v[7], ref v[8], ref v[9], ref v[10], ref v[11]);
                case "PSMCI": return Parser.TryParsePSMCI(ref line, ref v[0], ref v[1], ref v[2], ref v[3], ref v[4], ref v[5], ref v[6], ref v[7], ref v[8], ref v[9], ref v[10], ref v[11]);
                case "PSMCM": return Parser.TryParsePSMCM(ref line, ref v[0], ref v[1], ref v[2], ref v[3], ref v[4], ref v[5], ref v[6], ref v[7], ref v[8], ref v[9], ref v[10], ref v[11]);
                case "PSMCD": return Parser.TryParsePSMCD(ref line, ref v[0], ref v[1], ref v[2], ref v[3], ref v[4]);
                case "PSMCH": return Parser.TryParsePSMCH(ref line, ref v[0], ref v[1], ref v[2], ref v[3]);
                case "PSMCV": return Parser.TryParsePSMCV(ref line, ref v[0], ref v[1], ref v[2], ref v[3], ref v[4], ref v[5]);
                case "PSMCS": return Parser.TryParsePSMCS(ref line, ref v[0], ref v[1], ref v[2]);
                case "PSMCE": return Parser.TryParsePSMCE(ref line, ref v[0], ref v[1], ref v[2], ref v[3], ref v[4], ref v[5]);
                case "PSMCR": return Parser.TryParsePSMCR(ref line, ref v[0], ref v[1]);
                case "PRDID": return Parser.TryParsePRDID(ref line, ref v[0], ref v[1]);
                case "PSMCK": return Parser.TryParsePSMCK(ref line, ref v[0], ref v[1], ref v[2], ref v[3], ref v[4]);
                case "PSMCB": return Parser.TryParsePSMCB(ref line, ref v[0], ref v[1], ref v[2], ref v[3], ref v[4], ref v[5], ref v[6], ref v[7], ref v[8], ref v[9], ref v[10], ref v[11], ref v[12], ref v[13], ref v[14], ref v[15], ref v[16], ref v[17]);
                case "PSMCF":
                    ok = Parser.TryParsePSMCF(ref line, ref serial, ref v[1], ref v[2], ref v[3], ref v[4], ref v[5]);
                    v[0] = serial;
                    return ok;
                case "PSMCG":
                    ok = Parser.TryParsePSMCG(ref line, ref date, ref v[1], ref v[2], ref v[3], ref v[4], ref v[5], ref v[6], ref v[7], ref v[8]);
                    break;
                default:
                    ok = Parser.TryParsePSMCJ(ref line, ref date, ref v[1], ref v[2], ref v[3], ref v[4], ref v[5], ref v[6], ref v[7], ref v[8]);
                    break;
            }
            // Only a date the parser set replaces v[0]. After a failed PSMCG or PSMCJ the date
            // stays MinValue and v[0] keeps U, as the all-U check in PsmcAndPrdidSentences
            // requires.
            if (date != DateTime.MinValue)
                v[0] = Stamp(date);
            return ok;
        }

        /// <summary>
        /// Rows show which endings each tag accepts: PSMCC must fail without the '*' part while
        /// PSMCG passes without it, and PSMCK fails with it. PRDID fills its two outputs in the
        /// other order, so "-2.50,1.25" gives 1.25 then -2.5.
        /// </summary>
        [Theory]
        [InlineData("$PSMCA,1.25,-2.50,0.10,0.20,-0.30", 1.25, -2.5, 0.1, 0.2, -0.3)]
        [InlineData("$PSMCC,1.1,-2.2,3.3,0.4,-0.5,0.6,0.07,-0.08,0.09,0.1,-0.2,9.81*4F\r\n", 1.1, -2.2, 3.3, 0.4, -0.5, 0.6, 0.07, -0.08, 0.09, 0.1, -0.2, 9.81)]
        [InlineData("$PSMCI,1.1,-2.2,3.3,0.4,-0.5,0.6,0.07,-0.08,0.09,0.1,-0.2,0.3*4F\r\n", 1.1, -2.2, 3.3, 0.4, -0.5, 0.6, 0.07, -0.08, 0.09, 0.1, -0.2, 0.3)]
        [InlineData("$PSMCM,1.1,-2.2,3.3,0.4,-0.5,0.6,0.07,-0.08,0.09,0.1,-0.2,9.81*4F\r\n", 1.1, -2.2, 3.3, 0.4, -0.5, 0.6, 0.07, -0.08, 0.09, 0.1, -0.2, 9.81)]
        [InlineData("$PSMCD,1.1,-2.2,0.3,-0.4,0.5,*4F\r\n", 1.1, -2.2, 0.3, -0.4, 0.5)]
        [InlineData("$PSMCF0000042,1.5,-2.5,0.3,0.4,-0.5\r\n", 42.0, 1.5, -2.5, 0.3, 0.4, -0.5)]
        [InlineData("$PSMCH,1.5,-2.5,0.3,-0.04*4F", 1.5, -2.5, 0.3, -0.04)]
        [InlineData("$PSMCV,1.5,-2.5,0.3,0.4,-0.5,0.06*4F", 1.5, -2.5, 0.3, 0.4, -0.5, 0.06)]
        [InlineData("$PSMCS,1.5,-2.5,0.3*4F", 1.5, -2.5, 0.3)]
        [InlineData("$PSMCE,1.5,-2.5,3.5,0.3,-0.4,0.5*4F", 1.5, -2.5, 3.5, 0.3, -0.4, 0.5)]
        [InlineData("$PSMCR,1.5,-2.5*4F", 1.5, -2.5)]
        [InlineData("$PRDID,-2.50,1.25,123.4*4F", 1.25, -2.5)]
        [InlineData("$PSMCG,2026-03-07,14:05:09,1.5,-2.5,0.1,-0.2,0.3,0.01,-0.02,9.81*4F", 20260307140509.0, 1.5, -2.5, 0.1, -0.2, 0.3, 0.01, -0.02, 9.81)]
        [InlineData("$PSMCJ,2026-03-07,14:05:09,1.5,-2.5,0.1,-0.2,0.3,0.01,-0.02,9.81\r\n", 20260307140509.0, 1.5, -2.5, 0.1, -0.2, 0.3, 0.01, -0.02, 9.81)]
        [InlineData("$PSMCK,0.5,-0.1,9.81,1.5,-2.5\r\n", 0.5, -0.1, 9.81, 1.5, -2.5)]
        [InlineData("$PSMCB,1.0,-2.0,3.0,0.4,-0.5,0.6,0.07,-0.08,0.09,0.1,-0.2,0.3,0.04,-0.05,0.06,0.1,-0.2,9.81*4F", 1.0, -2.0, 3.0, 0.4, -0.5, 0.6, 0.07, -0.08, 0.09, 0.1, -0.2, 0.3, 0.04, -0.05, 0.06, 0.1, -0.2, 9.81)]
        [InlineData("$PSMCG,2026-03-07,14:05:09,1.5,-2.5,0.1,-0.2,0.3,0.01,-0.02,9.81", 20260307140509.0, 1.5, -2.5, 0.1, -0.2, 0.3, 0.01, -0.02, 9.81)]
        [InlineData("$PSMCA,1.25,-2.50,0.10,n/a,-0.30")]
        [InlineData("$PSMCC,1.1,-2.2,3.3,0.4,-0.5,0.6,0.07,-0.08,0.09,0.1,-0.2,9.81")]
        [InlineData("$PRDID,-2.50,1.25,n/a*4F")]
        [InlineData("$PSMCK,0.5,-0.1,9.81,1.5,-2.5*4F")]
        public void PsmcAndPrdidSentences(string line, params double[] expected)
        {
            // Eighteen slots, as many as the widest parser, TryParsePSMCB, fills.
            var v = Enumerable.Repeat(U, 18).ToArray();
            Check(Sentence(line, v), v, expected);
            // A sentence that fails leaves every output as it was.
            if (expected.Length == 0)
                Assert.All(v, x => Assert.Equal(U, x));
        }

        /// <summary>
        /// TryParseAadiWave is the only one taking the line by value; any kind not listed goes to
        /// TryParseAMS.
        /// </summary>
        static bool Logger(string kind, string line, double[] v)
        {
            switch (kind)
            {
                case "TRO": return Parser.TryParseTRO(ref line, ref v[0], ref v[1]);
                case "TRH": return Parser.TryParseTRH(ref line, ref v[0], ref v[1], ref v[2]);
                case "MDL": return Parser.TryParseMDL(ref line, ref v[0], ref v[1], ref v[2]);
                case "Digilog": return Parser.TryParseDigilog(ref line, ref v[0], ref v[1], ref v[2]);
                case "MicroTilt": return Parser.TryParseMicroTilt(ref line, ref v[0], ref v[1]);
                case "CDL1": return Parser.TryParseCDL1(ref line, ref v[0], ref v[1], ref v[2]);
                case "TCM2": return Parser.TryParseTCM2(ref line, ref v[0], ref v[1], ref v[2], ref v[3], ref v[4], ref v[5], ref v[6]);
                case "HDG": return Parser.TryParseHDG(ref line, ref v[0], ref v[1], ref v[2]);
                case "HDM": return Parser.TryParseHDM(ref line, ref v[0]);
                case "Aadi": return Parser.TryParseAadiWave(line, ref v[0], ref v[1], ref v[2], ref v[3]);
                default: return Parser.TryParseAMS(ref line, ref v[0], ref v[1], ref v[2]);
            }
        }

        /// <summary>
        /// In TRO and TRH, the letter after each number sets its sign and the second number comes
        /// out first: "1.50,M,2.25,P" gives -2.25 and 1.5, while "1.50,P,2.25,B" gives 2.25 and
        /// -1.5. MDL fields are fixed-point, so "H3584P+0150" gives 358.4 and 1.5. A TRO number
        /// without decimals, an HDM "n/a" and an AMS STATUS other than VALID must fail.
        /// </summary>
        [Theory]
        [InlineData("TRO", "$PSTRO,1.50,M,2.25,P*3A\r\n", -2.25, 1.5)]
        [InlineData("TRO", "$PSTRO,1.50,P,2.25,B*3A\r\n", 2.25, -1.5)]
        [InlineData("TRH", "$IITRH,1.50,P,2.25,B,0.30,O*3A\r\n", 2.25, -1.5, 0.3)]
        [InlineData("TRH", "$IITRH,1.50,M,2.25,P,0.30,U*3A\r\n", -2.25, 1.5, -0.3)]
        [InlineData("MDL", "H3584P+0150R-0125\r\n", 358.4, 1.5, -1.25)]
        [InlineData("Digilog", "H1205P-0310R+0045E\r\n", 120.5, -3.1, 0.45)]
        [InlineData("MicroTilt", "P+00.16R-01.25\r\n", 0.16, -1.25)]
        [InlineData("CDL1", "H358.2P+000.03R-000.02T39.4D\r\n", 358.2, 0.03, -0.02)]
        [InlineData("TCM2", "$C0123.4P-01.07R+02.25X0.012Y-0.034Z1.005T+25.6E0000*5A\r\n", 123.4, -1.07, 2.25, 25.6, 0.012, -0.034, 1.005)]
        [InlineData("HDG", "$HCHDG,123.4,1.5,E,2.5,W*2F\r\n", 123.4, 1.5, 2.5)]
        [InlineData("AMS", "HEADING = 123.4\r\nTILT = -1.5\r\nXTILT = 2.25\r\nSTATUS = VALID\r\n", 123.4, -1.5, 2.25)]
        [InlineData("Aadi", "MEASUREMENT\tTide Level[m]\t1.5\tSign. Height[m]\t2.25\tMax Height[m]\t3.5\tMean Period[s]\t7.25", 1.5, 2.25, 3.5, 7.25)]
        [InlineData("TRO", "$PSTRO,1,M,2.25,P*3A\r\n")]
        [InlineData("HDM", "$HCHDM,123.4,M*2F\r\n", 123.4)]
        [InlineData("HDM", "$HCHDM,n/a,M*2F\r\n")]
        [InlineData("AMS", "HEADING = 123.4\r\nSTATUS = INVALID\r\n")]
        public void LoggerLines(string kind, string line, params double[] expected)
        {
            // Seven slots, for TCM2, the widest; they start at zero, so these rows cannot show an
            // untouched output.
            var v = new double[7];
            Check(Logger(kind, line, v), v, expected);
        }

        /// <summary>
        /// In TSS1, "-0123 +0250 -0075" gives 2.5, -0.75 and -1.23, so the first number comes out
        /// last. The last argument is true only for the "TSS1 swapped" row, and only the sixth
        /// output differs between the two TSS1 rows. TSS3 reads "-0930" as -9.3. A non-digit or a
        /// point inside a field must fail.
        /// </summary>
        [Theory]
        [InlineData("TSS1", ":1A0010 -0123 +0250 -0075", 2.5, -0.75, -1.23, 0.9958, 0.9958, 0.01)]
        [InlineData("TSS1 swapped", ":1A0180 -0123 +0250 -0075", 2.5, -0.75, -1.23, 0.9958, 0.9958, -20.479375)]
        [InlineData("TSS3", ": -0930 +0916 -0880 +0962", -9.3, 9.16, -8.8, 9.62)]
        [InlineData("TSS1", ":1A0010 -01X3 +0250 -0075")]
        [InlineData("TSS3", ": -0930 +0916 -0880 +09.2")]
        public void TssLines(string kind, string line, params double[] expected)
        {
            var v = new double[6];
            var ok = kind == "TSS3"
                ? Parser.TryParseTSS3(ref line, ref v[0], ref v[1], ref v[2], ref v[3])
                : Parser.TryParseTSS1(ref line, ref v[0], ref v[1], ref v[2], ref v[3], ref v[4], ref v[5], kind != "TSS1");
            Check(ok, v, expected);
        }

        /// <summary>
        /// Only the plain TryParseAnalogValues has two outputs; the numbered ones fill three.
        /// </summary>
        static bool Analog(string kind, string line, double[] v)
        {
            switch (kind)
            {
                case "10": return Parser.TryParseAnalogValues10(ref line, ref v[0], ref v[1], ref v[2]);
                case "20": return Parser.TryParseAnalogValues20(ref line, ref v[0], ref v[1], ref v[2]);
                case "30": return Parser.TryParseAnalogValues30(ref line, ref v[0], ref v[1], ref v[2]);
                case "40": return Parser.TryParseAnalogValues40(ref line, ref v[0], ref v[1], ref v[2]);
                case "6": return Parser.TryParseAnalogValues6(ref line, ref v[0], ref v[1], ref v[2]);
                case "7": return Parser.TryParseAnalogValues7(ref line, ref v[0], ref v[1], ref v[2]);
                default: return Parser.TryParseAnalogValues(ref line, ref v[0], ref v[1]);
            }
        }

        // kind is the suffix of TryParseAnalogValues*, "" for the plain one.
        [Theory]
        [InlineData("", "#AI 0 12.00", 10.0, 0.0)]
        [InlineData("", "#AI 7 8.00", 0.0, 5.0)]
        [InlineData("10", "#AI 0 5.00", 0.25, 0.0, 0.0)]
        [InlineData("20", "#AI 2 -3.25", 0.0, 0.0, -3.25)]
        [InlineData("30", "#AI 1 5.00", 0.0, 15.0, 0.0)]
        [InlineData("30", "#AI 2 5.00", 0.0, 0.0, 5.0)]
        [InlineData("40", "#AI 2 20.00", 0.0, 0.0, 60.0)]
        [InlineData("40", "#AI 9 20.00", 0.0, 0.0, 0.0)]
        [InlineData("6", "#AI 1 4.00", 0.0, 2.0, 0.0)]
        [InlineData("7", "#AI 0 16.00", 2.5, 0.0, 0.0)]
        [InlineData("10", "#AI 3 5.00")]
        [InlineData("20", "#AI 0 1,5")]
        [InlineData("40", "#AI")]
        public void AnalogLines(string kind, string line, params double[] expected)
        {
            // The channel number decides which output takes the reading: for "30", channel 1 fills
            // the second output and channel 2 the third. An unlisted channel, such as 9 for "40",
            // still succeeds with all zeros. Channel 3 for "10", a decimal comma, or a line with
            // no channel must fail.
            var v = new double[3];
            Check(Analog(kind, line, v), v, expected);
        }

        /// <summary>
        /// The two lines differ only in their last four characters, and non-hex ones there must
        /// make the parse fail.
        /// </summary>
        [Theory]
        [InlineData("$SELLEZO03E8FFFFZZZZ\r\n")]
        [InlineData("$SELLEZO03E8FFFFFC18\r\n", 1.0, -0.001, -1.0)]
        public void BoschRexrothLines(string line, params double[] expected)
        {
            var v = new double[3];
            Check(Parser.TryParseBoschRexroth(ref line, ref v[0], ref v[1], ref v[2]), v, expected);
        }

        /// <summary>
        /// expected is passed in only for the Binary String 4 case, which builds its packet from
        /// it.
        /// </summary>
        static bool Frame(string kind, string hex, double[] expected, double[] v)
        {
            var data = Hex(hex);
            switch (kind)
            {
                case "SELLEZO1": return Parser.TryParseSELLEZO1(data, ref v[0], ref v[1]);
                case "SELLEZO1 text":
                    // Each byte becomes one char of the same value, so the string overload is fed
                    // the same frame as the byte one.
                    var text = new string(data.Select(b => (char)b).ToArray());
                    return Parser.TryParseSELLEZO1(ref text, ref v[0], ref v[1]);
                case "SELLEZO2": return Parser.TryParseSELLEZO2(data, ref v[0], ref v[1]);
                case "Atlas": return Parser.TryParseAtlas(data, ref v[0], ref v[1], ref v[2]);
                case "DCN": return Parser.TryParseDCNStandardNav(data, ref v[0], ref v[1], ref v[2], ref v[3], ref v[4]);
                case "Anschutz": return Parser.TryParseAnschutzSTD30(data, ref v[0], ref v[1]);
                case "Simrad":
                    // Each '|' ends one read: the parser keeps a partial frame for the next call.
                    var ok = false;
                    foreach (var read in hex.Split('|'))
                        ok = Parser.TryParseSimrad(Hex(read), ref v[0], ref v[1], ref v[2], ref v[3]);
                    // Only the last read's result is returned.
                    return ok;
                default:
                    // Binary String 4: the header bytes, the expected values as big-endian floats
                    // (zeros for a malformed row), then two trailing bytes.
                    var packet = data.ToList();
                    // A malformed row still gets eighteen zero floats, so the frame has full
                    // length and only its header can make it fail.
                    foreach (var x in expected.Length > 0 ? expected : new double[18])
                        packet.AddRange(Enumerable.Reverse(BitConverter.GetBytes((float)x)));
                    packet.AddRange(new byte[2]);
                    // A read that ends inside its last frame.
                    if (kind == "BIN4 cut")
                        packet.RemoveRange(packet.Count - 4, 4);
                    return Parser.TryParseBinary4(packet.ToArray(), ref v[0], ref v[1], ref v[2], ref v[3], ref v[4], ref v[5], ref v[6], ref v[7], ref v[8], ref v[9], ref v[10], ref v[11], ref v[12], ref v[13], ref v[14], ref v[15], ref v[16], ref v[17]);
            }
        }

        /// <summary>
        /// Each row without values differs from a passing row of its kind in a single byte, except
        /// BIN4 cut; the failing Simrad row is also given as one read. The DCN and Anschutz rows
        /// that start with an extra FF must still parse to the same values. The BIN4 cut row puts
        /// zeros before the header and loses the end of its packet.
        /// </summary>
        [Theory]
        [InlineData("SELLEZO1", "5A A5 01 03 00 00 00 00 00 00 00 40 00 E0 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 24 AA", 45.0, -22.5)]
        [InlineData("SELLEZO2", "01 07 00 1E 00 00 00 E0 00 00 00 10 00 00 00", 22.5, -45.0)]
        [InlineData("Atlas", "10 40 00 E0 00 05 DC 00 10", 90.0, -45.0, 1.5)]
        [InlineData("Simrad", "00 90 2E FB | F4 01 CE FF A0 8C", -12.34, 5.0, -0.5, 360.0)]
        [InlineData("DCN", "1B 00 05 00 00 00 00 00 39 30 00 00 00 40 00 00 E0 00 00 00 00 00 00 00 00 00", 12345.0, 22.5, -11.25)]
        [InlineData("Anschutz", "02 60 40 40 40 40 40 40 40 40 40 40 40 40 40 40 40 03", 180.04395)]
        [InlineData("BIN4", "24 42 49 4E 34 2C", 1.5, -2.25, 90.0, 0.5, -0.25, 3.0, 0.125, -8.0, 4.5, 0.75, -1.5, 2.25, -0.375, 6.0, 0.0625, 0.5, -0.5, 9.75)]
        [InlineData("SELLEZO1 text", "5A A5 01 03 00 00 00 00 00 00 00 40 00 E0 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 24 AA", 45.0, -22.5)]
        [InlineData("DCN", "FF 1B 00 05 00 00 00 00 00 39 30 00 00 00 40 00 00 E0 00 00 00 00 00 00 00 00 00", 12345.0, 22.5, -11.25)]
        [InlineData("Anschutz", "FF 02 60 40 40 40 40 40 40 40 40 40 40 40 40 40 40 40 03", 180.04395)]
        [InlineData("SELLEZO1", "5A A5 01 03 00 00 00 00 00 00 00 40 00 E0 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 25 AA")]
        [InlineData("SELLEZO2", "02 07 00 1E 00 00 00 E0 00 00 00 10 00 00 00")]
        [InlineData("Atlas", "10 40 00 E0 00 05 DC 00 11")]
        [InlineData("Simrad", "00 91 2E FB F4 01 CE FF A0 8C")]
        [InlineData("DCN", "1B 01 05 00 00 00 00 00 39 30 00 00 00 40 00 00 E0 00 00 00 00 00 00 00 00 00")]
        [InlineData("Anschutz", "03 60 40 40 40 40 40 40 40 40 40 40 40 40 40 40 40 03")]
        [InlineData("BIN4", "24 42 49 4E 35 2C")]
        [InlineData("BIN4 cut", "00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 24 42 49 4E 34 2C")]
        public void BinaryFrames(string kind, string hex, params double[] expected)
        {
            // Eighteen slots, the most any frame parser here fills.
            var v = new double[18];
            Check(Frame(kind, hex, expected, v), v, expected);
        }

        /// <summary>
        /// PENCR fields are hex, and the expected values equal each field over 65535: 8000 is
        /// 32768, and 32768/65535 ≈ 0.500008. A bad first PENCR field leaves U and still succeeds,
        /// and a PENCO "n/a" gives 0.0. A missing field or a bad later PENCO field fails.
        /// </summary>
        [Theory]
        [InlineData("$PENCR,FFFF,8000,0000,4000,0100\r\n", 1.0, 0.500008, 0.0, 0.250004, 0.003906)]
        [InlineData("$PENCR,XYZ,8000,0000,4000,0100\r\n", U, 0.500008, 0.0, 0.250004, 0.003906)]
        [InlineData("$PENCO,1.5,-2.25,0.125,300,-4e-2\r\n", 1.5, -2.25, 0.125, 300.0, -0.04)]
        [InlineData("$PENCO,n/a,-2.25,0.125,300,-4e-2\r\n", 0.0, -2.25, 0.125, 300.0, -0.04)]
        [InlineData("$PENCR,FFFF,8000,0000,4000\r\n")]
        [InlineData("$PENCO,1.5,-2.25,x,300,-4e-2\r\n")]
        public void EncoderSentences(string line, params double[] expected)
        {
            var v = Enumerable.Repeat(U, 5).ToArray();
            var ok = line.StartsWith("$PENCR")
                ? Parser.TryParsePenCR(line, ref v[0], ref v[1], ref v[2], ref v[3], ref v[4])
                : Parser.TryParsePenCO(line, ref v[0], ref v[1], ref v[2], ref v[3], ref v[4]);
            Check(ok, v, expected);
        }

        /// <summary>
        /// Turns each reply into a string so one theory covers dates, times and sensor names; null
        /// means the parser returned false. A time is shown as its TimeSpan after today's midnight,
        /// e.g. "14:05:09".
        /// </summary>
        static string Reply(string line)
        {
            DateTime d;
            if (line.StartsWith("$datget#"))
                return Parser.TryParseDate(line, out d) ? d.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) : null;
            if (line.StartsWith("$timget#"))
                return Parser.TryParseTime(line, out d) ? (d - DateTime.Today).ToString() : null;
            string name = null;
            return Parser.TryParseSensorName(ref line, ref name) ? name : null;
        }

        /// <summary>
        /// A version number maps to a model name: "1083600" gives "IMU-108-30", the name
        /// LocateTests expects the form to show. A date with too few digits, a letter in the time
        /// or a too short version must give null.
        /// </summary>
        [Theory]
        [InlineData("$datget#20260307\r\n", "2026-03-07")]
        [InlineData("$timget#140509\r\n", "14:05:09")]
        [InlineData("$ver#70000\r\n", "IMU-007")]
        [InlineData("$ver#1083600\r\n", "IMU-108-30")]
        [InlineData("$datget#2026\r\n", null)]
        [InlineData("$datget#2026030", null)]
        [InlineData("$timget#14h509\r\n", null)]
        [InlineData("$ver#99\r\n", null)]
        public void SensorReplies(string line, string expected)
        {
            Assert.Equal(expected, Reply(line));
        }
    }
}

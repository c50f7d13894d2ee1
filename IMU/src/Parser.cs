/*
 * Turns raw output from motion, heading, tilt, analog and environmental sensors into numbers, with
 * one TryParse method for each wire format; each method returns true when it decoded a record and
 * hands the values back through ref or out parameters. Text input is read in three ways: regexes
 * built once by the static constructor find sentences that are then cut by fixed offsets or split
 * apart, a comma walk steps field by field after a header such as $PSMCA, and fixed-position
 * records are sliced by index. Binary formats are byte-at-a-time state machines over the whole
 * buffer; in the SELLEZO1, Atlas and Simrad parsers a later complete frame overwrites an earlier
 * one. The analog channel parsers share TryParseAnalogValue and AnalogCalculator and differ only
 * in the linear ranges they pass. The one static field that changes after construction is
 * simradBuffer, which TryParseSimrad keeps between calls so that a frame split across two reads
 * can still be completed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Globalization;


namespace IMU
{
    /// <summary>
    /// Success is reported only by the bool result. TSS1, TSS3, AMS, BoschRexroth, PenCR, PenCO and
    /// CraneQuery write their outputs one field at a time, so after a false return their ref
    /// outputs may be partly updated. The comma-walk and regex parsers first gather values in
    /// locals and copy them out only once a whole record has parsed.
    /// </summary>
    public static class Parser
    {
        const bool Compile = false;
        #region Regex patterns

        /// <summary>
        /// Every pattern of this form requires a decimal point in each number, so "1" does not
        /// match while "1.0" does. The (-|\+){0,1} prefix allows at most one leading sign.
        /// </summary>
        const string PatternPRDID = @"\$PRDID,((-|\+){0,1}\d+\.\d+),(-|\+){0,1}\d+\.\d+,(-|\+){0,1}\d+\.\d+";
        // $--TROx.x,M,x.x,M,M,c*hh<CR><LF>
        const string PatternTRO = @"\$..TRO,(-|\+){0,1}\d+\.\d+,.,(-|\+){0,1}\d+\.\d+,.\*..";
        // $--TRHx.x,M,x.x,M,x.x,B*hh<CR><LF>
        const string PatternTRH = @"\$..TRH,\d+\.\d+,.,\d+\.\d+,.,\d+\.\d+,.";
        /// <summary>
        /// The numbers have no decimal point. TryParseMDL slices each match at fixed offsets, which
        /// only line up when the heading has four digits and pitch and roll each have an explicit
        /// sign followed by four digits, as in H3582P+0016R-0125.
        /// </summary>
        const string PatternMDL = @"H\d+P(-|\+){0,1}\d+R(-|\+){0,1}\d+";
        /// <summary>
        /// Same layout as PatternMDL, with one more required letter, E or S, at the end.
        /// </summary>
        const string PatternDigilog = @"H\d+P(-|\+){0,1}\d+R(-|\+){0,1}\d+(E|S)";
        // +P0.16R-1.25
        const string PatternMicroTilt = @"P(-|\+){0,1}\d+\.\d+R(-|\+){0,1}\d+\.\d+";
        // H358.2P0.03R-0.02T39.4D
        const string PatternCDL1 = @"H\d+\.\dP(-|\+){0,1}\d+\.\d+R(-|\+){0,1}\d+\.\d+T\d+\.\dD*";
        // $C0004.1P-00.07R-00.25X0.000Y0.000Z1.00T+25.6EBF
        const string PatternTCM2 = @"\$C\d+\.\d+P(-|\+){0,1}\d+\.\d+R(-|\+){0,1}\d+\.\d+X(-|\+){0,1}\d+\.\d+Y(-|\+){0,1}\d+\.\d+Z(-|\+){0,1}\d+\.\d+T(-|\+){0,1}\d+.\d+E......";
        // $--HDGx.x,x.x,a,x.x,a*hh<CR><LF>
        const string PatternHDG = @"\$..HDG,(-|\+){0,1}\d+\.\d+,(-|\+){0,1}\d+\.\d+,.,(-|\+){0,1}\d+\.\d+,.\*..";
        // $PSMCA,Roll_angle,Pitch_angle,Heave,Surge,Sway*hh<CR><LF>
        const string PatternPSMCA = @"\$PSMCA,(-|\+){0,1}\d+\.\d+,(-|\+){0,1}\d+\.\d+,(-|\+){0,1}\d+\.\d+,(-|\+){0,1}\d+\.\d+,(-|\+){0,1}\d+\.\d+";
        // $PSMCC,Roll_angle,Pitch_angle,Yaw_angle,Surge,Sway,Heave,Surge_velocity,Sway_velocity,Heave_velocity,Acc_X,Acc_Y,Acc_Z*hh<CR><LF>
        const string PatternPSMCC = @"\$PSMCC,(-|\+){0,1}\d+\.\d+,(-|\+){0,1}\d+\.\d+,(-|\+){0,1}\d+\.\d+,(-|\+){0,1}\d+\.\d+,(-|\+){0,1}\d+\.\d+,(-|\+){0,1}\d+\.\d+,(-|\+){0,1}\d+\.\d+,(-|\+){0,1}\d+\.\d+,(-|\+){0,1}\d+\.\d+,(-|\+){0,1}\d+\.\d+,(-|\+){0,1}\d+\.\d+,(-|\+){0,1}\d+\.\d+\*..";
        // $PSMCI,Roll_angle,Pitch_angle,Yaw_angle,Roll_velocity,Pitch_velocity,Yaw_velocity,Surge,Sway,Heave,Surge_velocity,Sway_velocity,Heave_velocity*hh<CR><LF>
        const string PatternPSMCI = @"\$PSMCI,(-|\+){0,1}\d+\.\d+,(-|\+){0,1}\d+\.\d+,(-|\+){0,1}\d+\.\d+,((-|\+){0,1}\d+\.\d+),((-|\+){0,1}\d+\.\d+),((-|\+){0,1}\d+\.\d+),(-|\+){0,1}\d+\.\d+,(-|\+){0,1}\d+\.\d+,(-|\+){0,1}\d+\.\d+,(-|\+){0,1}\d+\.\d+,(-|\+){0,1}\d+\.\d+,(-|\+){0,1}\d+\.\d+\*..";
        // $PSMCD,Roll_angle,Pitch_angle,Roll_velocity,Pitch_velocity,Yaw_velocity,*hh<CR><LF>
        const string PatternPSMCD = @"\$PSMCD,((-|\+){0,1}\d+\.\d+),((-|\+){0,1}\d+\.\d+),((-|\+){0,1}\d+\.\d+),((-|\+){0,1}\d+\.\d+),((-|\+){0,1}\d+\.\d+),.\*..";
        // $PSMCF0001,Roll_angle,Pitch_angle,Heave,Surge,Sway*hh<CR><LF>
        const string PatternPSMCF = @"\$PSMCF\d+,((-|\+){0,1}\d+\.\d+),((-|\+){0,1}\d+\.\d+),((-|\+){0,1}\d+\.\d+),((-|\+){0,1}\d+\.\d+),((-|\+){0,1}\d+\.\d+)";
        // $PSMCH,Roll_angle,Pitch_angle,Heave,Heave_Velocity*hh<CR><LF>
        const string PatternPSMCH = @"\$PSMCH,((-|\+){0,1}\d+\.\d+),((-|\+){0,1}\d+\.\d+),((-|\+){0,1}\d+\.\d+),((-|\+){0,1}\d+\.\d+)";
        // $PSMCV,Roll_angle,Pitch_angle,Heave,Roll_velocity,Pitch_velocity,Heave_velocity*hh<CR><LF>
        const string PatternPSMCV = @"\$PSMCV,((-|\+){0,1}\d+\.\d+),((-|\+){0,1}\d+\.\d+),((-|\+){0,1}\d+\.\d+),((-|\+){0,1}\d+\.\d+),((-|\+){0,1}\d+\.\d+),((-|\+){0,1}\d+\.\d+)";
        // $PSMCS,Roll_angle,Pitch_angle,Heave*hh<CR><LF>
        const string PatternPSMCS = @"\$PSMCS,((-|\+){0,1}\d+\.\d+),((-|\+){0,1}\d+\.\d+),((-|\+){0,1}\d+\.\d+)";
        // $PSMCR,Roll_angle,Pitch_angle*hh<CR><LF>
        const string PatternPSMCR = @"\$PSMCR,((-|\+){0,1}\d+\.\d+),((-|\+){0,1}\d+\.\d+)";
        // $PSMCM,Roll_angle,Pitch_angle,Yaw_angle,Surge,Sway,Heave,Roll_velocity,Pitch_velocity,Yaw_velocity,Acc_X,Acc_Y,Acc_Z*hh<CR><LF>
        const string PatternPSMCM = @"\$PSMCC,((-|\+){0,1}\d+\.\d+),((-|\+){0,1}\d+\.\d+),((-|\+){0,1}\d+\.\d+),((-|\+){0,1}\d+\.\d+),((-|\+){0,1}\d+\.\d+),((-|\+){0,1}\d+\.\d+),((-|\+){0,1}\d+\.\d+),((-|\+){0,1}\d+\.\d+),((-|\+){0,1}\d+\.\d+),((-|\+){0,1}\d+\.\d+),((-|\+){0,1}\d+\.\d+),((-|\+){0,1}\d+\.\d+)\*..";
        // $PSMCB,Roll_angle,Pitch_angle,Yaw_angle,Roll_velocity,Pitch_velocity,Yaw_velocity,Roll_acc,Pitch_acc,Yaw_acc,Surge,Sway,Heave,Surge_velocity,Sway_velocity,Heave_velocity,Acc_X,Acc_Y,Acc_Z*hh<CR><LF>
        const string PatternPSMCB = @"\$PSMCB,((-|\+){0,1}\d+\.\d+),((-|\+){0,1}\d+\.\d+),((-|\+){0,1}\d+\.\d+),((-|\+){0,1}\d+\.\d+),((-|\+){0,1}\d+\.\d+),((-|\+){0,1}\d+\.\d+),((-|\+){0,1}\d+\.\d+),((-|\+){0,1}\d+\.\d+),((-|\+){0,1}\d+\.\d+),((-|\+){0,1}\d+\.\d+),((-|\+){0,1}\d+\.\d+),((-|\+){0,1}\d+\.\d+),((-|\+){0,1}\d+\.\d+),((-|\+){0,1}\d+\.\d+),((-|\+){0,1}\d+\.\d+),((-|\+){0,1}\d+\.\d+),((-|\+){0,1}\d+\.\d+),((-|\+){0,1}\d+\.\d+)";

        #endregion

        #region Private members

        /// <summary>
        /// The invariant format makes '.' the decimal separator no matter what culture the host
        /// machine uses, so "1.5" parses as one and a half everywhere.
        /// </summary>
        private static readonly NumberFormatInfo provider;
        /// <summary>
        /// These options are applied to every regex built in the static constructor.
        /// RegexOptions.Compiled is not among them, so the patterns are interpreted at match time.
        /// </summary>
        private static readonly RegexOptions options;
        /// <summary>
        /// Each regex is built once from its pattern constant and then reused by every call.
        /// Matching with a shared Regex instance from several threads is supported by the
        /// framework.
        /// </summary>
        private static readonly Regex regexPRDID;
        private static readonly Regex regexTRO;
        private static readonly Regex regexTRH;
        private static readonly Regex regexMDL;
        private static readonly Regex regexDigilog;
        private static readonly Regex regexMicroTilt;
        private static readonly Regex regexCDL1;
        private static readonly Regex regexTCM2;
        private static readonly Regex regexHDG;
        private static readonly Regex regexPSMCA;
        private static readonly Regex regexPSMCC;
        private static readonly Regex regexPSMCI;
        private static readonly Regex regexPSMCD;
        private static readonly Regex regexPSMCF;
        private static readonly Regex regexPSMCH;
        private static readonly Regex regexPSMCV;
        private static readonly Regex regexPSMCS;
        private static readonly Regex regexPSMCR;
        private static readonly Regex regexPSMCM;
        private static readonly Regex regexPSMCB;

        #endregion

        #region Constructors

        /// <summary>
        /// Runs once, before the first member of Parser is used, so the regex fields and provider
        /// are set before any parse method runs. A pattern that failed to compile here would
        /// surface as a TypeInitializationException on that first call.
        /// </summary>
        static Parser()
        {
            provider = NumberFormatInfo.InvariantInfo;
            options = RegexOptions.Multiline | RegexOptions.CultureInvariant;
            regexPRDID = new Regex(PatternPRDID, options);
            regexTRO = new Regex(PatternTRO, options);
            regexTRH = new Regex(PatternTRH, options);
            regexMDL = new Regex(PatternMDL, options);
            regexMicroTilt = new Regex(PatternMicroTilt, options);
            regexCDL1 = new Regex(PatternCDL1, options);
            regexTCM2 = new Regex(PatternTCM2, options);
            regexHDG = new Regex(PatternHDG, options);
            regexPSMCA = new Regex(PatternPSMCA, options);
            regexPSMCC = new Regex(PatternPSMCC, options);
            regexPSMCI = new Regex(PatternPSMCI, options);
            regexPSMCD = new Regex(PatternPSMCD, options);
            regexPSMCF = new Regex(PatternPSMCF, options);
            regexPSMCH = new Regex(PatternPSMCH, options);
            regexPSMCV = new Regex(PatternPSMCV, options);
            regexPSMCS = new Regex(PatternPSMCS, options);
            regexPSMCR = new Regex(PatternPSMCR, options);
            regexPSMCM = new Regex(PatternPSMCM, options);
            regexPSMCB = new Regex(PatternPSMCB, options);
        }

        #endregion

        #region Private static methods

        #region Primitive types

        /// <summary>
        /// Parses the slice of line from index to index + length. For example, line "P+12.5R" with
        /// index 1 and length 5 yields 12.5.
        /// </summary>
        private static bool TryParseDouble(ref string line, int index, int length, ref double value)
        {
            // Returns false instead of letting Substring throw when the slice would run past the
            // end of the line. A negative index is not caught here.
            if (line.Length < index + length) return false;
            var text = line.Substring(index, length);
            // double.TryParse writes 0 into value when it fails, so after a false return the
            // caller's previous value is gone.
            if (!double.TryParse(text, NumberStyles.Float, provider, out value))
                return false;

            return true;
        }

        #endregion

        /// <summary>
        /// Maps a reading linearly from the range currentMin to currentMax onto valueMin to
        /// valueMax. The result is not clamped. With value range 0 to 20 and input range 4 to 20, a
        /// reading of 12 gives 20 × 8/16 = 10, and a reading of 3 extrapolates to -1.25. Equal
        /// currentMin and currentMax would divide by zero and give an infinite or NaN double; every
        /// call in this class passes distinct limits.
        /// </summary>
        private static double AnalogCalculator(double current, double valueMin, double valueMax, double currentMin, double currentMax)
        {
            double result = valueMin + (valueMax - valueMin) * ((current - currentMin) / (currentMax - currentMin));
            // Math.Round with no mode rounds midpoints to the even digit, and four decimals are
            // kept, so 3.14159 becomes 3.1416.
            result = Math.Round(result, 4);
            return result;
        }

        /// <summary>
        /// Created on the first TryParseSimrad call and shared by every caller in the process.
        /// Bytes from two interleaved streams would be mixed in this one buffer.
        /// </summary>
        private static ArrayList simradBuffer;

        #endregion

        #region Public static methods

        /// <summary>
        /// Forwards to the ref overload. The ref refers only to this method's own parameter copy,
        /// so the caller's variable cannot change.
        /// </summary>
        public static bool StartsWith(string line, string header)
        {
            return StartsWith(ref line, header);
        }

        /// <summary>
        /// Compares header with the start of line one char at a time, so the test is ordinal and
        /// does not depend on culture. Unlike string.StartsWith, an empty header returns false
        /// here.
        /// </summary>
        public static bool StartsWith(ref string line, string header)
        {
            if (string.IsNullOrEmpty(line) || string.IsNullOrEmpty(header)) return false;
            // Rejects a header longer than the line before the loop, so line[i] can never go out
            // of range.
            if (header.Length > line.Length) return false;

            for (int i = 0; i < header.Length; i++)
            {
                char c1 = header[i];
                char c2 = line[i];
                if (c1 != c2)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Reads the five numbers after $PSMCA in the order roll, pitch, heave, surge, sway. The
        /// header may appear anywhere in line, and anything after the fifth field, including a
        /// checksum, is not read. For "$PSMCA,1.5,-2.0,0.10,0.02,0.03*4F" the outputs become 1.5,
        /// -2.0, 0.10, 0.02 and 0.03.
        /// </summary>
        public static bool TryParsePSMCA(ref string line, ref double roll, ref double pitch, ref double heave, ref double surge, ref double sway)
        {
            if (string.IsNullOrEmpty(line)) return false;
            // Values are gathered in these locals and copied to the ref outputs only after all
            // five have parsed, so a false return leaves the caller's variables unchanged.
            double rollN = 0, pitchN = 0, heaveN = 0, swayN = 0, surgeN = 0;

            var status = false;

            try
            {
                string Header = "$PSMCA";

                // The header is searched for rather than required at position 0, so any leading
                // text before it is skipped.
                var HeaderIndex = line.IndexOf(Header);
                if (HeaderIndex < 0) return false;

                var commaIndex = line.IndexOf(',', HeaderIndex);
                // offsetIndex starts one before the first comma after the header, so the first
                // pass of the loop, which searches from offsetIndex + 1, lands on that same comma.
                // If no comma follows the header, commaIndex is -1 and that first search gets
                // start index -1; it throws, and the catch turns this into false.
                var offsetIndex = commaIndex - 1;
                var lineEndIndex = 0;
                // A field ends at the next comma, at the '*' before a checksum, or at a line
                // break, whichever comes first.
                char[] terminators = { ',', '*', '\r', '\n' };
                string valueString = null;
                double fieldValue = 0;

                // In each pass, offsetIndex moves to the comma that opens field i, and the field
                // runs up to the next terminator. In the example above, the first comma is at 6
                // and the next terminator at 10, so characters 7 to 9 give "1.5".
                for (int i = 0; i < 5; i++)
                {
                    offsetIndex = line.IndexOf(',', offsetIndex + 1);
                    // Starting the search at offsetIndex + 1 skips the comma that opens the field.
                    lineEndIndex = line.IndexOfAny(terminators, offsetIndex + 1);

                    // Only the last field may run to the end of the string with no terminator
                    // after it. For an earlier field, an end of -1 gives Substring a negative
                    // length; that throws and the call returns false.
                    if (lineEndIndex == -1 && i == 4)
                        lineEndIndex = line.Length;

                    valueString = line.Substring(offsetIndex + 1, lineEndIndex - offsetIndex - 1);
                    // NumberStyles.Float accepts a leading sign, surrounding white space, a
                    // decimal point and an exponent such as 1e-3, but not thousands separators. An
                    // empty field, as in ",,", fails and rejects the whole sentence.
                    if (!Double.TryParse(valueString, NumberStyles.Float, NumberFormatInfo.InvariantInfo, out fieldValue))
                        return false;

                    // The loop index alone decides which quantity a field holds, so fields cannot
                    // be reordered or left out.
                    switch (i)
                    {
                        case 0:
                            rollN = fieldValue;
                            break;
                        case 1:
                            pitchN = fieldValue;
                            break;
                        case 2:
                            heaveN = fieldValue;
                            break;
                        case 3:
                            surgeN = fieldValue;
                            break;
                        case 4:
                            swayN = fieldValue;
                            break;
                    }
                }

                roll = rollN;
                pitch = pitchN;
                heave = heaveN;
                surge = surgeN;
                sway = swayN;

                status = true;
            }
            catch
            {
                // An out-of-range index from a malformed line, such as a missing comma, ends here
                // as a plain false instead of an exception.
                return false;
            }

            return status;
        }

        /// <summary>
        /// Uses the same comma walk as TryParsePSMCA, over twelve fields: roll, pitch, yaw, surge,
        /// sway, heave, the surge, sway and heave velocities, then the X, Y and Z accelerations.
        /// </summary>
        public static bool TryParsePSMCC(ref string line, ref double roll, ref double pitch, ref double yaw, ref double surge, ref double sway, ref double heave, ref double surgeVelocity, ref double swayVelocity, ref double heaveVelocity, ref double accX, ref double accY, ref double accZ)
        {
            if (string.IsNullOrEmpty(line)) return false;

            double rollN = 0, pitchN = 0, yawN = 0, heaveN = 0, swayN = 0, surgeN = 0, surgeVelocityN = 0, swayVelocityN = 0, heaveVelocityN = 0, accXN = 0, accYN = 0, accZN = 0;

            var status = false;

            try
            {
                string Header = "$PSMCC";

                var HeaderIndex = line.IndexOf(Header);
                if (HeaderIndex < 0) return false;

                var commaIndex = line.IndexOf(',', HeaderIndex);
                var offsetIndex = commaIndex - 1;
                var lineEndIndex = 0;
                char[] terminators = { ',', '*', '\r', '\n' };
                string valueString = null;
                double fieldValue = 0;

                // There is no end-of-string fallback in this loop, so the twelfth value must be
                // followed by '*', a comma, CR or LF. A line ending in ",9.81" with nothing after
                // it gives a negative Substring length, and the call returns false.
                for (int i = 0; i < 12; i++)
                {
                    offsetIndex = line.IndexOf(',', offsetIndex + 1);
                    lineEndIndex = line.IndexOfAny(terminators, offsetIndex + 1);

                    valueString = line.Substring(offsetIndex + 1, lineEndIndex - offsetIndex - 1);
                    if (!Double.TryParse(valueString, NumberStyles.Float, NumberFormatInfo.InvariantInfo, out fieldValue))
                        return false;

                    switch (i)
                    {
                        case 0:
                            rollN = fieldValue;
                            break;
                        case 1:
                            pitchN = fieldValue;
                            break;
                        case 2:
                            yawN = fieldValue;
                            break;
                        case 3:
                            surgeN = fieldValue;
                            break;
                        case 4:
                            swayN = fieldValue;
                            break;
                        case 5:
                            heaveN = fieldValue;
                            break;
                        case 6:
                            surgeVelocityN = fieldValue;
                            break;
                        case 7:
                            swayVelocityN = fieldValue;
                            break;
                        case 8:
                            heaveVelocityN = fieldValue;
                            break;
                        case 9:
                            accXN = fieldValue;
                            break;
                        case 10:
                            accYN = fieldValue;
                            break;
                        case 11:
                            accZN = fieldValue;
                            break;
                    }
                }

                // Reached only when all twelve fields parsed, so the outputs are always written
                // together.
                roll = rollN;
                pitch = pitchN;
                yaw = yawN;
                surge = surgeN;
                sway = swayN;
                heave = heaveN;
                surgeVelocity = surgeVelocityN;
                swayVelocity = swayVelocityN;
                heaveVelocity = heaveVelocityN;
                accX = accXN;
                accY = accYN;
                accZ = accZN;

                status = true;
            }
            catch
            {
                return false;
            }

            return status;
        }

        /// <summary>
        /// Uses the same comma walk over twelve fields: roll, pitch and yaw, then the three
        /// rotation velocities, then surge, sway and heave, then their three velocities.
        /// </summary>
        public static bool TryParsePSMCI(ref string line, ref double roll, ref double pitch, ref double yaw, ref double rollVelocity, ref double pitchVelocity, ref double yawVelocity, ref double surge, ref double sway, ref double heave, ref double surgeVelocity, ref double swayVelocity, ref double heaveVelocity)
        {
            if (string.IsNullOrEmpty(line)) return false;

            double rollN = 0, pitchN = 0, yawN = 0, rollVelocityN = 0, pitchVelocityN = 0, yawVelocityN = 0, surgeN = 0, swayN = 0, heaveN = 0, surgeVelocityN = 0, swayVelocityN = 0, heaveVelocityN = 0;

            var status = false;

            try
            {
                string Header = "$PSMCI";

                var HeaderIndex = line.IndexOf(Header);
                if (HeaderIndex < 0) return false;

                var commaIndex = line.IndexOf(',', HeaderIndex);
                var offsetIndex = commaIndex - 1;
                var lineEndIndex = 0;
                char[] terminators = { ',', '*', '\r', '\n' };
                string valueString = null;
                double fieldValue = 0;

                // Positions 3 to 5 are rotation velocities and 6 to 8 are translations, the
                // reverse of the PSMCC layout, where translations come first. As in TryParsePSMCC,
                // the last value needs a terminator after it.
                for (int i = 0; i < 12; i++)
                {
                    offsetIndex = line.IndexOf(',', offsetIndex + 1);
                    lineEndIndex = line.IndexOfAny(terminators, offsetIndex + 1);

                    valueString = line.Substring(offsetIndex + 1, lineEndIndex - offsetIndex - 1);
                    if (!Double.TryParse(valueString, NumberStyles.Float, NumberFormatInfo.InvariantInfo, out fieldValue))
                        return false;

                    switch (i)
                    {
                        case 0:
                            rollN = fieldValue;
                            break;
                        case 1:
                            pitchN = fieldValue;
                            break;
                        case 2:
                            yawN = fieldValue;
                            break;
                        case 3:
                            rollVelocityN = fieldValue;
                            break;
                        case 4:
                            pitchVelocityN = fieldValue;
                            break;
                        case 5:
                            yawVelocityN = fieldValue;
                            break;
                        case 6:
                            surgeN = fieldValue;
                            break;
                        case 7:
                            swayN = fieldValue;
                            break;
                        case 8:
                            heaveN = fieldValue;
                            break;
                        case 9:
                            surgeVelocityN = fieldValue;
                            break;
                        case 10:
                            swayVelocityN = fieldValue;
                            break;
                        case 11:
                            heaveVelocityN = fieldValue;
                            break;
                    }
                }

                roll = rollN;
                pitch = pitchN;
                yaw = yawN;
                rollVelocity = rollVelocityN;
                pitchVelocity = pitchVelocityN;
                yawVelocity = yawVelocityN;
                surge = surgeN;
                sway = swayN;
                heave = heaveN;
                surgeVelocity = surgeVelocityN;
                swayVelocity = swayVelocityN;
                heaveVelocity = heaveVelocityN;

                status = true;
            }
            catch
            {
                return false;
            }

            return status;
        }

        /// <summary>
        /// Uses the same comma walk over five fields: roll, pitch, and the roll, pitch and yaw
        /// velocities.
        /// </summary>
        public static bool TryParsePSMCD(ref string line, ref double roll, ref double pitch, ref double rollVelocity, ref double pitchVelocity, ref double yawVelocity)
        {
            if (string.IsNullOrEmpty(line)) return false;

            double rollN = 0, pitchN = 0, rollVelocityN = 0, pitchVelocityN = 0, yawVelocityN = 0;

            var status = false;

            try
            {
                string Header = "$PSMCD";

                var HeaderIndex = line.IndexOf(Header);
                if (HeaderIndex < 0) return false;

                var commaIndex = line.IndexOf(',', HeaderIndex);
                var offsetIndex = commaIndex - 1;
                var lineEndIndex = 0;
                char[] terminators = { ',', '*', '\r', '\n' };
                string valueString = null;
                double fieldValue = 0;

                // This loop has no end-of-string fallback, so the fifth value needs a comma, '*',
                // CR or LF after it. The pattern comment shows a trailing comma before the
                // checksum, which satisfies that.
                for (int i = 0; i < 5; i++)
                {
                    offsetIndex = line.IndexOf(',', offsetIndex + 1);
                    lineEndIndex = line.IndexOfAny(terminators, offsetIndex + 1);

                    valueString = line.Substring(offsetIndex + 1, lineEndIndex - offsetIndex - 1);
                    if (!Double.TryParse(valueString, NumberStyles.Float, NumberFormatInfo.InvariantInfo, out fieldValue))
                        return false;

                    switch (i)
                    {
                        case 0:
                            rollN = fieldValue;
                            break;
                        case 1:
                            pitchN = fieldValue;
                            break;
                        case 2:
                            rollVelocityN = fieldValue;
                            break;
                        case 3:
                            pitchVelocityN = fieldValue;
                            break;
                        case 4:
                            yawVelocityN = fieldValue;
                            break;
                    }
                }

                roll = rollN;
                pitch = pitchN;
                rollVelocity = rollVelocityN;
                pitchVelocity = pitchVelocityN;
                yawVelocity = yawVelocityN;

                status = true;
            }
            catch
            {
                return false;
            }

            return status;
        }

        /// <summary>
        /// Reads a record whose header is followed directly by a serial number, then five
        /// comma-separated values: roll, pitch, heave, surge, sway. Nothing is written unless the
        /// serial and all five values parse.
        /// </summary>
        public static bool TryParsePSMCF(ref string line, ref int serial, ref double roll, ref double pitch, ref double heave, ref double surge, ref double sway)
        {
            if (string.IsNullOrEmpty(line)) return false;
            // Unlike the comma-walk parsers, which search for their header, this one requires the
            // header at position 0.
            if (!line.StartsWith("$PSMCF")) return false;

            bool status = false;

            try
            {
                int serialN = 0;
                double rollN = 0, pitchN = 0, heaveN = 0, surgeN = 0, swayN = 0;

                // Exactly seven characters after the header are taken as the serial, so the serial
                // must be seven digits for int.TryParse to succeed; "$PSMCF0001234,..." gives
                // 1234. A line shorter than 13 characters makes Substring throw, and the empty
                // catch leaves status false.
                var serialText = line.Substring(6, 7);
                if (string.IsNullOrEmpty(serialText)) return false;
                if (!int.TryParse(serialText, out serialN))
                    return false;

                // fragments[0] is the header plus serial, and fragments[1] to [5] are the values.
                // '*' is not a separator here, so a "*hh" suffix stays attached to the fifth value
                // and makes its parse fail.
                var fragments = line.Split(new char[] { ',', '\n', '\r' });

                // With fewer than six fragments, indexing past the end throws and the call returns
                // false through the catch.
                if (!double.TryParse(fragments[1], NumberStyles.Float, NumberFormatInfo.InvariantInfo, out rollN))
                    return false;
                if (!double.TryParse(fragments[2], NumberStyles.Float, NumberFormatInfo.InvariantInfo, out pitchN))
                    return false;
                if (!double.TryParse(fragments[3], NumberStyles.Float, NumberFormatInfo.InvariantInfo, out heaveN))
                    return false;
                if (!double.TryParse(fragments[4], NumberStyles.Float, NumberFormatInfo.InvariantInfo, out surgeN))
                    return false;
                if (!double.TryParse(fragments[5], NumberStyles.Float, NumberFormatInfo.InvariantInfo, out swayN))
                    return false;

                serial = serialN;
                roll = rollN;
                pitch = pitchN;
                heave = heaveN;
                surge = surgeN;
                sway = swayN;
                status = true;
            }
            catch
            {
            }
            // status turns true only after every output has been written; any exception leaves it
            // false.
            return status;
        }

        /// <summary>
        /// Uses the same comma walk over four fields: roll, pitch, heave and heave velocity. The
        /// fourth value may run to the end of the string.
        /// </summary>
        public static bool TryParsePSMCH(ref string line, ref double roll, ref double pitch, ref double heave, ref double heaveVelocity)
        {
            if (string.IsNullOrEmpty(line)) return false;

            double rollN = 0, pitchN = 0, heaveN = 0, heaveVelocityN = 0;

            var status = false;

            try
            {
                string Header = "$PSMCH";

                var HeaderIndex = line.IndexOf(Header);
                if (HeaderIndex < 0) return false;

                var commaIndex = line.IndexOf(',', HeaderIndex);
                var offsetIndex = commaIndex - 1;
                var lineEndIndex = 0;
                char[] terminators = { ',', '*', '\r', '\n' };
                string valueString = null;
                double fieldValue = 0;

                for (int i = 0; i < 4; i++)
                {
                    offsetIndex = line.IndexOf(',', offsetIndex + 1);
                    lineEndIndex = line.IndexOfAny(terminators, offsetIndex + 1);

                    // The end-of-string fallback applies to the fourth field only, so
                    // "$PSMCH,1.0,2.0,0.3,0.05" with no terminator still parses.
                    if (lineEndIndex == -1 && i == 3)
                        lineEndIndex = line.Length;

                    valueString = line.Substring(offsetIndex + 1, lineEndIndex - offsetIndex - 1);
                    if (!Double.TryParse(valueString, NumberStyles.Float, NumberFormatInfo.InvariantInfo, out fieldValue))
                        return false;

                    switch (i)
                    {
                        case 0:
                            rollN = fieldValue;
                            break;
                        case 1:
                            pitchN = fieldValue;
                            break;
                        case 2:
                            heaveN = fieldValue;
                            break;
                        case 3:
                            heaveVelocityN = fieldValue;
                            break;
                    }
                }

                roll = rollN;
                pitch = pitchN;
                heave = heaveN;
                heaveVelocity = heaveVelocityN;

                status = true;
            }
            catch
            {
                return false;
            }

            return status;
        }

        /// <summary>
        /// Uses the same comma walk over six fields: roll, pitch, heave, then the roll, pitch and
        /// heave velocities. The sixth value may run to the end of the string.
        /// </summary>
        public static bool TryParsePSMCV(ref string line, ref double roll, ref double pitch, ref double heave, ref double rollVelocity, ref double pitchVelocity, ref double heaveVelocity)
        {
            if (string.IsNullOrEmpty(line)) return false;

            double rollN = 0, pitchN = 0, heaveN = 0, rollVelocityN = 0, pitchVelocityN = 0, heaveVelocityN = 0;

            var status = false;

            try
            {
                string Header = "$PSMCV";

                var HeaderIndex = line.IndexOf(Header);
                if (HeaderIndex < 0) return false;

                var commaIndex = line.IndexOf(',', HeaderIndex);
                var offsetIndex = commaIndex - 1;
                var lineEndIndex = 0;
                char[] terminators = { ',', '*', '\r', '\n' };
                string valueString = null;
                double fieldValue = 0;

                for (int i = 0; i < 6; i++)
                {
                    offsetIndex = line.IndexOf(',', offsetIndex + 1);
                    lineEndIndex = line.IndexOfAny(terminators, offsetIndex + 1);

                    if (lineEndIndex == -1 && i == 5)
                        lineEndIndex = line.Length;

                    valueString = line.Substring(offsetIndex + 1, lineEndIndex - offsetIndex - 1);
                    if (!Double.TryParse(valueString, NumberStyles.Float, NumberFormatInfo.InvariantInfo, out fieldValue))
                        return false;

                    switch (i)
                    {
                        case 0:
                            rollN = fieldValue;
                            break;
                        case 1:
                            pitchN = fieldValue;
                            break;
                        case 2:
                            heaveN = fieldValue;
                            break;
                        case 3:
                            rollVelocityN = fieldValue;
                            break;
                        case 4:
                            pitchVelocityN = fieldValue;
                            break;
                        case 5:
                            heaveVelocityN = fieldValue;
                            break;
                    }
                }

                roll = rollN;
                pitch = pitchN;
                heave = heaveN;
                rollVelocity = rollVelocityN;
                pitchVelocity = pitchVelocityN;
                heaveVelocity = heaveVelocityN;

                status = true;
            }
            catch
            {
                return false;
            }

            return status;
        }

        /// <summary>
        /// Uses the same comma walk over three fields: roll, pitch, heave. The third value may end
        /// the string.
        /// </summary>
        public static bool TryParsePSMCS(ref string line, ref double roll, ref double pitch, ref double heave)
        {
            if (string.IsNullOrEmpty(line)) return false;

            double rollN = 0, pitchN = 0, heaveN = 0;

            var status = false;

            try
            {
                string Header = "$PSMCS";

                var HeaderIndex = line.IndexOf(Header);
                if (HeaderIndex < 0) return false;

                var commaIndex = line.IndexOf(',', HeaderIndex);
                var offsetIndex = commaIndex - 1;
                var lineEndIndex = 0;
                char[] terminators = { ',', '*', '\r', '\n' };
                string valueString = null;
                double fieldValue = 0;

                for (int i = 0; i < 3; i++)
                {
                    offsetIndex = line.IndexOf(',', offsetIndex + 1);
                    lineEndIndex = line.IndexOfAny(terminators, offsetIndex + 1);

                    if (lineEndIndex == -1 && i == 2)
                        lineEndIndex = line.Length;

                    valueString = line.Substring(offsetIndex + 1, lineEndIndex - offsetIndex - 1);
                    if (!Double.TryParse(valueString, NumberStyles.Float, NumberFormatInfo.InvariantInfo, out fieldValue))
                        return false;

                    switch (i)
                    {
                        case 0:
                            rollN = fieldValue;
                            break;
                        case 1:
                            pitchN = fieldValue;
                            break;
                        case 2:
                            heaveN = fieldValue;
                            break;
                    }
                }

                roll = rollN;
                pitch = pitchN;
                heave = heaveN;

                status = true;
            }
            catch
            {
                return false;
            }

            return status;
        }

        /// <summary>
        /// Uses the same comma walk over six fields: roll, pitch, yaw, heave, surge, sway. Here
        /// heave comes before surge and sway. There is no null check at the top; a null line makes
        /// line.IndexOf throw inside the try, so the call still returns false.
        /// </summary>
        public static bool TryParsePSMCE(ref string line, ref double roll, ref double pitch, ref double yaw, ref double heave, ref double surge, ref double sway)
        {
            double rollN = 0, pitchN = 0, yawN = 0, heaveN = 0, swayN = 0, surgeN = 0;

            var status = false;

            try
            {
                string Header = "$PSMCE";

                var HeaderIndex = line.IndexOf(Header);
                if (HeaderIndex < 0) return false;

                var commaIndex = line.IndexOf(',', HeaderIndex);
                var offsetIndex = commaIndex - 1;
                var lineEndIndex = 0;
                char[] terminators = { ',', '*', '\r', '\n' };
                string valueString = null;
                double fieldValue = 0;

                for (int i = 0; i < 6; i++)
                {
                    offsetIndex = line.IndexOf(',', offsetIndex + 1);
                    lineEndIndex = line.IndexOfAny(terminators, offsetIndex + 1);

                    if (lineEndIndex == -1 && i == 5)
                        lineEndIndex = line.Length;

                    valueString = line.Substring(offsetIndex + 1, lineEndIndex - offsetIndex - 1);
                    if (!Double.TryParse(valueString, NumberStyles.Float, NumberFormatInfo.InvariantInfo, out fieldValue))
                        return false;

                    switch (i)
                    {
                        case 0:
                            rollN = fieldValue;
                            break;
                        case 1:
                            pitchN = fieldValue;
                            break;
                        case 2:
                            yawN = fieldValue;
                            break;
                        case 3:
                            heaveN = fieldValue;
                            break;
                        case 4:
                            surgeN = fieldValue;
                            break;
                        case 5:
                            swayN = fieldValue;
                            break;
                    }
                }

                roll = rollN;
                pitch = pitchN;
                yaw = yawN;
                heave = heaveN;
                surge = surgeN;
                sway = swayN;

                status = true;
            }
            catch
            {
                return false;
            }

            return status;
        }

        /// <summary>
        /// Uses the same comma walk over two fields, roll then pitch. The second may run to the end
        /// of the string, so "$PSMCR,1.25,-0.50" parses to 1.25 and -0.50.
        /// </summary>
        public static bool TryParsePSMCR(ref string line, ref double roll, ref double pitch)
        {
            if (string.IsNullOrEmpty(line)) return false;

            double rollN = 0, pitchN = 0;

            var status = false;

            try
            {
                string Header = "$PSMCR";

                var HeaderIndex = line.IndexOf(Header);
                if (HeaderIndex < 0) return false;

                var commaIndex = line.IndexOf(',', HeaderIndex);
                var offsetIndex = commaIndex - 1;
                var lineEndIndex = 0;
                char[] terminators = { ',', '*', '\r', '\n' };
                string valueString = null;
                double fieldValue = 0;

                for (int i = 0; i < 2; i++)
                {
                    offsetIndex = line.IndexOf(',', offsetIndex + 1);
                    lineEndIndex = line.IndexOfAny(terminators, offsetIndex + 1);

                    if (lineEndIndex == -1 && i == 1)
                        lineEndIndex = line.Length;

                    valueString = line.Substring(offsetIndex + 1, lineEndIndex - offsetIndex - 1);
                    if (!Double.TryParse(valueString, NumberStyles.Float, NumberFormatInfo.InvariantInfo, out fieldValue))
                        return false;

                    switch (i)
                    {
                        case 0:
                            rollN = fieldValue;
                            break;
                        case 1:
                            pitchN = fieldValue;
                            break;
                    }
                }

                roll = rollN;
                pitch = pitchN;
                status = true;
            }
            catch
            {
                return false;
            }

            return status;
        }

        /// <summary>
        /// Uses the same comma walk over twelve fields: roll, pitch, yaw, surge, sway, heave, the
        /// roll, pitch and yaw velocities, then the X, Y and Z accelerations. The twelfth value
        /// needs a terminator after it.
        /// </summary>
        public static bool TryParsePSMCM(ref string line, ref double roll, ref double pitch, ref double yaw, ref double surge, ref double sway, ref double heave, ref double rollVelocity, ref double pitchVelocity, ref double yawVelocity, ref double accX, ref double accY, ref double accZ)
        {
            if (string.IsNullOrEmpty(line)) return false;

            double rollN = 0, pitchN = 0, yawN = 0, heaveN = 0, swayN = 0, surgeN = 0, rollVelocityN = 0, pitchVelocityN = 0, yawVelocityN = 0, accXN = 0, accYN = 0, accZN = 0;

            var status = false;

            try
            {
                string Header = "$PSMCM";

                var HeaderIndex = line.IndexOf(Header);
                if (HeaderIndex < 0) return false;

                var commaIndex = line.IndexOf(',', HeaderIndex);
                var offsetIndex = commaIndex - 1;
                var lineEndIndex = 0;
                char[] terminators = { ',', '*', '\r', '\n' };
                string valueString = null;
                double fieldValue = 0;

                // Positions 6 to 8 are rotation velocities here, where TryParsePSMCC has
                // translation velocities. A caller must choose the parser that matches the header
                // it expects.
                for (int i = 0; i < 12; i++)
                {
                    offsetIndex = line.IndexOf(',', offsetIndex + 1);
                    lineEndIndex = line.IndexOfAny(terminators, offsetIndex + 1);

                    valueString = line.Substring(offsetIndex + 1, lineEndIndex - offsetIndex - 1);
                    if (!Double.TryParse(valueString, NumberStyles.Float, NumberFormatInfo.InvariantInfo, out fieldValue))
                        return false;

                    switch (i)
                    {
                        case 0:
                            rollN = fieldValue;
                            break;
                        case 1:
                            pitchN = fieldValue;
                            break;
                        case 2:
                            yawN = fieldValue;
                            break;
                        case 3:
                            surgeN = fieldValue;
                            break;
                        case 4:
                            swayN = fieldValue;
                            break;
                        case 5:
                            heaveN = fieldValue;
                            break;
                        case 6:
                            rollVelocityN = fieldValue;
                            break;
                        case 7:
                            pitchVelocityN = fieldValue;
                            break;
                        case 8:
                            yawVelocityN = fieldValue;
                            break;
                        case 9:
                            accXN = fieldValue;
                            break;
                        case 10:
                            accYN = fieldValue;
                            break;
                        case 11:
                            accZN = fieldValue;
                            break;
                    }
                }

                roll = rollN;
                pitch = pitchN;
                yaw = yawN;
                surge = surgeN;
                sway = swayN;
                heave = heaveN;
                rollVelocity = rollVelocityN;
                pitchVelocity = pitchVelocityN;
                yawVelocity = yawVelocityN;
                accX = accXN;
                accY = accYN;
                accZ = accZN;

                status = true;
            }
            catch
            {
                return false;
            }

            return status;
        }

        /// <summary>
        /// Walks three fields after $PRDID. The first becomes pitch and the second roll, the
        /// reverse of most parsers here. For "$PRDID,1.5,-2.0,90.0" the results are pitch 1.5 and
        /// roll -2.0.
        /// </summary>
        public static bool TryParsePRDID(ref string line, ref double roll, ref double pitch)
        {
            if (string.IsNullOrEmpty(line)) return false;

            double rollN = 0, pitchN = 0;

            var status = false;

            try
            {
                string Header = "$PRDID";

                var HeaderIndex = line.IndexOf(Header);
                if (HeaderIndex < 0) return false;

                var commaIndex = line.IndexOf(',', HeaderIndex);
                var offsetIndex = commaIndex - 1;
                var lineEndIndex = 0;
                char[] terminators = { ',', '*', '\r', '\n' };
                string valueString = null;
                double fieldValue = 0;

                // The third field is parsed, so a non-numeric value still fails the call, but no
                // output receives its value.
                for (int i = 0; i < 3; i++)
                {
                    offsetIndex = line.IndexOf(',', offsetIndex + 1);
                    lineEndIndex = line.IndexOfAny(terminators, offsetIndex + 1);

                    if (lineEndIndex == -1 && i == 2)
                        lineEndIndex = line.Length;

                    valueString = line.Substring(offsetIndex + 1, lineEndIndex - offsetIndex - 1);
                    if (!Double.TryParse(valueString, NumberStyles.Float, NumberFormatInfo.InvariantInfo, out fieldValue))
                        return false;

                    switch (i)
                    {
                        case 0:
                            pitchN = fieldValue;
                            break;
                        case 1:
                            rollN = fieldValue;
                            break;
                    }
                }
                roll = rollN;
                pitch = pitchN;

                status = true;
            }
            catch
            {
                return false;
            }

            return status;
        }

        /// <summary>
        /// Walks ten fields: a date, a time, roll, pitch, surge, sway, heave, and the X, Y and Z
        /// accelerations. The date and time are combined into one DateTime output.
        /// </summary>
        public static bool TryParsePSMCG(ref string line, ref DateTime date, ref double roll, ref double pitch, ref double surge, ref double sway, ref double heave, ref double accx, ref double accy, ref double accz)
        {
            if (string.IsNullOrEmpty(line)) return false;

            double rollN = 0, pitchN = 0, heaveN = 0, swayN = 0, surgeN = 0, accxN = 0, accyN = 0, acczN = 0;
            DateTime dateN = DateTime.MinValue;
            TimeSpan timeN = TimeSpan.Zero;

            var status = false;

            try
            {
                string Header = "$PSMCG";

                var HeaderIndex = line.IndexOf(Header);
                if (HeaderIndex < 0) return false;

                var commaIndex = line.IndexOf(',', HeaderIndex);
                var offsetIndex = commaIndex - 1;
                var lineEndIndex = 0;
                char[] terminators = { ',', '*', '\r', '\n' };
                string valueString = null;
                double fieldValue = 0;

                for (int i = 0; i < 10; i++)
                {
                    offsetIndex = line.IndexOf(',', offsetIndex + 1);
                    lineEndIndex = line.IndexOfAny(terminators, offsetIndex + 1);
                    if (lineEndIndex == -1 && i == 9)
                        lineEndIndex = line.Length;

                    valueString = line.Substring(offsetIndex + 1, lineEndIndex - offsetIndex - 1);
                    // The condition i > 1 keeps the date and time fields out of the numeric parse.
                    // For those two passes, fieldValue keeps whatever it held before and is not
                    // used.
                    if (i > 1 && !double.TryParse(valueString, NumberStyles.Float, NumberFormatInfo.InvariantInfo, out fieldValue))
                        return false;

                    switch (i)
                    {
                        case 0:
                            // DateTime.TryParse without a format provider uses the current
                            // culture, so which date layouts are accepted depends on the machine's
                            // regional settings.
                            if (!DateTime.TryParse(valueString, out dateN))
                                return false;
                            break;
                        case 1:
                            // TimeSpan.TryParse reads values such as "12:30:05" as 12 h 30 min 5
                            // s, or "1.02:00:00" as one day and two hours.
                            if (!TimeSpan.TryParse(valueString, out timeN))
                                return false;
                            break;
                        case 2:
                            rollN = fieldValue;
                            break;
                        case 3:
                            pitchN = fieldValue;
                            break;
                        case 4:
                            surgeN = fieldValue;
                            break;
                        case 5:
                            swayN = fieldValue;
                            break;
                        case 6:
                            heaveN = fieldValue;
                            break;
                        case 7:
                            accxN = fieldValue;
                            break;
                        case 8:
                            accyN = fieldValue;
                            break;
                        case 9:
                            acczN = fieldValue;
                            break;
                    }
                }
                roll = rollN;
                pitch = pitchN;
                surge = surgeN;
                sway = swayN;
                heave = heaveN;
                accx = accxN;
                accy = accyN;
                accz = acczN;
                // The time is added to whatever DateTime the date field parsed to. If the date
                // text also carried a time of day, the two add together: 06:00 in the date field
                // plus 12:30:05 gives 18:30:05.
                date = dateN + timeN;

                status = true;
            }
            catch
            {
                return false;
            }

            return status;
        }

        /// <summary>
        /// Converts each character to the byte of the same value before the binary frame is
        /// scanned.
        /// </summary>
        public static bool TryParseSELLEZO1(ref string line, ref double roll, ref double pitch)
        {
            if (string.IsNullOrEmpty(line)) return false;
            // The byte overload checks the same 32-byte minimum again.
            if (line.Length < 32) return false;

            var packet = System.Text.Encoding.GetEncoding(28591).GetBytes(line);
            return TryParseSELLEZO1(packet, ref roll, ref pitch);
        }

        /// <summary>
        /// Scans data for frames made of two fixed header bytes, a message byte, a length byte that
        /// must be 0x03, data bytes at offsets 4 to 30, a checksum at 31 and 0xAA at 32, which is
        /// 33 bytes in all. Roll is the signed big-endian 16-bit word at offsets 11–12 and pitch
        /// the one at 13–14. Each complete frame overwrites both outputs, and a frame cut off at
        /// the end of the buffer is dropped.
        /// </summary>
        public static bool TryParseSELLEZO1(byte[] data, ref double roll, ref double pitch)
        {
            if (data == null) return false;
            if (data.Length < 32) return false;

            // index is the position within the frame currently being assembled. It goes back to 0
            // after any rejected byte or finished frame.
            int index = 0;
            int checksum = 0;
            short rollValue = 0;
            short pitchValue = 0;
            bool status = false;

            for (int i = 0; i < data.Length; i++)
            {
                byte current = data[i];

                switch (index)
                {
                    case 0: // H1
                        if (current == 0x5a)
                        {
                            index++;
                            continue;
                        }
                        break;
                    case 1: // H2
                        // Once 0x5A has been seen, bytes are skipped until 0xA5 arrives; a wrong
                        // byte here neither advances nor resets the state.
                        if (current == 0xa5)
                            index++;
                        continue;
                    case 2: // MID
                        // The message byte is not checked and starts the checksum. Assigning
                        // rather than adding restarts the sum for every frame.
                        checksum = current;
                        index++;
                        continue;
                    case 3: // LEN
                        // A length byte other than 0x03 abandons the frame, and that byte is not
                        // looked at again as a possible header.
                        if (current == 0x03)
                        {
                            index++;
                            checksum += current;
                            continue;
                        }
                        break;
                    case 4: //DATA
                    case 5: //DATA
                    case 6: //DATA
                    case 7: //DATA
                    case 8: //DATA
                    case 9: //DATA
                    case 10: //DATA
                        index++;
                        checksum += current;
                        continue;
                    case 11: //DATA
                        index++;
                        checksum += current;
                        // (short)(current << 8) keeps the sign bit of the high byte, so bytes 0xFF
                        // then 0xFE give -256 | 0xFE = -2.
                        rollValue = (short)(current << 8);
                        continue;
                    case 12: //DATA
                        index++;
                        checksum += current;
                        // The low byte is ORed in after the high byte, which makes the word
                        // big-endian.
                        rollValue |= current;
                        continue;
                    case 13: //DATA
                        index++;
                        checksum += current;
                        pitchValue = (short)(current << 8);
                        continue;
                    case 14: //DATA
                        index++;
                        checksum += current;
                        pitchValue |= current;
                        continue;
                    case 15: //DATA
                    case 16: //DATA
                    case 17: //DATA
                    case 18: //DATA
                    case 19: //DATA
                    case 20: //DATA
                    case 21: //DATA
                    case 22: //DATA
                    case 23: //DATA
                    case 24: //DATA
                    case 25: //DATA
                    case 26: //DATA
                    case 27: //DATA
                    case 28: //DATA
                    case 29: //DATA
                    case 30: //DATA
                        index++;
                        checksum += current;
                        continue;
                    case 31: //CHECKSUM
                        // Only the low eight bits of the running sum over offsets 2 to 30 are
                        // compared; a sum of 0x1234 must be followed by 0x34.
                        if (current == (checksum & 0xff))
                        {
                            index++;
                            continue;
                        }
                        break;
                    case 32: //EOF
                        if (current == 0xaa)
                        {
                            // Scales the raw word as 90 × raw / 32768, so 16384 gives 45 and
                            // -32768 gives -90. The int product stays within range because the raw
                            // value's magnitude is at most 32768.
                            roll = 90 * rollValue / 32768d;
                            pitch = 90 * pitchValue / 32768d;
                            status = true;
                        }
                        break;
                }
                // Reached only after a break, meaning a rejected byte or a finished frame; every
                // accepted byte continues past this line.
                index = 0;
            }
            return status;
        }

        /// <summary>
        /// The state counter steps through a 15-byte frame. After the 1, any, 0,
        /// 30 lead-in come two little-endian 32-bit values: joint_2 first, then joint_1. Two more
        /// bytes are skipped, and the next byte completes the frame.
        /// </summary>
        public static bool TryParseSELLEZO2(byte[] data, ref double roll, ref double pitch)
        {
            if (data == null) return false;
            // The check is against the 15-byte frame length; a shorter buffer cannot hold a frame.
            if (data.Length < 15) return false;

            var state = 0;
            var joint_1 = 0;
            var joint_2 = 0;
            var status = false;
            for (int i = 0; i < data.Length; i++)
            {
                var current = data[i];

                switch (state)
                {
                    case 0:
                        // Bytes before the first 1 are skipped without limit. States 2 and 3 also
                        // wait rather than reset, so stray bytes between the lead-in bytes do not
                        // abandon the frame.
                        if (current == 1) state++;
                        continue;
                    case 1:
                        state++;
                        continue;
                    case 2:
                        if (current == 0) state++;
                        continue;
                    case 3:
                        if (current == 30) state++;
                        continue;
                    case 4:
                        joint_2 = current;
                        state++;
                        continue;
                    case 5:
                        // current is promoted to int before the shift. At byte 3, its top bit
                        // becomes the sign of the 32-bit value, so bytes 00 00 00 E0 give
                        // 0xE0000000, which is -536870912.
                        joint_2 |= (current << 8);
                        state++;
                        continue;
                    case 6:
                        joint_2 |= (current << 16);
                        state++;
                        continue;
                    case 7:
                        joint_2 |= (current << 24);
                        state++;
                        continue;
                    case 8:
                        joint_1 = current;
                        state++;
                        continue;
                    case 9:
                        joint_1 |= (current << 8);
                        state++;
                        continue;
                    case 10:
                        joint_1 |= (current << 16);
                        state++;
                        continue;
                    case 11:
                        joint_1 |= (current << 24);
                        state++;
                        continue;
                    case 12:
                    case 13:
                        state++;
                        continue;
                    case 14:
                        break;
                    default:
                        continue;
                }
                // Divides by 0x20000000 and scales by 45: a raw 0x20000000 gives 45, 0x10000000
                // gives 22.5 and -536870912 gives -45.
                roll = joint_1 / (double)0x20000000 * 45;
                pitch = joint_2 / (double)0x20000000 * 45;
                status = true;
            }
            return status;
        }

        /// <summary>
        /// Decodes 9-byte frames: a 0x10 byte, signed big-endian roll, pitch and heave words, one
        /// byte that is skipped, and a closing 0x10. Every complete frame overwrites the outputs,
        /// so the last one in data wins.
        /// </summary>
        public static bool TryParseAtlas(byte[] data, ref double roll, ref double pitch, ref double heave)
        {
            bool status = false;
            if (data == null) return false;
            if (data.Length < 9) return false;

            short pitch_value = 0, roll_value = 0, heave_value = 0;
            int state = 0;
            byte current = 0;
            for (int i = 0; i < data.Length; i++)
            {
                current = data[i];

                switch (state)
                {
                    // Bytes are skipped until 0x10 appears, which is why state 0 never falls
                    // through to the reset below.
                    case 0: if (current == 0x10) state++; continue;
                    // Casting the shifted high byte to short keeps its sign, so 0xF0 0x00 gives
                    // -4096.
                    case 1: roll_value = (short)(current << 8); state++; continue;
                    case 2: roll_value |= (current); state++; continue;
                    case 3: pitch_value = (short)(current << 8); state++; continue;
                    case 4: pitch_value |= (current); state++; continue;
                    case 5: heave_value = (short)(current << 8); state++; continue;
                    case 6: heave_value |= (current); state++; continue;
                    case 7: state++; continue;
                    case 8:
                        if (current == 0x10)
                        {
                            // Maps the word onto 360: 0x2000 (8192) gives 45 and -4096 gives
                            // -22.5. Heave is in thousandths, so 1500 gives 1.5.
                            roll = (roll_value * 360d) / 65536;
                            pitch = (pitch_value * 360d) / 65536;
                            heave = heave_value / 1000d;
                            status = true;
                        }
                        break;
                }
                // Runs only after state 8 breaks, because every earlier state continues. The
                // closing 0x10 is consumed here and does not serve as the next frame's opening
                // byte, so each frame needs its own start byte.
                pitch_value = roll_value = heave_value = 0;
                state = 0;
            }
            return status;
        }

        /// <summary>
        /// Appends data to simradBuffer and scans everything held for 10-byte frames: 0x00 or 0x90,
        /// then 0x90, then little-endian roll, pitch and heave as signed words and yaw as an
        /// unsigned word, each in hundredths. For bytes 90 90 E8 03 18 FC 32 00 50 8C, the results
        /// are roll 10.00, pitch -10.00, heave 0.50 and yaw 359.20. data must not be null, because
        /// ArrayList.AddRange throws on a null collection and nothing here catches it.
        /// </summary>
        public static bool TryParseSimrad(byte[] data, ref double roll, ref double pitch, ref double heave, ref double yaw)
        {
            bool status = false;
            var state = 0;
            short rollRaw = 0;
            short pitchRaw = 0;
            short heaveRaw = 0;
            short yawRaw = 0;

            // The buffer is created on first use and kept across calls. A frame split between two
            // reads is completed on the next call.
            if (simradBuffer == null)
                simradBuffer = new ArrayList();

            simradBuffer.AddRange(data);
            for (int i = 0; i < simradBuffer.Count; i++)
            {
                // AddRange stored each byte boxed, so this unboxing cast to byte matches the
                // stored type.
                byte current = (byte)simradBuffer[i];

                switch (state)
                {
                    case 0:
                        // A first byte of 0x00 or 0x90 is accepted, but the second must be 0x90;
                        // any other byte sends the scan back to looking for a start byte.
                        if (current == 0x90 || current == 0)
                        {
                            state++;
                            continue;
                        }
                        break;
                    case 1:
                        if (current == 0x90)
                        {
                            state++;
                            continue;
                        }
                        break;
                    case 2: rollRaw = current; state++; continue;
                    // The raw byte is widened through ushort so that OR-ing in the high byte gives
                    // the full 16-bit pattern, which the short cast then reads as signed: 0x18
                    // 0xFC gives 0xFC18, which is -1000.
                    case 3: rollRaw = (short)((ushort)rollRaw | (current << 8)); state++; continue;
                    case 4: pitchRaw = current; state++; continue;
                    case 5: pitchRaw = (short)((ushort)pitchRaw | (current << 8)); state++; continue;
                    case 6: heaveRaw = current; state++; continue;
                    case 7: heaveRaw = (short)((ushort)heaveRaw | (current << 8)); state++; continue;
                    case 8: yawRaw = current; state++; continue;
                    case 9:
                        // Yaw stays an unsigned int instead of being cast back to short, so 0x8C50
                        // reads as 35920, not as a negative number.
                        var yawUnsigned = (ushort)(yawRaw) | (current << 8);
                        roll = rollRaw / 100d;
                        pitch = pitchRaw / 100d;
                        heave = heaveRaw / 100d;
                        yaw = yawUnsigned / 100d;
                        status = true;
                        break;
                }

                // Runs after a frame completes or a header byte is rejected. Partially read frames
                // continue and skip this line, so state equals the number of bytes held for the
                // current partial frame when the loop ends.
                rollRaw = pitchRaw = heaveRaw = yawRaw = 0;
                state = 0;
            }

            // Keeps only the last 'state' bytes, which are a frame still being assembled, so
            // the next call can complete it. Everything before them has already been consumed.
            simradBuffer.RemoveRange(0, simradBuffer.Count - state);
            return status;
        }

        /// <summary>
        /// Scans data for a frame that opens with 0x1B or 0x28 and two flag bytes, then skips seven
        /// bytes before reading a 24-bit heading and two 24-bit signed values for roll and pitch.
        /// The return value turns true once pitch has been read.
        /// </summary>
        public static bool TryParseDCNStandardNav(byte[] data, ref double heading, ref double roll, ref double pitch, ref double heave, ref double latitude)
        {
            if (data == null) return false;
            if (data.Length < 26) return false;

            bool lengthDataFound = false;
            bool valid = false;
            int index = 0;

            for (int i = 0; i < data.Length; i++)
            {
                byte value = data[i];
                switch (index)
                {
                    case 0:
                        // A 0x1B opening byte sets lengthDataFound, which the later states
                        // consult. Any byte other than the two opening values is skipped without
                        // leaving state 0.
                        if (value == 0x1B)
                        {
                            lengthDataFound = true;
                            index++;
                        }
                        else if (value == 0x28)
                        {
                            index++;
                        }
                        continue;
                    case 1:
                        // The first flag byte must have bits 0 and 1 both clear, as in 0x04.
                        // Otherwise the frame is abandoned.
                        if ((value & 0x01) != 0x01 && (value & 0x02) != 0x02)
                        {
                            index++;
                        }
                        else
                        {
                            break;
                        }
                        continue;
                    case 2:
                        // The second flag byte must have bits 0 and 2 both set, as in 0x05.
                        if ((value & 0x01) == 0x01 && (value & 0x04) == 0x04)
                        {
                            index++;
                        }
                        else
                        {
                            break;
                        }
                        continue;

                    case 3:
                    case 4:
                    case 5:
                    case 6:
                    case 7:
                    case 8:
                    case 9:
                        index++;
                        continue;

                    case 10:
                        // The heading is built from the three bytes ending at the current one,
                        // placed in the low three bytes with a zero top byte, so it is never
                        // negative.
                        var headingValue = new byte[4];
                        headingValue[0] = data[i - 2];
                        headingValue[1] = data[i - 1];
                        headingValue[2] = data[i];
                        // BitConverter follows the host's byte order; on a little-endian host,
                        // bytes 0x10 0x27 0x00 give 10000. The heading is returned raw, without
                        // scaling.
                        heading = BitConverter.ToInt32(headingValue, 0);
                        index++;
                        continue;

                    case 11:
                    case 12:
                    case 13:
                        if (index == 13)
                        {
                            // Putting the three bytes in the top three positions shifts the value
                            // left by 8. The top byte then carries the sign: 00 00 40 becomes
                            // 0x40000000, and 00 00 C0 becomes a negative value.
                            var rollBytes = new byte[4];
                            rollBytes[1] = data[i - 2];
                            rollBytes[2] = data[i - 1];
                            rollBytes[3] = data[i];
                            int rollData = BitConverter.ToInt32(rollBytes, 0);
                            // 0x40000000 times this factor gives 22.5.
                            roll = rollData * 2.0954757928848267E-08;
                        }
                        index++;
                        continue;

                    case 14:
                    case 15:
                    case 16:
                        if (index == 16)
                        {
                            var pitchBytes = new byte[4];
                            pitchBytes[1] = data[i - 2];
                            pitchBytes[2] = data[i - 1];
                            pitchBytes[3] = data[i];
                            int pitchData = BitConverter.ToInt32(pitchBytes, 0);
                            pitch = pitchData * 2.0954757928848267E-08;
                            // Once set, valid stays true for the rest of the scan; nothing later
                            // in the loop sets it back to false.
                            valid = true;
                        }
                        index++;
                        continue;

                    case 20:
                    case 21:
                    case 22:
                        if (value != 0x00) break;
                        index++;
                        continue;

                    case 23:
                    case 24:
                        if (value != 0x00) break;
                        index++;
                        continue;

                    case 25:
                    case 26:
                        if (index == 26 && lengthDataFound)
                        {
                            valid = true;
                            break;
                        }
                        if (value != 0x00) break;
                        index++;
                        continue;

                    case 27:
                    case 28:
                        if (value != 0x00) break;
                        index++;
                        continue;

                    case 33:
                    case 34:
                        if (value != 0x00) break;
                        index++;
                        continue;

                    case 35:
                        if (value != 0x00) break;
                        index++;
                        continue;
                    case 36:
                        if (value != 0x00) break;
                        index++;
                        continue;

                    case 37:
                    case 38:
                        if (value != 0x00) break;
                        index++;
                        continue;

                    case 39:
                        valid = true;
                        break;
                }
                // Reached whenever a case breaks or no case matches the current index. The scan
                // then looks for a new opening byte from the next byte on, while heading, roll and
                // pitch keep the values they were given.
                index = 0;
            }
            return valid;
        }

        /// <summary>
        /// Waits for a start byte of 2 and derives the heading from the two bytes after it. status
        /// turns true as soon as that heading has been computed, or when a 3 is seen in state 17.
        /// </summary>
        public static bool TryParseAnschutzSTD30(byte[] data, ref double heading, ref double rate)
        {
            bool status = false;

            if (data == null)
                return status;

            if (data.Length < 18)
                return status;

            int lineIndex = 0;
            int checkSum = 0;

            for (int i = 0; i < data.Length; i++)
            {
                var singleByte = data[i];

                switch (lineIndex)
                {
                    case 0:
                        if (singleByte == 2)
                        {
                            lineIndex++;
                            continue;
                        }
                        break;
                    case 1:
                    case 2:
                        if (lineIndex == 2)
                        {
                            // Keeps the low six bits of each of the two bytes after the start byte
                            // and joins them into a 12-bit number: 0x60 and 0x41 give (0x20 << 6)
                            // + 0x01 = 0x801.
                            uint value = (uint)(((data[i - 1] & 0x3F) << 6) + (data[i] & 0x3F));
                            // Copies the 12 bits across a 32-bit word: bits 20–31 and 8–19 hold
                            // the value, and bits 0–7 hold its top eight bits. So 0x800 becomes
                            // 0x80080080, and 0xFFF becomes 0xFFFFFFFF.
                            value = (value << 20) + (value << 8) + (value >> 4);
                            // The factor is a float literal, so the product is computed in single
                            // precision and then widened to double. 0x80080080 gives about 180.04.
                            heading = 8.381903e-8f * value;
                            status = true;
                        }
                        checkSum = checkSum ^ singleByte;
                        lineIndex++;
                        continue;
                    case 3:
                    case 4:
                    case 5:
                    case 6:
                    case 7:
                        checkSum = checkSum ^ singleByte;
                        if (singleByte == 0x40)
                        {
                            lineIndex++;
                            continue;
                        }
                        break;
                    case 8:
                    case 9:
                    case 10:
                        checkSum = checkSum ^ singleByte;
                        break;
                    case 11:
                    case 12:
                        checkSum = checkSum ^ singleByte;
                        break;
                    case 13:
                    case 14:
                    case 15:
                        checkSum = checkSum ^ singleByte;
                        if (singleByte == 0x40)
                        {
                            lineIndex++;
                            continue;
                        }
                        break;
                    case 16:
                        break;
                    case 17:
                        if (singleByte == 3)
                        {
                            status = true;
                        }
                        break;
                    default:
                        break;
                }
                // Every break path clears the running XOR, while lineIndex keeps its value.
                checkSum = 0;
            }
            return status;
        }

        /// <summary>
        /// Finds each match of the CDL1 pattern and reads heading, pitch and roll at fixed offsets.
        /// The offsets assume a five-character heading and seven-character pitch and roll.
        /// "H358.2P+001.50R-000.25T39.4" gives 358.2, 1.5 and -0.25, and the temperature after T is
        /// not read.
        /// </summary>
        public static bool TryParseCDL1(ref string line, ref double heading, ref double pitch, ref double roll)
        {
            var status = false;

            var pitchN = 0D;
            var rollN = 0D;
            var headingN = 0D;

            // line must not be null, because Regex.Matches throws on null and this call is outside
            // the try.
            var matches = regexCDL1.Matches(line);
            foreach (Match m in matches)
            {
                if (m.Success)
                {
                    try
                    {
                        var sNmea = m.Value;
                        // The offsets are 1 for the five heading characters, 7 for pitch after 'P'
                        // at 6, and 15 for roll after 'R' at 14. A match with shorter fields
                        // either throws, which the empty catch swallows, or fails to parse; both
                        // skip that match without changing the outputs.
                        var sHeading = sNmea.Substring(1, 5);
                        var sPitch = sNmea.Substring(7, 7);
                        var sRoll = sNmea.Substring(15, 7);

                        if (!double.TryParse(sHeading, NumberStyles.Float, provider, out headingN))
                            continue;

                        if (!double.TryParse(sPitch, NumberStyles.Float, provider, out pitchN))
                            continue;

                        if (!double.TryParse(sRoll, NumberStyles.Float, provider, out rollN))
                            continue;

                        // Each good match overwrites the outputs, so the last well-formed match in
                        // the line wins.
                        heading = headingN;
                        roll = rollN;
                        pitch = pitchN;

                        status = true;
                    }
                    catch { }
                }
            }
            return status;
        }

        /// <summary>
        /// Decodes H, P and R values that have no decimal point, using fixed offsets into each
        /// match. "H3582P+0016R-0125" gives heading 358.2, pitch 0.16 and roll -1.25. The last good
        /// match wins.
        /// </summary>
        public static bool TryParseMDL(ref string line, ref double heading, ref double pitch, ref double roll)
        {
            var frac = 0D;
            var status = false;

            var pitchN = 0D;
            var rollN = 0D;
            var headingN = 0D;

            var matches = regexMDL.Matches(line);
            foreach (Match m in matches)
            {
                if (m.Success)
                {
                    try
                    {
                        var sNmea = m.Value;
                        // sHeading is the four digits after H, while sPitch and sRoll each take
                        // five characters: a sign and four digits.
                        var sHeading = sNmea.Substring(1, 4);
                        var sPitch = sNmea.Substring(6, 5);
                        var sRoll = sNmea.Substring(12, 5);

                        var sHeadingInt = sHeading.Substring(0, 3);
                        var sHeadingFrac = sHeading.Substring(3, 1);
                        if (!double.TryParse(sHeadingInt, NumberStyles.Float, provider, out headingN))
                            continue;
                        if (!double.TryParse(sHeadingFrac, NumberStyles.Float, provider, out frac))
                            continue;
                        // The first three heading digits are whole degrees and the fourth is
                        // tenths: "3582" gives 358 + 2/10 = 358.2.
                        headingN += (frac / 10.0D);

                        // Skips the sign character; the next two digits are the whole part and the
                        // last two are hundredths.
                        var sPitchInt = sPitch.Substring(1, 2);
                        var sPitchFrac = sPitch.Substring(3, 2);
                        if (!double.TryParse(sPitchInt, NumberStyles.Float, provider, out pitchN))
                            continue;
                        if (!double.TryParse(sPitchFrac, NumberStyles.Float, provider, out frac))
                            continue;
                        pitchN += (pitchN >= 0 ? (frac / 100.0D) : -(frac / 100.0D));
                        // The sign is applied last, from the first character of the field: "-0125"
                        // gives 1 + 0.25 = 1.25, which becomes -1.25.
                        pitchN *= sPitch[0] == '-' ? -1 : 1;

                        var sRollInt = sRoll.Substring(1, 2);
                        var sRollFrac = sRoll.Substring(3, 2);
                        if (!double.TryParse(sRollInt, NumberStyles.Float, provider, out rollN))
                            continue;
                        if (!double.TryParse(sRollFrac, NumberStyles.Float, provider, out frac))
                            continue;
                        rollN += (rollN >= 0 ? (frac / 100.0D) : -(frac / 100.0D));
                        rollN *= sRoll[0] == '-' ? -1 : 1;

                        // The outputs are written only after all three fields have parsed, so a
                        // partly bad match leaves the previous values in place.
                        status = true;
                        roll = rollN;
                        pitch = pitchN;
                        heading = headingN;
                    }
                    catch { }
                }
            }
            return status;
        }

        /// <summary>
        /// Uses the same offsets and digit arithmetic as TryParseMDL: four heading digits with the
        /// last one in tenths, and signed four-digit pitch and roll with the last two in
        /// hundredths. "H0905P-0150R+0003" gives heading 90.5, pitch -1.5 and roll 0.03.
        /// </summary>
        public static bool TryParseDigilog(ref string line, ref double heading, ref double pitch, ref double roll)
        {
            // frac is reused for the heading, pitch and roll fractions; each TryParse overwrites
            // it before it is used.
            var frac = 0D;
            var status = false;

            var pitchN = 0D;
            var rollN = 0D;
            var headingN = 0D;

            var matches = regexMDL.Matches(line);
            foreach (Match m in matches)
            {
                if (m.Success)
                {
                    try
                    {
                        var sNmea = m.Value;
                        var sHeading = sNmea.Substring(1, 4);
                        var sPitch = sNmea.Substring(6, 5);
                        var sRoll = sNmea.Substring(12, 5);

                        var sHeadingInt = sHeading.Substring(0, 3);
                        var sHeadingFrac = sHeading.Substring(3, 1);
                        if (!double.TryParse(sHeadingInt, NumberStyles.Float, provider, out headingN))
                            continue;
                        if (!double.TryParse(sHeadingFrac, NumberStyles.Float, provider, out frac))
                            continue;
                        headingN += (frac / 10.0D);
                        
                        var sPitchInt = sPitch.Substring(1, 2);
                        var sPitchFrac = sPitch.Substring(3, 2);
                        if (!double.TryParse(sPitchInt, NumberStyles.Float, provider, out pitchN))
                            continue;
                        if (!double.TryParse(sPitchFrac, NumberStyles.Float, provider, out frac))
                            continue;
                        pitchN += (pitchN >= 0 ? (frac / 100.0D) : -(frac / 100.0D));
                        pitchN *= sPitch[0] == '-' ? -1 : 1;

                        var sRollInt = sRoll.Substring(1, 2);

                        var sRollFrac = sRoll.Substring(3, 2);
                        if (!double.TryParse(sRollInt, NumberStyles.Float, provider, out rollN))
                            continue;
                        if (!double.TryParse(sRollFrac, NumberStyles.Float, provider, out frac))
                            continue;
                        rollN += (rollN >= 0 ? (frac / 100.0D) : -(frac / 100.0D));
                        rollN *= sRoll[0] == '-' ? -1 : 1;

                        status = true;
                        roll = rollN;
                        pitch = pitchN;
                        heading = headingN;
                    }
                    catch { }
                }
            }
            return status;
        }

        /// <summary>
        /// Reads pitch and roll at fixed offsets in each match. Both must be six characters
        /// including the sign, as in "P+00.16R-01.25", which gives pitch 0.16 and roll -1.25. The
        /// last good match wins.
        /// </summary>
        public static bool TryParseMicroTilt(ref string line, ref double pitch, ref double roll)
        {
            var status = false;

            var pitchN = 0D;
            var rollN = 0D;

            var matches = regexMicroTilt.Matches(line);
            foreach (Match m in matches)
            {
                if (m.Success)
                {
                    try
                    {
                        var sNmea = m.Value;
                        // Pitch is taken from offsets 1 to 6, and roll from offset 8, just after
                        // 'R' at 7.
                        var sPitch = sNmea.Substring(1, 6);
                        var sRoll = sNmea.Substring(8, 6);

                        if (!double.TryParse(sPitch, NumberStyles.Float, provider, out pitchN))
                            continue;

                        if (!double.TryParse(sRoll, NumberStyles.Float, provider, out rollN))
                            continue;

                        roll = rollN;
                        pitch = pitchN;

                        status = true;
                    }
                    catch { }
                }
            }
            return status;
        }

        /// <summary>
        /// Parses with the full overload and discards the temperature and the three values after X,
        /// Y and Z.
        /// </summary>
        public static bool TryParseTCM2(ref string line, ref double heading, ref double pitch, ref double roll)
        {
            double temperature = 0;
            return TryParseTCM2(ref line, ref heading, ref pitch, ref roll, ref temperature);
        }

        /// <summary>
        /// Parses with the full overload and discards the X, Y and Z values.
        /// </summary>
        public static bool TryParseTCM2(ref string line, ref double heading, ref double pitch, ref double roll, ref double temperature)
        {
            double bx = 0;
            double by = 0;
            double bz = 0;
            return TryParseTCM2(ref line, ref heading, ref pitch, ref roll, ref temperature, ref bx, ref by, ref bz);
        }

        /// <summary>
        /// Locates each field by the position of its letter instead of by fixed offsets, so the
        /// numbers may vary in width. The example in the pattern comment gives heading 4.1, pitch
        /// -0.07, roll -0.25, X 0.000, Y 0.000, Z 1.00 and temperature 25.6.
        /// </summary>
        public static bool TryParseTCM2(ref string line, ref double heading, ref double pitch, ref double roll, ref double temperature, ref double bx, ref double by, ref double bz)
        {
            if (string.IsNullOrEmpty(line)) return false;

            double pitchN = 0;
            double rollN = 0;
            double temperatureN = 0;
            double bxN = 0;
            double byN = 0;
            double bzN = 0;
            double headingN = 0;
            var status = false;

            var matches = regexTCM2.Matches(line);
            foreach (Match m in matches)
            {
                if (m.Success)
                {
                    try
                    {
                        var nmeaSentence = m.Value;
                        // IndexOf returns the first occurrence of each letter within the match.
                        // Because the match starts with "$C", cIndex is always 1.
                        var cIndex = nmeaSentence.IndexOf('C');
                        var pIndex = nmeaSentence.IndexOf('P');
                        var rIndex = nmeaSentence.IndexOf('R');
                        var xIndex = nmeaSentence.IndexOf('X');
                        var yIndex = nmeaSentence.IndexOf('Y');
                        var zIndex = nmeaSentence.IndexOf('Z');
                        var tIndex = nmeaSentence.IndexOf('T');
                        var eIndex = nmeaSentence.IndexOf('E');

                        // Each field runs from just after its letter up to the next field's
                        // letter; the temperature field ends at the 'E' that comes before the
                        // checksum characters.
                        var sHeading = nmeaSentence.Substring(cIndex + 1, pIndex - cIndex - 1);
                        var sPitch = nmeaSentence.Substring(pIndex + 1, rIndex - pIndex - 1);
                        var sRoll = nmeaSentence.Substring(rIndex + 1, xIndex - rIndex - 1);

                        var sbx = nmeaSentence.Substring(xIndex + 1, yIndex - xIndex - 1);
                        var sby = nmeaSentence.Substring(yIndex + 1, zIndex - yIndex - 1);
                        var sbz = nmeaSentence.Substring(zIndex + 1, tIndex - zIndex - 1);

                        var sTemperature = nmeaSentence.Substring(tIndex + 1, eIndex - tIndex - 1);

                        if (!double.TryParse(sHeading, NumberStyles.Float, provider, out headingN))
                            continue;

                        if (!double.TryParse(sPitch, NumberStyles.Float, provider, out pitchN))
                            continue;

                        if (!double.TryParse(sRoll, NumberStyles.Float, provider, out rollN))
                            continue;

                        if (!double.TryParse(sbx, NumberStyles.Float, provider, out bxN))
                            continue;

                        if (!double.TryParse(sby, NumberStyles.Float, provider, out byN))
                            continue;

                        if (!double.TryParse(sbz, NumberStyles.Float, provider, out bzN))
                            continue;

                        if (!double.TryParse(sTemperature, NumberStyles.Float, provider, out temperatureN))
                            continue;

                        // Written only after all seven values have parsed; a later good match
                        // overwrites an earlier one.
                        roll = rollN;
                        pitch = pitchN;
                        temperature = temperatureN;
                        bx = bxN;
                        by = byN;
                        bz = bzN;
                        heading = headingN;

                        status = true;
                    }
                    catch { }
                }
            }
            return status;
        }

        /// <summary>
        /// Reads the pitch and roll values from each TRO sentence, changing their sign by the
        /// letter after each. "$--TRO,1.5,P,2.0,T*hh" gives pitch -1.5 and roll -2.0, because
        /// neither letter is the one that keeps the sign.
        /// </summary>
        public static bool TryParseTRO(ref string line, ref double roll, ref double pitch)
        {
            if (string.IsNullOrEmpty(line)) return false;

            var matches = regexTRO.Matches(line);
            bool status = false;
            double rollN = 0;
            double pitchN = 0;

            foreach (Match m in matches)
            {
                if (m.Success)
                {
                    var sentence = m.Value;
                    string[] split;

                    try
                    {
                        // Splitting on ',' and '*' gives the header at 0, pitch at 1 with its
                        // letter at 2, and roll at 3 with its letter at 4. The pattern requires
                        // one character in each letter field, so no field comes out empty and the
                        // indices never shift.
                        split = sentence.Split(new string[] { ",", "*" }, StringSplitOptions.RemoveEmptyEntries);
                        if (!double.TryParse(split[1], NumberStyles.Float, provider, out pitchN))
                            continue;
                        // Pitch keeps its sign only when the letter is "M"; any other letter
                        // negates it.
                        if (split[2] != "M") pitchN *= -1;
                        if (!double.TryParse(split[3], NumberStyles.Float, provider, out rollN))
                            continue;
                        // Roll keeps its sign only when the letter is "B".
                        if (split[4] != "B") rollN *= -1;

                        roll = rollN;
                        pitch = pitchN;
                        status = true;
                    }
                    catch { }
                }
            }
            return status;
        }

        /// <summary>
        /// Reads pitch, roll and heave acceleration, each followed by a letter that sets its sign.
        /// "$--TRH,1.5,M,2.0,P,0.3,U" gives pitch 1.5, roll -2.0 and heave acceleration -0.3.
        /// </summary>
        public static bool TryParseTRH(ref string line, ref double roll, ref double pitch, ref double heaveAcceleration)
        {
            if (string.IsNullOrEmpty(line)) return false;

            double rollN = 0, pitchN = 0, heaveAccN = 0;
            bool status = false;

            var matches = regexTRH.Matches(line);

            foreach (Match m in matches)
            {
                if (m.Success)
                {
                    try
                    {
                        var sData = m.Value;
                        // The two characters after '$' are skipped, so any two-character prefix is
                        // accepted, and only the three letters after them are compared.
                        var sHeader = sData.Substring(3, 3);

                        if (sHeader != "TRH")
                            continue;
                        var split = sData.Split(new string[] { ",", "*" }, StringSplitOptions.RemoveEmptyEntries);
                        if (!double.TryParse(split[1], NumberStyles.Float, provider, out pitchN))
                            continue;

                        if (!double.TryParse(split[3], NumberStyles.Float, provider, out rollN))
                            continue;

                        if (!double.TryParse(split[5], NumberStyles.Float, provider, out heaveAccN))
                            continue;

                        // Each value keeps its sign only when its letter is the expected one: "M"
                        // for pitch, "B" for roll and "O" for heave acceleration. Any other letter
                        // negates the value.
                        pitchN = pitchN * (split[2] == "M" ? 1 : -1);
                        rollN = rollN * (split[4] == "B" ? 1 : -1);
                        heaveAccN = heaveAccN * (split[6] == "O" ? 1 : -1);
                        pitch = pitchN;
                        roll = rollN;
                        heaveAcceleration = heaveAccN;
                        status = true;
                    }
                    catch { }
                }
            }

            return status;
        }

        /// <summary>
        /// Reads heading, deviation and a third value from each HDG sentence.
        /// "$--HDG,123.4,1.5,E,2.0,W*hh" gives 123.4, 1.5 and 2.0. Only fields 1, 2 and 4 are read,
        /// and the letters after them do not change the signs.
        /// </summary>
        public static bool TryParseHDG(ref string line, ref double heading, ref double deviation, ref double direction)
        {
            if (string.IsNullOrEmpty(line)) return false;

            double deviationN = 0, headingN = 0, directionN = 0;
            bool status = false;

            var matches = regexHDG.Matches(line);

            foreach (Match m in matches)
            {
                if (m.Success)
                {
                    try
                    {
                        var sData = m.Value;
                        var sHeader = sData.Substring(3, 3);

                        if (sHeader != "HDG")
                            continue;

                        var split = sData.Split(new string[] { ",", "*" }, StringSplitOptions.RemoveEmptyEntries);
                        // The pattern already produces seven pieces; this check keeps split[4] in
                        // range if that ever changes.
                        if (split.Length < 6) continue;

                        if (!double.TryParse(split[1], NumberStyles.Float, provider, out headingN))
                            continue;

                        if (!double.TryParse(split[2], NumberStyles.Float, provider, out deviationN))
                            continue;

                        if (!double.TryParse(split[4], NumberStyles.Float, provider, out directionN))
                            continue;

                        heading = headingN;
                        deviation = deviationN;
                        direction = directionN;
                        status = true;
                    }
                    catch { }
                }
            }

            return status;
        }

        /// <summary>
        /// Reads the heading from a sentence like "$--HDM,123.4,M*hh", which splits into exactly
        /// four pieces. Extra fields, or a second sentence on the same line, change the count and
        /// make the call return false.
        /// </summary>
        public static bool TryParseHDM(ref string line, ref double heading)
        {
            if (string.IsNullOrEmpty(line)) return false;
            if (!line.Contains("HDM")) return false;

            // Requires exactly four pieces after splitting on ',' and '*', and reads the heading
            // from the second.
            var split = line.Split(',', '*');
            // $--HDM,x.x,M*hh<CR><LF>
            if (split == null || split.Length != 4)
                return false;

            // The Contains check is only a quick filter. EndsWith on the first piece confirms that
            // HDM is the sentence type and not text that appears later in the line.
            var head = split[0];
            if (!head.EndsWith("HDM"))
                return false;

            var number = 0D;
            if (double.TryParse(split[1], NumberStyles.Float, provider, out number))
            {
                heading = number;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reads "NAME = VALUE" lines separated by CR LF. HEADING, TILT and XTILT go to heading,
        /// roll and pitch, and each one sets status to true. Lines separated by LF alone stay one
        /// piece, and that piece is then not split on '='.
        /// </summary>
        public static bool TryParseAMS(ref string line, ref double heading, ref double roll, ref double pitch)
        {
            if (string.IsNullOrEmpty(line)) return false;

            var split = line.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            if (split == null || split.Length == 0) return false;

            bool status = false;
            foreach (string s in split)
            {
                if (s.Contains("="))
                {
                    // "A=B=C" splits into three items and "A=" into one, because empty entries are
                    // removed, so both are skipped without error.
                    var items = s.Split(new string[] { "=" }, StringSplitOptions.RemoveEmptyEntries);
                    if (items != null && items.Length == 2)
                    {
                        var name = items[0].Trim();
                        var value = items[1].Trim();

                        switch (name)
                        {
                            case "HEADING":
                                // The outputs are written directly as each line is read. A later
                                // bad value returns false even though earlier outputs have already
                                // changed, and the out parameter receives 0.
                                if (!double.TryParse(value, NumberStyles.Float, provider, out heading))
                                    return false;
                                status = true;
                                break;
                            case "TILT":
                                if (!double.TryParse(value, NumberStyles.Float, provider, out roll))
                                    return false;
                                status = true;
                                break;
                            case "XTILT":
                                if (!double.TryParse(value, NumberStyles.Float, provider, out pitch))
                                    return false;
                                status = true;
                                break;
                            case "STATUS":
                                // A STATUS other than VALID clears status, but a HEADING, TILT or
                                // XTILT line after it sets it true again, so the result depends on
                                // line order: STATUS=INVALID followed by HEADING=10 returns true.
                                if (value != "VALID")
                                    status = false;
                                break;
                        }
                    }
                }
            }
            return status;
        }

        /// <summary>
        /// Parses with the full overload, leaving the two byte pairs of the Z-acceleration hex in
        /// their received order.
        /// </summary>
        public static bool TryParseTSS1(ref string line, ref double roll, ref double pitch, ref double heave, ref double accX, ref double accY, ref double accZ)
        {
            return TryParseTSS1(ref line, ref roll, ref pitch, ref heave, ref accX, ref accY, ref accZ, false);
        }

        /// <summary>
        /// Reads a 25-character record that starts with ':'. Positions 1–2 hold hex X acceleration
        /// and 3–6 hex Z acceleration. Positions 7, 13 and 19 are skipped, and heave, roll and
        /// pitch sit at 8–12, 14–18 and 20–24 as signed five-character decimals in hundredths. line
        /// must not be null, because the length check runs before the try.
        /// </summary>
        public static bool TryParseTSS1(ref string line, ref double roll, ref double pitch, ref double heave, ref double accX, ref double accY, ref double accZ, bool fixAcc)
        {
            if (line.Length < 25) return false;
            if (!line.StartsWith(":")) return false;

            var offset = 1;

            try
            {
                // The two hex digits are unsigned, so 0x00 to 0xFF gives 0 to 9.7665; "0A" gives
                // 10 × 0.0383 = 0.383.
                var accXN = int.Parse(line.Substring(offset, 2), NumberStyles.HexNumber) * 0.0383;//Hex, X-axis acceleration
                offset += 2;
                var sAccZ = line.Substring(offset, 4);
                // With fixAcc, the two byte pairs of the four hex digits swap places: "1234"
                // becomes "3412" before parsing.
                if (fixAcc)
                {
                    //Invalid exchange of bytes for headheave
                    var sAccZFixed = new char[] { sAccZ[2], sAccZ[3], sAccZ[0], sAccZ[1] };
                    sAccZ = new string(sAccZFixed);
                }
                var rawAccZ = int.Parse(sAccZ, NumberStyles.HexNumber);//Hex, Z-axis acceleration
                // Values above 32767 are the negative half of a two's-complement word. For example,
                // 0x8001 gives (32769 − 65536) * 0.000625 = −20.479375.
                if (rawAccZ > short.MaxValue)
                {
                    // accZ is written here, before the remaining fields are parsed, so a false
                    // return can still leave accZ changed.
                    accZ = (rawAccZ - 65536) * 0.000625;
                }
                else
                {
                    accZ = rawAccZ * 0.000625;
                }
                offset += 4;
                offset += 1;//Skip 'H' character
                // NumberStyles.Integer allows a leading sign and leading white space, so "-0050"
                // gives -0.5 and " 0123" gives 1.23.
                var heaveN = int.Parse(line.Substring(offset, 5), NumberStyles.Integer) / 100.0D; //m
                offset += 5;
                offset += 1;//Skip 'S' character
                var rollN = int.Parse(line.Substring(offset, 5), NumberStyles.Integer) / 100.0D;
                offset += 5;
                offset += 1;//Skip 'S' character
                var pitchN = int.Parse(line.Substring(offset, 5), NumberStyles.Integer) / 100.0D;

                accX = accXN;
                accY = accX;
                heave = heaveN;
                roll = rollN;
                pitch = pitchN;
                return true;
            }
            catch { return false; }
        }

        /// <summary>
        /// Expects '#' at the start, the channel digit at position 4 and the value from position 5
        /// to the end. Lines shorter than five characters are rejected.
        /// </summary>
        private static bool TryParseAnalogValue(ref string line, ref int index, ref double value)
        {
            if (string.IsNullOrEmpty(line)) return false;

            if (!line.StartsWith("#") || line.Length < 5) return false;

            // Only the character at position 4 is the channel, so channels 0 to 9 are possible.
            // For "#xyz112.5", the channel is 1 and the value is 12.5. Characters 1 to 3 are not
            // checked.
            if (!int.TryParse(line[4].ToString(), out index))
                return false;

            // Everything from position 5 to the end is the value. A line of exactly five
            // characters leaves an empty value, which fails to parse.
            var sValue = line.Substring(5, line.Length - 5);
            return double.TryParse(sValue, NumberStyles.Float, NumberFormatInfo.InvariantInfo, out value);
        }

        /// <summary>
        /// Maps a reading from the range 4 to 20 onto 0 to 20; channel 0 sets roll and any other
        /// channel sets pitch. A reading of 12 gives 10.
        /// </summary>
        public static bool TryParseAnalogValues(ref string line, ref double roll, ref double pitch)
        {
            if (string.IsNullOrEmpty(line)) return false;

            if (!line.StartsWith("#")) return false;
            try
            {
                int index = 0;
                double value = 0;

                if (!TryParseAnalogValue(ref line, ref index, ref value))
                    return false;

                // The mapping is not clamped, so a reading of 3, below the input range, gives
                // -1.25.
                value = AnalogCalculator(value, 0, 20, 4, 20);

                if (index == 0)
                {
                    roll = value;
                }
                else
                {
                    pitch = value;
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Maps a reading from -10 to 10 onto a separate range for each channel: ±0.5 for heave,
        /// ±0.2 for heave rate and ±0.1 for heave acceleration. A reading of 5 gives 0.25, 0.1 or
        /// 0.05. Channels other than 0 to 2 return false.
        /// </summary>
        public static bool TryParseAnalogValues10(ref string line, ref double heave, ref double heaverate, ref double heaveacc)
        {
            if (string.IsNullOrEmpty(line)) return false;

            if (!line.StartsWith("#")) return false;
            try
            {
                int index = 0;
                double value = 0;

                if (!TryParseAnalogValue(ref line, ref index, ref value))
                    return false;

                switch (index)
                {
                    case 0:
                        heave = AnalogCalculator(value, -0.5, 0.5, -10, 10);
                        return true;
                    case 1:
                        heaverate = AnalogCalculator(value, -0.2, 0.2, -10, 10);
                        return true;
                    case 2:
                        heaveacc = AnalogCalculator(value, -0.1, 0.1, -10, 10);
                        return true;
                    default:
                        return false;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// The input and output ranges are both -10 to 10, so the value passes through unchanged
        /// apart from rounding to four decimals: 3.14159 becomes 3.1416. Channel 0 is roll, 1 pitch
        /// and 2 heave.
        /// </summary>
        public static bool TryParseAnalogValues20(ref string line, ref double roll, ref double pitch, ref double heave)
        {
            if (string.IsNullOrEmpty(line)) return false;

            if (!line.StartsWith("#")) return false;
            try
            {
                int index = 0;
                double value = 0;

                if (!TryParseAnalogValue(ref line, ref index, ref value))
                    return false;

                // The value is mapped before the channel is checked, so an unknown channel still
                // goes through the calculation and then returns false.
                value = AnalogCalculator(value, -10, 10, -10, 10);

                switch (index)
                {
                    case 0:
                        roll = value;
                        return true;
                    case 1:
                        pitch = value;
                        return true;
                    case 2:
                        heave = value;
                        return true;
                    default:
                        return false;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Channel 2, heave, keeps the range -10 to 10. Channels 0 and 1, roll and pitch, are
        /// scaled to ±30, so a reading of 5 gives 15.
        /// </summary>
        public static bool TryParseAnalogValues30(ref string line, ref double roll, ref double pitch, ref double heave)
        {
            if (string.IsNullOrEmpty(line)) return false;

            if (!line.StartsWith("#")) return false;
            try
            {
                int index = 0;
                double value = 0;

                if (!TryParseAnalogValue(ref line, ref index, ref value))
                    return false;

                if (index == 2)
                {
                    value = AnalogCalculator(value, -10, 10, -10, 10);
                }
                else
                {
                    value = AnalogCalculator(value, -30, 30, -10, 10);
                }

                switch (index)
                {
                    case 0:
                        roll = value;
                        return true;
                    case 1:
                        pitch = value;
                        return true;
                    case 2:
                        heave = value;
                        return true;
                    default:
                        return false;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Reads three groups of four hex digits after "$SELLEZO". "$SELLEZO03E8FFFF0000" gives
        /// heave 1.0, velocity -0.001 and acceleration 0.
        /// </summary>
        public static bool TryParseBoschRexroth(ref string line, ref double heave, ref double heave_velocity, ref double heave_acc)
        {
            if (string.IsNullOrEmpty(line)) return false;
            if (!line.StartsWith("$SELLEZO")) return false;
            // 8 header characters plus three groups of 4 make 20, the shortest line the Substring
            // calls can read.
            if (line.Length < 20) return false;

            try
            {
                ushort value = 0;

                // Three groups of four hex digits after the header, at offsets 8, 12 and 16, each read as a signed
                // 16-bit value in thousandths. For example, "FFFF" gives −0.001 and "03E8" gives
                // 1.0.
                string val = line.Substring(8, 4);
                if (!ushort.TryParse(val, NumberStyles.HexNumber, NumberFormatInfo.InvariantInfo, out value))
                    return false;

                // heave is written before the next group is parsed, so a bad later group returns
                // false with heave already updated. The same applies to heave_velocity.
                heave = value;
                if (value >= 0x8000)
                    heave = heave - 65536;
                heave = heave * 0.001;

                val = line.Substring(12, 4);
                if (!ushort.TryParse(val, NumberStyles.HexNumber, NumberFormatInfo.InvariantInfo, out value))
                    return false;

                heave_velocity = value;
                if (value >= 0x8000)
                    heave_velocity = heave_velocity - 65536;
                heave_velocity = heave_velocity * 0.001;

                val = line.Substring(16, 4);
                if (!ushort.TryParse(val, NumberStyles.HexNumber, NumberFormatInfo.InvariantInfo, out value))
                    return false;

                heave_acc = value;
                if (value >= 0x8000)
                    heave_acc = heave_acc - 65536;
                heave_acc = heave_acc * 0.001;

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Reads eighteen comma-separated values after $PSMCB: roll, pitch and yaw; their
        /// velocities; their accelerations; surge, sway and heave; their velocities; then the X, Y
        /// and Z accelerations. The last fully parsed match wins.
        /// </summary>
        public static bool TryParsePSMCB(ref string line, ref double roll, ref double pitch, ref double yaw, ref double roll_velocity, ref double pitch_velocity, ref double yaw_velocity, ref double roll_acc, ref double pitch_acc, ref double yaw_acc, ref double surge, ref double sway, ref double heave, ref double surge_velocity, ref double sway_velocity, ref double heave_velocity, ref double acc_x, ref double acc_y, ref double acc_z)
        {
            if (string.IsNullOrEmpty(line)) return false;

            double rollN = 0, pitchN = 0, yawN = 0, roll_velocityN = 0, pitch_velocityN = 0, yaw_velocityN = 0,
                roll_accN = 0, pitch_accN = 0, yaw_accN = 0, heaveN = 0, swayN = 0, surgeN = 0, heave_velocityN = 0, sway_velocityN = 0, 
                surge_velocityN = 0, accXN = 0, accYN = 0, accZN = 0;
            var status = false;

            var matches = regexPSMCB.Matches(line);

            foreach (Match m in matches)
            {
                if (m.Success)
                {
                    try
                    {
                        var lineN = m.Value;
                        // Checks the five letters after '$' again, because the pattern's first
                        // character is a literal '$' but the header test is kept here.
                        var sHeader = lineN.Substring(1, 5);

                        if (sHeader != "PSMCB")
                            continue;
                        // Empty entries are removed, so split[1] to split[18] are the values in
                        // order; the pattern guarantees eighteen of them.
                        var split = lineN.Split(new string[] { ",", "*" }, StringSplitOptions.RemoveEmptyEntries);
                        if (!double.TryParse(split[1], NumberStyles.Float, provider, out rollN))
                            continue;
                        if (!double.TryParse(split[2], NumberStyles.Float, provider, out pitchN))
                            continue;
                        if (!double.TryParse(split[3], NumberStyles.Float, provider, out yawN))
                            continue;
                        if (!double.TryParse(split[4], NumberStyles.Float, provider, out roll_velocityN))
                            continue;
                        if (!double.TryParse(split[5], NumberStyles.Float, provider, out pitch_velocityN))
                            continue;
                        if (!double.TryParse(split[6], NumberStyles.Float, provider, out yaw_velocityN))
                            continue;
                        if (!double.TryParse(split[7], NumberStyles.Float, provider, out roll_accN))
                            continue;
                        if (!double.TryParse(split[8], NumberStyles.Float, provider, out pitch_accN))
                            continue;
                        if (!double.TryParse(split[9], NumberStyles.Float, provider, out yaw_accN))
                            continue;
                        if (!double.TryParse(split[10], NumberStyles.Float, provider, out surgeN))
                            continue;
                        if (!double.TryParse(split[11], NumberStyles.Float, provider, out swayN))
                            continue;
                        if (!double.TryParse(split[12], NumberStyles.Float, provider, out heaveN))
                            continue;
                        if (!double.TryParse(split[13], NumberStyles.Float, provider, out surge_velocityN))
                            continue;
                        if (!double.TryParse(split[14], NumberStyles.Float, provider, out sway_velocityN))
                            continue;
                        if (!double.TryParse(split[15], NumberStyles.Float, provider, out heave_velocityN))
                            continue;
                        if (!double.TryParse(split[16], NumberStyles.Float, provider, out accXN))
                            continue;
                        if (!double.TryParse(split[17], NumberStyles.Float, provider, out accYN))
                            continue;
                        if (!double.TryParse(split[18], NumberStyles.Float, provider, out accZN))
                            continue;

                        // The outputs are written only after every value of this match has parsed;
                        // a match with a bad value is skipped without changing them.
                        roll = rollN;
                        pitch = pitchN;
                        yaw = yawN;
                        roll_velocity = roll_velocityN;
                        pitch_velocity = pitch_velocityN;
                        yaw_velocity = yaw_velocityN;
                        roll_acc = roll_accN;
                        pitch_acc = pitch_accN;
                        yaw_acc = yaw_accN;
                        surge = surgeN;
                        sway = swayN;
                        heave = heaveN;
                        surge_velocity = surge_velocityN;
                        sway_velocity = sway_velocityN;
                        heave_velocity = heave_velocityN;
                        acc_x = accXN;
                        acc_y = accYN;
                        acc_z = accZN;

                        status = true;
                    }
                    catch { }
                }
            }
            return status;
        }

        /// <summary>
        /// Takes the text after the last '#' as an integer version and maps it to a sensor name. In
        /// "...#A#1089650", only "1089650" counts, and it gives "IMU-108R-30".
        /// </summary>
        public static bool TryParseSensorName(ref string line, ref string name)
        {
            if (string.IsNullOrEmpty(line)) return false;

            var hashIndex = line.LastIndexOf('#');
            if (hashIndex < 0) return false;

            // Skips the '#' itself. A line that ends in '#' leaves an empty value and returns
            // false.
            hashIndex += 1;

            var length = line.Length - hashIndex;
            if (length < 0) return false;

            var sVal = line.Substring(hashIndex, length);
            if (string.IsNullOrEmpty(sVal)) return false;

            Int32 version = 0;
            // int.TryParse allows surrounding white space, so a trailing CR LF after the digits
            // still parses.
            if (!int.TryParse(sVal, out version))
                return false;

            return TryParseSensorName(version, ref name);
        }

        /// <summary>
        /// The ranges are tested in order and the first range containing the version decides the
        /// name. 70000 gives "IMU-007" and 70500 gives "IMU-007-L". A version outside every range
        /// returns false and leaves name unchanged.
        /// </summary>
        public static bool TryParseSensorName(int version, ref string name)
        {
            if ((version >= 71000 && version <= 79999) || version == 70000)
            {
                name = "IMU-007";
                return true;
            }
            if (version >= 70001 && version <= 70999)
            {
                name = "IMU-007-L";
                return true;
            }
            if (version >= 81001 && version <= 87000)
            {
                name = "IMU-008";
                return true;
            }
            if (version >= 87001 && version <= 87999)
            {
                name = "IMU-008-30";
                return true;
            }
            if (version >= 1060000 && version <= 1069999)
            {
                name = "IMU-106";
                return true;
            }
            if (version >= 1070000 && version <= 1079999)
            {
                name = "IMU-107";
                return true;
            }
            if (version >= 1080000 && version <= 1082799)
            {
                name = "IMU-108";
                return true;
            }

            if (version >= 1082800 && version <= 1083999)
            {
                name = "IMU-108-30";
                return true;
            }
            if (version >= 1083501 && version <= 1086999)
            {
                name = "IMU-108";
                return true;
            }
            if (version >= 1087000 && version <= 1088000)
            {
                name = "IMU-108";
                return true;
            }
            // IMU-108R-30
            if (version >= 1089000 && version <= 1089499)
            {
                name = "IMU-108R-30";
                return true;
            }
            // IMU-108-1000
            if (version >= 1089500 && version <= 1089599)
            {
                name = "IMU-108-1000";
                return true;
            }
            // IMU-108R-30
            if (version >= 1089600 && version <= 1089699)
            {
                name = "IMU-108R-30";
                return true;
            }
            // IMU-108R-L
            if (version >= 1089700 && version <= 1089999)
            {
                name = "IMU-108R-L";
                return true;
            }
            if (version >= 261000 && version <= 262000)
            {
                name = "IMU-026";
                return true;
            }
            if (version >= 271000 && version <= 272000)
            {
                name = "IMU-027";
                return true;
            }
            if (version >= 281000 && version <= 282000)
            {
                name = "IMU-028";
                return true;
            }
            if (version >= 283000 && version <= 283999)
            {
                name = "WSP-038";
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reads a record with the header "$datget#" followed by eight digits, split four, two and
        /// two into year, month and day.
        /// </summary>
        public static bool TryParseDate(string line, out DateTime date)
        {
            date = DateTime.MinValue;
            if (string.IsNullOrEmpty(line)) return false;

            if (!line.StartsWith("$datget#"))
                return false;

            if (line.Length < 16)
                return false;

            var year = 0;
            var month = 0;
            var day = 0;

            if (!int.TryParse(line.Substring(8, 4), out year))
                return false;

            if (!int.TryParse(line.Substring(12, 2), out month))
                return false;

            if (!int.TryParse(line.Substring(14, 2), out day))
                return false;

            // There is no try here, so a month of 13 or a day of 0 passes the integer checks and
            // makes the DateTime constructor throw to the caller.
            date = new DateTime(year, month, day);
            return true;
        }

        /// <summary>
        /// Reads "$timget#" followed by six digits, split two, two and two into hour, minute and
        /// second. "$timget#123005" gives 12:30:05 on the local current date.
        /// </summary>
        public static bool TryParseTime(string line, out DateTime time)
        {
            time = DateTime.MinValue;
            if (string.IsNullOrEmpty(line)) return false;

            if (!line.StartsWith("$timget#"))
                return false;

            if (line.Length < 14)
                return false;

            var hour = 0;
            var minute = 0;
            var second = 0;

            if (!int.TryParse(line.Substring(8, 2), out hour))
                return false;

            if (!int.TryParse(line.Substring(10, 2), out minute))
                return false;

            if (!int.TryParse(line.Substring(12, 2), out second))
                return false;

            // The date part comes from the clock at the moment of the call. TimeSpan accepts
            // out-of-range parts, so an hour of 25 gives 01:00 on the next day.
            time = DateTime.Today + new TimeSpan(hour, minute, second);
            return true;
        }

        /// <summary>
        /// Strips the header and parses five comma-separated hex values, each divided by 65535.
        /// "$PENCR,FFFF,8000,0,1,10" gives 1.0, about 0.500008, 0, about 0.0000153 and about
        /// 0.000244.
        /// </summary>
        public static bool TryParsePenCR(string line, ref double value1, ref double value2, ref double value3, ref double value4, ref double value5)
        {
            if (string.IsNullOrEmpty(line)) return false;
            if (!line.StartsWith("$PENCR")) return false;

            // Replace removes "$PENCR," wherever it occurs. Exactly five fields must remain;
            // trailing white space after the last one is allowed by the hex number style.
            var split = line.Replace("$PENCR,", "").Split(',');
            if (split == null || split.Length != 5)
                return false;

            var raw = 0;
            // A bad first field leaves value1 unchanged and does not fail the call; fields two to
            // five must all parse.
            if (int.TryParse(split[0], System.Globalization.NumberStyles.HexNumber, System.Globalization.NumberFormatInfo.InvariantInfo, out raw))
            {
                value1 = raw / 65535d;
            }
            if (!int.TryParse(split[1], System.Globalization.NumberStyles.HexNumber, System.Globalization.NumberFormatInfo.InvariantInfo, out raw))
                return false;
            value2 = raw / 65535d;

            if (!int.TryParse(split[2], System.Globalization.NumberStyles.HexNumber, System.Globalization.NumberFormatInfo.InvariantInfo, out raw))
                return false;
            value3 = raw / 65535d;

            if (!int.TryParse(split[3], System.Globalization.NumberStyles.HexNumber, System.Globalization.NumberFormatInfo.InvariantInfo, out raw))
                return false;
            value4 = raw / 65535d;

            if (!int.TryParse(split[4], System.Globalization.NumberStyles.HexNumber, System.Globalization.NumberFormatInfo.InvariantInfo, out raw))
                return false;
            value5 = raw / 65535d;

            return true;
        }

        /// <summary>
        /// Same layout as TryParsePenCR, but with five decimal values taken as they are, without
        /// scaling.
        /// </summary>
        public static bool TryParsePenCO(string line, ref double value1, ref double value2, ref double value3, ref double value4, ref double value5)
        {
            if (string.IsNullOrEmpty(line)) return false;
            if (!line.StartsWith("$PENCO")) return false;

            var split = line.Replace("$PENCO,", "").Split(',');
            if (split == null || split.Length != 5)
                return false;

            // The first value is passed as out, so when it fails to parse, value1 is set to 0 and
            // the call can still succeed.
            double.TryParse(split[0], System.Globalization.NumberStyles.Float, System.Globalization.NumberFormatInfo.InvariantInfo, out value1);
            if (!double.TryParse(split[1], System.Globalization.NumberStyles.Float, System.Globalization.NumberFormatInfo.InvariantInfo, out value2))
                return false;

            if (!double.TryParse(split[2], System.Globalization.NumberStyles.Float, System.Globalization.NumberFormatInfo.InvariantInfo, out value3))
                return false;

            if (!double.TryParse(split[3], System.Globalization.NumberStyles.Float, System.Globalization.NumberFormatInfo.InvariantInfo, out value4))
                return false;

            if (!double.TryParse(split[4], System.Globalization.NumberStyles.Float, System.Globalization.NumberFormatInfo.InvariantInfo, out value5))
                return false;

            return true;
        }

        /// <summary>
        /// Reads nine comma-separated values: an integer node, three axis values, an offset, three
        /// distances and an integer mode. "3,0,0,1,0.5,1.2,0,2.5,1" gives node 3, axis (0, 0, 1),
        /// offset 0.5, distances (1.2, 0, 2.5) and mode 1.
        /// </summary>
        public static bool TryParseCraneQuery(string line, ref int node, ref double axisX, ref double axisY, ref double axisZ, ref double offset, ref double distX, ref double distY, ref double distZ, ref int mode)
        {
            // There is no count or null check, so fewer than nine fields throw
            // IndexOutOfRangeException to the caller. On a false return, the values before the
            // failing one are already written and the failing one is 0.
            var split = line.Split(',');
            if (!int.TryParse(split[0], out node)) return false;
            if (!double.TryParse(split[1], NumberStyles.Float, provider, out axisX)) return false;
            if (!double.TryParse(split[2], NumberStyles.Float, provider, out axisY)) return false;
            if (!double.TryParse(split[3], NumberStyles.Float, provider, out axisZ)) return false;
            if (!double.TryParse(split[4], NumberStyles.Float, provider, out offset)) return false;
            if (!double.TryParse(split[5], NumberStyles.Float, provider, out distX)) return false;
            if (!double.TryParse(split[6], NumberStyles.Float, provider, out distY)) return false;
            if (!double.TryParse(split[7], NumberStyles.Float, provider, out distZ)) return false;
            if (!int.TryParse(split[8], out mode)) return false;
            return true;
        }

        /// <summary>
        /// Reads the header, an integer, and three decimals from six comma-separated fields.
        /// "CP,12,10.5,0.0,21.9,M" gives present weather 12, visibility 10.5, water 0.0 and
        /// temperature 21.9.
        /// </summary>
        public static bool TryParseVPF730(string line, ref int presentWeather, ref double visibility, ref double water, ref double temperature)
        {
            if (string.IsNullOrEmpty(line)) return false;
            if (!line.StartsWith("CP")) return false;
            // CP 000 10 00.0 0.0 21.9 M
            var split = line.Split(',');
            if (split.Length != 6) return false;

            // Counts failures among the fields that may be bad. Visibility must always parse,
            // while one of the other three may fail; a failed field is left at 0 by TryParse.
            var failures = 0;

            if (!int.TryParse(split[1], out presentWeather)) failures++;
            if (!double.TryParse(split[2], NumberStyles.Float, NumberFormatInfo.InvariantInfo, out visibility)) return false;
            if (!double.TryParse(split[3], NumberStyles.Float, NumberFormatInfo.InvariantInfo, out water)) failures++;
            if (!double.TryParse(split[4], NumberStyles.Float, NumberFormatInfo.InvariantInfo, out temperature)) failures++;

            // One failure still counts as success: a temperature of "x" returns true with
            // temperature 0, but two bad fields return false.
            return failures <= 1;
        }

        /// <summary>
        /// Reads tab-separated key and value pairs that follow "MEASUREMENT". The call returns true
        /// even when no known key is present, and a key that starts with '*' sets its output to 0
        /// without reading the value.
        /// </summary>
        public static bool TryParseAadiWave(string line, ref double tidelevel, ref double signheight, ref double maxheight, ref double meanperiod)
        {
            if (string.IsNullOrEmpty(line) || !line.StartsWith("MEASUREMENT")) return false;

            var split = line.Split('\t');
            // Pairs start at index 1, so in "MEASUREMENT\tA\tB\tTide Level[m]\t1.23" the pairs are
            // (A, B) and (Tide Level[m], 1.23). An unpaired last item is ignored.
            for (int i = 1; i + 1 < split.Length; i += 2)
            {
                var key = split[i];
                var value = split[i + 1];
                if (string.IsNullOrEmpty(key) || string.IsNullOrEmpty(value)) continue;

                switch (key)
                {
                    case "*Tide Level[m]":
                        tidelevel = 0;
                        continue;
                    case "Tide Level[m]":
                        // A value that fails to parse sets the output to 0, because it is passed
                        // as out.
                        double.TryParse(value, NumberStyles.Float, NumberFormatInfo.InvariantInfo, out tidelevel);
                        continue;
                    case "*Sign. Height[m]":
                        signheight = 0;
                        continue;
                    case "Sign. Height[m]":
                        double.TryParse(value, NumberStyles.Float, NumberFormatInfo.InvariantInfo, out signheight);
                        continue;
                    case "*Max Height[m]":
                        maxheight = 0;
                        continue;
                    case "Max Height[m]":
                        double.TryParse(value, NumberStyles.Float, NumberFormatInfo.InvariantInfo, out maxheight);
                        continue;
                    case "*Mean Period[s]":
                        meanperiod = 0;
                        continue;
                    case "Mean Period[s]":
                        double.TryParse(value, NumberStyles.Float, NumberFormatInfo.InvariantInfo, out meanperiod);
                        continue;
                    default:
                        continue;
                }
            }
            return true;
        }

        /// <summary>
        /// Strips leading 0x11 and 0x13 characters, then reads the same tab-separated key and value
        /// pairs as TryParseAadiWave for speed, direction and temperature. Unknown keys are
        /// ignored.
        /// </summary>
        public static bool TryParseZPulse(string line, ref double absspeed, ref double direction, ref double temperature)
        {
            if (string.IsNullOrEmpty(line)) return false;
            // Stops while one character is left, so a line made only of those control characters
            // ends up as a single character and fails the header check.
            while (line.Length > 1 && (line[0] == 0x11 || line[0] == 0x13))
            {
                line = line.Substring(1, line.Length - 1);
            }
            if (!line.StartsWith("MEASUREMENT")) return false;

            var split = line.Split('\t');
            for (int i = 1; i + 1 < split.Length; i += 2)
            {
                var key = split[i];
                var value = split[i + 1];
                if (string.IsNullOrEmpty(key) || string.IsNullOrEmpty(value)) continue;

                switch (key)
                {
                    case "Abs Speed[cm/s]":
                        double.TryParse(value, NumberStyles.Float, NumberFormatInfo.InvariantInfo, out absspeed);
                        continue;
                    case "Direction[Deg.M]":
                        double.TryParse(value, NumberStyles.Float, NumberFormatInfo.InvariantInfo, out direction);
                        continue;
                    case "Temperature[DegC]":
                        double.TryParse(value, NumberStyles.Float, NumberFormatInfo.InvariantInfo, out temperature);
                        continue;
                    default:
                        continue;
                }
            }
            // Returns true once the header matched, even when none of the three keys appeared.
            return true;
        }

        /// <summary>
        /// Maps a reading from 4 to 20 onto ±6 for heave on channel 0, and onto ±60 for pitch and
        /// roll on channels 1 and 2. A reading of 12 gives 0 and a reading of 16 gives 3 or 30. An
        /// unknown channel returns true with no output changed.
        /// </summary>
        public static bool TryParseAnalogValues40(ref string line, ref double heave, ref double pitch, ref double roll)
        {
            if (string.IsNullOrEmpty(line)) return false;
            var index = 0;
            var value = 0d;
            if (!TryParseAnalogValue(ref line, ref index, ref value)) return false;

            switch (index)
            {
                case 0:
                    heave = AnalogCalculator(value, -6, 6, 4, 20);
                    break;
                case 1:
                    pitch = AnalogCalculator(value, -60, 60, 4, 20);
                    break;
                case 2:
                    roll = AnalogCalculator(value, -60, 60, 4, 20);
                    break;
                default:
                    break;
            }
            return true;
        }

        /// <summary>
        /// Maps a reading from -10 to 10 onto -5 to 5 on every channel, which halves it: 4 gives 2.
        /// Channel 0 is heave, 1 heave velocity and 2 heave acceleration. An unknown channel still
        /// returns true.
        /// </summary>
        public static bool TryParseAnalogValues6(ref string line, ref double heave, ref double heaveVelocity, ref double heaveAcceleration)
        {
            if (string.IsNullOrEmpty(line)) return false;
            var index = 0;
            var value = 0d;
            if (!TryParseAnalogValue(ref line, ref index, ref value)) return false;

            switch (index)
            {
                case 0:
                    heave = AnalogCalculator(value, -5, 5, -10, 10);
                    break;
                case 1:
                    heaveVelocity = AnalogCalculator(value, -5, 5, -10, 10);
                    break;
                case 2:
                    heaveAcceleration = AnalogCalculator(value, -5, 5, -10, 10);
                    break;
                default:
                    break;
            }
            return true;
        }

        /// <summary>
        /// Maps a reading from 4 to 20 onto -5 to 5 on every channel: 12 gives 0 and 16 gives 2.5.
        /// As with the other analog parsers, an unknown channel returns true with nothing written.
        /// </summary>
        public static bool TryParseAnalogValues7(ref string line, ref double heave, ref double heaveVelocity, ref double heaveAcceleration)
        {
            if (string.IsNullOrEmpty(line)) return false;
            var index = 0;
            var value = 0d;
            if (!TryParseAnalogValue(ref line, ref index, ref value)) return false;

            switch (index)
            {
                case 0:
                    heave = AnalogCalculator(value, -5, 5, 4, 20);
                    break;
                case 1:
                    heaveVelocity = AnalogCalculator(value, -5, 5, 4, 20);
                    break;
                case 2:
                    heaveAcceleration = AnalogCalculator(value, -5, 5, 4, 20);
                    break;
                default:
                    break;
            }
            return true;
        }
        /// <summary>
        /// Reads four signed five-character decimal fields in hundredths, at positions 2–6, 8–12,
        /// 14–18 and 20–24; the characters at 1, 7, 13 and 19 are skipped. A field of "-0034" gives
        /// -0.34. line must not be null, because the length check runs before the try.
        /// </summary>
        public static bool TryParseTSS3(ref string line, ref double remoteHeave, ref double heave, ref double roll, ref double pitch)
        {
            //==> 0x3A [:] 0x3872 [9.30] 0x3825 [9.16] 0x3754 [8.80] 0x3926 [9.62] 0x3873 [9.30] 0x3814 [9.10] 0x3a1b [10.35] 0x3a23 [10.39] 0x372f [8.87]

            if (line.Length < 25) return false;
            if (!line.StartsWith(":")) return false;

            try
            {
                // Outputs are written one by one, so a bad later field returns false with the
                // earlier outputs already changed.
                remoteHeave = int.Parse(line.Substring(2, 5), NumberStyles.Integer) / 100.0D;
                heave = int.Parse(line.Substring(8, 5), NumberStyles.Integer) / 100.0D;
                roll = int.Parse(line.Substring(14, 5), NumberStyles.Integer) / 100.0D;
                pitch = int.Parse(line.Substring(20, 5), NumberStyles.Integer) / 100.0D;
            }
            catch { return false; }
            return true;
        }
        /// <summary>
        /// Splits the whole line on commas and reads ten fields after the first comma: a date, a
        /// time, roll, pitch, roll acceleration, pitch acceleration, heave, and the X, Y and Z
        /// accelerations. With fewer than eleven fragments, indexing throws and the call returns
        /// false.
        /// </summary>
        public static bool TryParsePSMCJ(ref string line, ref DateTime date, ref double roll, ref double pitch, ref double rollAcc, ref double pitchAcc, ref double heave, ref double accx, ref double accy, ref double accz)
        {
            if (string.IsNullOrEmpty(line)) return false;

            double rollN = 0, pitchN = 0, heaveN = 0, accxN = 0, accyN = 0, acczN = 0, rollAccN = 0, pitchAccN =0;
            DateTime dateN = DateTime.MinValue;
            TimeSpan timeN = TimeSpan.Zero;

            var status = false;

            try
            {
                bool hasHeader = line.IndexOf("$PSMCJ") > -1;
                if (!hasHeader) return false;


                // fragments[0] holds the header and any text before it. The fields are counted
                // from the first comma in the line, not from the header.
                string[] fragments = line.Split(',');

                double fieldValue = 0;

                for (int i = 1; i < 11; i++)
                {
                    var valueString = fragments[i];
                    // i > 2 keeps the date and time fields out of the numeric parse.
                    // NumberStyles.Float allows trailing white space, so a CR LF after the last
                    // value still parses.
                    if (i > 2 && !double.TryParse(valueString, NumberStyles.Float, NumberFormatInfo.InvariantInfo, out fieldValue))
                        return false;

                    switch (i)
                    {
                        case 1:
                            if (!DateTime.TryParse(valueString, out dateN))
                                return false;
                            break;
                        case 2:
                            if (!TimeSpan.TryParse(valueString, out timeN))
                                return false;
                            break;
                        case 3:
                            rollN = fieldValue;
                            break;
                        case 4:
                            pitchN = fieldValue;
                            break;
                        case 5:
                            rollAccN = fieldValue;
                            break;
                        case 6:
                            pitchAccN = fieldValue;
                            break;
                        case 7:
                            heaveN = fieldValue;
                            break;
                        case 8:
                            accxN = fieldValue;
                            break;
                        case 9:
                            accyN = fieldValue;
                            break;
                        case 10:
                            acczN = fieldValue;
                            break;
                    }
                }
                roll = rollN;
                pitch = pitchN;
                rollAcc = rollAccN;
                pitchAcc = pitchAccN;
                heave = heaveN;
                accx = accxN;
                accy = accyN;
                accz = acczN;
                // The time is added to the parsed date in the same way as in TryParsePSMCG.
                date = dateN + timeN;

                status = true;
            }
            catch
            {
                return false;
            }

            return status;
        }

        /// <summary>
        /// Finds the first 5-byte header in packet and reads the 18 big-endian 32-bit floats that
        /// start one byte after it. They are returned in the order roll, pitch, yaw; their
        /// velocities; their accelerations; surge, sway and heave; their velocities; then the X, Y
        /// and Z accelerations.
        /// </summary>
        public static bool TryParseBinary4(byte[] packet, ref double roll, ref double pitch, ref double yaw, ref double roll_velocity, ref double pitch_velocity, ref double yaw_velocity, ref double roll_acc, ref double pitch_acc, ref double yaw_acc, ref double surge, ref double sway, ref double heave, ref double surge_velocity, ref double sway_velocity, ref double heave_velocity, ref double acc_x, ref double acc_y, ref double acc_z)
        {
            // packet must not be null, because .Length is read before any check.
            if (packet.Length < 80) return false;
            int headerIndex = -1;
            for (int i = 0; i <= (packet.Length - 78); i++)
            {
                // Only the first header found is used; the break stops the search even if a later
                // header follows.
                if (packet[i] == 0x24 && packet[i + 1] == 0x42 && packet[i + 2] == 0x49 && packet[i + 3] == 0x4E && packet[i + 4] == 0x34)
                {
                    headerIndex = i; break;
                }
            }
            if (headerIndex == -1) return false;

            List<float> result = new List<float>(18);
            byte[] fourByte = new byte[4];
            // The byte just after the five header bytes is skipped.
            int start = headerIndex + 6;
            // 6 + 18 * 4 = 78, so reading ends at header + 77. The search stops where a whole
            // frame still fits in the packet.
            for (int i = start; i < (headerIndex + 76); i += 4)
            {
                // Reverses each group of four bytes so that a big-endian float reads correctly
                // through BitConverter on a little-endian host; bytes 3F 80 00 00 give 1.0.
                fourByte[0] = packet[i + 3];
                fourByte[1] = packet[i + 2];
                fourByte[2] = packet[i + 1];
                fourByte[3] = packet[i];

                result.Add(BitConverter.ToSingle(fourByte, 0));
            }

            roll = result[0];
            pitch = result[1];
            yaw = result[2];
            roll_velocity = result[3];
            pitch_velocity = result[4];
            yaw_velocity = result[5];
            roll_acc = result[6];
            pitch_acc = result[7];
            yaw_acc = result[8];
            surge = result[9];
            sway = result[10];
            heave = result[11];
            surge_velocity = result[12];
            sway_velocity = result[13];
            heave_velocity = result[14];
            acc_x = result[15];
            acc_y = result[16];
            acc_z = result[17];
            return true;
        }

        /// <summary>
        /// Reads five comma-separated values after $PSMCK in the order heave, heave velocity, Z
        /// acceleration, roll, pitch. Heave comes first, where most other sentences start with
        /// roll.
        /// </summary>
        public static bool TryParsePSMCK(ref string line, ref double heave, ref double heaveVelocity, ref double accZ, ref double roll, ref double pitch)
        {
            if (string.IsNullOrEmpty(line)) return false;

            double rollN = 0, pitchN = 0, heaveN = 0, heaveVelocityN = 0, accZN = 0;

            var status = false;

            try
            {
                string Header = "$PSMCK";

                var HeaderIndex = line.IndexOf(Header);
                if (HeaderIndex < 0) return false;

                // The split runs over the whole line, so fragments[1] is the field after the
                // line's first comma, even if text containing a comma comes before the header.
                string[] fragments = line.Split(',');

                if (!double.TryParse(fragments[1], NumberStyles.Float, NumberFormatInfo.InvariantInfo, out heaveN))
                    return false;
                if (!double.TryParse(fragments[2], NumberStyles.Float, NumberFormatInfo.InvariantInfo, out heaveVelocityN))
                    return false;
                if (!double.TryParse(fragments[3], NumberStyles.Float, NumberFormatInfo.InvariantInfo, out accZN))
                    return false;
                if (!double.TryParse(fragments[4], NumberStyles.Float, NumberFormatInfo.InvariantInfo, out rollN))
                    return false;
                // NumberStyles.Float allows trailing white space, so a CR LF after the pitch value
                // still parses. Fewer than six fragments throw, and the catch returns false.
                if (!double.TryParse(fragments[5], NumberStyles.Float, NumberFormatInfo.InvariantInfo, out pitchN))
                    return false;

                heave = heaveN;
                heaveVelocity = heaveVelocityN;
                accZ = accZN;
                roll = rollN;
                pitch = pitchN;

                status = true;
            }
            catch
            {
                return false;
            }

            return status;
        }

        #endregion
    }
}

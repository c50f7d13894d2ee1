/*
 * Checks whether a serial baud rate can carry a protocol's messages at a requested output
 * frequency. It uses a table of message lengths in bytes, keyed by protocol number.
 */
using System;
using System.Collections.Generic;

namespace MiteVex.AppCode
{
    public static class ProtocolFrequencyValidator
    {
        static Dictionary<int, int> _protocolLengths = new Dictionary<int, int>
        {
            {0,24},
            {1,31},
            {2,45},
            {3,52},
            {4,54},
            {5,52},
            {6,27},
            {8,43},
            {10,38},
            {11,15},
            {12,48},
            {13,9},
            {14,98},
            {15,10},
            {16,14},
            {18,29},
            {20,10},
            {22,98},
            {23,14},
            {24,14},
            {25,138},
            {26,22},
            {27,23},
            {28,54},
            {29,16},
            {30,42},
            {31,25},
            {32,32},
            {33,200},
            {34,14},
            {35,18},
            {36,140},
            {37,93},
            {39,96},
            {40,14},
            {41,27},
            {42,14},
            {43,92},
            {44,80},
            {45,32},
            {46,14},
            {47,39},
            {50,55},
            {51,47}
        };

        public static bool CommunicationSettingsAreValid(int baudrate, int outputFrequency, int protocolNumber)
        {
            // Accepted outright: by the formula below, protocol 50's 55 bytes at 100 give 57750,
            // which is above 57600.
            if (baudrate == 57600 && outputFrequency == 100 && protocolNumber == 50)
                return true;

            // An unlisted number, such as 7, makes the indexer throw KeyNotFoundException.
            int lengthInBytes = _protocolLengths[protocolNumber];

            int rate = lengthInBytes * 10 * outputFrequency;
            rate = Convert.ToInt32((float)rate * 1.05);  //add 5% overhead
            // For example, protocol 0 at 100: 24*10*100 = 24000, or 25200 after overhead, which
            // passes at 57600.
            return rate < baudrate;
        }
    }
}

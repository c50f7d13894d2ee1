/*
 * Maps each EthernetProtocols value to the text the Ethernet tab lists, and back. A protocol
 * number becomes a name for display, and a chosen name becomes the enum value again.
 */
using System;
using System.Collections.Generic;

namespace MiteVex.AppCode
{
    /// <summary>
    /// Names of the Ethernet protocols as the Ethernet tab lists them.
    /// </summary>
    public static class EthernetProtocolsManager
    {
        private static readonly Dictionary<EthernetProtocols, string> names = new Dictionary<EthernetProtocols, string>
        {
            { EthernetProtocols.ETHERNET_STANDARD, "Ethernet standard" },
            { EthernetProtocols.ABB_SMART_WINCH, "ABB smart winch" },
            { EthernetProtocols.ABB_SMART_WINCH_WITH_UDP, "ABB smart winch with UDP" },
            { EthernetProtocols.ABB_SMART_WINCH_PROTOCOL_MODBUS_TCP, "ABB smart winch Modbus TCP" },
            { EthernetProtocols.ABB_SMART_WINCH_PROTOCOL_MODBUS_TCP_WITH_UDP, "ABB smart winch Modbus TCP with UDP" },
            { EthernetProtocols.ETHERNET_STANDARD_2, "Ethernet standard 2" },
            { EthernetProtocols.SELLEZO_MODBUS, "SELLEZO Modbus" },
            { EthernetProtocols.SELLEZO_MODBUS_TCP_WITH_UDP, "SELLEZO Modbus TCP with UDP" },
            { EthernetProtocols.KM_BINARY, "KM binary" },
            { EthernetProtocols.SEAPATH_BINARY23, "Seapath binary 23" },
            { EthernetProtocols.SEAPATH_BINARY26, "Seapath binary 26" },
        };

        public static IEnumerable<string> Names { get { return names.Values; } }

        public static string GetEthernetProtocolName(int protocol)
        {
            string name;
            // An unlisted number, say 99, is not an error: the cast to the enum cannot fail, so
            // the number's own text, "99", is returned instead of a name.
            return names.TryGetValue((EthernetProtocols)protocol, out name) ? name : protocol.ToString();
        }

        public static EthernetProtocols GetEthernetProtocol(string name)
        {
            // Names are compared exactly and with case, and each is unique, so a name matches at
            // most one entry; any other text, including a different casing, throws.
            foreach (var pair in names)
                if (pair.Value == name)
                    return pair.Key;
            throw new ArgumentException("Unknown Ethernet protocol: " + name);
        }
    }
}

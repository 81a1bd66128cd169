/*
 * Gateway protocol ids, with the request at 3000 and its result at 3001.
 */
using SNetwork;

namespace Packet_C2G
{
    public enum Protocol
    {
        C2G_RequestServer = 3000,
        G2C_ResultServer = 3001,
    }
}

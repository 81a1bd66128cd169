/*
 * Shared packet ids 0 to 2: heartbeat, its acknowledgement, and a test packet.
 */
using SNetwork;

namespace Packet_X2X
{
    public enum Protocol
    {
        X2X_HeartBeat = 0,
        X2X_HeartBeatAck = 1,

        X2X_Test = 2,
    }
}

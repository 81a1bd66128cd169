/*
 * Holds one lobby notice text and the time it was received.
 */
using System;
public class LobbyNotice
{
    public string Notice
    {
        get;
        set;
    }
    public DateTime RecvTime
    {
        get;
        set;
    }
}

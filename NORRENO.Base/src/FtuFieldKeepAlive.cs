/*
 * Parses the 4-byte keep-alive reply. A status word comes first, and its first byte carries the
 * connection-alive and halt-permission bits. A 16-bit event-counter flag word follows.
 */
using System;
using System.Collections.Generic;

namespace NORRENO.Base
{
public class FtuFieldKeepAlive : FtuFieldBase
{
    protected const int LENGTH_ANSWER = 4;

    public FtuFieldKeepAlive()
        : base(Commands.KeepAlive, Commands.Ok, LENGTH_ANSWER)
    {
        EventCounterFlag = 0;
    }

    public bool IsConnectionAlive { get; protected set; }
    public bool IsHaltPermission { get; protected set; }
    public ushort EventCounterFlag { get; protected set; }

    protected override bool ConvertFromCommandFormat(byte[] data, int start)
    {
        // There is no try block, so this length check alone keeps the reads inside the buffer.
        if (data.Length - start < LENGTH_ANSWER)
        {
            return false;
        }

        // Bit 0 of the first byte is connection alive and bit 1 is halt permission; the second
        // byte of this word is not read.
        IsConnectionAlive = (data[start] & 0x01) != 0;
        IsHaltPermission = (data[start] & 0x02) != 0;
        start += sizeof(UInt16);

        EventCounterFlag = WorkFunctions.ToIntLE(data, start);
        start += sizeof(UInt16);

        return true;
    }

    protected override void ConvertToCommandFormat(List<byte> lst)
    {
    }
}
}

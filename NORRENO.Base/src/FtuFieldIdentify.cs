/*
 * Parses the identify reply: a device-type name of up to 16 ASCII bytes, ending at the first zero
 * byte, followed by a two-byte program version. The answer is 18 bytes (16 + 2).
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace NORRENO.Base
{
public class FtuFieldIdentify : FtuFieldBase
{
    protected const int LENGTH_ANSWER = 18;

    public FtuFieldIdentify()
        : base(Commands.Identify, Commands.Ok, LENGTH_ANSWER)
    {
        DeviceType = string.Empty;
        ProgramVersion = 0;
    }

    protected override bool ConvertFromCommandFormat(byte[] data, int start)
    {
        if (data.Length - start < LENGTH_ANSWER)
        {
            return false;
        }

        try
        {
            int i = 0;
            // i stops at the first zero byte, or at 16 if there is none, so the name never reads
            // past its field.
            for (; i < 16; i++)
            {
                if (data[start + i] == 0)
                {
                    break;
                }
            }

            DeviceType = Encoding.ASCII.GetString(data, start, i).Trim();
            start += 16;

            // Only the low byte of the word goes through ConvertFromBCD; the high byte is dropped.
            ProgramVersion = WorkFunctions.ConvertFromBCD((byte)(WorkFunctions.ToIntLE(data, start)));
            start += sizeof(UInt16);
        }
        catch
        {
            return false;
        }

        return true;
    }

    protected override void ConvertToCommandFormat(List<byte> lst)
    {
    }

    public string DeviceType { get; protected set; }
    public ushort ProgramVersion { get; protected set; }
}
}

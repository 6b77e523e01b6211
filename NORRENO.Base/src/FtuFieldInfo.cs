/*
 * Parses the device info reply, 24 bytes in all (16 + 3 × 2 + 2). A serial string of up to 16
 * ASCII bytes, ending at the first zero byte, is followed by boot, program and analog versions as
 * 16-bit words. The HMI version comes last as two single bytes. Unlike the identify reply, these
 * version words are kept raw, with no BCD conversion.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace NORRENO.Base
{
public class FtuFieldInfo : FtuFieldBase
{
    protected const int LENGTH_ANSWER = 24;

    public FtuFieldInfo()
        : base(Commands.GetInfo, Commands.Ok, LENGTH_ANSWER)
    {
        Serial = string.Empty;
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
            for (; i < 16; i++)
            {
                if (data[start + i] == 0)
                {
                    break;
                }
            }

            // Leading and trailing whitespace is trimmed, but the offset still advances a full 16
            // bytes.
            Serial = Encoding.ASCII.GetString(data, start, i).Trim();
            start += 16;

            BootVersion = WorkFunctions.ToIntLE(data, start);
            start += sizeof(UInt16);

            ProgramVersion = WorkFunctions.ToIntLE(data, start);
            start += sizeof(UInt16);

            AnalogVersion = WorkFunctions.ToIntLE(data, start);
            start += sizeof(UInt16);

            // The minor byte comes first in the reply, before the major byte.
            HmiVersionMinor = data[start];
            start += 1;

            HmiVersionMajor = data[start];
            start += 1;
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

    public string Serial { get; protected set; }
    public ushort BootVersion { get; protected set; }
    public ushort ProgramVersion { get; protected set; }
    public ushort AnalogVersion { get; protected set; }
    public byte HmiVersionMajor { get; protected set; }
    public byte HmiVersionMinor { get; protected set; }
}
}

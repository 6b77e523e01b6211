/*
 * Sends a password as two bytes and accepts any reply. The reply code is set to the password
 * command and the answer length to 0.
 */
using System.Collections.Generic;

namespace NORRENO.Base
{
public class FtuFieldPassword : FtuFieldBase
{
    public FtuFieldPassword(int pass)
        : base(Commands.Password, Commands.Password, 0)
    {
        Password = pass;
    }

    protected override bool ConvertFromCommandFormat(byte[] data, int start) 
    {
        return true;
    }

    protected override void ConvertToCommandFormat(List<byte> lst)
    {
        byte[] passwordBytes = new byte[2];
        // The cast keeps only the low 16 bits, so 70000 is sent as 4464.
        WorkFunctions.ToArrayLE((ushort)Password, passwordBytes, 0);
        lst.AddRange(passwordBytes);
    }

    public int Password { get; set; }
}
}

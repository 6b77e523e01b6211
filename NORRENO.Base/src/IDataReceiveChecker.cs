/*
 * Decides from the bytes received so far whether an answer is complete.
 */
using System.Collections.Generic;

namespace NORRENO.Base
{
    public interface IDataReceiveChecker
    {
        bool IsFinishedReceive(List<byte> answer);
    }
}

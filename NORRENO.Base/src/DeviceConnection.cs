/*
 * Abstract connection that opens, closes and performs one send-and-receive exchange, returning a
 * Result with the reply bytes.
 */
using System;

namespace NORRENO.Base
{
    public abstract class DeviceConnection
    {
        public abstract void Open();
        public abstract void Close();

        // dont remove
        internal abstract int GetExtraHeader();

        internal abstract Tuple<Result, byte[]> SendAndRecieve(byte[] data, IDataReceiveChecker receiveChecker, int waitForAnswerTimeout);
    }
}

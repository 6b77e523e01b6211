/*
 * Exchanges a ConnectionConfiguration with the device through GetModbusConnection and
 * SetModbusConnection. The reply is parsed into Connection, and Connection's serialisation forms
 * the request body.
 */
using NORRENO.Base.Fields.ModbusReading;
using System;
using System.Collections.Generic;

namespace NORRENO.Base
{
    /// <summary>
    /// Параметры налаштування опитування Modbus на прибор
    /// </summary>
    public class FtuModbusConnection : FtuFieldBase
    {
        protected const int LENGTH_ANSWER = 4;

        public FtuModbusConnection() : base(Commands.GetModbusConnection, Commands.SetModbusConnection, LENGTH_ANSWER)
        {
            Connection = new ConnectionConfiguration();
        }

        public ConnectionConfiguration Connection { get; protected set; }

        #region FtuFieldBase

        protected override bool ConvertFromCommandFormat(byte[] data, int start)
        {
            // Accepts the reply only when at least 4 bytes remain after start.
            // ConnectionConfiguration then parses it from a read-only view. A parse exception
            // becomes false instead of propagating.
            if ((data.Length - start) < LENGTH_ANSWER)
                return false;
            try
            {
                Connection.ConvertFromCommandFormat(Array.AsReadOnly(data), start);
            }
            catch
            {
                return false;
            }
            return true;
        }

        protected override void ConvertToCommandFormat(List<byte> lst)
        {
            Connection.ConvertToCommandFormat(lst);
        }

        #endregion
    }
}

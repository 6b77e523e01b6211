/*
 * Exchanges a ReadingCell with the device, using the positions that other fields fill with their
 * read and write commands, here GetModbus and SetModbus. The reply is parsed into Cell, and Cell's
 * own serialisation forms the request body.
 */
using NORRENO.Base.Fields.ModbusReading;
using System;
using System.Collections.Generic;

namespace NORRENO.Base
{
    /// <summary>
    /// Сonfiguration function code for the selected device
    /// </summary>
    public class FtuModbusConfig : FtuFieldBase
    {
        protected const int LENGTH_ANSWER = 400;

        public FtuModbusConfig() : base(Commands.GetModbus, Commands.SetModbus, LENGTH_ANSWER)
        {
            Cell = new ReadingCell();
        }

        public ReadingCell Cell { get; protected set; }

        #region FtuFieldBase

        /// <summary>
        /// Adds nothing to the list.
        /// </summary>
        protected override void GetCommandAdditional(List<byte> lst)
        {

        }

        protected override bool ConvertFromCommandFormat(byte[] data, int start)
        {
            // At least 400 bytes must remain from start onward. For example, a 402-byte reply with
            // start 4 leaves 398 bytes and is rejected. An exception from the cell parse also
            // yields false.
            if ((data.Length - start) < LENGTH_ANSWER)
                return false;
            try
            {
                Cell.ConvertFromCommandFormat(Array.AsReadOnly(data), start);
            }
            catch
            {
                return false;
            }
            return true;
        }

        protected override void ConvertToCommandFormat(List<byte> lst)
        {
            Cell.ConvertToCommandFormat(lst);
        }
        #endregion
    }
}

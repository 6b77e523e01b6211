/*
 * Reads the five DNP point tables from a device into the AI, AO, CI, BI and BO arrays. Load opens
 * the connection if it is closed, then reads each table in turn through ReadData, which fetches it
 * part by part and hands the joined cells to InternalSet. Progress goes out through the
 * SendingState event as steps 1 to 6. Failures are caught and left as text in ErrorMessage rather
 * than thrown, so MainView clears ErrorMessage beforehand and tests it afterwards.
 */
using System;
using System.Collections.Generic;
using NORRENO.UI.Share;
using NORRENO.Base;
using NORRENO.Base.Fields.DnpMap;
using SMAH1;

namespace NORRENO.DnpMap
{
    public class LoadFromDevice
    {
        #region Properties

        public ConnectionManager Connection { get; set; }
        public NORRENO.Base.Fields.DnpMap.Cell[] AI { get; private set; }
        public NORRENO.Base.Fields.DnpMap.Cell[] AO { get; private set; }
        public NORRENO.Base.Fields.DnpMap.Cell[] CI { get; private set; }
        public NORRENO.Base.Fields.DnpMap.Cell[] BI { get; private set; }
        public NORRENO.Base.Fields.DnpMap.Cell[] BO { get; private set; }
        public string ErrorMessage { get; set; }
        #endregion

        #region Method(s)

        public void Load()
        {
            // Cleared by a failed connect or by a table read that fails twice; once false, the
            // remaining tables are skipped and their arrays keep their old values (null on a fresh
            // instance).
            bool continuance = true;
            // True only when this call opened the connection, so the finally block closes only
            // what it opened and leaves an already open connection open.
            bool AutoDisConnect = false;

            try
            {
                OnSendingState(1, "Open and Check password");

                ConnectionManager con = this.Connection;
                if (con.IsConnected == false)
                {
                    if (con.Start() == false)
                    {
                        continuance = false;
                        this.ErrorMessage = "Could not connect. Please check connections or password again.";
                    }
                    else
                    {
                        AutoDisConnect = true;
                    }
                }

                // A failed read is tried once more, and only a second failure clears continuance
                // and records which table failed.
                Action<int, CellType> func = (step, type) =>
                {
                    if (continuance == true)
                    {
                        OnSendingState(step, "Read " + EnumInfoBase<CellType>.GetFieldDescription(type));
                        if (ReadData(con, type) == false)
                        {
                            continuance &= ReadData(con, type);
                            if (continuance == false)
                            {
                                ErrorMessage = "Read (" + EnumInfoBase<CellType>.GetFieldDescription(type) + ") failed.";
                            }
                        }
                    }
                };

                // Steps 2 to 6 follow step 1 (connect), matching the total of 6 that
                // OnSendingState reports.
                func(2, CellType.AnalogInput);
                func(3, CellType.AnalogOutput);
                func(4, CellType.CounterInput);
                func(5, CellType.DigitalInput);
                func(6, CellType.DigitalOutput);
            }
            catch (Exception ex)
            {
                // Tables not yet read when the exception occurred keep their previous values.
                ErrorMessage = ex.Message;
            }
            finally
            {
                if (AutoDisConnect)
                {
                    Connection.Stop();
                }
            }
        }

        /// <summary>
        /// Any CellType value other than these five is ignored.
        /// </summary>
        private void InternalSet(CellType type, Cell[] data)
        {
            switch (type)
            {
                case CellType.DigitalInput: BI = data; break;
                case CellType.DigitalOutput: BO = data; break;
                case CellType.AnalogInput: AI = data; break;
                case CellType.CounterInput: CI = data; break;
                case CellType.AnalogOutput: AO = data; break;
            }
        }

        /// <summary>
        /// Requests parts numbered from 0 and appends their cells until the total gathered equals
        /// the CountOfAll the device reports; with CountOfAll 70 and parts of 32, 32 and 6 cells,
        /// parts 0, 1 and 2 are read. Nothing is stored unless the whole table arrives.
        /// </summary>
        private bool ReadData(ConnectionManager con, CellType type)
        {
            FtuDnpMap mapfield = new FtuDnpMap();
            List<Cell> temp = new List<Cell>();
            int part = 0;

            do
            {
                mapfield = new FtuDnpMap();
                mapfield.Type = type;
                mapfield.PartIndex = (byte)part;
                if (con.ReadFromDevice(mapfield) == false)
                {
                    return false;
                }

                temp.AddRange(mapfield.Data);

                if (mapfield.CountOfAll == temp.Count)
                {
                    break;
                }
                part++;
            } while (true);

            InternalSet(type, temp.ToArray());
            return true;
        }

        #region EventHandler

        public event EventHandler<SendingStateEventArgs> SendingState;
        /// <summary>
        /// Builds the event data only when a handler is attached, always with a total of 6 steps.
        /// </summary>
        void OnSendingState(int step, string message)
        {
            if (this.SendingState != null)
            {
                SendingStateEventArgs e = new SendingStateEventArgs(step, 6, message);
                this.SendingState(this, e);
            }
        }
        public class SendingStateEventArgs : EventArgs
        {
            public int Step { get; protected set; }
            public int StepCount { get; protected set; }
            public string Message { get; protected set; }

            public SendingStateEventArgs(int step, int stepCount, string message)
            {
                this.Step = step;
                this.StepCount = stepCount;
                this.Message = message;
            }
        }

        #endregion

        #endregion


    }
}

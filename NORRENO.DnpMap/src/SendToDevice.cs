/*
 * Writes five point maps to a device through a ConnectionManager and reports progress as it goes.
 * Send first checks that every map has cells. It then opens the connection if needed, asks the
 * device whether it is ready, and writes a start marker. Next it sends AI, CI, BI, BO and AO in
 * chunks, and ends with a finish marker. Each stage runs only if every earlier stage succeeded.
 * Failures are recorded in ErrorMessage instead of being thrown. Each stage raises SendingState
 * with its step and the overall step total.
 */
using System;
using System.Collections.Generic;
using NORRENO.UI.Share;
using NORRENO.Base;
using NORRENO.Base.Fields.DnpMap;
using SMAH1;

namespace NORRENO.DnpMap
{
    /// <summary>
    /// Writes all five point maps to the device in the sequence ready check, start, data per type,
    /// then finish.
    /// </summary>
    public class SendToDevice
    {
        #region Properties

        /// <summary>
        /// When this is already connected, Send uses it as is and leaves it open; otherwise Send
        /// starts it and stops it again at the end.
        /// </summary>
        public ConnectionManager Connection { get; set; }
        /// <summary>
        /// These arrays are read for their lengths both by Send and by every progress report, so
        /// all five must be set before Send runs.
        /// </summary>
        public NORRENO.Base.Fields.DnpMap.Cell[] AI { get; set; }
        public NORRENO.Base.Fields.DnpMap.Cell[] AO { get; set; }
        public NORRENO.Base.Fields.DnpMap.Cell[] CI { get; set; }
        public NORRENO.Base.Fields.DnpMap.Cell[] BI { get; set; }
        public NORRENO.Base.Fields.DnpMap.Cell[] BO { get; set; }
        /// <summary>
        /// Written only on failure paths, either directly or from a caught exception's message.
        /// </summary>
        public string ErrorMessage { get; set; }

        #endregion

        #region Method(s)

        /// <summary>
        /// Returns nothing; callers learn about a failure only through ErrorMessage and the
        /// progress events.
        /// </summary>
        public void Send()
        {
            // Acts as a gate: once one stage returns false, every later stage is skipped, but the
            // finally block still runs.
            bool continuance = true;
            // True only when Send opened the connection itself, so a connection the caller opened
            // is never closed here.
            bool AutoDisConnect = false;

            try
            {
                #region Method(s)

                // Every map must hold at least one cell; a null map throws here and the exception
                // is caught as an error message.
                if (AI.Length == 0)
                {
                    throw new Exception("Please fill map of " + EnumInfoBase<CellType>.GetFieldDescription(CellType.AnalogInput) + ".");
                }
                if (AO.Length == 0)
                {
                    throw new Exception("Please fill map of " + EnumInfoBase<CellType>.GetFieldDescription(CellType.AnalogOutput) + ".");
                }
                if (CI.Length == 0)
                {
                    throw new Exception("Please fill map of " + EnumInfoBase<CellType>.GetFieldDescription(CellType.CounterInput) + ".");
                }
                if (BI.Length == 0)
                {
                    throw new Exception("Please fill map of " + EnumInfoBase<CellType>.GetFieldDescription(CellType.DigitalInput) + ".");
                }
                if (BO.Length == 0)
                {
                    throw new Exception("Please fill map of " + EnumInfoBase<CellType>.GetFieldDescription(CellType.DigitalOutput) + ".");
                }

                #endregion

                // Steps 1 to 3 cover connect, ready check and start; map data begins at step 5.
                OnSendingState(1, "Open and Check password");

                ConnectionManager con = this.Connection;
                if (con.IsConnected == false)
                {
                    // A failed start is not thrown; it sets the message and clears continuance, so
                    // nothing more is sent.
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

                if (continuance)
                {
                    // Since continuance is already true here, this has the same effect as
                    // assigning the stage's result.
                    continuance &= SendReadyUpdate(con);
                }

                if (continuance)
                {
                    continuance &= SendStart(con);
                }

                // Each type's first step comes right after the earlier types' cells. For example,
                // with AI=40 and CI=10, CI starts at step 45.
                if (continuance)
                {
                    // The step offsets follow this send order (AI, CI, BI, BO, AO), not the order
                    // of the checks above.
                    continuance &= SendData(con, AI, CellType.AnalogInput, 5);
                }
                if (continuance)
                {
                    continuance &= SendData(con, CI, CellType.CounterInput, 5 + AI.Length);
                }
                if (continuance)
                {
                    continuance &= SendData(con, BI, CellType.DigitalInput, 5 + AI.Length + CI.Length);
                }
                if (continuance)
                {
                    continuance &= SendData(con, BO, CellType.DigitalOutput, 5 + AI.Length + CI.Length + BI.Length);
                }
                if (continuance)
                {
                    continuance &= SendData(con, AO, CellType.AnalogOutput, 5 + AI.Length + CI.Length + BI.Length + BO.Length);
                }
                if (continuance)
                {
                    continuance &= SendFinish(con);
                }
            }
            catch (Exception e)
            {
                // This also catches exceptions raised inside SendingState handlers and by the
                // connection calls, not only the empty-map checks.
                ErrorMessage = e.Message;
            }
            finally
            {
                // Runs after success, failure or an exception, so a connection that Send opened is
                // always stopped.
                if (AutoDisConnect)
                {
                    Connection.Stop();
                }
            }
        }
        private bool SendReadyUpdate(ConnectionManager con)
        {
            OnSendingState(2, "Check ready to update");
            // The ready check is a read; a false result is reported as the device being busy.
            FtuDnpMapReady f = new FtuDnpMapReady();
            if (con.ReadFromDevice(f) == false)
            {
                this.ErrorMessage = "The device is being processed. Please try again in a few seconds.";
                return false;
            }
            return true;
        }
        private bool SendStart(ConnectionManager con)
        {
            OnSendingState(3, "Start update");
            // The start marker must be accepted before any map data is written.
            FtuDnpMapSetStart f = new FtuDnpMapSetStart();
            if (con.WriteToDevice(f) == false)
            {
                ErrorMessage = "Unknow error!";
                return false;
            }
            return true;
        }
        private bool SendFinish(ConnectionManager con)
        {
            // Finish is the last step, equal to the total from OnSendingState.
            OnSendingState(5 + AI.Length + CI.Length + BI.Length + BO.Length + AO.Length, "Finish update");
            FtuDnpMapSetFinish f = new FtuDnpMapSetFinish();
            if (con.WriteToDevice(f) == false)
            {
                ErrorMessage = "Unknow error!";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sends data in chunks of 35 cells. Every chunk carries the type, its part index (i / 35)
        /// and the full count, so the device can reassemble them. For example, 80 cells go as parts
        /// 0, 1, 2 holding 35, 35 and 10 cells.
        /// </summary>
        private bool SendData(ConnectionManager con, Cell[] data, CellType type, int step)
        {
            // A null array counts as nothing to send and is treated as success.
            if (data == null)
            {
                return true;
            }

            // This first object is used only by the empty branch; the loop replaces it at i == 0.
            FtuDnpMap mapfield = new FtuDnpMap();
            List<Cell> temp = new List<Cell>();
            string desc = EnumInfoBase<CellType>.GetFieldDescription(type);
            OnSendingState(step, "Sending (" + desc + ")...");

            if (data.Length != 0)
            {
                for (int i = 0; i < data.Length; i++)
                {
                    // A chunk is full at each multiple of 35. The finished chunk goes out before a
                    // new one begins; i == 0 has nothing buffered yet.
                    if (i % 35 == 0)
                    {
                        // Progress is raised once per chunk, so 80 cells starting at step 5 report
                        // steps 5, 40 and 75.
                        OnSendingState(step + i, "Sending (" + desc + ")...");

                        if (i != 0)
                        {
                            // The full chunk is written before the buffer is replaced, so no cells
                            // are lost between chunks.
                            mapfield.Data = temp.ToArray();
                            if (con.WriteToDevice(mapfield) == false)
                            {
                                ErrorMessage = "Send (" + desc + ") failed.";
                                return false;
                            }
                        }

                        mapfield = new FtuDnpMap();
                        temp = new List<Cell>();
                        mapfield.Type = type;
                        // The byte cast holds part indexes up to 255, which covers up to 8960
                        // cells; CountOfAll likewise holds counts up to 65535.
                        mapfield.PartIndex = (byte)(i / 35);
                        mapfield.CountOfAll = (ushort)data.Length;
                    }

                    temp.Add(data[i]);
                }

                // Flushes the last chunk, which can be partly full.
                if (temp.Count > 0)
                {
                    mapfield.Data = temp.ToArray();
                    // A failure on the last chunk stops this map the same way a failure mid-loop
                    // does.
                    if (con.WriteToDevice(mapfield) == false)
                    {
                        ErrorMessage = "Send (" + desc + ") failed.";
                        return false;
                    }
                }
            }
            else
            {

                // An empty map is still sent as a single part with a count of 0.
                mapfield.Type = type;
                mapfield.PartIndex = 0;
                mapfield.CountOfAll = 0;
                mapfield.Data = new Cell[0];
                if (con.WriteToDevice(mapfield) == false)
                {
                    ErrorMessage = "Send (" + desc + ") failed.";
                    return false;
                }
            }

            return true;
        }

        #region EventHandler

        /// <summary>
        /// Raised synchronously from inside Send, so a slow handler delays the transfer.
        /// </summary>
        public event EventHandler<SendingStateEventArgs> SendingState;
        /// <summary>
        /// The total is recomputed from the current array lengths on every call, and only when a
        /// handler is attached.
        /// </summary>
        void OnSendingState(int step, string message)
        {
            if (this.SendingState != null)
            {
                // The total is 5 fixed steps plus one step per cell over all maps.
                SendingStateEventArgs e = new SendingStateEventArgs(step, 5 + AI.Length + CI.Length + BI.Length + BO.Length + AO.Length, message);
                // An exception thrown by a handler ends Send, and its message is stored in
                // ErrorMessage.
                this.SendingState(this, e);
            }
        }
        /// <summary>
        /// The values are set once in the constructor; the setters are protected, so only derived
        /// classes can change them.
        /// </summary>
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

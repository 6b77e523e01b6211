/*
 * Pushes a Modbus connection configuration and a list of reading cells to a device through a
 * ConnectionManager, as one guarded update sequence. Send runs its steps in a fixed order: ready
 * check, update start, connection settings, one write per feeder cell, then update finish. Each
 * step runs only while every earlier one succeeded. A failing step leaves its text in ErrorMessage
 * and the rest are skipped. Send returns nothing, so ErrorMessage is the only failure signal it
 * leaves behind. Progress is raised through the SendingState event, with each step number reported
 * against a fixed total of 13.
 */
using NORRENO.Base;
using NORRENO.Base.Fields.ModbusReading;
using NORRENO.UI.Share;
using System;
using System.Collections.Generic;

namespace NORRENO.Modbus
{
    public class SendToDevice
    {
        #region Public Properties
        public ConnectionManager Connection { get; set; }
        public ConnectionConfiguration ModbusConnection { get; set; }
        public List<ReadingCell> ModbusFeeders { get; set; }
        public string ErrorMessage { get; set; }
        #endregion

        #region Public Methods

        public void Send()
        {
            bool success = true;
            // isOpen turns true only when this call opened the link itself, so the finally block
            // stops only a connection that Send started and leaves an already connected one open.
            bool isOpen = false;
            try
            {
                
                OnSendingState(1, "Open and Check password");
                ConnectionManager con = Connection;
                if (!con.IsConnected)
                {
                    if (!con.Start())
                    {
                        success = false;
                        ErrorMessage = "Could not connect. Please check connections or password again.";
                    }
                    else
                        isOpen = true;
                }
                // Every step is guarded by success, so the first false result skips all later
                // steps, and a failed Start skips every one of them.
                if (success)
                    success &= SendReadyUpdate(con);
                if (success)
                    success &= SendUpdateStart(con);
                if (success)
                    success &= SendConnection(con);

                if (success)
                    success &= SendFeeders(con);

                if (success)
                    success &= SendUpdateFinish(con);

            }
            catch (Exception ex)
            {
                // Any exception lands here as its message, including one from a Connection or
                // ModbusFeeders left null. The finally block still runs on this return.
                ErrorMessage = ex.Message;
                return;
            }
            finally
            {
                if (isOpen)
                    Connection.Stop();
            }
        }
        #endregion

        #region Private Methods
        private bool SendReadyUpdate(ConnectionManager con)
        {
            OnSendingState(2, "Check ready to update");

            FtuModbusReadyUpdate readyUpdate = new FtuModbusReadyUpdate();
            // The ready check is a read from the device, not a write, and a false result is
            // reported as the device being busy.
            if (!con.ReadFromDevice(readyUpdate))
            {
                ErrorMessage = "The device is being processed. Please try again in a few seconds.";
                return false;
            }
            return true;
        }

        private bool SendUpdateStart(ConnectionManager con)
        {
            OnSendingState(3, "Start update");
            FtuModbusUpdateStart field = new FtuModbusUpdateStart();
            if (!con.WriteToDevice(field))
            {
                ErrorMessage = "Unknow error!";
                return false;
            }
            return true;
        }

        private bool SendUpdateFinish(ConnectionManager con)
        {
            OnSendingState(13, "Finish update");
            FtuModbusUpdateFinish field = new FtuModbusUpdateFinish();
            if (!con.WriteToDevice(field))
            {
                ErrorMessage = "Unknow error!";
                return false;
            }
            return true;
        }

        private bool SendConnection(ConnectionManager con)
        {
            OnSendingState(4, "Update: Connection configuration");
            FtuModbusConnection connectionField = new FtuModbusConnection();
            connectionField.Connection.CopyFrom(ModbusConnection);
            if (!con.WriteToDevice(connectionField))
            {
                ErrorMessage = "Write connection configuration failed.";
                return false;
            }
            return true;
        }
        private bool SendFeeders(ConnectionManager con)
        {
            // One FtuModbusConfig field is reused for every cell, and each pass overwrites its
            // Cell from the next feeder before writing. Steps start at 5, so eight feeders report
            // steps 5 to 12, just below the finish step 13. An empty list writes nothing and
            // returns true.
            FtuModbusConfig configField = new FtuModbusConfig();

            for (int i=0;i<ModbusFeeders.Count ;i++) 
            {
                OnSendingState(5+i, "Update: Configuration");
                configField.Cell.CopyFrom(ModbusFeeders[i]);
                if (!con.WriteToDevice(configField))
                {
                    ErrorMessage = "Write Configuration Failed.";
                    return false;
                }
            }
            return true;
        }
        #endregion

        #region SendingState Event & method
        /// <summary>
        /// The setters are protected, so outside a subclass Step, StepCount and Message are fixed
        /// by the constructor.
        /// </summary>
        public class SendingStateEventArgs : EventArgs
        {
            #region Public Properties
            public int Step { get; protected set; }
            public int StepCount { get; protected set; }
            public string Message { get; protected set; }
            #endregion

            #region Construction
            public SendingStateEventArgs(int step, int stepCount, string message)
            {
                this.Step = step;
                this.StepCount = stepCount;
                this.Message = message;
            }
            #endregion
        }
        /// <summary>
        /// OnSendingState raises this private backing event, and the public SendingState only adds
        /// and removes handlers on it.
        /// </summary>
        private event EventHandler<SendingStateEventArgs> sendingState;
        public event EventHandler<SendingStateEventArgs> SendingState
        {
            add { sendingState += value; }
            remove { sendingState -= value; }
        }
        private void OnSendingState(int step, string message)
        {
            if (sendingState != null)
            {
                // StepCount is always passed as 13, whatever the number of feeders.
                SendingStateEventArgs args = new SendingStateEventArgs(step, 13, message);
                sendingState(this, args);
            }
        }
        #endregion
    }
}

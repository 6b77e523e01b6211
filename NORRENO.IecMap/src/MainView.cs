/*
 * Hosts six map editor forms as tab pages and moves their selected cell arrays between those forms
 * and a map file, a device or an Excel workbook. Every operation reports progress to a shared wait
 * dialog and returns an empty string on success or an error message. Device reads and writes go
 * through the LoadFromDevice and SendToDevice workers. These workers open the connection only if
 * it is closed, close only what they opened, and raise SendingState events that MainView turns
 * into dialog progress. Each worker keeps the six arrays in MSP, CSC, MME, MIT, MDP, CDC order,
 * which matches the file keys and the send order.
 */
namespace NORRENO.IecMap
{
    using System;
    using System.Data;
    using System.Linq;
    using System.Windows.Forms;
    using System.Reflection;
    using System.Collections.Generic;

    using NORRENO.UI;
    using NORRENO.UI.Share;

    using NORRENO.IecMap.SubForm;

    using NORRENO.Base.File;
    using NORRENO.Base.Fields.IecMap;

    using SMAH1;
    using SMAH1.Forms.Wait;

    /// <summary>
    /// Owns one TabControl, which is the view returned to the host, and one form per CellType. All
    /// load and save paths route each CellType's data to its matching form field.
    /// </summary>
    public class MainView : IOfflineForm, IShareForm
    {
        private readonly System.Windows.Forms.TabControl tc;

        private readonly MSPForm formMSP;
        private readonly CSCForm formCSC;
        private readonly MMEForm formMME;
        private readonly MITForm formMIT;
        private readonly MDPForm formMDP;
        private readonly CDCForm formCDC;

        public MainView()
        {
            this.tc = new TabControl() { Dock = DockStyle.Fill };
            
            this.formMSP = new MSPForm();
            this.formCSC = new CSCForm();
            this.formMME = new MMEForm();
            this.formMIT = new MITForm();
            this.formMDP = new MDPForm();
            this.formCDC = new CDCForm();

            // The array order fixes the tab order. Each form is re-hosted as a borderless child
            // filling its page.
            foreach (Form item in new Form[] {
                this.formMSP,
                this.formCSC,
                this.formMME,
                this.formMIT,
                this.formMDP,
                this.formCDC
                })
            {
                // TabPages.Add(string) does not return the page, so the new page is fetched as the
                // last one in the collection.
                this.tc.TabPages.Add(item.Text);
                var tp = this.tc.TabPages[this.tc.TabPages.Count - 1];
                // Mono keeps anchored controls at their distances from the page size the form is
                // docked into; a page still at its default 200x100 would push the grid's right
                // edge off screen for good.
                tp.Size = item.Size;

                item.Dock = DockStyle.Fill;
                item.FormBorderStyle = FormBorderStyle.None;
                // WinForms refuses to add a top-level form to another control, so TopLevel must be
                // cleared before Parent is set and before the Controls.Add below.
                item.TopLevel = false;
                item.Parent = tp;

                tp.Text = item.Text;
                tp.TabIndex = 1;
                tp.Controls.Add(item);
                item.Show();
            }
            this.tc.TabIndex = 0;
            this.tc.Show();
        }

        #region IOfflineForm

        public Assembly ChildExeAssembly()
        {
            return Assembly.GetExecutingAssembly();
        }

        public System.Windows.Forms.Control ChildGetView()
        {
            return this.tc;
        }

        public bool IsFixedSize()
        {
            return false;
        }

        /// <summary>
        /// Flags combined with bitwise OR tell the host which toolbar actions this view supports;
        /// each listed flag maps to one of the methods below.
        /// </summary>
        public OfflineBaseFormButton WhichButton()
        {
            return OfflineBaseFormButton.LoadFromFile
                | OfflineBaseFormButton.SaveToFile
                | OfflineBaseFormButton.SendToDevice
                | OfflineBaseFormButton.LoadFromDevice
                | OfflineBaseFormButton.ExportExcel;
        }

        /// <summary>
        /// Six forms give six progress steps. A null result from LoadSaveIecMap.Load aborts the
        /// load before any form is touched, so a failed load leaves the current selections intact.
        /// </summary>
        public string LoadFromFile(string filename, WaitProgressForm waitDlg)
        {
            waitDlg.Maximum = 6;
            waitDlg.Value = 0;
            var file = LoadSaveIecMap.Load(filename);
            if (file == null)
            {
                return "Load from file failed.";
            }

            waitDlg.Maximum = 6;
            waitDlg.Value = 1;
            // Each CellType's cells are copied to an array and handed to its form. Value goes from
            // 1 to 6 as each form is filled.
            this.formMSP.SetSelected(file[CellType.MSP].ToArray());

            waitDlg.Maximum = 6;
            waitDlg.Value = 2;
            this.formCSC.SetSelected(file[CellType.CSC].ToArray());

            waitDlg.Maximum = 6;
            waitDlg.Value = 3;
            this.formMME.SetSelected(file[CellType.MME].ToArray());

            waitDlg.Maximum = 6;
            waitDlg.Value = 4;
            this.formMIT.SetSelected(file[CellType.MIT].ToArray());

            waitDlg.Maximum = 6;
            waitDlg.Value = 5;
            this.formMDP.SetSelected(file[CellType.MDP].ToArray());

            waitDlg.Maximum = 6;
            waitDlg.Value = 6;
            this.formCDC.SetSelected(file[CellType.CDC].ToArray());

            return string.Empty;
        }

        /// <summary>
        /// Collects each form's selection into a new LoadSaveIecMap under its CellType key. The
        /// file is written only after all six are gathered, at progress value 6.
        /// </summary>
        public string SaveToFile(string filename, WaitProgressForm waitDlg)
        {
            var file = new LoadSaveIecMap();

            waitDlg.Maximum = 6;
            waitDlg.Value = 0;
            file[CellType.MSP] = Array.AsReadOnly(this.formMSP.GetSelected());

            waitDlg.Maximum = 6;
            waitDlg.Value = 1;
            file[CellType.CSC] = Array.AsReadOnly(this.formCSC.GetSelected());

            waitDlg.Maximum = 6;
            waitDlg.Value = 2;
            file[CellType.MME] = Array.AsReadOnly(this.formMME.GetSelected());

            waitDlg.Maximum = 6;
            waitDlg.Value = 3;
            file[CellType.MIT] = Array.AsReadOnly(this.formMIT.GetSelected());

            waitDlg.Maximum = 6;
            waitDlg.Value = 4;
            file[CellType.MDP] = Array.AsReadOnly(this.formMDP.GetSelected());

            waitDlg.Maximum = 6;
            waitDlg.Value = 5;
            file[CellType.CDC] = Array.AsReadOnly(this.formCDC.GetSelected());

            waitDlg.Maximum = 6;
            waitDlg.Value = 6;
            file.Save(filename);

            return string.Empty;
        }

        /// <summary>
        /// Keep-alive sending is turned off for the whole transfer and then restored to its
        /// previous value. The forms are filled only when the worker reports no error, so a failed
        /// read leaves them unchanged.
        /// </summary>
        public string LoadFromDevice(ConnectionManager connection, WaitProgressForm waitDlg)
        {
            var oldSendKeepAlive = connection.EnableSendKeepAlive;
            connection.EnableSendKeepAlive = false;

            var work = new LoadFromDevice();
            work.Connection = connection;
            work.ErrorMessage = string.Empty;

            waitDlg.Message = "Load ...";
            waitDlg.Maximum = 1;
            waitDlg.Value = 0;

            work.SendingState += (s, arg) =>
            {
                // The worker always reports StepCount 7, so the bar maximum becomes 8. That leaves
                // one step for filling the forms after the last read at step 7.
                waitDlg.Maximum = arg.StepCount + 1;
                waitDlg.Value = arg.Step;
                waitDlg.Message = arg.Message;
            };

            work.Load();

            if (string.IsNullOrEmpty(work.ErrorMessage))
            {
                // Pins the bar at its end for the form-filling phase. Re-assigning Maximum before
                // Value keeps Value within range.
                var old = waitDlg.Maximum;

                waitDlg.Message = "Load in Form";
                waitDlg.Maximum = old;
                waitDlg.Value = old;

                this.formMSP.SetSelected(work.MSP);
                this.formCSC.SetSelected(work.CSC);
                this.formMME.SetSelected(work.MME);
                this.formMIT.SetSelected(work.MIT);
                this.formMDP.SetSelected(work.MDP);
                this.formCDC.SetSelected(work.CDC);
            }

            connection.EnableSendKeepAlive = oldSendKeepAlive;

            return work.ErrorMessage;
        }

        #endregion

        /// <summary>
        /// Reads all six selections up front and lets the worker validate and send them. Keep-alive
        /// is handled as in LoadFromDevice. Unlike the load path, the bar maximum equals StepCount,
        /// because the worker's finish step is StepCount itself.
        /// </summary>
        public string SendToDevice(ConnectionManager connection, WaitProgressForm waitDlg)
        {
            var oldSendKeepAlive = connection.EnableSendKeepAlive;
            connection.EnableSendKeepAlive = false;

            var work = new SendToDevice();
            work.Connection = connection;
            work.MSP = this.formMSP.GetSelected();
            work.CSC = this.formCSC.GetSelected();
            work.MME = this.formMME.GetSelected();
            work.MIT = this.formMIT.GetSelected();
            work.MDP = this.formMDP.GetSelected();
            work.CDC = this.formCDC.GetSelected();
            work.ErrorMessage = string.Empty;

            work.SendingState += (s, arg) =>
            {
                waitDlg.Maximum = arg.StepCount;
                waitDlg.Value = arg.Step;
                waitDlg.Message = arg.Message;
            };

            work.Send();

            connection.EnableSendKeepAlive = oldSendKeepAlive;

            return work.ErrorMessage;
        }

        #region IShareForm

        /// <summary>
        /// Builds one DataSet holding each form's selected table, converted using that form's enum
        /// column map, in tab order. Any existing file is then replaced by the exported workbook.
        /// </summary>
        public string ExportExcel(string filename, WaitProgressForm waitDlg)
        {
            waitDlg.Maximum = 2;
            waitDlg.Value = 1;
            waitDlg.Message = "Build Format";
            var ds = new DataSet();
            ds.Tables.Add(this.formMSP.GetTableSelected().ConverterForExportExcel(formMSP.GetEnumColumnForMap()));
            ds.Tables.Add(this.formCSC.GetTableSelected().ConverterForExportExcel(formCSC.GetEnumColumnForMap()));
            ds.Tables.Add(this.formMME.GetTableSelected().ConverterForExportExcel(formMME.GetEnumColumnForMap()));
            ds.Tables.Add(this.formMIT.GetTableSelected().ConverterForExportExcel(formMIT.GetEnumColumnForMap()));
            ds.Tables.Add(this.formMDP.GetTableSelected().ConverterForExportExcel(formMDP.GetEnumColumnForMap()));
            ds.Tables.Add(this.formCDC.GetTableSelected().ConverterForExportExcel(formCDC.GetEnumColumnForMap()));

            waitDlg.Value = 2;
            waitDlg.Message = "Export To Excel";
            try
            {
                // File.Delete does not throw when the file is absent. It throws if the file is
                // locked or the path is invalid, and that message is returned without exporting.
                System.IO.File.Delete(filename);
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
            UI.ExportExcel2007.ExportDataSet(ds, filename);
            return string.Empty;
        }

        /// <summary>
        /// Performs no custom operation and reports success for any code.
        /// </summary>
        public string CustomProgressInternal(ConnectionManager connection, WaitProgressForm waitDlg, int code)
        {
            return string.Empty;
        }

        public void SetMainForm(Form frm)
        {
        }

        public void SetICustomProgress(ICustomProgress icp)
        {
        }

        #endregion
    }

    /// <summary>
    /// Reads the six maps from the device in CellType order. Each map is stored in its property and
    /// any failure is recorded in ErrorMessage instead of being thrown, so a caller checks
    /// ErrorMessage after Load returns. A property stays null if its read never succeeded.
    /// </summary>
    public class LoadFromDevice
    {
        public ConnectionManager Connection { get; set; }

        public Cell[] MSP { get; private set; }
        public Cell[] CSC { get; private set; }
        public Cell[] MME { get; private set; }
        public Cell[] MIT { get; private set; }
        public Cell[] MDP { get; private set; }
        public Cell[] CDC { get; private set; }

        public string ErrorMessage { get; set; }

        /// <summary>
        /// Progress steps run as 1 for connecting and 2 to 7 for the six reads, matching the fixed
        /// StepCount of 7 in OnSendingState. Exceptions end the load and their message becomes
        /// ErrorMessage.
        /// </summary>
        public void Load()
        {
            bool continuance = true;
            bool bconnect = false;

            try
            {
                this.OnSendingState(1, "Open and Check password");
                var con = this.Connection;
                if (!con.IsConnected)
                {
                    // bconnect records that this call opened the connection. The finally block
                    // then stops only such a connection and leaves one the caller had open
                    // untouched.
                    if (con.Start())
                    {
                        bconnect = true;
                    }
                    else
                    {
                        continuance = false;
                        this.ErrorMessage = "Could not connect. Please check connections or password again.";
                    }
                }

                // Once continuance is false, every later call skips its read, so the first failure
                // stops all later CellTypes.
                Action<int, CellType> readData = (step, type) =>
                    {
                        if (continuance)
                        {
                            this.OnSendingState(step, "Read " + EnumInfoBase<CellType>.GetFieldDescription(type));
                            // A failed read is retried once. ErrorMessage is set only when the
                            // retry also fails.
                            if (!this.ReadData(con, type))
                            {
                                continuance &= this.ReadData(con, type);
                                if (!continuance)
                                {
                                    this.ErrorMessage = "Read (" + EnumInfoBase<CellType>.GetFieldDescription(type) + ") failed.";
                                }
                            }
                        }
                    };
                readData(2, CellType.MSP);
                readData(3, CellType.CSC);
                readData(4, CellType.MME);
                readData(5, CellType.MIT);
                readData(6, CellType.MDP);
                readData(7, CellType.CDC);
            }
            catch (Exception ex)
            {
                this.ErrorMessage = ex.Message;
            }
            finally
            {
                if (bconnect)
                {
                    this.Connection.Stop();
                }
            }
        }

        /// <summary>
        /// Stores one CellType's cells in its matching property. A CellType outside the six listed
        /// cases is ignored.
        /// </summary>
        private void InternalSet(CellType type, Cell[] data)
        {
            switch (type)
            {
                case CellType.MSP:
                    this.MSP = data;
                    break;
                case CellType.CSC:
                    this.CSC = data;
                    break;
                case CellType.MME:
                    this.MME = data;
                    break;
                case CellType.MIT:
                    this.MIT = data;
                    break;
                case CellType.MDP:
                    this.MDP = data;
                    break;
                case CellType.CDC:
                    this.CDC = data;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Requests the map part by part, with PartIndex counting 0, 1, 2 and so on, and appends
        /// each part's Data. It stops when the accumulated count equals the CountOfAll the device
        /// reports. For example, with CountOfAll 80 and 35 cells per part, three reads give 35, 70
        /// and then 80. A failed read returns false and discards the partial list, so the property
        /// is not set.
        /// </summary>
        private bool ReadData(ConnectionManager con, CellType type)
        {
            NORRENO.Base.FtuIecMap mapfield;
            List<Cell> fromdev = new List<Cell>();
            int index = 0;
            do
            {
                mapfield = new NORRENO.Base.FtuIecMap();
                mapfield.Type = type;
                mapfield.PartIndex = (byte)index;

                if (!con.ReadFromDevice(mapfield))
                {
                    return false;
                }

                fromdev.AddRange(mapfield.Data);

                if (mapfield.CountOfAll == fromdev.Count)
                {
                    break;
                }

                index++;
            }
            while (true);

            this.InternalSet(type, fromdev.ToArray());

            return true;
        }

        #region SendingState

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

        /// <summary>
        /// The public event wraps this private delegate, which OnSendingState invokes directly. The
        /// private field is needed because a field-like event can only be invoked inside its own
        /// class.
        /// </summary>
        private event EventHandler<SendingStateEventArgs> sendingState;

        public event EventHandler<SendingStateEventArgs> SendingState
        {
            add { this.sendingState += value; }
            remove { this.sendingState -= value; }
        }

        /// <summary>
        /// Raising nothing when there are no subscribers avoids a null delegate call. The total is
        /// fixed at 7: one connect step and six reads.
        /// </summary>
        private void OnSendingState(int step, string message)
        {
            if (this.sendingState == null)
            {
                return;
            }

            var arg = new SendingStateEventArgs(step, 7, message);
            this.sendingState(this, arg);
        }

        #endregion
    }

    /// <summary>
    /// Writes the six maps to the device in this order: readiness check, start, six data blocks,
    /// finish. The caller fills the six arrays before Send. Progress steps advance once per
    /// package, so the step total grows with the number of cells.
    /// </summary>
    public class SendToDevice
    {
        public ConnectionManager Connection { get; set; }

        public Cell[] MSP { get; set; }
        public Cell[] CSC { get; set; }
        public Cell[] MME { get; set; }
        public Cell[] MIT { get; set; }
        public Cell[] MDP { get; set; }
        public Cell[] CDC { get; set; }

        public string ErrorMessage { get; set; }

        public void Send()
        {
            bool continuance = true;
            bool bconnect = false;

            try
            {
                // Every map must hold at least one cell, and the first empty one aborts the send
                // with a message naming its CellType. A null array fails here too, because reading
                // Length on null throws and the catch records that message.
                if (this.MSP.Length == 0)
                {
                    throw new Exception("Please fill map of " + EnumInfoBase<CellType>.GetFieldDescription(CellType.MSP) + ".");
                }
                if (this.CSC.Length == 0)
                {
                    throw new Exception("Please fill map of " + EnumInfoBase<CellType>.GetFieldDescription(CellType.CSC) + ".");
                }
                if (this.MME.Length == 0)
                {
                    throw new Exception("Please fill map of " + EnumInfoBase<CellType>.GetFieldDescription(CellType.MME) + ".");
                }
                if (this.MIT.Length == 0)
                {
                    throw new Exception("Please fill map of " + EnumInfoBase<CellType>.GetFieldDescription(CellType.MIT) + ".");
                }
                if (this.MDP.Length == 0)
                {
                    throw new Exception("Please fill map of " + EnumInfoBase<CellType>.GetFieldDescription(CellType.MDP) + ".");
                }
                if (this.CDC.Length == 0)
                {
                    throw new Exception("Please fill map of " + EnumInfoBase<CellType>.GetFieldDescription(CellType.CDC) + ".");
                }

                // Step 1 is connecting, step 2 is the readiness check and step 3 is the start
                // command.
                this.OnSendingState(1, "Open and Check password");
                var con = this.Connection;
                if (!con.IsConnected)
                {
                    if (con.Start())
                    {
                        bconnect = true;
                    }
                    else
                    {
                        continuance = false;
                        this.ErrorMessage = "Could not connect. Please check connections or password again.";
                    }
                }

                // Each stage runs only while every earlier stage succeeded. The failing stage has
                // already written ErrorMessage, so later stages never overwrite it.
                if (continuance)
                {
                    continuance &= this.SendReadyUpdate(con);
                }
                if (continuance)
                {
                    continuance &= this.SendStart(con);
                }
                if (continuance)
                {
                    // Data steps begin at 5 and each CellType's first step is offset by the
                    // lengths of the arrays sent before it. For example, with MSP 40 and CSC 10
                    // cells, MSP starts at step 5 and CSC at step 45.
                    continuance &= this.SendData(con, this.MSP, CellType.MSP, 5);
                }
                if (continuance)
                {
                    continuance &= this.SendData(con, this.CSC, CellType.CSC, 5 + this.MSP.Length);
                }
                if (continuance)
                {
                    continuance &= this.SendData(con, this.MME, CellType.MME, 5 + this.MSP.Length + this.CSC.Length);
                }
                if (continuance)
                {
                    continuance &= this.SendData(con, this.MIT, CellType.MIT, 5 + this.MSP.Length + this.CSC.Length + this.MME.Length);
                }
                if (continuance)
                {
                    continuance &= this.SendData(con, this.MDP, CellType.MDP, 5 + this.MSP.Length + this.CSC.Length + this.MME.Length + this.MIT.Length);
                }
                if (continuance)
                {
                    continuance &= this.SendData(con, this.CDC, CellType.CDC, 5 + this.MSP.Length + this.CSC.Length + this.MME.Length + this.MIT.Length + this.MDP.Length);
                }
                if (continuance)
                {
                    continuance &= this.SendFinish(con);
                }
            }
            catch (Exception ex)
            {
                this.ErrorMessage = ex.Message;
            }
            finally
            {
                if (bconnect)
                {
                    this.Connection.Stop();
                }
            }
        }

        /// <summary>
        /// Any failure to read the readiness field is reported as the device being busy, and the
        /// update stops before the start command is sent.
        /// </summary>
        private bool SendReadyUpdate(ConnectionManager con)
        {
            this.OnSendingState(2, "Check ready to update");
            var readyfield = new NORRENO.Base.FtuIecMapReady();
            if (!con.ReadFromDevice(readyfield))
            {
                this.ErrorMessage = "The device is being processed. Please try again in a few seconds.";
                return false;
            }
            return true;
        }

        private bool SendStart(ConnectionManager con)
        {
            this.OnSendingState(3, "Start update");
            var startfield = new NORRENO.Base.FtuIecMapSetStart();
            if (!con.WriteToDevice(startfield))
            {
                this.ErrorMessage = "Unknow error!";
                return false;
            }
            return true;
        }

        private bool SendFinish(ConnectionManager con)
        {
            // The finish step equals the StepCount that OnSendingState reports, 4 plus the total
            // cell count. Sending 90 cells, for example, finishes at step 94, which fills the bar
            // exactly.
            this.OnSendingState(4 + this.MSP.Length + this.CSC.Length + this.MME.Length + this.MIT.Length + this.MDP.Length + this.CDC.Length, "Finish update");
            var finishfield = new NORRENO.Base.FtuIecMapSetFinish();
            if (!con.WriteToDevice(finishfield))
            {
                this.ErrorMessage = "Unknow error!";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Splits data into packages of 35 cells. Each package carries its Type, its PartIndex (i /
        /// 35) and the full length as CountOfAll, so the receiver can tell when all parts have
        /// arrived. For 80 cells, parts 0, 1 and 2 hold 35, 35 and 10 cells.
        /// </summary>
        private bool SendData(ConnectionManager con, Cell[] data, CellType type, int step)
        {
            if (data == null)
            {
                return true;
            }

            var mapfield = new NORRENO.Base.FtuIecMap();

            List<Cell> toSend = new List<Cell>();
            var typename = EnumInfoBase<CellType>.GetFieldDescription(type);

            this.OnSendingState(step, "Sending (" + typename + ")...");
            if (data.Length != 0)
            {
                const int packageSize = 35;
                for (int i = 0; i < data.Length; i++)
                {
                    // At each package boundary other than the first, the package filled so far is
                    // sent before a new one is started. Progress moves to step + i, so 80 MSP
                    // cells report steps 5, 40 and 75.
                    if (i % packageSize == 0)
                    {
                        this.OnSendingState(step + i, "Sending (" + typename + ")...");
                        if (i != 0)
                        {
                            mapfield.Data = toSend.ToArray();
                            if (!con.WriteToDevice(mapfield))
                            {
                                this.ErrorMessage = "Send (" + typename + ") failed.";
                                return false;
                            }
                        }
                        mapfield = new NORRENO.Base.FtuIecMap();
                        toSend = new List<Cell>();

                        mapfield.Type = type;
                        mapfield.PartIndex = (byte)(i / packageSize);
                        mapfield.CountOfAll = (ushort)data.Length;
                    }
                    toSend.Add(data[i]);
                }
                // Sends the last package, which holds between 1 and 35 cells, since the loop only
                // sends a package when the next boundary is reached.
                if (toSend.Count > 0)
                {
                    mapfield.Data = toSend.ToArray();
                    if (!con.WriteToDevice(mapfield))
                    {
                        this.ErrorMessage = "Send (" + typename + ") failed.";
                        return false;
                    }
                }
            }
            else
            {
                // An empty map is still sent as a single part 0 with CountOfAll 0, so the device
                // receives an entry for this CellType.
                mapfield.Type = type;
                mapfield.PartIndex = 0;
                mapfield.CountOfAll = 0;
                mapfield.Data = new Cell[0];
                if (!con.WriteToDevice(mapfield))
                {
                    this.ErrorMessage = "Send (" + typename + ") failed.";
                    return false;
                }
            }
            return true;
        }

        #region SendingState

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

        private event EventHandler<SendingStateEventArgs> sendingState;

        public event EventHandler<SendingStateEventArgs> SendingState
        {
            add { this.sendingState += value; }
            remove { this.sendingState -= value; }
        }

        private void OnSendingState(int step, string message)
        {
            if (this.sendingState == null)
            {
                return;
            }

            // The total is recomputed from the current arrays on every event, so it matches the
            // step numbers used by SendData and SendFinish.
            var arg = new SendingStateEventArgs(step, 4 + this.MSP.Length + this.CSC.Length + this.MME.Length + this.MIT.Length + this.MDP.Length + this.CDC.Length, message);
            this.sendingState(this, arg);
        }

        #endregion
    }
}

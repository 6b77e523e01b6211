/*
 * Builds a grid of two-state toggle cells, with one column per enabled option and one row per
 * enabled field, and moves the grid's values to and from a file or a connected device. CreateForm
 * runs once from the constructor. It uses the hidden designer controls only as size and spacing
 * templates and fills dicState with each cell keyed by option*100+field. UpdateToView and
 * UpdateFromView walk the same enabled option/field pairs to copy between an FtuFieldIOConfig and
 * the cells, and the four public load, save and send methods call them. Those methods return an
 * error message, or an empty string when they finish without one.
 */
using NORRENO.UI;
using NORRENO.UI.Controls;
using NORRENO.UI.Share;
using SMAH1;
using SMAH1.Forms.Wait;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace NORRENO.IoConfig
{
    public partial class IoConfigForm : Form
    {
        /// <summary>
        /// Maps each cell's tag (option value * 100 + field value) to its State control, so the
        /// update methods can find a cell without searching the panel. For example, option 3 with
        /// field 7 gives key 307. Keys stay distinct only while field values stay between 0 and 99;
        /// a repeated key makes the Add in CreateField throw.
        /// </summary>
        Dictionary<int, State> dicState;
        /// <summary>
        /// Each field item
        /// </summary>
        List<Base.FtuFieldIOConfig.FieldInfo> fieldInfos;
        /// <summary>
        /// Each option item
        /// </summary>
        List<Base.FtuFieldIOConfig.OptionInfo> optionInfos;

        /// <summary>
        /// InitializeComponent must run first because CreateForm reads the template controls'
        /// positions and sizes, and dicState must exist before CreateForm adds cells to it.
        /// </summary>
        public IoConfigForm()
        {
            InitializeComponent();
            dicState = new Dictionary<int, State>();
            CreateForm();
        }
        /// <summary>
        /// Lays out the grid in three passes: column titles for enabled options, row titles for
        /// enabled fields, then a cell for each enabled option and enabled field where the field
        /// marks itself as applying to that option.
        /// </summary>
        private void CreateForm()
        {
            int indexO, indexF;
            // The designer labels act only as layout templates. rowGap is the vertical gap between
            // the row of lblTitle1 and lblTitle3: 30 - 2 - 20 = 8.
            int rowGap = (lblTitle3.Location.Y - lblTitle1.Location.Y) - lblTitle1.Size.Height;
            // columnGap is the horizontal gap between lblTitle1 and lblTitle2: 128 - 5 - 113 = 10.
            // These are passed on as dx and dy, so columnGap spaces columns and rowGap spaces rows.
            int columnGap = (lblTitle2.Location.X - lblTitle1.Location.X) - lblTitle1.Size.Width;
            // The templates stay in the panel but hidden; the generated controls copy their sizes
            // and positions and take their place.
            lblTitle1.Visible = false;
            lblTitle2.Visible = false;
            lblTitle3.Visible = false;
            stateFirst.Visible = false;

            // Both lists keep the order GetFields returns and also hold disabled entries; Enable
            // is checked at each use instead.
            fieldInfos = new List<Base.FtuFieldIOConfig.FieldInfo>();
            foreach (Base.FtuFieldIOConfig.Field field in SMAH1.EnumInfoBase<Base.FtuFieldIOConfig.Field>.GetFields())
            {
                fieldInfos.Add(Base.FtuFieldIOConfig.FieldInfoOf(field));
            }
            optionInfos = new List<Base.FtuFieldIOConfig.OptionInfo>();
            foreach (Base.FtuFieldIOConfig.Options option in SMAH1.EnumInfoBase<Base.FtuFieldIOConfig.Options>.GetFields())
            {
                optionInfos.Add(Base.FtuFieldIOConfig.OptionInfoOf(option));
            }
            // indexO counts only enabled options, so a disabled option leaves no empty column;
            // starting at -1 makes the first enabled option index 0.
            indexO = -1;
            foreach (Base.FtuFieldIOConfig.OptionInfo optionInfo in optionInfos)
            {
                if (optionInfo.Enable)
                {
                    indexO++;
                    CreateTitleTop(indexO, optionInfo, columnGap, rowGap);
                }
            }
            indexF = -1;
            foreach (Base.FtuFieldIOConfig.FieldInfo fieldInfo in fieldInfos)
            {
                if (fieldInfo.Enable)
                {
                    indexF++;
                    CreateTitleLeft(indexF, fieldInfo, columnGap, rowGap);
                }
            }
            // The cell pass repeats the counting of the title passes, so the cell at (indexO,
            // indexF) lines up under its column title and beside its row title.
            indexO = -1;
            foreach (Base.FtuFieldIOConfig.OptionInfo optionInfo in optionInfos)
            {
                if (optionInfo.Enable)
                {
                    indexO++;
                    indexF = -1;
                    foreach (Base.FtuFieldIOConfig.FieldInfo fieldInfo in fieldInfos)
                    {
                        if (fieldInfo.Enable)
                        {
                            indexF++;
                            // The FieldInfo indexer tells whether this field applies to the
                            // option. Where it is false the position stays empty, but indexF has
                            // already advanced, so the rows stay aligned.
                            if (fieldInfo[optionInfo.Field])
                            {
                                CreateField(indexO, indexF, fieldInfo, optionInfo, columnGap, rowGap);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Places a column header in the top row, one template width plus dx to the right of the
        /// previous one. With the designer values (x 5, width 113, gap 10), index 0 lands at x 128
        /// and index 1 at x 251. The index+1 keeps the first column free for the row titles.
        /// </summary>
        private void CreateTitleTop(int index, Base.FtuFieldIOConfig.OptionInfo optionInfo, int dx, int dy)
        {
            int px = (index + 1) * (lblTitle1.Size.Width + dx) + lblTitle1.Location.X;
            int py = lblTitle1.Location.Y;
            Label lbl = new Label();
            lbl.Location = new System.Drawing.Point(px, py);
            lbl.Name = "lblT" + index.ToString();
            lbl.Size = lblTitle1.Size;
            lbl.TabIndex = 4000 + index;
            lbl.Text = optionInfo.Title;
            lbl.TextAlign = ContentAlignment.MiddleCenter;
            lbl.BackColor = SystemColors.ControlLight;
            pnlGrid.Controls.Add(lbl);
        }
        /// <summary>
        /// Places a row title in the left column, one template height plus dy below the previous
        /// one. With y 2, height 20 and gap 8, index 0 lands at y 30 and index 1 at y 58, which
        /// leaves the first row for the column headers.
        /// </summary>
        private void CreateTitleLeft(int index, Base.FtuFieldIOConfig.FieldInfo fieldInfo, int dx, int dy)
        {
            int px = lblTitle1.Location.X;
            int py = (index + 1) * (lblTitle1.Size.Height + dy) + lblTitle1.Location.Y;
            Label lbl = new Label();
            lbl.Location = new System.Drawing.Point(px, py);
            lbl.Name = "lblT" + index.ToString();
            lbl.Size = lblTitle1.Size;
            lbl.TabIndex = 5000 + index;
            lbl.Text = fieldInfo.Title;
            // Row titles copy lblTitle3's right alignment, while column headers are centred.
            lbl.TextAlign = lblTitle3.TextAlign;
            lbl.BackColor = SystemColors.ControlLight;
            pnlGrid.Controls.Add(lbl);
        }
        /// <summary>
        /// Creates the toggle cell where column indexo crosses row indexf, using the same formulas
        /// as the two title methods. For example, indexo 0 with indexf 1 gives (128, 58).
        /// </summary>
        private void CreateField(int indexo, int indexf, Base.FtuFieldIOConfig.FieldInfo fieldInfo, Base.FtuFieldIOConfig.OptionInfo optionInfo, int dx, int dy)
        {
            int px = (indexo + 1) * (lblTitle1.Size.Width + dx) + lblTitle1.Location.X;
            int py = (indexf + 1) * (lblTitle1.Size.Height + dy) + lblTitle1.Location.Y;
            State st = new State();
            st.Location = new System.Drawing.Point(px, py);
            st.Name = "stt" + (indexo * 8).ToString() + indexf.ToString();
            st.Size = stateFirst.Size;
            st.TabIndex = indexo * 8 + indexf;
            // Tag carries the dicState key so the cell can be found from its option and field
            // alone; the key is unboxed again when the cell is added to dicState below.
            st.Tag = (int)optionInfo.Field * 100 + (int)fieldInfo.Field;
            st.Text = "";
            st.Click += State_Click;
            // Each text in optionInfo.Items becomes one StateConfig entry, in list order, and all
            // entries use the Info system colours.
            for (int i = 0; i < optionInfo.Items.Count; i++)
            {
                st.Items.Add(new StateConfig() { BackColor = SystemColors.Info, ForeColor = SystemColors.InfoText, Text = optionInfo.Items[i] });
            }
            // State_Click flips between 0 and 1, so only the first two items of optionInfo.Items
            // are ever shown.
            st.StateIndex = 0;
            pnlGrid.Controls.Add(st);
            dicState.Add((int)st.Tag, st);
        }

        /// <summary>
        /// Reads the file through LoadSaveIOConfig and shows its Data in the grid; a null result is
        /// reported as "Format Error." and the grid is left unchanged.
        /// </summary>
        public string LoadFromFile(string filename, WaitProgressForm waitDlg)
        {
            Base.File.LoadSaveIOConfig.Options op = Base.File.LoadSaveIOConfig.Load(filename);
            if (op == null)
            {
                return "Format Error.";
            }
            UpdateToView(op.Data);
            return string.Empty;
        }
        /// <summary>
        /// Builds a fresh Options, copies every grid cell into its Data and writes it. Any
        /// exception from Save propagates to the caller instead of becoming a returned message.
        /// </summary>
        public string SaveToFile(string filename, WaitProgressForm waitDlg)
        {
            Base.File.LoadSaveIOConfig.Options op = new Base.File.LoadSaveIOConfig.Options();
            UpdateFromView(op.Data);
            Base.File.LoadSaveIOConfig.Save(filename, op);
            return string.Empty;
        }

        /// <summary>
        /// Copies the grid into a new FtuFieldIOConfig before touching the connection, then
        /// connects if needed, checks the device version and writes. needStop records whether this
        /// call opened the connection, so the finally block closes only a connection it opened and
        /// leaves an already open one running, on success or failure alike.
        /// </summary>
        public string SendToDevice(ConnectionManager connection, WaitProgressForm waitDlg)
        {
            waitDlg.Message = "Initialize";
            Base.FtuFieldIOConfig ffioc = new Base.FtuFieldIOConfig();
            UpdateFromView(ffioc);
            waitDlg.Message = "Read Version";

            bool needStop = false;
            string ret = string.Empty;
            try
            {
                if (!connection.IsConnected)
                {
                    if (connection.Start())
                    {
                        needStop = true;
                    }
                    else
                    {
                        throw new Exception("Could not connect. Please check connections or password again.");
                    }
                }

                //Step 1: Read version
                Base.FtuFieldInfo fi = connection.GetDeviceInfo(false);
                // Rejects major version 2 with minor 0 or 1 (for example 2.1); 2.2 and any other
                // major version pass.
                if ((fi.HmiVersionMajor == 2) && (fi.HmiVersionMinor <= 1))
                {
                    throw new Exception("This version is not supported.");
                }

                //Step 2: write Data
                waitDlg.Message = "Send ...";
                if (!connection.WriteToDevice(ffioc))
                {
                    throw new Exception("Writting failed.");
                }
            }
            catch (Exception ex)
            {
                // Every failure, including the connect and version messages thrown above, becomes
                // the returned text instead of leaving this method.
                ret = ex.Message;
            }
            finally
            {
                if (needStop)
                {
                    connection.Stop();
                }
            }
            return ret;
        }
        /// <summary>
        /// Follows the same connect, version-check and cleanup pattern as SendToDevice, but reads
        /// the version with ReadFromDevice into a fresh FtuFieldInfo. The grid is updated only
        /// after both reads succeed, so a failed read leaves the cells unchanged.
        /// </summary>
        public string LoadFromDevice(ConnectionManager connection, WaitProgressForm waitDlg)
        {
            Base.FtuFieldInfo fi = new Base.FtuFieldInfo();
            Base.FtuFieldIOConfig ffioc = new Base.FtuFieldIOConfig();
            waitDlg.Message = "Read Version";

            bool needStop = false;
            string ret = string.Empty;
            try
            {
                if (!connection.IsConnected)
                {
                    if (connection.Start())
                    {
                        needStop = true;
                    }
                    else
                    {
                        throw new Exception("Could not connect. Please check connections or password again.");
                    }
                }

                //Step 1: Read version
                if (!connection.ReadFromDevice(fi))
                {
                    throw new Exception("Reading version failed.");
                }
                if ((fi.HmiVersionMajor == 2) && (fi.HmiVersionMinor <= 1))
                {
                    throw new Exception("This version is not supported.");
                }
                //Step 2: Read Data
                waitDlg.Message = "Read ...";
                if (!connection.ReadFromDevice(ffioc))
                {
                    throw new Exception("Reading failed.");
                }
                waitDlg.Message = "Update Form";
                UpdateToView(ffioc);
            }
            catch (Exception ex)
            {
                ret = ex.Message;
            }
            finally
            {
                if (needStop)
                {
                    connection.Stop();
                }
            }
            return ret;
        }

        private void State_Click(object sender, EventArgs e)
        {
            // Only cells made in CreateField subscribe to this handler, so sender is always a
            // State here.
            State st = sender as State;
            st.StateIndex = 1 - st.StateIndex;
        }

        /// <summary>
        /// Update from Data to View
        /// </summary>
        /// <param name="ffioc"></param>
        private void UpdateToView(Base.FtuFieldIOConfig ffioc)
        {
            // The loops repeat CreateForm's filters exactly (enabled option, enabled field,
            // applicable pair), so every tag built here exists in dicState. Changing the filters
            // in only one place would raise KeyNotFoundException. A true value maps to state 1 and
            // a false value to state 0.
            this.UIThreadInvoke(() =>
            {
                foreach (Base.FtuFieldIOConfig.OptionInfo optionInfo in optionInfos)
                {
                    if (optionInfo.Enable)
                    {
                        foreach (Base.FtuFieldIOConfig.FieldInfo fieldInfo in fieldInfos)
                        {
                            if (fieldInfo.Enable)
                            {
                                if (fieldInfo[optionInfo.Field])
                                {
                                    int tag = (int)optionInfo.Field * 100 + (int)fieldInfo.Field;
                                    dicState[tag].StateIndex = ffioc[fieldInfo.Field, optionInfo.Field] ? 1 : 0;
                                }
                            }
                        }
                    }
                }
            });
        }
        /// <summary>
        /// Update from View to Data
        /// </summary>
        /// <param name="ffioc"></param>
        private void UpdateFromView(Base.FtuFieldIOConfig ffioc)
        {
            // Writes only the pairs that have a cell; every other entry of ffioc keeps the value
            // it already had. Any state index above 0 counts as true.
            this.UIThreadInvoke(() =>
            {
                foreach (Base.FtuFieldIOConfig.OptionInfo optionInfo in optionInfos)
                {
                    if (optionInfo.Enable)
                    {
                        foreach (Base.FtuFieldIOConfig.FieldInfo fieldInfo in fieldInfos)
                        {
                            if (fieldInfo.Enable)
                            {
                                if (fieldInfo[optionInfo.Field])
                                {
                                    int tag = (int)optionInfo.Field * 100 + (int)fieldInfo.Field;
                                    ffioc[fieldInfo.Field, optionInfo.Field] = dicState[tag].StateIndex > 0;
                                }
                            }
                        }
                    }
                }
            });
        }
    }
}

/*
 * Hosts the DNP map editor inside the shared offline shell: five sub-forms, one per point type,
 * are embedded as tab pages of one TabControl that the shell shows as its view. The IOfflineForm
 * members move the selected cells between those sub-forms and a file, the device (through
 * LoadFromDevice and SendToDevice) or an Excel export, stepping the shell's wait dialog as they
 * go. Each operation returns an empty string on success and error text otherwise.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using NORRENO.Base;
using NORRENO.Base.Fields.DnpMap;
using NORRENO.Base.File;
using NORRENO.UI;
using NORRENO.UI.Share;
using SMAH1.Forms.Wait;
using System.Windows.Forms;
using SMAH1;
using System.Reflection;

namespace NORRENO.DnpMap
{
	public class MainView : IOfflineForm
	{
		private readonly System.Windows.Forms.TabControl tc;
		private readonly NORRENO.DnpMap.SubForm.AIForm aiForm;
		private readonly NORRENO.DnpMap.SubForm.BIForm biForm;
		private readonly NORRENO.DnpMap.SubForm.CIForm ciForm;
		private readonly NORRENO.DnpMap.SubForm.AOForm aoForm;
		private readonly NORRENO.DnpMap.SubForm.BOForm boForm;

		public MainView()
		{
			tc = new System.Windows.Forms.TabControl() { Dock = System.Windows.Forms.DockStyle.Fill };
			aiForm = new NORRENO.DnpMap.SubForm.AIForm();
			biForm = new NORRENO.DnpMap.SubForm.BIForm();
			ciForm = new NORRENO.DnpMap.SubForm.CIForm();
			aoForm = new NORRENO.DnpMap.SubForm.AOForm();
			boForm = new NORRENO.DnpMap.SubForm.BOForm();

			// Tabs appear in the order digital input, digital output, analog input, counter input,
			// analog output; ExportExcel adds its tables in the same order.
			foreach (var frm in new System.Windows.Forms.Form[] { biForm, boForm, aiForm, ciForm, aoForm })
			{
				tc.TabPages.Add(frm.Text);
				// TabPages.Add(string) creates the page itself, so the new page is taken back as
				// the last one.
				var p = tc.TabPages[tc.TabPages.Count - 1];
				// Mono keeps anchored controls at their distances from the page size the form is
				// docked into; a page still at its default 200x100 would push the grid's right edge
				// off screen for good.
				p.Size = frm.Size;

				frm.Dock = System.Windows.Forms.DockStyle.Fill;
				frm.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
				// A top-level form cannot be placed inside another control, so it is made a child
				// and, without a border, fills its page like a panel.
				frm.TopLevel = false;
				frm.Parent = p;
				p.Text = frm.Text;
				p.TabIndex = 1;
				p.Controls.Add(frm);

				// An embedded form stays hidden until shown, even inside a visible page.
				frm.Show();
			}
			tc.TabIndex = 0;
			tc.Show();
		}

		#region IOfflineForm Members

		public System.Reflection.Assembly ChildExeAssembly()
		{
			return System.Reflection.Assembly.GetExecutingAssembly();
		}

		public System.Windows.Forms.Control ChildGetView()
		{
			return tc;
		}

		public bool IsFixedSize()
		{
			return false;
		}

		public OfflineBaseFormButton WhichButton()
		{
			return OfflineBaseFormButton.SaveToFile | OfflineBaseFormButton.LoadFromFile | OfflineBaseFormButton.LoadFromDevice | OfflineBaseFormButton.SendToDevice | OfflineBaseFormButton.ExportExcel;
		}

		/// <summary>
		/// Fills each sub-form from a saved map, stepping the dialog from 0 to 5; a file that
		/// cannot be loaded returns an error before any form changes.
		/// </summary>
		public string LoadFromFile(string filename, WaitProgressForm waitDlg)
		{
			waitDlg.Maximum = 5;
			waitDlg.Value = 0;
			NORRENO.Base.File.LoadSaveDnpMap file = NORRENO.Base.File.LoadSaveDnpMap.Load(filename);
			if (file == null)
			{
				return "Load from file failed.";
			}

			waitDlg.Maximum = 5;
			waitDlg.Value = 1;
			aiForm.SetSelected(file[NORRENO.Base.Fields.DnpMap.CellType.AnalogInput].ToArray());

			waitDlg.Maximum = 5;
			waitDlg.Value = 2;
			biForm.SetSelected(file[NORRENO.Base.Fields.DnpMap.CellType.DigitalInput].ToArray());

			waitDlg.Maximum = 5;
			waitDlg.Value = 3;
			ciForm.SetSelected(file[NORRENO.Base.Fields.DnpMap.CellType.CounterInput].ToArray());

			waitDlg.Maximum = 5;
			waitDlg.Value = 4;
			aoForm.SetSelected(file[NORRENO.Base.Fields.DnpMap.CellType.AnalogOutput].ToArray());

			waitDlg.Maximum = 5;
			waitDlg.Value = 5;
			boForm.SetSelected(file[NORRENO.Base.Fields.DnpMap.CellType.DigitalOutput].ToArray());

			return string.Empty;
		}

		/// <summary>
		/// Gathers each sub-form's selection into a new map and writes it once all five are
		/// collected.
		/// </summary>
		public string SaveToFile(string filename, WaitProgressForm waitDlg)
		{
			LoadSaveDnpMap file = new LoadSaveDnpMap();

			waitDlg.Maximum = 5;
			waitDlg.Value = 0;
			file[NORRENO.Base.Fields.DnpMap.CellType.AnalogInput] = Array.AsReadOnly(aiForm.GetSelected());

			waitDlg.Maximum = 5;
			waitDlg.Value = 1;
			file[NORRENO.Base.Fields.DnpMap.CellType.DigitalInput] = Array.AsReadOnly(biForm.GetSelected());

			waitDlg.Maximum = 5;
			waitDlg.Value = 2;
			file[NORRENO.Base.Fields.DnpMap.CellType.CounterInput] = Array.AsReadOnly(ciForm.GetSelected());

			waitDlg.Maximum = 5;
			waitDlg.Value = 3;
			file[NORRENO.Base.Fields.DnpMap.CellType.AnalogOutput] = Array.AsReadOnly(aoForm.GetSelected());

			waitDlg.Maximum = 5;
			waitDlg.Value = 4;
			file[NORRENO.Base.Fields.DnpMap.CellType.DigitalOutput] = Array.AsReadOnly(boForm.GetSelected());

			waitDlg.Maximum = 5;
			waitDlg.Value = 5;
			file.Save(filename);
			return string.Empty;
		}

		/// <summary>
		/// Keep-alive is off for the transfer and put back afterwards; Load catches its own
		/// exceptions into ErrorMessage, so the restore is reached even when reading fails.
		/// </summary>
		public string LoadFromDevice(ConnectionManager connection, WaitProgressForm waitDlg)
		{
			bool OldSendKeepAlive = connection.EnableSendKeepAlive;
			connection.EnableSendKeepAlive = false;

			LoadFromDevice prog = new LoadFromDevice();
			prog.Connection = connection;
			prog.ErrorMessage = string.Empty;
			waitDlg.Message = "Load ...";
			waitDlg.Maximum = 1;
			waitDlg.Value = 0;
			prog.SendingState += (object s, LoadFromDevice.SendingStateEventArgs arg) =>
			{
				// Load reports 6 steps, so the maximum becomes 7, leaving one step beyond the last
				// read for filling the forms.
				waitDlg.Maximum = arg.StepCount + 1;
				waitDlg.Value = arg.Step;
				waitDlg.Message = arg.Message;
			};
			prog.Load();

			// The forms change only when every table was read, since a failed read leaves some
			// arrays unread.
			if (string.IsNullOrEmpty(prog.ErrorMessage))
			{
				// Pins the bar at its end (7 after a full read) while the forms are filled.
				int max = waitDlg.Maximum;
				waitDlg.Message = "Load in Form";
				waitDlg.Maximum = max;
				waitDlg.Value = max;

				aiForm.SetSelected(prog.AI);
				biForm.SetSelected(prog.BI);
				ciForm.SetSelected(prog.CI);
				aoForm.SetSelected(prog.AO);
				boForm.SetSelected(prog.BO);
			}

			connection.EnableSendKeepAlive = OldSendKeepAlive;
			return prog.ErrorMessage;
		}

		/// <summary>
		/// Same keep-alive handling as LoadFromDevice, but here the reported step count is used as
		/// the maximum as it is.
		/// </summary>
		public string SendToDevice(ConnectionManager connection, WaitProgressForm waitDlg)
		{
			bool OldSendKeepAlive = connection.EnableSendKeepAlive;
			connection.EnableSendKeepAlive = false;

			SendToDevice prog = new SendToDevice
			{
				Connection = connection,
				AI = aiForm.GetSelected(),
				BI = biForm.GetSelected(),
				CI = ciForm.GetSelected(),
				AO = aoForm.GetSelected(),
				BO = boForm.GetSelected(),
				ErrorMessage = string.Empty
			};

			prog.SendingState += (object s, SendToDevice.SendingStateEventArgs arg) =>
			{
				waitDlg.Maximum = arg.StepCount;
				waitDlg.Value = arg.Step;
				waitDlg.Message = arg.Message;
			};
			prog.Send();

			connection.EnableSendKeepAlive = OldSendKeepAlive;
			return prog.ErrorMessage;
		}

		/// <summary>
		/// Builds one table per sub-form, mapped through its enum columns, then hands the set to
		/// ExportExcel2007.ExportDataSet.
		/// </summary>
		public string ExportExcel(string filename, WaitProgressForm waitDlg)
		{
			waitDlg.Maximum = 2;
			waitDlg.Value = 1;
			waitDlg.Message = "Build Format";
			DataSet ds = new DataSet();
			ds.Tables.Add(biForm.GetTableSelected().ConverterForExportExcel(biForm.GetEnumColumnForMap()));
			ds.Tables.Add(boForm.GetTableSelected().ConverterForExportExcel(boForm.GetEnumColumnForMap()));
			ds.Tables.Add(aiForm.GetTableSelected().ConverterForExportExcel(aiForm.GetEnumColumnForMap()));
			ds.Tables.Add(ciForm.GetTableSelected().ConverterForExportExcel(ciForm.GetEnumColumnForMap()));
			ds.Tables.Add(aoForm.GetTableSelected().ConverterForExportExcel(aoForm.GetEnumColumnForMap()));

			waitDlg.Value = 2;
			waitDlg.Message = "Export To Excel";
			try
			{
				// File.Delete does nothing when the file is absent; a delete that fails, such as
				// on a file held open, returns its message and nothing is exported.
				System.IO.File.Delete(filename);
			}
			catch (Exception e)
			{
				return e.Message;
			}

			NORRENO.UI.ExportExcel2007.ExportDataSet(ds, filename);
			return string.Empty;
		}

		/// <summary>
		/// No custom actions exist, so every code returns success.
		/// </summary>
		public string CustomProgressInternal(ConnectionManager connection, WaitProgressForm waitDlg, int code)
		{
			return string.Empty;
		}

		/// <summary>
		/// The shell's form and progress hooks are accepted and not kept.
		/// </summary>
		public void SetMainForm(Form frm)
		{
		}

		public void SetICustomProgress(ICustomProgress icp)
		{
		}

		#endregion IOfflineForm Members
	}
}

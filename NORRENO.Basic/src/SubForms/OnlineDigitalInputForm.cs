/*
 * Builds a scrollable column of labelled State indicators when the form loads, one for each
 * visible digital input field. Each row is a clone of the hidden designer template controls,
 * placed at the template's row spacing. Fields are grouped by GroupIndex. Each group's first row
 * gets a group title beside it, and every group after the first gets a separator line above it.
 * Each indicator is stored in dicStates under its field. UpdateView, EmptyControls and
 * BatteryTestRan work only through that dictionary, so they need the Load event to have run first.
 */
using NORRENO.Base;
using Interpret = NORRENO.Base.Interpret;
using NORRENO.UI.Controls;
using SMAH1;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace NORRENO.Basic.SubForms;

public partial class OnlineDigitalInputForm : Form, IOnlineView
{
  /// <summary>
  /// Filled once in CreateForm. Adding the same field twice would make Dictionary.Add throw.
  /// </summary>
  private readonly Dictionary<FtuFieldReadOnly.DigitalInputField, State> dicStates = new();

  public OnlineDigitalInputForm()
    => InitializeComponent();

  private void ReadOnlyDigitalInput_Load(object sender, System.EventArgs e)
    => CreateForm();

  private void CreateForm()
  {
    // dy is the gap between one template row and the next, so the row pitch is item height plus
    // dy. With the designer values dy = 24 - 2 - 20 = 2, giving a 22-pixel pitch, and dx = 310 -
    // 128 - 176 = 6.
    var dy = lblTitleLast.Location.Y - lblTitleItemFirst.Location.Y - lblTitleItemFirst.Size.Height;
    var dx = stateFirst.Location.X - lblTitleItemFirst.Location.X - lblTitleItemFirst.Size.Width;

    // The templates serve only as position and size references; the visible controls are clones
    // added to pnlStates.
    lblTitleItemFirst.Visible = false;
    lblTitleGroupFirst.Visible = false;
    lblTitleLast.Visible = false;
    stateFirst.Visible = false;
    lblLine.Visible = false;

    var fields = new List<FtuFieldReadOnly.DigitalInputFieldInfo>();
    foreach (var field in EnumInfoBase<FtuFieldReadOnly.DigitalInputField>.GetFields())
      fields.Add(FtuFieldReadOnly.FieldInfoOf(field));
    // Sorting by group and then by enum value keeps each group's fields next to each other. The
    // group-change check in the loop below depends on that.
    fields = fields.Where(a => a.Field != FtuFieldReadOnly.DigitalInputField.BatteryTest)
      .OrderBy(a => a.GroupIndex).ThenBy(a => (int)a.Field).ToList();

    int index = -1;
    // Starting one below the smallest GroupIndex guarantees that the first field starts a new
    // group and gets a title.
    var oldIndex = fields.OrderBy(a => a.GroupIndex).Select(a => a.GroupIndex).First() - 1;

    foreach (var fi in fields)
    {
      if (!fi.IsVisible)
        continue;

      // index counts only visible fields, so hidden fields leave no empty row.
      index++;
      if (oldIndex != fi.GroupIndex)
      {
        if (index != 0)
          CreateLine(index, fi, dx, dy);
        oldIndex = fi.GroupIndex;
        CreateTitle(index, fi, dx, dy);
      }

      if (fi.Field == FtuFieldReadOnly.DigitalInputField.BatteryStatus)
        CreateFieldBatteryStatus(index, dx, dy);
      else
        CreateField(index, fi, dx, dy);
    }
  }

  private void CreateLine(int index, FtuFieldReadOnly.DigitalInputFieldInfo fi, int dx, int dy)
  {
    var x = lblLine.Location.X;
    // Each unit of GroupIndex pushes rows down one pitch, and the separator sits one pitch above
    // the group's first row. For example, with a pitch of 22 and index 3 in group 1, the field row
    // is at 2 + 4*22 = 90 and the line at 2 + 3*22 = 68.
    var y = lblTitleItemFirst.Location.Y + ((index + fi.GroupIndex - 1) * (lblTitleItemFirst.Size.Height + dy));
    // Centres the 2-pixel line within a title-height slot: |20 - 2| / 2 = 9, so the line in the
    // example lands at 77.
    y += System.Math.Abs(lblTitleGroupFirst.Size.Height - lblLine.Size.Height) / 2;

    var lbl = new Label();
    lbl.Location = new Point(x, y);
    lbl.Name = "lblLine" + index;
    lbl.Size = lblLine.Size;
    // Field labels take even tab indexes (index*2) and their indicators the odd ones after them.
    // Titles start at 4000 and lines at 5000, so both come after every field.
    lbl.TabIndex = 5000 + fi.GroupIndex + 1;
    lbl.Text = "";
    lbl.BackColor = lblLine.BackColor;
    lbl.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
    pnlStates.Controls.Add(lbl);
  }

  private void CreateTitle(int index, FtuFieldReadOnly.DigitalInputFieldInfo fi, int dx, int dy)
  {
    if (string.IsNullOrEmpty(fi.GroupTitle))
      return;

    var x = lblTitleGroupFirst.Location.X;
    var y = lblTitleItemFirst.Location.Y + ((index + fi.GroupIndex) * (lblTitleItemFirst.Size.Height + dy));

    var lbl = new Label();
    lbl.Location = new Point(x, y);
    lbl.Name = "lblT" + index;
    lbl.Size = lblTitleGroupFirst.Size;
    lbl.TabIndex = 4000 + fi.GroupIndex + 1;

    lbl.Text = fi.GroupTitle;
    lbl.TextAlign = ContentAlignment.MiddleLeft;
    lbl.BackColor = SystemColors.ControlLight;
    pnlStates.Controls.Add(lbl);
  }

  private void CreateField(int index, FtuFieldReadOnly.DigitalInputFieldInfo fi, int dx, int dy)
  {
    var x = lblTitleItemFirst.Location.X;
    var y = lblTitleItemFirst.Location.Y + ((index + fi.GroupIndex) * (lblTitleItemFirst.Size.Height + dy));

    var lbl = new Label();
    lbl.Location = new Point(x, y);
    lbl.Name = "lbl" + index;
    lbl.Size = lblTitleItemFirst.Size;
    lbl.TabIndex = index * 2;

    lbl.Text = fi.ItemTitle;
    lbl.TextAlign = ContentAlignment.MiddleRight;
    pnlStates.Controls.Add(lbl);

    x = stateFirst.Location.X;
    var stt = new State();
    stt.Location = new Point(x, y);
    stt.Name = "stt" + index;
    stt.Size = stateFirst.Size;
    stt.TabIndex = (index * 2) + 1;
    stt.Cursor = Cursors.Default;
    // A non-null IsFirstGreen marks a pass/fail field. Items 0 and 1 get green and red in the
    // order it gives, and item 2 is orange. fi.Items must hold at least three entries in either
    // branch.
    if (fi.IsFirstGreen != null)
    {
      if (fi.IsFirstGreen.Value)
      {
        stt.Items.Add(new StateConfig
        {
          BackColor = Color.GreenYellow,
          ForeColor = Color.Black,
          Text = fi.Items[0]
        });
        stt.Items.Add(new StateConfig
        {
          BackColor = Color.Red,
          ForeColor = Color.White,
          Text = fi.Items[1]
        });
      }
      else
      {
        stt.Items.Add(new StateConfig
        {
          BackColor = Color.Red,
          ForeColor = Color.White,
          Text = fi.Items[0]
        });
        stt.Items.Add(new StateConfig
        {
          BackColor = Color.GreenYellow,
          ForeColor = Color.Black,
          Text = fi.Items[1]
        });
      }

      stt.Items.Add(new StateConfig
      {
        BackColor = Color.Orange,
        ForeColor = Color.Black,
        Text = fi.Items[2]
      });
    }
    else
    {
      stt.Items.Add(new StateConfig
      {
        BackColor = SystemColors.Info,
        ForeColor = SystemColors.InfoText,
        Text = fi.Items[0]
      });
      stt.Items.Add(new StateConfig
      {
        BackColor = SystemColors.Info,
        ForeColor = SystemColors.InfoText,
        Text = fi.Items[1]
      });
      stt.Items.Add(new StateConfig
      {
        BackColor = SystemColors.Info,
        ForeColor = SystemColors.InfoText,
        Text = fi.Items[2]
      });
    }

    // The item list order must match the raw value, because UpdateView uses ffr[field] directly as
    // StateIndex.
    stt.StateIndex = 0;
    pnlStates.Controls.Add(stt);
    dicStates.Add(fi.Field, stt);
  }

  private void CreateFieldBatteryStatus(int index, int dx, int dy)
  {
    // BatteryStatus takes its vertical position from BatteryTest's GroupIndex, and BatteryTest
    // itself is left out of the field list.
    var batteryTestInfo = FtuFieldReadOnly.FieldInfoOf(FtuFieldReadOnly.DigitalInputField.BatteryTest);

    var x = lblTitleItemFirst.Location.X;
    var y = lblTitleItemFirst.Location.Y + ((index + batteryTestInfo.GroupIndex) * (lblTitleItemFirst.Size.Height + dy));

    var lbl = new Label();
    lbl.Location = new Point(x, y);
    lbl.Name = "lbl" + index;
    lbl.Size = lblTitleItemFirst.Size;
    lbl.TabIndex = index * 2;

    lbl.Text = "Battery Status";
    lbl.TextAlign = ContentAlignment.MiddleRight;
    pnlStates.Controls.Add(lbl);

    x = stateFirst.Location.X;
    var stt = new State();
    stt.Location = new Point(x, y);
    stt.Name = "stt" + index;
    stt.Size = stateFirst.Size;
    stt.TabIndex = (index * 2) + 1;
    stt.Cursor = Cursors.Default;
    // Four fixed items. The colour of each comes from IsItemIndexGreen: null gives orange, true
    // gives green, false gives red.
    for (int i = 0; i < 4; i++)
    {
      var gi = Interpret.BatteryStatus.IsItemIndexGreen(i);
      if (gi == null)
      {
        stt.Items.Add(new StateConfig
        {
          BackColor = Color.Orange,
          ForeColor = Color.Black,
          Text = Interpret.BatteryStatus.GetItemTitle(i)
        });
      }
      else if (gi.Value)
      {
        stt.Items.Add(new StateConfig
        {
          BackColor = Color.GreenYellow,
          ForeColor = Color.Black,
          Text = Interpret.BatteryStatus.GetItemTitle(i)
        });

      }
      else
      {
        stt.Items.Add(new StateConfig
        {
          BackColor = Color.Red,
          ForeColor = Color.White,
          Text = Interpret.BatteryStatus.GetItemTitle(i)
        });
      }
    }

    stt.StateIndex = 0;
    pnlStates.Controls.Add(stt);
    dicStates.Add(FtuFieldReadOnly.DigitalInputField.BatteryStatus, stt);
  }

  /// <summary>
  /// Sets both battery item indicators to item 2 and the status indicator to item 0. All three
  /// fields must have been visible when the form was built, or the dictionary indexer throws
  /// KeyNotFoundException.
  /// </summary>
  public void BatteryTestRan()
  {
    dicStates[FtuFieldReadOnly.DigitalInputField.BatteryStatusItem1].StateIndex = 2;
    dicStates[FtuFieldReadOnly.DigitalInputField.BatteryStatusItem2].StateIndex = 2;
    dicStates[FtuFieldReadOnly.DigitalInputField.BatteryStatus].StateIndex = 0;
  }

  public void UpdateView(FtuFieldReadOnly ffr)
  {
    var fe = EnumInfoBase<FtuFieldReadOnly.DigitalInputField>.GetFields();
    var fields = fe.Count;
    for (int i = 0; i < fields; i++)
    {
      // Casting the loop counter assumes the enum values run from 0 to Count-1. The skip test
      // matches CreateForm's filter, so each lookup finds an indicator.
      var fi = FtuFieldReadOnly.FieldInfoOf((FtuFieldReadOnly.DigitalInputField)i);
      if (!fi.IsVisible || fi.Field == FtuFieldReadOnly.DigitalInputField.BatteryTest)
        continue;
      if (fi.Field == FtuFieldReadOnly.DigitalInputField.BatteryStatus)
      {
        dicStates[fi.Field].StateIndex = Interpret.BatteryStatus.DetectIndex(ffr);
        continue;
      }
      dicStates[fi.Field].StateIndex = ffr[fi.Field];
    }
  }

  public void EmptyControls()
  {
    // -1 is below every item index, and it is applied to each created indicator.
    foreach (var key in dicStates.Keys)
      dicStates[key].StateIndex = -1;
  }
}

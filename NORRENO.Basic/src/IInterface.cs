/*
 * Declares the contracts a host uses to drive its views and tab pages: visibility flags, a
 * connection and main form handed in through write-only setters, and calls that refresh a view
 * from data or clear its controls.
 */
using NORRENO.Base;
using NORRENO.UI.Share;
using System.Windows.Forms;

namespace NORRENO.Basic;

public interface IEventView
{
  #region Properties
  ConnectionManager Connection { set; }
  bool Visible { get; set; }
  #endregion Properties


  #region Methods
  void UpdateView();
  void EventChanged();
  void EmptyControls();
  void Reset();
  #endregion Methods
}

public interface IOnlineView
{
  #region Properties
  bool Visible { get; set; }
  #endregion Properties

  #region Methods
  void UpdateView(FtuFieldReadOnly ffr);
  void EmptyControls();
  #endregion Methods
}

public interface ITabPageBase
{
  #region Properties
  Form View { get; }
  Form MainForm { set; }
  ConnectionManager Connection { set; }
  string Text { get; }
  bool Enabled { get; }
  bool Active { get; set; }
  #endregion Properties
}

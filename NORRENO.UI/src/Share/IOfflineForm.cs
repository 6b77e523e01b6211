/*
 * Defines what an offline child form provides: loading from and saving to a file, loading from and
 * sending to a device, and Excel export. Each of these takes a WaitProgressForm and returns a
 * string. The form also reports which buttons it wants as OfflineBaseFormButton flags.
 */
using SMAH1.Forms.Wait;
using System;

namespace NORRENO.UI.Share
{
    [Flags]
    public enum OfflineBaseFormButton
    {
        About = 1,
        LoadFromFile = 2,
        SaveToFile = 4,
        LoadFromDevice = 8,
        SendToDevice = 16,
        ExportExcel = 32,
        /// <summary>
        /// AllExceptExcel is 31, the sum of the first five flags; All is 63, which adds ExportExcel
        /// (32).
        /// </summary>
        AllExceptExcel = 31,
        All = 63
    }

    public interface IOfflineForm : IShareForm
    {
        string LoadFromFile(string filename, WaitProgressForm waitDlg);

        string SaveToFile(string filename, WaitProgressForm waitDlg);

        string LoadFromDevice(ConnectionManager connection, WaitProgressForm waitDlg);

        string SendToDevice(ConnectionManager connection, WaitProgressForm waitDlg);

        string ExportExcel(string filename, WaitProgressForm waitDlg);

        OfflineBaseFormButton WhichButton();

        bool IsFixedSize();

        string CustomProgressInternal(ConnectionManager connection, WaitProgressForm waitDlg, int code);

        void SetICustomProgress(ICustomProgress icp);
    }
}

/*
 * Uploads a firmware image to the device page by page, in 512-byte pages, with a progress dialog.
 * The constructor checks the file's header, reads its version and pads the image to whole pages.
 * Run turns off the connection's keep-alive messages and shows a WaitProgressForm, passing Work
 * and End. Work sends page 0 with the start request, then the other pages with one retry allowed
 * after an Error answer, then the finish request. End turns keep-alive back on and raises Finish
 * with success or the device's error code. A cancel from the dialog, or setting Connection to
 * null, sets the shared isCanceled flag checked between pages.
 */
using System;
using System.Windows.Forms;
using SMAH1.Forms.Wait;
using NORRENO.Base;
using NORRENO.Base.Fields.DownloadEvents;
using NORRENO.UI.Share;
using System.Threading;
using NORRENO.UI;
using System.Collections.Generic;
using System.IO;

namespace NORRENO.Basic
{
    public class UploadFirmware : IDisposable
    {
        Form form;
        bool disposed = false;
        ConnectionManager connection;
        public event EventHandler<FinishArgs> Finish;

        public ushort ProgramVersion { get; private set; }

        public UploadFirmware(Form form, string filename)
        {
            this.form = form;
            // The file is read before the form check, so a file error surfaces before a null form
            // is reported.
            data = File.ReadAllBytes(filename);
            if (form == null)
            {
                throw new ArgumentNullException("form");
            }

            // The image must carry fixed marker bytes at offsets 0, 1, 4 and 5.
            if (data[0] != 0xAA || data[1] != 0x55 || data[4] != 0xCD || data[5] != 0xAB)
            {
                throw new Exception("File format error");
            }
            // The length stored at offset 12 must equal the file size, before padding.
            if ((long)data.ToLongLE(12) != data.Length)
            {
                throw new Exception("File format error");
            }

            // Only the low 8 bits of the value read at offset 8 are kept and converted from BCD.
            ProgramVersion = WorkFunctions.ConvertFromBCD((byte)data.ToIntLE(8));

            List<byte> lstPadded = new List<byte>();
            lstPadded.AddRange(data);
            // Pads with zeros to a whole number of 512-byte pages, e.g. a 1300-byte file becomes
            // 1536 bytes, or 3 pages.
            while(lstPadded.Count % 512 != 0)
            {
                lstPadded.Add(0);
            }
            data = lstPadded.ToArray();
        }

        public ConnectionManager Connection
        {
            set
            {
                if (connection != value)
                {
                    if (value == null)
                    {
                        StopConnection();
                        connection = value;
                    }
                    else
                    {
                        connection = value;
                        StartConnection();
                    }
                }
            }
        }

        void StartConnection()
        {

        }

        void StopConnection()
        {
            isCanceled = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposed == true)
            {
                return;
            }
            disposed = true;
        }

        public void Run()
        {
            isCanceled = false;
            errorCode = 0;
            // Connection must already be set; keep-alive stays off until End, so its messages do
            // not mix with the upload.
            connection.EnableSendKeepAlive = false;
            wait = new WaitProgressForm(form, Work, End);
            wait.Width = form.Width * 90 / 100;
            wait.CancelWork += Wait_CancelWork;
            wait.Show();
        }

        void Work(WaitProgressForm wait)
        {
            bool failed = false;
            // Exact because the image was padded to a multiple of 512 in the constructor.
            ushort total = (ushort)(data.Length / 512);

            wait.Message = "Start";
            wait.Maximum = total;
            wait.Value = 0;

            FtuFieldUploadProgramStart start = new FtuFieldUploadProgramStart();
            // Page 0 travels inside the start request.
            Array.Copy(data, 0, start.Data, 0, 512);
            Result r = Result.UnknownError;
            // Any answer other than Ok to the start request cancels the run and keeps its code, so
            // the loop runs its body at most once.
            while (r.Type != ResultType.Ok)
            {
                if (connection == null)
                {
                    return;
                }
                if (isCanceled == true)
                {
                    return;
                }
                r = connection.WriteToDeviceWithAnswer(start);
                if(r.Type!=ResultType.Ok)
                {
                    isCanceled = true;
                    errorCode = r.Code;
                    return;
                }
            }

            wait.Value = 1;
            Thread.Sleep(500);

            // Page 1 is the first page sent from here, since page 0 went with the start request.
            ushort page = 1;
            r = Result.UnknownError;
            bool firstTime = true;
            while (page < total && isCanceled == false)
            {
                // The increment is undone while the last answer was not Ok, which resends the same
                // page; the first pass therefore sends page 1. With total 3, pages 1 and 2 are
                // sent, then page reaches 3 and the loop ends.
                page++;
                if(r.Type != ResultType.Ok)
                {
                    page--;
                }
                if (page >= total)
                {
                    break;
                }

                wait.Message = string.Format("Upload Progress: {0:F1}%", page * 100.0f / total);
                wait.Value = page;

                FtuFieldUploadProgramWrite write = new FtuFieldUploadProgramWrite(page);
                Array.Copy(data, page * 512, write.Data, 0, 512);
                if (connection == null || isCanceled == true)
                {
                    failed = true;
                    break;
                }
                r = connection.WriteToDeviceWithAnswer(write);
                if (r.Type != ResultType.Ok)
                {
                    // An Error answer is retried once; a second Error in a row, or any other
                    // non-Ok answer, fails the upload and keeps its code.
                    if (r.Type != ResultType.Error || firstTime == false)
                    {
                        failed = true;
                        errorCode = r.Code;
                        break;
                    }
                }

                // firstTime is reset after each Ok, so every page gets its own single retry.
                if (r.Type == ResultType.Ok)
                {
                    firstTime = true;
                }
                else
                {
                    firstTime = false;
                }
                if (r.Type == ResultType.Error)
                {
                    // A keep-alive is sent between an Error answer and the retry; its answer is
                    // not checked.
                    connection.WriteToDeviceWithAnswer(new FtuFieldKeepAlive());
                }
            }
            if (failed)
            {
                wait.Message = "Download Failed";
                Thread.Sleep(500);
            }
            // Any failure or cancel skips the finish request, and End then reports failure.
            isCanceled |= failed;

            if (!isCanceled)
            {
                wait.Message = "Finish upload";
                FtuFieldUploadProgramFinish finish = new FtuFieldUploadProgramFinish();
                // A failed finish leaves the firmware unfinalized, so the upload is reported as
                // failed.
                if (connection == null || connection.WriteToDevice(finish) == false)
                {
                    isCanceled = true;
                    wait.Message = "Download Failed";
                    Thread.Sleep(500);
                }
                else
                {
                    Thread.Sleep(500);
                }
                if (connection != null)
                {
                    wait.Message = "Close connection";
                }
                Thread.Sleep(500);
            }
        }

        void Wait_CancelWork(object sender, EventArgs e)
        {
            isCanceled = true;
        }

        bool isCanceled;
        readonly byte[] data;
        /// <summary>
        /// Holds the device's code for a rejected request; it stays 0 for a cancel, a lost
        /// connection or a failed finish.
        /// </summary>
        ushort errorCode;

        void End()
        {
            wait = null;
            Dispose(true);
            if (connection != null)
            {
                connection.EnableSendKeepAlive = true;
            }
            // Keep-alive is turned back on only when a connection is still set; any cancel or
            // failure is reported with errorCode, success with true.
            OnFinish(isCanceled ? new FinishArgs(errorCode) : new FinishArgs(true));
        }

        void OnFinish(FinishArgs arg)
        {
            if (Finish != null)
            {
                Finish(this, arg);
            }
        }

        WaitProgressForm wait;

        public class FinishArgs : EventArgs
        {
            public bool IsSuccess { get; private set; }
            public ushort ErrorCode { get; private set; }
            public FinishArgs(bool isSuccess)
            {
                IsSuccess = isSuccess;
                ErrorCode = 0;
            }

            /// <summary>
            /// Builds a failure result that carries the device's error code, which may be 0.
            /// </summary>
            public FinishArgs(ushort errorCode)
            {
                IsSuccess = false;
                ErrorCode = errorCode;
            }
        }
    }
}

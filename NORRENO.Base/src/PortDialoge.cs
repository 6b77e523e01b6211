/*
 * Runs one request/reply exchange at a time over a SerialPort. SendCommand writes the command in
 * 128-byte chunks. It then polls the caller's IDataReceiveChecker against the bytes that
 * SerialPort_DataReceived appends to answer, with both sides under objLock, while a MyWait thread
 * counts down the timeout. Each exchange leaves the state at WaitForRead with error set; callers
 * read GetAnswer and GetError, then call Reset or ResetState before the next SendCommand. Close
 * clears the port field, which also ends a waiting receive loop.
 */
using System;
using System.IO.Ports;
using System.Threading;
using System.Collections.Generic;
using System.Diagnostics;
using System.ComponentModel;
using System.Reflection;

namespace NORRENO.Base
{
  /// <summary>
  /// Управляет диалогом по заданому порту.
  /// </summary>
  internal sealed class PortDialoge
  {
    #region Thread Waiter
    /// <summary>
    /// A countdown that runs on its own thread. Wait sleeps in 100 ms steps until the budget is
    /// spent or Aborted is set, and then sets the abort flag itself. Aborted turning true is
    /// therefore how SendCommand detects a timeout, and setting Aborted from outside stops the
    /// countdown within one step.
    /// </summary>
    private class MyWait
    {
      private bool bAbort;
      private int waitTime;
      private int time = 100;
      private int minWaitMilliSecond = 5000;

      public MyWait(int milliSecond)
      {
        // Timeouts below 2 ms, including 0 and negative values, keep the 5000 ms default. 3000
        // gives 30 steps; 250 runs three steps (300 ms), because the loop stops only once the
        // remainder is no longer positive.
        if (milliSecond >= 2)
          minWaitMilliSecond = milliSecond;
      }

      public bool Aborted
      {
        get
        {
          bool val = false;
          lock (this)
          {
            val = bAbort;
          }
          return val;
        }
        set
        {
          lock(this)
          {
            bAbort = value;
          }
        }
      }

      public void Wait()
      {
        waitTime = minWaitMilliSecond;
        while (waitTime > 0 && bAbort == false)
        {
          Thread.Sleep(time);
          lock (this)
          {
            waitTime -= time;
          }
        }
        bAbort = true;
      }

      public void Reset()
      {
        // Restarts the full budget only while a countdown is still running. Before Wait starts,
        // and after it ends, waitTime is not positive and nothing changes.
        lock (this)
        {
          if(waitTime > 0)
            waitTime = minWaitMilliSecond;
        }
      }


      #region log system
      [Conditional("DEBUG")]
      private void TraceWrite(string msg)
      {
        Trace.Write(msg);
      }

      [Conditional("DEBUG")]
      private void TraceWriteLine(string msg)
      {
        Trace.WriteLine(msg);
      }
      #endregion // log system
    }
    #endregion
    const int CHUNK_SIZE_SEND = 128;
    int delayBeforEachChunkSend;
    
    public enum ActionState
    {
      Work,         // идет отправка команды
      WaitForRead,  // ответ уже получен, но еще не считан,
      //  значит по этому порту нельзя активировать другую команду
      Idle          // посылка команд возможна
    }
    
    /// <summary>
    /// Failure codes are negative and NoError is 0. GetStringOfEnum turns each code into its
    /// Description text.
    /// </summary>
    public enum Error
    {
      [Description("Port is not opened")]
      NotOpened = -4,
      [Description("Port is not opertional")]
      CtsError = -3,
      [Description("Send command failed")]
      SendCommandError = -2,
      [Description("Timeout")]
      TimeoutError = -1, 
      [Description("Success")]
      NoError = 0,
    }

    private ActionState state = ActionState.Idle;
    private Error error;

    private object objLock = new object();
    private MyWait waitRecieveAll;

    #region port initign
    const int BUFFER_SIZE = 1000;
    private byte[] _buffer = new byte[BUFFER_SIZE];
    private SerialPort _serialPort;
    List<byte> answer;
    #endregion

    internal PortDialoge()
    {
      answer = new List<byte>(); // для ответа
    }

    #region события
    //сообщение о конце работы
    private event EventHandler endWork;
    //ассоциируем делегат функции обратного вызова
    // с событием-событием о конце работы
    public event EventHandler EndWork
    {
      add { endWork += value; }
      remove { endWork -= value; }
    }
    //генерация события о конце работы
    private void OnEndWork()
    {
      if (endWork != null)
        endWork(this, new EventArgs());
    }
    #endregion

    #region работа с состояниями
    public ActionState State
    {
      get { return state; }
    }

    //возврат в исходное состояние
    // обязательно, когда уже были получены данные
    public void ResetState()
    {
      state = ActionState.Idle;
      error = Error.NoError;
    }
    #endregion

    //послать команду в устройство
    public void SendCommand(byte[] cmd, IDataReceiveChecker checker, int timeout)
    {
      // A null command is treated as empty. No bytes are written, but the exchange still waits
      // until the checker finishes or the timeout expires.
      if (cmd == null)
        cmd = new byte[0];
      // Only an Idle port that is open accepts a command. Otherwise it throws without changing
      // state: busy(1) for a wrong state, busy(2) for a port that is not started.
      if (state == ActionState.Idle)
      {
        if (this.IsStarted)
        {
          try
          {
            state = ActionState.Work;
            answer.Clear();
            error = Error.NoError;

            bool needRecieve = true;

            int waitOpen = 0;
            // Checks up to 10 times, 50 ms apart (about 500 ms), for the port to report open. If
            // it never does, nothing is sent and the error is NotOpened.
            while (_serialPort.IsOpen == false && waitOpen < 10)
            {
              Thread.Sleep(50);
              ++waitOpen;
            }
            if (waitOpen < 10)
            {
              try
              {
                // Sends 128-byte slices with the chunk delay before each one; for example, 300
                // bytes go out as 128, 128 and 44 after three pauses. Any write exception sets
                // SendCommandError and skips the receive step.
                for (int i = 0; i < cmd.Length; i += CHUNK_SIZE_SEND)
                {
                  Thread.Sleep(delayBeforEachChunkSend);
                  _serialPort.Write(cmd, i, Math.Min(CHUNK_SIZE_SEND, cmd.Length - i));
                }
              }
              catch (UnauthorizedAccessException)
              {
                needRecieve = false;
                error = Error.SendCommandError;
              }
              catch (System.IO.IOException)
              {
                needRecieve = false;
                error = Error.SendCommandError;
              }
              catch (Exception)
              {
                needRecieve = false;
                error = Error.SendCommandError;
              }

              // Every 50 ms the checker sees the whole answer collected so far. A null checker
              // never finishes, so the loop runs until the countdown ends or Close clears the port
              // field.
              if (needRecieve)
              {
                waitRecieveAll = new MyWait(timeout);
                Thread waiter = new Thread(waitRecieveAll.Wait);
                waiter.Start();

                // wait for answer end
                while (_serialPort != null && waitRecieveAll.Aborted == false)
                {
                  // The list is checked under the lock shared with DataReceived, so no add runs
                  // during the check.
                  lock (objLock)
                  {
                    if (checker != null && checker.IsFinishedReceive(answer))
                      break;
                  }
                  Thread.Sleep(50);
                }
                // Captured before Aborted is forced true, which stops the waiter thread. A true
                // value means the countdown expired rather than the checker finishing.
                bool triggeredbyWaiter = waitRecieveAll.Aborted;
                Thread.Sleep(50); // wait it all data recieved and handled

                waitRecieveAll.Aborted = true;

                if (triggeredbyWaiter == true)
                {
                  error = Error.TimeoutError;
                }
                else
                {
                  lock (objLock)
                  {
                    // This branch is reached when the checker finished or when Close cleared the
                    // port. The repeated check tells the two apart, so a port closed in the middle
                    // of a reply reports TimeoutError.
                    if (checker == null || checker.IsFinishedReceive(answer) == false)
                    {
                      error = Error.TimeoutError;
                    }
                  }
                }
              }
            }
            else
            {
              error = Error.NotOpened;
            }

            // Both normal paths end in WaitForRead and raise EndWork on the calling thread. The
            // answer stays available until the next SendCommand clears it.
            state = ActionState.WaitForRead;

            OnEndWork();
          }

          catch
          {
            // Any other exception, including one thrown by the checker, is reported as CtsError,
            // and the state still moves to WaitForRead.
            error = Error.CtsError;
            state = ActionState.WaitForRead;
            OnEndWork();
          }
          return;
        }
        else
          throw new Exception("port is busy(2)!");
      }
      else
        throw new Exception("port is busy(1)!");
    }

    public byte[] GetAnswer()
    {
      // Refused only during Work. The result is a copy, so later appends by DataReceived do not
      // change it.
      if (state == ActionState.Work)
        throw new Exception("Not answer complete!");

      return answer.ToArray();
    }

    public Error GetError()
    {
      return error;
    }

    //в исходное состояние...
    //для возможности использования порта другими 
    // объектами класса BasePort
    public void Reset()
    {
      // Unlike ResetState, this keeps the last error, so GetError still reports it after the port
      // is freed.
      if (state == ActionState.Work)
        throw new Exception("Not work complete!");
      state = ActionState.Idle;
    }

    #region init
    public void Open(string port, ConfigurationPort config)
    {
      // Does nothing if a port object already exists, or if the name is not in GetPortNames
      // (compared case-insensitively); in the second case IsStarted stays false.
      if (_serialPort != null)
        return;

      var found = false;
      foreach(var s in SerialPort.GetPortNames())
      {
        if(String.Compare(s, port, true) == 0)
        {
          found = true;
          break;
        }
      }

      // skip not exist
      if (found == false)
        return;

      // Pause before each chunk is BaudRate/1024 + 10 ms; the default 115200 baud gives 112 + 10 =
      // 122 ms.
      delayBeforEachChunkSend = config.BaudRate/1024;
      delayBeforEachChunkSend += 10;

      _serialPort = new SerialPort(port);
      _serialPort.Handshake = config.Handshake;
      _serialPort.Parity = config.Parity;
      _serialPort.StopBits = config.StopBits;
      _serialPort.BaudRate = config.BaudRate;
      _serialPort.DataBits = config.DataBits;

      _serialPort.DataReceived += SerialPort_DataReceived;
      _serialPort.ErrorReceived += SerialPort_ErrorReceived;
      _serialPort.PinChanged += SerialPort_PinChanged;
      _serialPort.Disposed += SerialPort_Disposed;
      try
      {
        // RTS is raised after opening. Open failures are swallowed: the port object stays assigned
        // but closed, so IsStarted is false and later Open calls return at once until Close clears
        // the field.
        if (_serialPort.IsOpen == false)
        {
          _serialPort.Open();
          _serialPort.RtsEnable = true;
        }
      }
      catch(UnauthorizedAccessException)
      {
        // skip
      }
      catch (Exception)
      {
        // skip
      }
    }

    public bool IsStarted 
    {
      get
      {
        try
        {
          if (_serialPort == null)
            return false;
          return _serialPort.IsOpen;
        }
        catch
        {
        }
        return false;
      }
    }

    public void Close()
    {
      // The field is cleared even when closing throws. That lets Open create a new port, and it
      // ends a SendCommand receive loop that tests the field.
      if (_serialPort == null)
        return;

      _serialPort.DataReceived -= SerialPort_DataReceived;
      _serialPort.ErrorReceived -= SerialPort_ErrorReceived;
      _serialPort.PinChanged -= SerialPort_PinChanged;

      try
      {
        if (_serialPort.IsOpen)
        {
          _serialPort.Close();
        }
      }
      catch
      {
        if (_serialPort != null)
          GC.SuppressFinalize(_serialPort);
      }
      _serialPort = null;
    }

    void SerialPort_Disposed(object sender, EventArgs e)
    {
    }

    void SerialPort_ErrorReceived(object sender, SerialErrorReceivedEventArgs e)
    {
    }

    void SerialPort_PinChanged(object sender, SerialPinChangedEventArgs e)
    {
      // A CTS change drops the bytes still held in the driver's input and output buffers. Bytes
      // already copied into answer are kept.
      if (e.EventType == SerialPinChange.CtsChanged)
      {
        if (_serialPort != null)
        {
          _serialPort.DiscardInBuffer();
          _serialPort.DiscardOutBuffer();
        }
      }
    }

    void SerialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
    {
      // Runs on the SerialPort event thread. Eof notifications are ignored. Otherwise up to 1000
      // bytes are read and appended under objLock, the same lock SendCommand holds while it
      // queries the checker.
      if (e.EventType == SerialData.Eof)
      {
        return;
      }

      lock (objLock)
      {
        var count = (sender as SerialPort).Read(_buffer, 0, BUFFER_SIZE);
        for (var i = 0; i < count; ++i)
        {
          answer.Add(_buffer[i]);
        }
      }
    }
    #endregion // init

    #region log system
    [Conditional("DEBUG")]
    private void TraceWrite(string msg)
    {
      Trace.Write(msg);
    }

    [Conditional("DEBUG")]
    private void TraceWriteLine(string msg)
    {
      Trace.WriteLine(msg);
    }

    [Conditional("DEBUG")]
    private void TraceWriteLine(string title, byte[] bytes, bool showAll = false)
    {
      int cnt = 0;
      bool show = false;
      // Shows at most 15 bytes unless showAll is set. For example, a 40-byte array prints 15 hex
      // pairs followed by three dots.
      if (showAll || bytes.Length <= 15)
      {
        cnt = bytes.Length;
        show = false;
      }
      else
      {
        cnt = 15;
        show = true;
      }
      Trace.Write(title + " : [");
      for (int i = 0; i < cnt; i++)
      {
        Trace.Write(String.Format("{0:X2} ", bytes[i]));
      }
      if (show) Trace.Write("...");
      Trace.WriteLine("]");
    }
    #endregion // log system

    static public string GetStringOfEnum(Enum value)
    {
      // Reads the DescriptionAttribute of the named enum member; for example, Error.TimeoutError
      // gives "Timeout". Members without the attribute return their name.
      var fi = value.GetType().GetField(value.ToString());
      var attributes = fi.GetCustomAttributes(typeof(DescriptionAttribute), false) as DescriptionAttribute[];

      if (attributes.Length == 0)
        return value.ToString();
      return attributes[0].Description;
    }
  } // class PortDialoge
}

/*
 * Declares two code tables: the supported baud rates, with each member's value equal to its rate,
 * and the one-byte command codes.
 */
namespace NORRENO.Base
{
    enum BaudRateNumbers
    {
        _2400 = 2400,

        _4800 = 4800,

        _9600 = 9600,

        _19200 = 19200,

        _38400 = 38400,

        _57600 = 57600,

        _115200 = 115200,

        _230400 = 230400,

        _460800 = 460800,

        _614400 = 614400,

        _921600 = 921600,

        /// <summary>
        /// MAX is an alias for the highest rate, 1228800, not a separate value.
        /// </summary>
        _1228800 = 1228800,

        /// <summary>
        /// Max baudrate
        /// </summary>
        MAX = _1228800
    }

    /// <summary>
    /// Each Get code that has a Set counterpart sits one below it, e.g. GetDnpMap 68 and SetDnpMap
    /// 69. The byte backing limits all codes to 0-255.
    /// </summary>
    public enum Commands : byte
    {
        Ok = 0,
        Error = 1,
        NoOperation = 2,
        Password = 3,
        KeepAlive = 10,
        Command = 14,
        Identify = 15,
        GetDate = 16,
        SetDate = 17,
        GetInfo = 18,
        GetSettingSystem = 20,
        SetSettingSystem = 21,
        GetSettingIO = 22,
        SetSettingIO = 23,
        GetSettingPQM = 24,
        SetSettingPQM = 25,
        GetSettingAnalogOutput = 26,
        SetSettingAnalogOutput = 27,
        GetSettingCommunication = 28,
        SetSettingCommunication = 29,
        GetSettingCommunicationExtend = 30,
        SetSettingCommunicationExtend = 31,
        GetEventCounter = 32,
        GetEventSwitching = 34,
        GetEventFaultCurrent = 36,
        GetEventCounterExtend = 38,
        /// <summary>
        /// Event download codes are consecutive: Start 44, Read 45, Finish 46.
        /// </summary>
        DownloadEventsStart = 44,
        DownloadEventsRead = 45,
        DownloadEventsFinish = 46,
        ModbusReadyUpdate = 48,
        GetModbusConnection = 50,
        SetModbusConnection = 51,
        GetModbus = 52,
        SetModbus = 53,
        ModbusUpdateStart = 62,
        ModbusUpdateFinish = 63,
        ReadyDnpMap = 64,
        SetDnpMapStart = 66,
        SetDnpMapFinish = 67,
        GetDnpMap = 68,
        SetDnpMap = 69,
        ReadyIecMap = 80,
        SetIecMapStart = 82,
        SetIecMapFinish = 83,
        GetIecMap = 84,
        SetIecMap = 85,
        GetReadOnly = 96,
        /// <summary>
        /// Waveform search and waveform data each use four consecutive codes, Ready, Request,
        /// Pendding and Result: 112-115 and 120-123.
        /// </summary>
        DownloadWaveformSearchReady = 112,
        DownloadWaveformSearchRequest = 113,
        DownloadWaveformSearchPendding = 114,
        DownloadWaveformSearchResult = 115,
        DownloadWaveformDataReady = 120,
        DownloadWaveformDataRequest = 121,
        DownloadWaveformDataPendding = 122,
        DownloadWaveformDataResult = 123,
        SetCommunicationUpdateKey = 129,
        GetIOConfig = 130,
        SetIOConfig = 131,
        /// <summary>
        /// Firmware upload takes the top three byte values, with Finish at 255.
        /// </summary>
        UploadFirmwareStart = 253,
        UploadFirmwareWrite = 254,
        UploadFirmwareFinish = 255
    }
}

namespace NORRENO.UI.Share
{
    /// <summary>
    /// What a connection is made with: a serial port, or a TCP IP and port, and the password.
    /// </summary>
    public class ConnectionInfo
    {
        public ConnectionInfo(string password, string serialPort)
        {
            Password = password;
            SerialPort = serialPort;
        }

        public ConnectionInfo(string password, string ip, ushort port)
        {
            Password = password;
            Ip = ip;
            Port = port;
        }

        public string Password { get; }
        public string SerialPort { get; }
        public string Ip { get; }
        public ushort Port { get; }
        public bool IsSerial => Ip == null;
    }
}

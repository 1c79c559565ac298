using System;
using System.IO.Ports;

namespace Calvalin.Mbm.MbmIO
{
    /// <summary>
    /// A serial port (System.IO.Ports.SerialPort with its default settings) that raises
    /// DataReceived with itself as the sender. Its members are virtual, so that a port the
    /// modem does not have (e.g. the NMEA output of a stand-in) can take its place.
    /// </summary>
    internal class SerialPortEx : IDisposable
    {
        private SerialPort mSerialPort;

        /// <summary>
        /// Raised on a thread of the port when data has been received.
        /// </summary>
        public event SerialDataReceivedEventHandler DataReceived;

        public SerialPortEx()
        {
            mSerialPort = new SerialPort();
            mSerialPort.DataReceived += OnSerialPortDataReceived;
        }

        /// <summary>
        /// Gets or sets the name of the port, e.g. "COM5".
        /// </summary>
        public virtual string PortName
        {
            get { return mSerialPort.PortName; }
            set { mSerialPort.PortName = value; }
        }

        public virtual bool IsOpen
        {
            get { return mSerialPort.IsOpen; }
        }

        public virtual void Open()
        {
            mSerialPort.Open();
        }

        /// <summary>
        /// Reads all the characters received and not read yet.
        /// </summary>
        public virtual string ReadExisting()
        {
            return mSerialPort.ReadExisting();
        }

        public virtual void DiscardInBuffer()
        {
            mSerialPort.DiscardInBuffer();
        }

        /// <summary>
        /// Closes the port and releases it.
        /// </summary>
        public virtual void Dispose()
        {
            mSerialPort.DataReceived -= OnSerialPortDataReceived;
            mSerialPort.Dispose();
        }

        private void OnSerialPortDataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            SerialDataReceivedEventHandler handler = DataReceived;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}

/*
 * Connects to a device's debug multiplexer over a serial port and turns the text of its two print
 * channels into debug events for the shared entry collection. Start reads the port name from the
 * registry and starts a thread that runs an AT handshake, switches the device to mux mode, opens
 * the link and then polls the port. Run frames bytes into packets (a 4-byte header, then a body)
 * and hands each one that parses to HandleRequest. HandleRequest acknowledges any packet that is
 * not itself an acknowledgment, moves channels toward connected and splits their text into lines.
 * After each packet DebugStateMachine requests any newly available channel, and Stop disconnects
 * connected channels and closes the port.
 */
using System;
using System.IO.Ports;
using System.Linq;
using System.Text;
using Calvalin.Mbm.Debug;
using System.Threading;

namespace Calvalin.Mbm.ModelComponent.Debug
{
    public class DebugMuxListener
    {
        /// <summary>
        /// Background listener thread created by Start; it runs InitDebug and then stays in the Run
        /// loop.
        /// </summary>
        Thread thread;
        private SerialPort m_serialPort = null;
        /// <summary>
        /// Framing state kept across Run iterations: whether the next m_bytesToRead bytes are a
        /// 4-byte header or a packet body whose length that header gave.
        /// </summary>
        private bool m_readingHeader = true;
        private int m_bytesToRead = 4;
        /// <summary>
        /// Unterminated tail of the last INFORMATION text per channel, put in front of that
        /// channel's next text so a line split across packets is rejoined.
        /// </summary>
        private string bufferedAccString = null;
        private string bufferedAppString = null;

        /// <summary>
        /// Loop flag for Run; Stop clears it so the loop ends after its current sleep, and a caught
        /// handshake failure clears it too.
        /// </summary>
        internal bool isRunning { get; set; }

        private MuxState m_muxState = MuxState.INIT;
        private ChannelSate m_appState = ChannelSate.DISCONNECTED;
        /// <summary>
        /// Channel references announced in DISCONN_RESP packets; each is sent as a 2-byte
        /// big-endian payload in establish and disconnect requests and matched against
        /// CONN_ESTABLISH_RESP.
        /// </summary>
        private int m_accRef = 0;
        /// <summary>
        /// Connection references from CONN_ESTABLISH_RESP; INFORMATION packets carry this value
        /// rather than the channel reference, so it decides which channel a text belongs to.
        /// </summary>
        private int m_accConnectedRef = 0;
        private int m_appRef = 0;
        private int m_appConnectedRef = 0;
        private ChannelSate m_accState = ChannelSate.DISCONNECTED;
        /// <summary>
        /// Client sequence number written into every packet built; Send increments it after each
        /// packet that is not an acknowledgment, and being a byte it wraps from 255 to 0.
        /// </summary>
        private byte m_nextSequenceNumber = 0;
        /// <summary>
        /// Incremented once per handled packet and echoed in every packet built afterwards.
        /// </summary>
        private byte m_nextServerSequenceNumber = 0;

        /// <summary>
        /// INIT until InitDebug has written the link-open packet; DebugStateMachine only acts in
        /// OPEN.
        /// </summary>
        private enum MuxState
        {
            INIT = 0,
            OPEN,
        }

        /// <summary>
        /// Per-channel progress: DISCONNECTED until announced, AVAILABLE once its reference is
        /// known, CONNECTING after the establish request is written, CONNECTED after the device
        /// confirms.
        /// </summary>
        private enum ChannelSate
        {
            DISCONNECTED = 0,
            AVAILABLE,
            CONNECTING,
            CONNECTED,
        }

        //a constructor to config the Serial Port
        public DebugMuxListener()
        {
            // Defaults only; Start replaces the port name with the registry value before the port
            // is opened.
            m_serialPort = new SerialPort();
            m_serialPort.PortName = "COM12";
            m_serialPort.BaudRate = 115100;
            // Run sleeps 250 ms between reads, so incoming data collects in this driver buffer
            // meanwhile.
            m_serialPort.ReadBufferSize = 10240;
        }

        //a function to start the thread 
        public Boolean Start()
        {
            Boolean result = false;
            string port = "";
            // Partial lines from a previous session are dropped so they cannot be joined with new
            // text.
            bufferedAppString = null;
            bufferedAccString = null;
            try
            {
                // The value is looked up under the native key first and then under the 32-bit
                // registry view; any error while reading is swallowed and leaves the port empty.
                Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\WMCore");
                if (key == null)
                {
                    key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Wow6432Node\\WMCore");
                }
                if (key != null)
                {
                    port = (string)key.GetValue("MBM_DbgModulePort");
                    key.Close();
                }
            }
            catch
            {
            }

            // With no configured port nothing is opened or started and false is returned.
            if (string.IsNullOrEmpty(port))
                result = false;
            else
            {
                m_serialPort.PortName = port;
                // The thread runs InitDebug, which performs the handshake and then stays in Run
                // until isRunning becomes false.
                thread = Calvalin.Mbm.MbmFramework.Thread.ExecuteOnNewThread("DebugMuxListener", new ThreadStart(this.InitDebug));
                isRunning = true;
                // Background, so the listener does not keep the process alive on exit.
                thread.IsBackground = true;
                result = true;
            }

            return result;
        }



        //A function to stop the thread
        public void Stop()
        {

            // Clearing the flag first lets Run leave its loop; the disconnect packets below are
            // written from the caller's thread.
            isRunning = false;
            try
            {
                if (m_accState == ChannelSate.CONNECTED)
                {
                    byte[] data = new byte[2];
                    // Big-endian split of the reference: for 0x0102, data[0] is 1 and data[1] is
                    // 2.
                    data[0] = (byte)((m_accRef & 0xFF00) >> 8);
                    data[1] = (byte)((m_accRef & 0x00FF));
                    DebugMuxPacket closePacket = new DebugMuxPacket(DebugMuxPacket.DebugMuxMessageType.DISCONN, m_nextSequenceNumber, m_nextServerSequenceNumber, data, 2);
                    // The state only returns to DISCONNECTED when the write succeeded; any
                    // exception here, including one from Close, is ignored.
                    if (Send(closePacket))
                        m_accState = ChannelSate.DISCONNECTED;
                }

                if (m_appState == ChannelSate.CONNECTED)
                {
                    byte[] data = new byte[2];
                    data[0] = (byte)((m_appRef & 0xFF00) >> 8);
                    data[1] = (byte)((m_appRef & 0x00FF));
                    DebugMuxPacket closePacket = new DebugMuxPacket(DebugMuxPacket.DebugMuxMessageType.DISCONN, m_nextSequenceNumber, m_nextServerSequenceNumber, data, 2);
                    if (Send(closePacket))
                        m_appState = ChannelSate.DISCONNECTED;
                }

                m_serialPort.Close();
            }
            catch
            {
            }
        }

        // A function to handle the MUX stack connection
        private void InitDebug()
        {

            // Everything is reset so a restart begins with fresh sequence numbers, no known
            // channels and header-first framing.
            m_muxState = MuxState.INIT;
            m_accState = ChannelSate.DISCONNECTED;
            m_appState = ChannelSate.DISCONNECTED;
            m_nextSequenceNumber = 0;
            m_nextServerSequenceNumber = 0;
            m_accRef = 0;
            m_accConnectedRef = 0;
            m_appRef = 0;
            m_appConnectedRef = 0;

            m_readingHeader = true;
            m_bytesToRead = 4;

            try
            {
                Boolean retValue = false;
                // When the flag is already set, the port is closed before being reopened.
                if (isRunning)
                {
                    m_serialPort.Close();
                }
                m_serialPort.Open();
                m_serialPort.Write("AT\r");
                // Up to 500 lines are read, 100 ms apart, until one contains OK; ReadLine blocks
                // until a line arrives or the port's read timeout elapses, and a timeout exception
                // ends the handshake through the catch below.
                for (int i = 0; i < 500; i++)
                {
                    string cmdRsp = m_serialPort.ReadLine();
                    if (cmdRsp.Contains("OK"))
                    {
                        retValue = true;
                        break;
                    }
                    Thread.Sleep(100);
                }
                if (retValue)
                {
                    // The device is switched to mux mode, waiting in the same way for a line
                    // containing CONNECT.
                    m_serialPort.Write("AT*EDEBUGMUX\r");
                    for (int i = 0; i < 500; i++)
                    {
                        string cmdRsp = m_serialPort.ReadLine();
                        if (cmdRsp.Contains("CONNECT"))
                        {
                            retValue = true;
                            break;
                        }
                        Thread.Sleep(100);
                    }
                }

                //  Open DLC0 (internal use, not applicable for third part)
                if (retValue)
                {
                    // Link-open packet with no payload; the mux becomes OPEN, which
                    // DebugStateMachine requires, only once this packet is written.
                    DebugMuxPacket openPacket = new DebugMuxPacket(DebugMuxPacket.DebugMuxMessageType.CONN, m_nextSequenceNumber, m_nextServerSequenceNumber, null, 0);
                    if (Send(openPacket))
                    {
                        m_bytesToRead = 4;
                        m_readingHeader = true;
                        m_muxState = MuxState.OPEN;
                        isRunning = true;
                    }
                }
            }
            catch (Exception)
            {
                // A caught failure closes the port and clears the flag, so the Run call below
                // returns at once.
                m_serialPort.Close();
                isRunning = false;
            }

            // Run is reached whether or not the handshake succeeded.
            Run();
        }


        /// <summary>
        /// Writes DataSize bytes of the built message and returns false instead of throwing when
        /// the write fails.
        /// </summary>
        private Boolean Send(DebugMuxPacket packet)
        {
            Boolean retVal = false;

            try
            {
                m_serialPort.Write(packet.BuildMessage(), 0, packet.DataSize);
                retVal = true;

                //Only increment the SeqNo when it isn't a response message
                if (packet.PacketType != DebugMuxPacket.DebugMuxMessageType.CONN_RESP)
                    ++m_nextSequenceNumber;
            }
            catch
            {
                retVal = false;
            }
            return retVal;
        }

         //A function to check if the APP and ACC is available then open it

        private void DebugStateMachine()
        {
            // Called after every handled packet; channels are requested only while the link is
            // OPEN.
            if (m_muxState == MuxState.OPEN)
            {
                if (m_accState == ChannelSate.AVAILABLE)
                {
                    byte[] data = new byte[2];
                    data[0] = (byte)((m_accRef & 0xFF00) >> 8);
                    data[1] = (byte)((m_accRef & 0x00FF));
                    // A successful write moves the channel to CONNECTING so the request is not
                    // resent on the next packet; a failed write leaves it AVAILABLE, and the next
                    // call tries again.
                    DebugMuxPacket openChannelPacket = new DebugMuxPacket(DebugMuxPacket.DebugMuxMessageType.CONN_ESTABLISH, m_nextSequenceNumber, m_nextServerSequenceNumber, data, 2);
                    if (Send(openChannelPacket))
                        m_accState = ChannelSate.CONNECTING;
                }
                if (m_appState == ChannelSate.AVAILABLE)
                {
                    byte[] data = new byte[2];
                    data[0] = (byte)((m_appRef & 0xFF00) >> 8);
                    data[1] = (byte)((m_appRef & 0x00FF));
                    DebugMuxPacket openChannelPacket = new DebugMuxPacket(DebugMuxPacket.DebugMuxMessageType.CONN_ESTABLISH, m_nextSequenceNumber, m_nextServerSequenceNumber, data, 2);
                    if (Send(openChannelPacket))
                        m_appState = ChannelSate.CONNECTING;
                }
            }
        }


        //A function to check if the message is from the MBM
        private Boolean IsMbmLog(string log)
        {
            // Only APP-channel lines containing this marker get their thread, severity and text
            // rewritten.
            Boolean retVal = log.Contains("MBM_LEVEL");
            return retVal;
        }

        // A function to add thread as a prefix 
        private string GetMbmThread(string log)
        {
            // Tags are tested in this order and the first match wins; the trailing spaces are part
            // of each tag.
            if (log.Contains("GPS     "))
                return "MBM_FW_GPS";
            if (log.Contains("CUST    "))
                return "MBM_FW_CUST";
            if (log.Contains("AT      "))
                return "MBM_FW_AT";
            if (log.Contains("XCTRL   "))
                return "MBM_FW_XCTRL";
            if (log.Contains("MESSAGING  "))
                return "MBM_FW_MESSAGING";
            if (log.Contains("USAT    "))
                return "MBM_FW_USAT";
            if (log.Contains("SECURITY  "))
                return "MBM_FW_SECURITY";
            return "MBM_FW_UNKNOWN";
        }


        // A function to get Severity
        private Severity GetMbmSeverity(string log)
        {
            // The first matching level wins; a line with no known level is treated as debug.
            if (log.Contains("MBM_LEVEL_DEBUG"))
                return Severity.SEVERITY_DEBUG;
            if (log.Contains("MBM_LEVEL_ERROR"))
                return Severity.SEVERITY_ERROR;
            if (log.Contains("MBM_LEVEL_WARNING"))
                return Severity.SEVERITY_WARNING;
            if (log.Contains("MBM_LEVEL_INFO"))
                return Severity.SEVERITY_INFO;
            if (log.Contains("MBM_LEVEL_EMERGENCY"))
                return Severity.SEVERITY_EMERGENCY;
            return Severity.SEVERITY_DEBUG;
        }

        //a function to get logs from MBM 
        private string GetMbmLog(string log, Severity severity)
        {
            // Keeps everything up to and including the first double space, e.g. "AB  rest" keeps
            // "AB  "; with no double space IndexOf gives -1 and only the first character is kept.
            string tmpStr1 = log.Substring(0, log.IndexOf("  ") + 2);
            int additionallevel = 0;
            // The extra offset equals the length of the level word: 4 for INFO, 7 for WARNING, 9
            // for EMERGENCY and 5 for DEBUG, ERROR or anything else.
            if (severity == Severity.SEVERITY_INFO)
                additionallevel = 4;
            else if (severity == Severity.SEVERITY_WARNING)
                additionallevel = 7;
            else if (severity == Severity.SEVERITY_EMERGENCY)
                additionallevel = 9;
            else
                additionallevel = 5;

            // The rest of the line from index 36 plus that offset is appended, so an INFO line
            // contributes its characters from index 40 on.
            string tmpStr2 = log.Substring(36 + additionallevel, log.Length - (36 + additionallevel));
            return tmpStr1 + tmpStr2;
        }


        //a function to parse the message received from the MUX
        private void HandleRequest(DebugMuxPacket Packet)
        {
            byte[] data = Packet.Data;
            int channelRef = 0;
            int channelConnectRef = 0;
            DebugMuxPacket responsePacket = null;

            if (Packet.PacketType != DebugMuxPacket.DebugMuxMessageType.CONN_RESP)
            {
                // Built before the server counter is incremented, so the acknowledgment carries
                // the counter value from before this packet.
                responsePacket = new DebugMuxPacket(DebugMuxPacket.DebugMuxMessageType.CONN_RESP, m_nextSequenceNumber, m_nextServerSequenceNumber, null, 0);
            }

            ++m_nextServerSequenceNumber;

            switch (Packet.PacketType)
            {
                case DebugMuxPacket.DebugMuxMessageType.DISCONN_RESP:
                    {
                        // Bytes 0-1 hold the channel reference (big-endian) and byte 2 the length
                        // of the ASCII description that starts at byte 3.
                        channelRef = data[0] * 256 + data[1];
                        int dataLength = data[2];
                        string infoField = Encoding.ASCII.GetString(data, 3, dataLength);
                        // The description names the channel; an announcement is taken only while
                        // that channel is DISCONNECTED, so a repeat does not overwrite a reference
                        // already in use.
                        if (infoField.Contains("ACC - Print Server Channel"))
                        {
                            if (m_accState == ChannelSate.DISCONNECTED)
                            {
                                m_accState = ChannelSate.AVAILABLE;
                                m_accRef = (ushort)(channelRef);
                            }
                        }
                        else if (infoField.Contains("APP - Print Server Channel"))
                        {
                            if (m_appState == ChannelSate.DISCONNECTED)
                            {
                                m_appState = ChannelSate.AVAILABLE;
                                m_appRef = (ushort)(channelRef);
                            }
                        }
                        break;
                    }
                case DebugMuxPacket.DebugMuxMessageType.CONN_ESTABLISH_RESP:
                    {
                        // Bytes 0-1 echo the requested channel reference; bytes 2-3 hold the
                        // connection reference that later INFORMATION packets carry.
                        channelRef = data[0] * 256 + data[1];
                        channelConnectRef = data[2] * 256 + data[3];
                        if (channelRef == m_accRef)
                        {
                            if (m_accState != ChannelSate.CONNECTED)
                            {
                                m_accConnectedRef = channelConnectRef;
                                m_accState = ChannelSate.CONNECTED;
                            }
                        }
                        else if (channelRef == m_appRef)
                        {
                            if (m_appState != ChannelSate.CONNECTED)
                            {
                                m_appConnectedRef = channelConnectRef;
                                m_appState = ChannelSate.CONNECTED;
                            }
                        }
                    }
                    break;
                case DebugMuxPacket.DebugMuxMessageType.INFORMATION:
                    {
                        int entries = 0;
                        entries++;
                        Boolean bufferLastEntry = false;
                        // Bytes 0-1 hold the connection reference; the text runs from byte 2 for
                        // DataSize minus 4 bytes.
                        channelConnectRef = data[0] * 256 + data[1];
                        string infoField = Encoding.ASCII.GetString(data, 2, Packet.DataSize - 2 - 2);
                        if (channelConnectRef == m_accConnectedRef && bufferedAccString != null)
                        {
                            infoField = bufferedAccString + infoField;
                            bufferedAccString = null;
                        }

                        if (channelConnectRef == m_appConnectedRef && bufferedAppString != null)
                        {
                            infoField = bufferedAppString + infoField;
                            bufferedAppString = null;
                        }


                        // Text not ending in a newline has an unfinished last line, which is held
                        // back below.
                        if (!infoField.EndsWith("\n"))
                        {
                            bufferLastEntry = true;
                        }

                        // Empty pieces are dropped, so "a\n\nb\n" yields two lines; entries
                        // becomes the index of the last piece.
                        string[] entriesStr = infoField.Split(new string[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);
                        entries = entriesStr.Length - 1;

                        // Example: "a\nb\nc" splits into a, b and c; c is buffered, entries drops
                        // from 2 to 1 and only a and b are emitted now, and a next text "d\n"
                        // becomes "cd\n" and emits cd.
                        if (bufferLastEntry)
                        {
                            if (channelConnectRef == m_accConnectedRef)
                            {
                                bufferedAccString = entriesStr[entries];
                            }
                            if (channelConnectRef == m_appConnectedRef)
                            {
                                bufferedAppString = entriesStr[entries];
                            }
                            entries--;

                        }

                        for (int i = 0; i <= entries; i++)
                        {

                            string InfoField = entriesStr[i];
                            // Each line is stamped with the local time at arrival in the short
                            // time format, not with a time from the device.
                            DateTime CurrTime = DateTime.Now;
                            DbgEvent dbgEvent = new DbgEvent();
                            dbgEvent.TimeStamp = CurrTime.ToShortTimeString(); ;
                            dbgEvent.Severity = Severity.SEVERITY_INFO;
                            dbgEvent.Function = "FW";
                            dbgEvent.Text = InfoField;
                            dbgEvent.ThreadID = "EMP_FW";

                            // ACC lines keep the defaults set above; APP lines are also reparsed
                            // when they carry the level marker, and a line from neither connection
                            // gets no block set.
                            if (channelConnectRef == m_accConnectedRef)
                                dbgEvent.Block = Block.BLOCK_ACC;
                            if (channelConnectRef == m_appConnectedRef)
                            {
                                if (IsMbmLog(InfoField))
                                {
                                    dbgEvent.ThreadID = GetMbmThread(InfoField);
                                    dbgEvent.Severity = GetMbmSeverity(InfoField);
                                    dbgEvent.Text = GetMbmLog(InfoField, dbgEvent.Severity);
                                }
                                dbgEvent.Block = Block.BLOCK_APP;
                            }
                            // Events are added from the listener thread.
                            OnNewMessage(dbgEvent);
                        }
                    }
                    break;
                default:
                    break;
            }

            // The acknowledgment goes out after the payload has been handled, and its send result
            // is ignored.
            if (responsePacket != null)
            {
                Send(responsePacket);
            }
            // Gives channels announced by this packet their establish request right away.
            DebugStateMachine();
        }

        private void OnNewMessage(DbgEvent eve)

        {
            // Events go to the shared DbgEntryCollectionComponent obtained from the factory.
            ModelComponentFactory.GetInstance<DbgEntryCollectionComponent>().Add(eve);
        }

        private void Run()
        {
            // Only counts caught exceptions; the loop carries on after one.
            int errorCount = 0;
            int availableBytes = 0;
            int bytesConsumed = 0;
            int totBytesConsumed = 0;
            byte[] packetData;
            byte[] leftOverData = null;
            int leftOverDataLength = 0;
            // Used as the sleep in milliseconds between polls, not as a buffer size.
            int receiveBufferLength = 250;

            //Set to read the header of a DebugMuxPacket
            m_bytesToRead = 4;

            while (isRunning)
            {
                receiveBufferLength = 250;

                try
                {
                    availableBytes = 0;
                    bytesConsumed = 0;
                    totBytesConsumed = 0;

                    // Only bytes already in the driver buffer are read, so the poll never waits
                    // for data.
                    if ((availableBytes = m_serialPort.BytesToRead) > 0)
                    {
                        // Reserve data buffer of size BufferSize for reading data    
                        packetData = new byte[availableBytes + leftOverDataLength];

                        //Copy any leftover data from the previous loop into the new data buffer
                        if (leftOverDataLength > 0)
                        {
                            // Bytes left unparsed last time go first, so a packet split across
                            // reads is completed.
                            Array.Copy(leftOverData, packetData, leftOverDataLength);
                        }
                        // Read any available data from the serial port and place it 
                        // in the packetData starting after any leftover data
                        availableBytes = m_serialPort.Read(packetData, leftOverDataLength, availableBytes) + leftOverDataLength;
                        //Initialize variables containing any leftover data
                        leftOverDataLength = 0;

                        // Loop while there is available data to be read
                        while (availableBytes > 0)
                        {
                            // Each inner step consumes exactly m_bytesToRead bytes, header or
                            // body, until fewer than that remain.
                            if (availableBytes >= m_bytesToRead)
                            {
                                //We have enough data to read what we are waiting for
                                bytesConsumed = m_bytesToRead;

                                //Is the packetData a header?
                                if (m_readingHeader)
                                {
                                    // Do we have the correct start of the header?
                                    if (packetData[totBytesConsumed] == 66
                                        && packetData[totBytesConsumed + 1] == 66)
                                    {
                                        //set up datalength to read from the header 
                                        int dataLength = 0;
                                        // Bytes 2-3 are the body length, little-endian: 0x10 0x00
                                        // gives 16; when the first two bytes are not both 66, the
                                        // four bytes are skipped and the next four are tried as a
                                        // header.
                                        dataLength = packetData[totBytesConsumed + 2] + (packetData[totBytesConsumed + 3]) * 256;
                                        m_bytesToRead = dataLength;
                                        m_readingHeader = false;
                                    }
                                }
                                else
                                {
                                    //We have the packetData be the right size, try to parse it
                                    DebugMuxPacket newPacket = new DebugMuxPacket(packetData, totBytesConsumed, m_bytesToRead);
                                    // The packet gets only the body, at its offset in packetData;
                                    // a body that fails Parse is dropped, and framing returns to
                                    // header mode either way.
                                    if (newPacket.Parse())
                                    {
                                        // It was a valid MUX packet, so handle it 
                                        HandleRequest(newPacket);
                                    }
                                    //Now we are looking for a new header
                                    m_bytesToRead = 4;
                                    m_readingHeader = true;
                                }
                            }
                            else
                            {
                                //If we haven't read everything available, save the last bytes to leftOverData
                                leftOverData = new byte[availableBytes];
                                // The tail is copied out and counted as consumed to end the inner
                                // loop; framing state is kept, so the next read continues the same
                                // header or body.
                                Array.Copy(packetData, totBytesConsumed, leftOverData, 0, availableBytes);
                                bytesConsumed = availableBytes;
                                leftOverDataLength = availableBytes;
                            }

                            // Update available bytes counter and continue if needed
                            availableBytes -= bytesConsumed;
                            // totBytesConsumed is the offset of the next unread byte in
                            // packetData.
                            totBytesConsumed += bytesConsumed;
                        }
                        bytesConsumed = 0;
                        totBytesConsumed = 0;
                    }

                }
                catch (Exception)
                {
                    errorCount++;
                }
                // Fixed 250 ms pause between polls; Stop takes effect once it ends.
                Thread.Sleep(receiveBufferLength);
            }

        }
    }
}

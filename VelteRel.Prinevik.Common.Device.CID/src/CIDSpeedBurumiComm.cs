/*
 * Reads caller-ID digits from a serial line and reports each finished number through the delegates
 * the host assigns. OnSerialPort_DataReceived reads all waiting bytes and hands them to
 * OnDataParsing. OnDataParsing sorts each byte into one of four channel buffers by its top two
 * bits, appends decimal digits, and on a start or end marker publishes and clears that channel's
 * buffer. The buffers persist between reads, so a number split across several DataReceived events
 * is still joined. Bytes that arrive before both RecvDataEvent and CallInfoEvent are set are read
 * and dropped. Only the serial path does work; the other ICID members are empty or return fixed
 * values.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO.Ports;
using System.Diagnostics;

namespace VelteRel.Prinevik.Common.Device.CID
{
    public class CIDSpeedBurumiComm : ICID
    {
        #region [ Member ]
        private bool _autoRecord = false;
        private bool _pickupPopup = false;

        /// <summary>
        /// Passed as the first argument of every log callback, so log lines can be told apart per
        /// receiver.
        /// </summary>
        private string _receiverNumber = string.Empty;
        private CID_RecvDataDelegate _dataReceiveEvent = null;
        private CID_MessageDelegate _logReceiveEvent = null;
        private CID_CallInfoDelgate _callInfoEvent = null;

        private SerialPort _serialPort = new SerialPort();
        /// <summary>
        /// One digit buffer per channel; the contents carry over between serial reads until a
        /// marker flushes them.
        /// </summary>
        private List<StringBuilder> _channels = new List<StringBuilder>();
        /// <summary>
        /// The four tables are indexed by channel 0–3, and each channel owns a 64-value byte block
        /// (0x00–0x3F, 0x40–0x7F and so on); STX, ETX and ZERO are the start marker, end marker and
        /// digit zero inside that block.
        /// </summary>
        private byte[] STX = { 0x10, 0x50, 0x90, 0xD0 };
        private byte[] ETX = { 0x1F, 0x5F, 0x9F, 0xDF };
        private byte[] ZERO = { 0x30, 0x70, 0xB0, 0xF0 };
        private byte[] LIMIT = { 0x3F, 0x7F, 0xBF, 0xFF };
        #endregion

        #region [ Create & Destory ]
        /// <summary>
        /// Sets up 19200 baud, 8 data bits, no parity, one stop bit and no handshake, and hooks the
        /// receive and error handlers; COM1 is only a default that Open(portName) overwrites.
        /// </summary>
        public CIDSpeedBurumiComm()
        {
            // Serial Port 설정
            _serialPort.PortName = "COM1";
            _serialPort.BaudRate = 19200;
            _serialPort.DataBits = 8;
            _serialPort.Parity = Parity.None;
            _serialPort.StopBits = StopBits.One;
            _serialPort.Handshake = Handshake.None;
            _serialPort.DataReceived += new SerialDataReceivedEventHandler(OnSerialPort_DataReceived);
            _serialPort.ErrorReceived += new SerialErrorReceivedEventHandler(OnSerialPort_ErrorReceived);

            // Exactly four buffers, matching the four entries of STX, ETX, ZERO and LIMIT, because
            // OnDataParsing indexes this list with the same channel number.
            _channels.Add(new StringBuilder());
            _channels.Add(new StringBuilder());
            _channels.Add(new StringBuilder());
            _channels.Add(new StringBuilder());
        }
        #endregion

        #region [ Public Properties ]
        public bool IsOpen
        {
            get { return false; }
        }
        public bool InternetPhone
        {
            get { return false; }
        }
        public string ReciverNumber
        {
            get { return _receiverNumber; }
            set { _receiverNumber = value; }
        }
        public bool AutoRecord
        {
            get { return _autoRecord; }
            set { _autoRecord = value; }
        }
        public bool PickupPopup
        {
            get { return _pickupPopup; }
            set { _pickupPopup = value; }
        }
        public CID_RecvDataDelegate RecvDataEvent
        {
            set { _dataReceiveEvent = value; }
        }
        public CID_MessageDelegate LogEvent
        {
            set { _logReceiveEvent = value; }
        }
        public CID_CallInfoDelgate CallInfoEvent
        {
            set { _callInfoEvent = value; }
        }
        #endregion

        #region [ Public Methods ]
        /// <summary>
        /// DataReceived fires only after this opens the port, and readings are handled only once
        /// RecvDataEvent and CallInfoEvent are both set.
        /// </summary>
        public void Open(string portName)
        {
            Trace.TraceInformation("CID Open");

            // Calling Open again while the port is already open keeps the open port, whatever
            // name it is given.
            if (!_serialPort.IsOpen)
            {
                _serialPort.PortName = portName;
                _serialPort.Open();
            }
        }
        public void Close()
        {
            if (_serialPort.IsOpen)
                _serialPort.Close();
        }
        public void Open(string phoneNumber, string passwd)
        { 
        }
        public void Open(string phoneNumber, string passwd, string serverIp)
        { 
        }
        public void Open(Dictionary<string, string> parameters)
        { 
        }

        public object EtcFunction(string funcName, object param)
        {
            return null; 
        }
        public void Answer()
        { 
        }
        public void ClickToCall(string phoneNumber)
        {
        }
        public void Pickup(string number)
        { 
        }
        public void Transfer(string number)
        { 
        }
        public void Hold()
        {
        }
        public void UnHold()
        {
        }
        public void HangUp()
        {
        }
        public void StartRecord()
        {
        }
        public void StopRecord()
        {
        }
        #endregion

        #region [ Private Methods ]
        private void OnDataParsing(byte[] recvBuff, int buffSize)
        {
            // Without both delegates the whole read is discarded before the try, so even the hex
            // dump is skipped and the channel buffers stay untouched.
            if (_dataReceiveEvent == null || _callInfoEvent == null) return;

            int chNo = 0;
            try
            {
                for (int i = 0; i < buffSize; i++)
                {
                    byte recvData = recvBuff[i];

                    // STX에 맞는 메모리 버퍼 설정할때 쓰는 채널 체크 루프
                    for (chNo = 0; chNo < LIMIT.Length; chNo++)
                    {
                        // The first LIMIT at or above the byte picks the channel, which amounts to
                        // its top two bits: 0x75 ≤ 0x7F gives chNo 1, shown to callers as 채널2.
                        if (recvData <= LIMIT[chNo]) break;
                    }
                    if (chNo > 3) continue;

                    // Either marker closes the number collected so far, so digits are published at
                    // the next STX or ETX of the same channel; a marker on an empty buffer does
                    // nothing.
                    if (STX[chNo] == recvData || ETX[chNo] == recvData)
                    {
                        if (_channels[chNo].Length > 0)
                        {
                            Trace.TraceInformation("CID Call Number = " + _channels[chNo].ToString());

                            DateTime dateTime = DateTime.Now;
                            // The same timestamp goes to both callbacks: first the data callback
                            // with the 1-based channel label and true, then the call-info callback
                            // with zeros.
                            _dataReceiveEvent(dateTime, string.Format("채널{0}", (chNo + 1)), _channels[chNo].ToString(), true);
                            _callInfoEvent(dateTime, _channels[chNo].ToString(), 0, 0);

                            if (_logReceiveEvent != null)
                            {
                                _logReceiveEvent(_receiverNumber, string.Format("CID DataReceive = 채널{0}, 수신{1}", (chNo + 1), _channels[chNo].ToString()));
                            }
                            // Clearing comes after the callbacks, so a callback that throws leaves
                            // the digits in place, and the catch below logs it while the rest of
                            // this read is skipped.
                            _channels[chNo].Remove(0, _channels[chNo].Length);
                        }
                    }
                    else
                    {
                        // The offset from the channel's zero byte is the digit: 0x75 − 0x70 = 5
                        // appends "5", while 0x7B gives 11, which is above 9 and appends '?'.
                        int num = recvData - ZERO[chNo];
                        if (num > 9)
                            _channels[chNo].Append('?');
                        else
                            _channels[chNo].Append(num);
                    }
                }
            }   // end try
            catch (Exception ex)
            {
                if (_logReceiveEvent != null)
                {
                    _logReceiveEvent(_receiverNumber, ex.Message);
                }
            }
            finally
            {
                if (_logReceiveEvent != null)
                {
                    // The finally dumps every byte of recvBuff in hex, even after an exception, so
                    // the raw input can be compared with the parsed numbers.
                    StringBuilder strb = new StringBuilder("CID DataReceive(Hexcode) = ");
                    foreach (byte b in recvBuff)
                    {
                        strb.AppendFormat("0x{0:x2} ", b);
                    }
                    _logReceiveEvent(_receiverNumber, strb.ToString());
                }
            }
        }
        #endregion


        #region [ Event Handler ]

        /// <summary>
        /// SerialPort raises this event on a worker thread, so all the callbacks run there too;
        /// each event drains only what is waiting at that moment.
        /// </summary>
        private void OnSerialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            // 읽을 수 있는 데이터 개수를 받아온다.
            int recvBuffSize = _serialPort.BytesToRead;
            if (recvBuffSize > 0)
            {
                try
                {
                    byte[] recvBuff = new byte[recvBuffSize];
                    // Read may return fewer bytes than requested, so readBytes, not the array
                    // length, bounds the parse.
                    int readBytes = _serialPort.Read(recvBuff, 0, recvBuffSize);

                    // 데이터를 분석한다.
                    OnDataParsing(recvBuff, readBytes);
                }
                catch (Exception ex)
                {
                    // A failed read or parse is only logged, and the event ends.
                    if (_logReceiveEvent != null)
                    {
                        _logReceiveEvent(_receiverNumber, ex.Message);
                    }
                }
            }
        }

        private void OnSerialPort_ErrorReceived(object sender, SerialErrorReceivedEventArgs e)
        {
            if (_logReceiveEvent == null) return;

            string error = string.Empty;
            // Each listed SerialError maps to a fixed Korean description; any other type is logged
            // as an empty string.
            switch (e.EventType)
            {
                case SerialError.Frame: error = "하드웨어에서 프레이밍 오류를 발견했습니다."; break;
                case SerialError.Overrun: error = "문자 버퍼 오버런이 발생했습니다. 다음 문자가 손실됩니다."; break;
                case SerialError.RXOver: error = "입력 버퍼 오버플로가 발생했습니다. 입력버퍼에 공간이 없거나 파일끝(EOF) 문자 다음에 문자를 받았습니다."; break;
                case SerialError.RXParity: error = "하드웨어에서 패리티 오류를 발견했습니다."; break;
                case SerialError.TXFull: error = "응용 프로그램에서 문자를 전송하려고 했지만 출력 버퍼가 꽉 찼습니다."; break;
            }
            _logReceiveEvent(_receiverNumber, error);
        }
        #endregion
    }
}

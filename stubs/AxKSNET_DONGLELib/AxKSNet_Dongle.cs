// Stand-in for KSNET's terminal and sign-pad ActiveX control (AxKSNET_DONGLELib.AxKSNet_Dongle),
// a device and a card-approval service that can't be had here. It is a plain Control with an
// OcxState property, since an AxHost cannot make a handle under Mono. The terminal answers as the
// approval service would: a card or cash request for an amount above zero is approved with a fresh
// number and the issuer's name, and a cancel is refused unless it names a number it issued. The
// printer writes the slip to standard output. The device's outside world is a set of public static
// calls that the example and the tests make: Attach (a terminal plugged into a port),
// SignPadAttached, and PadInput (what the customer signs or keys on the pad).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace AxKSNET_DONGLELib
{
    public class _DKSNet_DongleEvents_OnRecvSignDataEvent
    {
        public string data;
        public _DKSNet_DongleEvents_OnRecvSignDataEvent(string data) { this.data = data; }
    }

    public class _DKSNet_DongleEvents_OnRecvPinDataEvent
    {
        public string data;
        public _DKSNet_DongleEvents_OnRecvPinDataEvent(string data) { this.data = data; }
    }

    public delegate void _DKSNet_DongleEvents_OnRecvSignDataEventHandler(object sender, _DKSNet_DongleEvents_OnRecvSignDataEvent e);
    public delegate void _DKSNet_DongleEvents_OnRecvPinDataEventHandler(object sender, _DKSNet_DongleEvents_OnRecvPinDataEvent e);

    public class AxKSNet_Dongle : Control, ISupportInitialize
    {
        private static readonly HashSet<string> _attachedPorts = new HashSet<string>();
        private static readonly HashSet<string> _issued = new HashSet<string>();
        private static readonly Random _random = new Random();
        private static AxKSNet_Dongle _padOwner;
        private static string _signature;
        private static bool _pinMode;
        private static int _pinMaxLength;

        /// <summary>Whether a sign pad answers requests.</summary>
        public static bool SignPadAttached = true;

        private string _port;

        public event _DKSNet_DongleEvents_OnRecvSignDataEventHandler OnRecvSignData;
        public event _DKSNet_DongleEvents_OnRecvPinDataEventHandler OnRecvPinData;

        public AxHost.State OcxState { get; set; }
        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>A terminal is plugged into the port.</summary>
        public static void Attach(string comPort)
        {
            lock (_attachedPorts) _attachedPorts.Add(comPort);
        }

        /// <summary>The customer signs, or keys a PIN, on the pad that was last asked; the pad takes no more keys than it was asked for.</summary>
        public static void PadInput(string data)
        {
            if (_padOwner == null) return;
            if (_pinMode)
                _padOwner.OnRecvPinData?.Invoke(_padOwner, new _DKSNet_DongleEvents_OnRecvPinDataEvent(data.Substring(0, Math.Min(data.Length, _pinMaxLength))));
            else
                _signature = data;
        }

        #region 단말기
        /// <summary>Opens the terminal's port: 0, or -1 when no terminal is attached there.</summary>
        public int PortOpen(string comPort, int baudRate)
        {
            lock (_attachedPorts)
            {
                if (baudRate <= 0 || comPort == null || !_attachedPorts.Contains(comPort)) return -1;
            }
            _port = comPort;
            return 0;
        }

        public void ClosePort()
        {
            _port = null;
        }

        public string ApprovalNo { get; private set; } = "";
        public string IssuerName { get; private set; } = "";
        public string ResponseMessage { get; private set; } = "";

        /// <summary>
        /// Sends a request (CARD, CARD_CANCEL, CASH or CASH_CANCEL) through the terminal to the
        /// approval server: 0 when approved, -1 when refused, with ResponseMessage saying why.
        /// </summary>
        public int RequestApproval(string serverIp, int serverPort, string tranType, decimal amount, int installment, string orgApprovalNo, string orgDate)
        {
            ApprovalNo = IssuerName = "";
            if (_port == null)
            {
                ResponseMessage = "단말기가 연결되지 않았습니다.";
                return -1;
            }
            if (string.IsNullOrEmpty(serverIp) || serverPort <= 0)
            {
                ResponseMessage = "승인 서버가 설정되지 않았습니다.";
                return -1;
            }
            if (amount <= 0)
            {
                ResponseMessage = "결제금액 오류";
                return -1;
            }
            bool cancel = tranType.EndsWith("_CANCEL");
            lock (_issued)
            {
                if (cancel && !_issued.Remove(orgApprovalNo ?? ""))
                {
                    ResponseMessage = "원거래 없음 (" + orgApprovalNo + ")";
                    return -1;
                }
                do ApprovalNo = _random.Next(10000000, 99999999).ToString();
                while (!_issued.Add(ApprovalNo));
            }
            IssuerName = tranType.StartsWith("CARD") ? "KSNET테스트카드" : "국세청";
            ResponseMessage = "정상승인";
            return 0;
        }
        #endregion

        #region 서명패드
        public void SetImageSize(short size) { }
        public void SetMinSignPixel(short pixel) { }

        /// <summary>Resets the pad.</summary>
        public int SignComReqA0()
        {
            _signature = null;
            return SignPadAttached ? 0 : -1;
        }

        /// <summary>Asks the pad for a signature, showing four lines of text.</summary>
        public int SignComReqA1(string msg1, string msg2, string msg3, string msg4)
        {
            if (!SignPadAttached) return -1;
            _padOwner = this;
            _pinMode = false;
            _signature = null;
            return 0;
        }

        /// <summary>Reads the signature: raises OnRecvSignData, or answers -1 when nothing was signed.</summary>
        public int SignComReqA2()
        {
            if (!SignPadAttached || _signature == null) return -1;
            string data = _signature;
            _signature = null;
            OnRecvSignData?.Invoke(this, new _DKSNet_DongleEvents_OnRecvSignDataEvent(data));
            return 0;
        }

        /// <summary>Asks the pad for a PIN; it arrives through OnRecvPinData.</summary>
        public int PinComReqA3(string msg1, string msg2, string msg3, string msg4, short maxLength, short minSignPixel, short pinMode)
        {
            if (!SignPadAttached) return -1;
            _padOwner = this;
            _pinMode = true;
            _pinMaxLength = maxLength;
            return 0;
        }
        #endregion

        #region 프린터
        public void InitPrint()
        {
            Console.WriteLine("----- receipt -----");
        }

        /// <summary>Prints a line; a size other than 1 is marked before it.</summary>
        public void PrintString(string line, int size)
        {
            Console.WriteLine(size == 1 ? line : "[x" + size + "] " + line);
        }

        public void LineFeed(int count)
        {
            for (int i = 0; i < count; i++) Console.WriteLine();
        }

        public void CutPaper()
        {
            Console.WriteLine("----- cut -----");
        }
        #endregion
    }
}

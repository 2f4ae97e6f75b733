/*
 * Implements IPay for a payment terminal reached through SMTCommon calls that all use one fixed
 * peer name. PayCatSettings opens the connection and sets the flag that Close checks before it
 * disconnects. Each card or cash-receipt request or cancellation goes through one shared
 * FrmRequestApproval dialog: the method sets the dialog's message, request type and peer name,
 * shows it modally, then reads ResponseMsg back from it. PrintReceipt turns text into a hex
 * command string and sends it raw to the terminal through SMTByPass.
 */
using System;
using System.IO;
using Torbebex.Prinevik.Pay;
using System.Text;

namespace VelteRel.Prinevik.Pay {
    public class Smartro : IPay {
        private SerialInfo _settingsSignPad = new SerialInfo();
        private SerialInfo _settingsPayCat = new SerialInfo();
        private bool _bConnected;
        /// <summary>
        /// Public and starting true; no code in this class assigns it, so IsConnectedSignPad and
        /// SignPadSettings report whatever it was last set to from outside.
        /// </summary>
        public bool _bConnectedSignPad = true;
        private CATType _catType;
        /// <summary>
        /// Stays IntPtr.Zero and is passed unchanged to SMTConnect.
        /// </summary>
        private IntPtr m_nHwnd = IntPtr.Zero;

        private string _peerName = "TEST";
        /// <summary>
        /// A single dialog instance serves every request, so its properties carry over between
        /// calls; each request method therefore sets Type and PeerName again before ShowDialog.
        /// </summary>
        private FrmRequestApproval _frmRequestApproval = new FrmRequestApproval();

        /// <summary>
        /// Both baud rates default to 38400; PayCatSettings overwrites the pay-cat values with the
        /// caller's settings.
        /// </summary>
        public Smartro(){
            _settingsSignPad.baud_rate = 38400;
            _settingsPayCat.baud_rate = 38400;
        }

        public bool IsConnected() {
            return _bConnected;
        }

        public bool IsConnectedSignPad(){
            return _bConnectedSignPad;
        }


        public PayResponseMsg CancelCashReceipt(PayRequestMsg msg)	{
            _frmRequestApproval.RequestMsg = msg;
            _frmRequestApproval.Type = RequestType.Cancel_CashReceipt;
            _frmRequestApproval.PeerName = _peerName;
            _frmRequestApproval.ShowDialog();

            return _frmRequestApproval.ResponseMsg;

        }

        public PayResponseMsg CancelPayForCard(PayRequestMsg msg) {
            _frmRequestApproval.RequestMsg = msg;
            _frmRequestApproval.Type = RequestType.CancelPay;
            _frmRequestApproval.PeerName = _peerName;
            _frmRequestApproval.ShowDialog();

            return _frmRequestApproval.ResponseMsg;
        }

        /// <summary>
        /// SMTDisconnect is called only after a successful connect, and the flag is cleared either
        /// way.
        /// </summary>
        public void Close() {
            if(_bConnected) {
                SMTCommon.SMTDisconnect(_peerName);
            }
            CloseSignPad();
            _bConnected = false;
        }

        public void CloseSignPad(){
        }

        public bool PayCatSettings() {
            return true;
        }

        public bool PayCatSettings(SerialInfo settings, CATType type) {
            _settingsPayCat.com_port = settings.com_port;
            _settingsPayCat.baud_rate = settings.baud_rate;
            _catType = type;
            int nRtn = 0;
            //사용 포트번호(COM1, 연결속도)
            string addr = settings.com_port.Replace("COM", string.Empty) + "," + settings.baud_rate;
            int nCommType = 1;
            nRtn = SMTCommon.SMTConnect(_peerName, nCommType, addr, m_nHwnd); 
            // Only a positive result counts as connected; zero or negative shows the warning box
            // and returns false without touching _bConnected.
            if(nRtn > 0) {
                _bConnected = true;
            }		
            else {
                System.Windows.Forms.MessageBox.Show("결제 단말기가 연결되지 않았습니다.  \r\n연결상태를 확인하시길 바랍니다.  ", "결제오류", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
				return false;
            }
			
			return _bConnected;
        }

        public void PayServerSetting(string server_ip, int server_port) {
        }

        public Boolean PrintReceipt(string content) {
            String hexData = "1B401D2100";
            // Encodes one line with the system default code page as two uppercase hex digits per
            // byte, then a line feed; "AB" becomes "41420A".
            Func<String, String> hexEncode = (String s) => {
                int i = 0;
                Byte[] bytes = Encoding.Default.GetBytes(s);
                String ret = String.Empty;
                for (i = 0;i < bytes.Length; i++) {
                    ret = ret + string.Format("{0:X2}", bytes[i]);
                }
                return ret + "0A"; // the printer needs an explicit line feed per line
            };

            // 8192-character buffer passed to SMTByPass for its reply.
            StringBuilder sb = new StringBuilder(new string('\0', 8192));
            StringReader reader = new StringReader(content);
            string s = reader.ReadLine();
            while (s != null)
            {
                hexData = hexData + hexEncode(s);
                s = reader.ReadLine();
            }
            hexData = hexData + "0A0A0A0A0A0A0A0A";
            hexData = hexData + "1D56010D";
            // The length passed is the count of hex characters, twice the number of bytes they
            // encode.
            int ret = SMTCommon.SMTByPass(_peerName, 0x00, hexData, hexData.Length, 0x01, sb);

            // False when the terminal did not take the commands, e.g. when it is not connected.
            return ret >= 0;
        }

        /// <summary>
        /// Runs the card payment and then the cash receipt through the same dialog, with
        /// IsRequestBoth set for both and cleared only after the second one closes.
        /// </summary>
        public PayResponseMsg[] RequestCardCash(PayRequestMsg msg) {
            PayResponseMsg[] response = new PayResponseMsg[2];
            
            _frmRequestApproval.RequestMsg = msg;
            _frmRequestApproval.IsRequestBoth = true;
            _frmRequestApproval.Type = RequestType.Request_CardPay;
            _frmRequestApproval.PeerName = _peerName;
            _frmRequestApproval.ShowDialog();
            response[0] = _frmRequestApproval.ResponseMsg;
                
            _frmRequestApproval.Type = RequestType.Request_CashReceipt;
            _frmRequestApproval.PeerName = _peerName;
            _frmRequestApproval.ShowDialog();
            _frmRequestApproval.IsRequestBoth = false;
            response[1] = _frmRequestApproval.ResponseMsg;

            // Both dialogs must have left a ResponseMsg; the card response then carries the cash
            // receipt's paper text.
            response[0].ReceiptPaper = response[1].ReceiptPaper;


            return response;
        }


        public PayResponseMsg RequestCashReceipt(PayRequestMsg msg) {
            _frmRequestApproval.RequestMsg = msg;
            _frmRequestApproval.Type = RequestType.Request_CashReceipt;
            _frmRequestApproval.PeerName = _peerName;
            _frmRequestApproval.ShowDialog();

            return _frmRequestApproval.ResponseMsg;
        }

        public PayResponseMsg RequestPayForCard(PayRequestMsg msg) {
            _frmRequestApproval.RequestMsg = msg;
            _frmRequestApproval.Type = RequestType.Request_CardPay;
            _frmRequestApproval.PeerName = _peerName;
            _frmRequestApproval.ShowDialog();

            return _frmRequestApproval.ResponseMsg;
        }


        public void SetPayCatType(CATType type) {
            _catType = type;
        }

        public bool SignPadSettings(SerialInfo settings) {
            return _bConnectedSignPad;  
        }
    }
}

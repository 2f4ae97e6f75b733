/*
 * Implements IPay on a KSNET dongle by handing card, cash receipt and cancel requests to one
 * shared FrmRequestApproval dialog and reading its ResponseMsg after ShowDialog returns. Sign pad
 * and PIN input go through one shared FrmInputSign, and receipts are printed on the dongle control
 * that PayCatSettings obtains from the approval form. Connection state lives in _bConnected and
 * _bConnectedSignPad; the settings methods set them, and Close and CloseSignPad close a port only
 * while its flag is set and then clear it. Because both forms are reused, each request overwrites
 * what the previous one left on them.
 */
using System;
using System.Windows.Forms;
using Torbebex.Prinevik.Common.WinForms;
using Torbebex.Prinevik.Pay;

namespace Torbebex.Prinevik.Pay
{
    public class KSNET : IPay
    {
        /// <summary>
        /// Chooses the receipt layout in PrintReceipt; set by SetPayCatType or the two-argument
        /// PayCatSettings.
        /// </summary>
        CATType _catType;
        bool _bConnected = false;
        public bool _bConnectedSignPad = false;

        public bool IsConnected()
        {
            return _bConnected;
        }

        public bool IsConnectedSignPad()
        {
            return _bConnectedSignPad;
        }
        
        /// <summary>
        /// One form instance serves every sign pad and PIN request, so SignComReq must reset its
        /// state before each ShowDialog.
        /// </summary>
        FrmInputSign _frmInputSign = new FrmInputSign();


        SerialInfo _settingsSignPad;
        SerialInfo _settingsPayCat;

        /// <summary>
        /// Shared by all payment requests; the constructor gives it a back reference to this
        /// object.
        /// </summary>
        FrmRequestApproval _frmRequestApproval = new FrmRequestApproval();
        /// <summary>
        /// Replaced by whatever FrmRequestApproval.PayCatSettings returns, where null means the
        /// payment terminal did not connect.
        /// </summary>
        AxKSNET_DONGLELib.AxKSNet_Dongle _axKSNetDONGLE = new AxKSNET_DONGLELib.AxKSNet_Dongle();

        public KSNET()
        {
            // Both serial settings default to 38400 baud until a settings method overwrites them.
            _settingsSignPad.baud_rate = 38400;
            _settingsPayCat.baud_rate = 38400;

            _frmRequestApproval._ksnet = this;
        }

        /// <summary>
        /// Blocks until the approval dialog closes, then returns the response it left behind.
        /// </summary>
        public PayResponseMsg RequestPayForCard(PayRequestMsg msg)
        {
            _frmRequestApproval.RequestMsg = msg;
            _frmRequestApproval.Type = RequestType.CREDIT_CARD;
            _frmRequestApproval.ShowDialog();
            return _frmRequestApproval.ResponseMsg;
        }

        public PayResponseMsg RequestCashReceipt(PayRequestMsg msg)
        {
            _frmRequestApproval.RequestMsg = msg;
            _frmRequestApproval.Type = RequestType.CASH_RECEIPT;
            _frmRequestApproval.ShowDialog();
            return _frmRequestApproval.ResponseMsg;
        }

        /// <summary>
        /// Runs the dialog twice, card first and then cash receipt, with IsRequestBoth set for the
        /// first run and cleared after the second.
        /// </summary>
        public PayResponseMsg[] RequestCardCash(PayRequestMsg msg)
        {
            PayResponseMsg[] responses = new PayResponseMsg[2];
            _frmRequestApproval.RequestMsg = msg;
            _frmRequestApproval.IsRequestBoth = true;
            _frmRequestApproval.Type = RequestType.CREDIT_CARD;
            _frmRequestApproval.ShowDialog();
            responses[0] = _frmRequestApproval.ResponseMsg;

            _frmRequestApproval.Type = RequestType.CASH_RECEIPT;
            _frmRequestApproval.ShowDialog();
            _frmRequestApproval.IsRequestBoth = false;
            responses[1] = _frmRequestApproval.ResponseMsg;
            // The card response is given the cash receipt's ReceiptPaper, so both entries carry
            // the paper from the second run.
            responses[0].ReceiptPaper = responses[1].ReceiptPaper;
            return responses;
        }

        public PayResponseMsg CancelPayForCard(PayRequestMsg msg)
        {
            _frmRequestApproval.RequestMsg = msg;
            _frmRequestApproval.Type = RequestType.CANCEL_CREDIT_CARD;
            _frmRequestApproval.ShowDialog();
            return _frmRequestApproval.ResponseMsg;
        }

        public PayResponseMsg CancelCashReceipt(PayRequestMsg msg)
        {
            _frmRequestApproval.RequestMsg = msg;
            _frmRequestApproval.Type = RequestType.CANCEL_CASR_RECEIPT;
            _frmRequestApproval.ShowDialog();
            return _frmRequestApproval.ResponseMsg;
        }

        public bool SignPadSettings(SerialInfo settings)
        {
            _settingsSignPad.com_port = settings.com_port;
            _settingsSignPad.baud_rate = settings.baud_rate;
            // As shown, FrmInputSign.SignPadSettings returns true, so this path always ends with
            // the pad marked connected.
            if (!_frmInputSign.SignPadSettings(settings))
            {
                System.Windows.Forms.MessageBox.Show("서명패드가 연결되지 않았습니다.  \r\n연결상태를 확인하시길 바랍니다.  ", "전자서명오류", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                _bConnectedSignPad = false;
                return _bConnectedSignPad;
            }

            _bConnectedSignPad = true;
            return _bConnectedSignPad;
        }

        public string ShowSignPadDialog(InputType inputType, string[] msg)
        {
            // A pad not yet marked connected is set up again from the stored settings before the
            // request.
            if (_bConnectedSignPad == false)
                SignPadSettings(_settingsSignPad);

            // SignComReq must succeed before the dialog opens; on failure a message matching the
            // input type is shown instead.
            if (_bConnectedSignPad && _frmInputSign.SignComReq(inputType, msg))
            {
                if (_frmInputSign.ShowDialog() == DialogResult.OK)
                {
                    return _frmInputSign.SignData;
                }
            }
            else
            {
                if (inputType == InputType.SIGNPAD)
                {
                    System.Windows.Forms.MessageBox.Show("전자패드 입력 요청에 실패 하였습니다.  ", "전자서명오류", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("키패드 입력 요청에 실패 하였습니다.  ", "전자서명오류", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return string.Empty;
            }

            // Reached when the dialog closes without OK, so cancel and failure both return an
            // empty string.
            return string.Empty;
        }

        public bool PayCatSettings()
        {
            // Reuses the stored port and baud rate; a null control means no terminal answered.
            _axKSNetDONGLE = _frmRequestApproval.PayCatSettings(_settingsPayCat);
            if (_axKSNetDONGLE == null)
            {
                System.Windows.Forms.MessageBox.Show("결제 단말기가 연결되지 않았습니다.  \r\n연결상태를 확인하시길 바랍니다.  ", "결제오류", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                _bConnected = false;
                return false;
            }

            _bConnected = true;
            return _bConnected;
        }

        /// <summary>
        /// Stores the new port, baud rate and terminal type first, so the parameterless overload
        /// can reconnect with them later.
        /// </summary>
        public bool PayCatSettings(SerialInfo settings, CATType type)
        {
            _settingsPayCat.com_port = settings.com_port;
            _settingsPayCat.baud_rate = settings.baud_rate;
            _catType = type;

            _axKSNetDONGLE = _frmRequestApproval.PayCatSettings(_settingsPayCat);
            if (_axKSNetDONGLE == null)
            {
                System.Windows.Forms.MessageBox.Show("결제 단말기가 연결되지 않았습니다.  \r\n연결상태를 확인하시길 바랍니다.  ", "결제오류", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                _bConnected = false;
                return false;
            }

            _bConnected = true;
            return _bConnected;
        }

        /// <summary>
        /// Only forwarded to the approval form, which uses the address for its own requests.
        /// </summary>
        public void PayServerSetting(string server_ip, int server_port)
        {
            _frmRequestApproval.SetServerInfo(server_ip, server_port);

        }

        /// <summary>
        /// 신용결제 단말기를 설정합니다.
        /// </summary>
        /// <param name="type">단말기 종류</param>
        public void SetPayCatType(CATType type)
        {
            _catType = type;
        }

        /// <summary>
        /// 전표/영수증을 출력합니다.
        /// </summary>
        /// <param name="content">출력문</param>
        public bool PrintReceipt(string content)
        {
            // Returns false without printing when no dongle control is held.
            if (_axKSNetDONGLE != null)
            {
                _axKSNetDONGLE.InitPrint();

                System.IO.StringReader rd = new System.IO.StringReader(content);
                string line = rd.ReadLine();

                if (_catType == CATType.SMARTRO)
                {
                    while (line != null)
                    {
                        // IndexOf greater than zero means the total text counts only when it is
                        // not at the very start of the line; such lines get 9 instead of 1.
                        if (line.IndexOf("합    계") > 0)
                            _axKSNetDONGLE.PrintString(line, 9);
                        else
                            _axKSNetDONGLE.PrintString(line, 1);
                        line = rd.ReadLine();
                    }
                }
                else
                {
                    // Set once a line containing the product-name text has been printed, and
                    // cleared again by the total line.
                    bool bLarge = false;
                    while (line != null)
                    {
                        int index = 0;

                        // Lines over three characters that start with a space, '-' or '=' are
                        // printed without their first three characters.
                        if (line.Length > 3)
                        {
                            if (line.Substring(0, 1) == " " || line.Substring(0, 1) == "-" || line.Substring(0, 1) == "=") index = 3;
                        }

                        if (index == 0 && line.Length > 3)
                        {
                            // While bLarge is set, other lines lose the three characters just
                            // before their last 25; a 40-character line keeps its first 12 and
                            // last 25 characters, giving 37.
                            if (bLarge && line.Length >= 28)
                                line = line.Substring(0, line.Length - 28) + line.Substring(line.Length - 25, 25);
                        }

                        // The total line is checked after trimming, so its position is tested in
                        // the trimmed text.
                        if (line.IndexOf("합    계") > 0)
                        {
                            _axKSNetDONGLE.PrintString(line.Substring(index), 9);
                            bLarge = false;
                        }
                        else
                            _axKSNetDONGLE.PrintString(line.Substring(index), 1);

                        // The flag is set after printing, so it only affects the lines that
                        // follow.
                        if (line.IndexOf("상품명") > 0) bLarge = true;
                        line = rd.ReadLine();
                    }

                }

                rd.Close();

                // Every printed receipt ends with two line feeds and a paper cut.
                _axKSNetDONGLE.LineFeed(2);
                _axKSNetDONGLE.CutPaper();
                return true;
            }
            return false;
        }

        /// <summary>
        /// 신용결제 단말기 및 서명패드 포트를 닫습니다.
        /// </summary>
        public void Close()
        {
            // The payment port is closed only while marked connected, but the sign pad is always
            // passed to CloseSignPad.
            if (_bConnected)
                _axKSNetDONGLE.ClosePort();
            CloseSignPad();
            _bConnected = false;
        }

        /// <summary>
        /// 서명패드 포트를 닫습니다.
        /// </summary>
        public void CloseSignPad()
        {
            // The form's port is closed only while the pad is marked connected; the flag is
            // cleared either way.
            if (_bConnectedSignPad)
                _frmInputSign.CloseSignPad();
            _bConnectedSignPad = false;
        }
    }
}

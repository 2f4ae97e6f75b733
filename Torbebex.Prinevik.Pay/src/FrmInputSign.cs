/*
 * Collects either a handwritten signature or a keypad PIN from the dongle control and hands it
 * back through SignData. A caller first calls SignComReq, which records the input type and sends
 * the request to the device, and then shows the form; OnLoad reads the recorded type to hide the
 * unused controls and resize the dialog. The device answers through the OnRecvSignData and
 * OnRecvPinData events, which store the data in _signData. A signature closes the dialog at once,
 * while a PIN stays in the text box until OK is pressed.
 */
using Torbebex.Prinevik.Common.WinForms;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Torbebex.Prinevik.Pay
{
    public partial class FrmInputSign : Form
    {
        /// <summary>
        /// Holds the last received signature or PIN data; SignComReq clears it to empty at the
        /// start of each request.
        /// </summary>
        public string SignData
        {
            get { return _signData; }
        }

        /// <summary>
        /// Set by SignComReq and read by OnLoad and btnOK_Click, so SignComReq must run before the
        /// form is shown.
        /// </summary>
        InputType _inputType;
        /// <summary>
        /// Kept from the last SignComReq call so the request buttons can resend the same four
        /// display lines.
        /// </summary>
        string[] _msgs = new string[] { "", "", "", "" };
        string _signData = string.Empty;

        public FrmInputSign()
        {
            InitializeComponent();

            // Device options are applied once per form instance, before any request is sent.
            axKSNet_Dongle.SetImageSize(3);
            axKSNet_Dongle.SetMinSignPixel(15);
        }

        protected override void OnLoad(EventArgs e)
        {
            // The request was already sent by SignComReq, so the matching request button starts
            // disabled until btnReset_Click re-enables it.
            if (_inputType == InputType.SIGNPAD)
            {
                axKSNet_Dongle.Visible = true;
                btnSignRequest.Visible = true;
                btnPinRequest.Visible = false;
                txtPinCode.Visible = false;

                // Moves the button row up to y 190, the row the hidden PIN controls occupy in the
                // designer layout, and shrinks the form to match.
                btnReset.Location = new Point(btnReset.Location.X, 190);
                btnSignRequest.Location = new Point(btnSignRequest.Location.X, 190);
                btnOK.Location = new Point(btnOK.Location.X, 190);
                this.Height = 259;

                this.btnSignRequest.Enabled = false;
            }
            else
            {
                btnPinRequest.Visible = true;
                txtPinCode.Visible = true;
                axKSNet_Dongle.Visible = false;
                btnSignRequest.Visible = false;

                // PIN mode hides the dongle control, so the PIN row moves to the top and the
                // buttons sit just below it at y 47.
                btnPinRequest.Location = new Point(btnPinRequest.Location.X, 12);
                txtPinCode.Location = new Point(txtPinCode.Location.X, 12);
                btnReset.Location = new Point(btnReset.Location.X, 47);
                btnOK.Location = new Point(btnOK.Location.X, 47);
                this.Height = 115;

                this.btnPinRequest.Enabled = false;

                txtPinCode.Focus();
            }

            base.OnLoad(e);
        }

        private void btnSignRequest_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            btnSignRequest.Enabled = false;

            // On success the wait cursor stays; the receive event handlers set it back to the
            // default.
            if (SignComReq(InputType.SIGNPAD, _msgs) == false)
            {
                this.Cursor = Cursors.Default;
                return;
            }
        }

        private void btnPinRequest_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            txtPinCode.Text = "";
            txtPinCode.Focus();
            btnPinRequest.Enabled = false;

            if (SignComReq(InputType.KEYPAD, _msgs) == false)
            {
                this.Cursor = Cursors.Default;
                return;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;

            if (_inputType == InputType.SIGNPAD)
            {
                // A negative return from the control counts as failure, and the pad is then reset
                // so the request button can be used again. On success the dialog stays open until
                // a handler sets DialogResult.
                if (axKSNet_Dongle.SignComReqA2() < 0)
                {
                    System.Windows.Forms.MessageBox.Show("싸인패드 데이터 확인에 실패 하였습니다.  ", "전자서명오류", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    btnReset_Click(btnReset, null);
                    this.Cursor = Cursors.Default;
                    return;
                }
            }
            else
            {
                // The PIN was already stored by OnRecvPinData, so OK only closes the port and ends
                // the dialog.
                axKSNet_Dongle.ClosePort();
                DialogResult = System.Windows.Forms.DialogResult.OK;
            }
        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            if (axKSNet_Dongle.SignComReqA0() < 0)
            {
                System.Windows.Forms.MessageBox.Show("싸인패드 초기화에 실패 하였습니다.  ", "전자서명오류", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            // Runs even when the reset fails, so the user can always retry the request.
            btnSignRequest.Enabled = true;
            btnPinRequest.Enabled = true;
        }

        /// <summary>
        /// Returns true for any settings, which KSNET.SignPadSettings takes as a connected pad.
        /// </summary>
        public bool SignPadSettings(SerialInfo settings)
        {
            return true;
        }

        public bool SignComReq(InputType inputType, string[] msgs)
        {
            _inputType = inputType;
            _msgs = msgs;
            _signData = string.Empty;
            txtPinCode.Text = string.Empty;

            // Missing entries become empty strings, so a shorter array still fills all four
            // display lines; a two-element array, for example, sends its two strings followed by
            // two empty ones.
            string msg1 = (_msgs.Length > 0) ? msgs[0] : string.Empty;
            string msg2 = (_msgs.Length > 1) ? msgs[1] : string.Empty;
            string msg3 = (_msgs.Length > 2) ? msgs[2] : string.Empty;
            string msg4 = (_msgs.Length > 3) ? msgs[3] : string.Empty;

            if (_inputType == InputType.SIGNPAD)
            {
                if (axKSNet_Dongle.SignComReqA1(msg1, msg2, msg3, msg4) < 0)
                {
                    return false;
                }
            }
            else
            {
                short nMaxINLen = 13;
                short nMinSignPixel = 15;
                short PINMode = 1;
                // A negative result means the keypad request failed, and false is returned so the
                // caller can show its error.
                if (axKSNet_Dongle.PinComReqA3(msg1, msg2, msg3, msg4, nMaxINLen, nMinSignPixel, PINMode) < 0)
                {
                    return false;
                }
            }
            return true;
        }

        public void CloseSignPad()
        {
            axKSNet_Dongle.ClosePort();
        }

        /// <summary>
        /// A signature ends the dialog straight away: the pad is reset, the port closed and
        /// DialogResult set to OK.
        /// </summary>
        private void axKSNet_Dongle_OnRecvSignData(object sender, AxKSNET_DONGLELib._DKSNet_DongleEvents_OnRecvSignDataEvent e)
        {
            this.Cursor = Cursors.Default;
            _signData = e.data;
            btnReset_Click(btnReset, null);
            axKSNet_Dongle.ClosePort();
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        private void axKSNet_Dongle_OnRecvPinData(object sender, AxKSNET_DONGLELib._DKSNet_DongleEvents_OnRecvPinDataEvent e)
        {
            this.Cursor = Cursors.Default;
            _signData = e.data;
            txtPinCode.Text = _signData;
            // Unlike the signature path, the port stays open and the dialog waits for the user to
            // press OK.
            btnReset_Click(btnReset, null);
        }
    }
}

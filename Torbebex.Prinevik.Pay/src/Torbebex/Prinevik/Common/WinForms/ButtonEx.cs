using System;
using System.Windows.Forms;

namespace Torbebex.Prinevik.Common.WinForms
{
    /// <summary>
    /// 버튼: the Smart controls' SmartButton with a caption and, as a Button has, a DialogResult
    /// that closes its form when clicked.
    /// </summary>
    public class ButtonEx : VelteRel.Prinevik.Common.WinForms.Smart.SmartButton, IButtonControl
    {
        /// <summary>
        /// 버튼 문구
        /// </summary>
        public string ButtonText
        {
            get { return Text; }
            set { Text = value; }
        }

        public DialogResult DialogResult { get; set; } = DialogResult.None;

        public void NotifyDefault(bool value)
        {
        }

        public void PerformClick()
        {
            if (Enabled)
                OnClick(EventArgs.Empty);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            Form form = FindForm();
            if (form != null && DialogResult != DialogResult.None)
                form.DialogResult = DialogResult;
        }
    }
}

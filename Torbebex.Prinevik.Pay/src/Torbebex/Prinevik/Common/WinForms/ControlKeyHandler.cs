using System.Collections.Generic;
using System.Windows.Forms;

namespace Torbebex.Prinevik.Common.WinForms
{
    /// <summary>
    /// 입력 컨트롤 묶음: Enter 를 누르면 다음 컨트롤로 이동하고, ResetControl 로 모두 비움
    /// </summary>
    public class ControlKeyHandler
    {
        private readonly List<Control> _controls = new List<Control>();

        public void AddControl(Control control)
        {
            _controls.Add(control);
            // Adding the same control twice subscribes twice, and IndexOf then always finds its
            // first position.
            control.KeyDown += Control_KeyDown;
        }

        public void ResetControl()
        {
            // Clears every control, including hidden or disabled ones.
            foreach (Control control in _controls)
                control.Text = string.Empty;
        }

        private void Control_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Enter) return;

            int index = _controls.IndexOf((Control)sender);
            // From the last usable control, Enter moves nowhere and the key press is not
            // suppressed.
            for (int i = index + 1; i < _controls.Count; i++)
            {
                if (_controls[i].Visible && _controls[i].Enabled)
                {
                    _controls[i].Focus();
                    e.SuppressKeyPress = true;
                    return;
                }
            }
        }
    }
}

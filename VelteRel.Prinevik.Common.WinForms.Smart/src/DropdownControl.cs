using System.Windows.Forms;

namespace VelteRel.Prinevik.Common.WinForms.Smart
{
    /// <summary>
    /// 주어진 컨트롤을 담아 띄우는 드롭다운
    /// </summary>
    public class DropdownControl : ToolStripDropDown
    {
        public DropdownControl(Control content)
        {
            ToolStripControlHost host = new ToolStripControlHost(content);
            host.Padding = Padding.Empty;
            host.Margin = Padding.Empty;
            // With auto-sizing off and no padding or margin, the host keeps the content's size and
            // the dropdown adds no border space around it.
            host.AutoSize = false;

            this.Padding = Padding.Empty;
            this.Items.Add(host);
        }
    }
}

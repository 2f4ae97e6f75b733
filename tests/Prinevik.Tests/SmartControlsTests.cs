using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using VelteRel.Prinevik.Common.WinForms;
using VelteRel.Prinevik.Common.WinForms.Smart;
using Xunit;

namespace Prinevik.Tests
{
    public class SmartControlsTests : IDisposable
    {
        private readonly Form _form = new Form { Width = 800, Height = 600 };

        public void Dispose() => _form.Dispose();

        private T Show<T>(T control) where T : Control
        {
            _form.Controls.Add(control);
            if (!_form.Visible) _form.Show();
            Application.DoEvents();
            return control;
        }

        [Fact]
        public void AllControlsBuildAndPaint()
        {
            Show(new SmartTextBox());
            Show(new SmartMaskedTextBox());
            Show(new SearchComboBox());
            Show(new SearchControl());
            Show(new DataGridViewBar());
            Show(new SmartPeriodCtrl());
            Show(new SmartPeriodMaskedCtrl());
            Show(new CheckedListPanel());
            Show(new SmartRadioButton());
            Show(new SmartSaleListBox());
            Show(new SmartCntListBox());
            Show(new SmartCombo());
            Show(new SmartCheckBox());
            Show(new SmartPanel());
            Show(new SmartRoundBox());
            Show(new SmartRoundBoxPanel());
            Show(new RoundPictureBox());
            Show(new SmartButton { Text = "확인" });
            _form.Refresh();
        }
    }
}

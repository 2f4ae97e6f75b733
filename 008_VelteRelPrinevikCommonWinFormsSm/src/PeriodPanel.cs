using System;
using System.Drawing;
using System.Windows.Forms;

namespace VelteRel.Prinevik.Common.WinForms.Smart
{
    /// <summary>
    /// 기간 드롭다운의 기간 버튼들. 누른 기간을 "yyyy-MM-dd" 날짜로 PeriodSelectedEvent 에 알림
    /// </summary>
    public class PeriodPanel : UserControl
    {
        public delegate void PeriodSelectedDelegate(string begin, string end);

        /// <summary>
        /// 기간 선택 (시작날짜, 종료날짜)
        /// </summary>
        public PeriodSelectedDelegate PeriodSelectedEvent;

        private readonly Label _lblPeriod = new Label();

        public PeriodPanel()
        {
            BackColor = Color.White;
            Font = new Font("맑은 고딕", 9F);
            Size = new Size(244, 92);

            _lblPeriod.SetBounds(6, 4, 232, 20);
            Controls.Add(_lblPeriod);

            DateTime today = DateTime.Today;
            DateTime month = new DateTime(today.Year, today.Month, 1);
            AddButton(0, "오늘", today, today);
            AddButton(1, "어제", today.AddDays(-1), today.AddDays(-1));
            AddButton(2, "1주일", today.AddDays(-6), today);
            AddButton(3, "이번달", month, month.AddMonths(1).AddDays(-1));
            AddButton(4, "지난달", month.AddMonths(-1), month.AddDays(-1));
            AddButton(5, "1개월", today.AddMonths(-1).AddDays(1), today);
            AddButton(6, "3개월", today.AddMonths(-3).AddDays(1), today);
            AddButton(7, "1년", today.AddYears(-1).AddDays(1), today);
        }

        private void AddButton(int index, string text, DateTime begin, DateTime end)
        {
            Button button = new Button { Text = text, FlatStyle = FlatStyle.Flat, BackColor = Color.White };
            button.FlatAppearance.BorderColor = Color.FromArgb(229, 230, 231);
            button.SetBounds(6 + (index % 4) * 59, 28 + (index / 4) * 30, 56, 26);
            button.Click += (sender, e) =>
            {
                PeriodSelectedEvent?.Invoke(begin.ToString("yyyy-MM-dd"), end.ToString("yyyy-MM-dd"));
            };
            Controls.Add(button);
        }

        /// <summary>
        /// 현재 기간을 표시
        /// </summary>
        public void SetPeriod(string begin, string end)
        {
            _lblPeriod.Text = string.Format("{0} ~ {1}", begin, end);
        }
    }
}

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
        /// <summary>
        /// Both dates are inclusive and formatted as "yyyy-MM-dd", so a single-day period passes
        /// the same string twice.
        /// </summary>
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

            AddButton(0, "오늘", today => today, today => today);
            AddButton(1, "어제", today => today.AddDays(-1), today => today.AddDays(-1));
            // The start is six days back, so the week is 7 days counting today.
            AddButton(2, "1주일", today => today.AddDays(-6), today => today);
            // Any day of the month gives that month's last day, whether it has 28, 29, 30 or 31
            // days.
            AddButton(3, "이번달", today => FirstDay(today), today => FirstDay(today).AddMonths(1).AddDays(-1));
            // This runs from the first of the previous month to the day before this month's first.
            AddButton(4, "지난달", today => FirstDay(today).AddMonths(-1), today => FirstDay(today).AddDays(-1));
            // AddMonths clamps to the shorter month's last day, so from a 31st the start can shift
            // by a day.
            AddButton(5, "1개월", today => today.AddMonths(-1).AddDays(1), today => today);
            AddButton(6, "3개월", today => today.AddMonths(-3).AddDays(1), today => today);
            AddButton(7, "1년", today => today.AddYears(-1).AddDays(1), today => today);
        }

        private static DateTime FirstDay(DateTime day)
        {
            return new DateTime(day.Year, day.Month, 1);
        }

        /// <summary>
        /// 기간은 버튼을 누를 때의 오늘 날짜로 계산
        /// </summary>
        private void AddButton(int index, string text, Func<DateTime, DateTime> begin, Func<DateTime, DateTime> end)
        {
            Button button = new Button { Text = text, FlatStyle = FlatStyle.Flat, BackColor = Color.White };
            button.FlatAppearance.BorderColor = Color.FromArgb(229, 230, 231);
            // Four buttons per row, 59 px apart, rows 30 px apart. For example, index 5 lands at x
            // 65, y 58.
            button.SetBounds(6 + (index % 4) * 59, 28 + (index / 4) * 30, 56, 26);
            button.Click += (sender, e) =>
            {
                DateTime today = DateTime.Today;
                PeriodSelectedEvent?.Invoke(begin(today).ToString("yyyy-MM-dd"), end(today).ToString("yyyy-MM-dd"));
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

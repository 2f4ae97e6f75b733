using System;
using System.Drawing;
using System.Windows.Forms;

namespace Torbebex.Prinevik.Common.WinForms
{
    /// <summary>
    /// 선택 방식. Day 와 One 모두 하루만 선택
    /// </summary>
    public enum mcSelectionMode
    {
        None,
        Day,
        One,
    }

    public delegate void DaySelectedEventHandler(object sender, DaySelectedEventArgs e);

    /// <summary>
    /// 선택된 날짜들 ("yyyy-MM-dd")
    /// </summary>
    public class DaySelectedEventArgs : EventArgs
    {
        public DaySelectedEventArgs(string[] days)
        {
            Days = days;
        }

        public string[] Days { get; private set; }
    }

    /// <summary>
    /// 날짜 상자의 달력: Windows Forms 의 MonthCalendar 를 담고, 고른 날을 DaySelected 로 알림.
    /// 스타일 항목(Header, Month, Weekdays)과 테두리(BorderColor, BorderStyle)는 값을 보관만 하고 달력에 적용하지 않음
    /// </summary>
    public class MonthCalendar : UserControl
    {
        #region 스타일
        public class HeaderStyle
        {
            public Font Font { get; set; }
            public Color BackColor1 { get; set; }
        }

        public class BorderStyleSet
        {
            public ButtonBorderStyle Normal { get; set; }
        }

        public class DayColors
        {
            public Color Border { get; set; }
        }

        public class MonthColors
        {
            public DayColors Days { get; } = new DayColors();
        }

        public class MonthStyle
        {
            public Font DateFont { get; set; }
            public Font TextFont { get; set; }
            public BorderStyleSet BorderStyles { get; } = new BorderStyleSet();
            public MonthColors Colors { get; } = new MonthColors();
        }

        public class WeekdaysStyle
        {
            public Font Font { get; set; }
            public Color BackColor1 { get; set; }
            public Color BorderColor { get; set; }
            public Color TextColor { get; set; }
        }
        #endregion

        private readonly System.Windows.Forms.MonthCalendar _calendar = new System.Windows.Forms.MonthCalendar();

        public event DaySelectedEventHandler DaySelected;

        public MonthCalendar()
        {
            // 드롭다운(메뉴)의 글꼴로 처음부터 그림: 드롭다운에 담길 때 그 글꼴로 바뀌면 달력이 상자보다 커져서 잘림
            Font = SystemFonts.MenuFont;
            _calendar.MaxSelectionCount = 1;
            _calendar.ShowToday = false;
            _calendar.DateSelected += (sender, e) =>
            {
                DaySelected?.Invoke(this, new DaySelectedEventArgs(new[] { e.Start.ToString("yyyy-MM-dd") }));
            };
            Controls.Add(_calendar);
            // 상자는 담은 달력보다 작아지지 않음
            MinimumSize = _calendar.Size;
            _calendar.Dock = DockStyle.Fill;
        }

        public HeaderStyle Header { get; } = new HeaderStyle();
        public MonthStyle Month { get; } = new MonthStyle();
        public WeekdaysStyle Weekdays { get; } = new WeekdaysStyle();

        public mcSelectionMode SelectionMode { get; set; } = mcSelectionMode.Day;
        public bool SelectTrailingDates { get; set; }
        public Color BorderColor { get; set; }
        public new ButtonBorderStyle BorderStyle { get; set; }

        public bool ShowFooter
        {
            get { return _calendar.ShowToday; }
            set { _calendar.ShowToday = value; }
        }

        /// <summary>
        /// 날짜를 선택해 보여줌 (DaySelected 는 발생하지 않음)
        /// </summary>
        public void SelectDate(DateTime date)
        {
            _calendar.SetDate(date);
        }
    }
}

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace VelteRel.Prinevik.Common.WinForms.Smart
{
	/// <summary>
	/// 자동 위치 재조정 기능을 가진 라운드 박스 패널 컨트롤입니다.
	/// </summary>
	public class SmartRoundBoxPanel : System.Windows.Forms.Panel
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Both paddings default to 15 pixels; they are applied on the left, on the right and
		/// between stacked controls.
		/// </summary>
		private int _xPadding = 15;
		private int _yPadding = 15;

		public SmartRoundBoxPanel()
		{
			InitializeComponent();
		}

		/// <summary>
		/// 💬 X 여백을 얻거나 설정합니다.
		/// </summary>
		public int XPadding
		{
			get { return _xPadding; }
			set { _xPadding = value; }
		}
		/// <summary>
		/// 💬 Y 여백을 얻거나 설정합니다.
		/// </summary>
		public int YPadding
		{
			get { return _yPadding; }
			set { _yPadding = value; }
		}

		/// <summary>
		/// OnResize event를 발생시킵니다.
		/// </summary>
		/// <param name="eventargs"></param>
		protected override void OnResize(EventArgs eventargs)
		{
			base.OnResize (eventargs);

			// Restacks the children so that their widths follow the new panel width.
			SetPosition();
		}
		/// <summary>
		/// 💬 컨트롤을 추가합니다.
		/// </summary>
		/// <param name="item"></param>
		public void AddItem(Control item)
		{
			this.Controls.Add(item);

			SetPosition();
		}
		/// <summary>
		/// 💬 모든 컨트롤을 제거합니다.
		/// </summary>
		public void Clear()
		{
			// Controls are only removed here and are not disposed.
			this.Controls.Clear();
		}

		/// <summary>
		/// 패널에 추가된 컨트롤들의 위치
		/// </summary>
		private void SetPosition()
		{
			// Locations are in client coordinates, so the scroll offset is added.
			Point ptBegin = new Point(_xPadding + this.AutoScrollPosition.X, _yPadding + this.AutoScrollPosition.Y);
			foreach (Control c in this.Controls)
			{
				c.Width = this.Width - (_xPadding * 2) - (this.VScroll ? (this.Width - this.ClientRectangle.Width) : 0);
				c.Location = ptBegin;
				ptBegin.Y += c.Height + _yPadding;
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Designer에서 지원되는 메서드입니다. 코드 편집기로 이 메서드의 내용을 수정하지 마십시오.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	}
}

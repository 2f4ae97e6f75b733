/*
 * Panel that clips itself to a rounded rectangle on each resize, fills its invalidated area with
 * its own background color, and strokes a rounded border plus optional divider lines. The border
 * path is built lazily while painting and cached in a field. A resize discards the cached path so
 * the next paint rebuilds it at the new size. Property setters and resize call Invalidate, so
 * changes repaint at once.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace VelteRel.Prinevik.Common.WinForms.Smart
{
	public class SmartRoundBox : System.Windows.Forms.Panel
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Cached border outline for the current size. Null means DrawBounds must rebuild it, and
		/// OnResize resets it to null.
		/// </summary>
		private System.Drawing.Drawing2D.GraphicsPath _gpBounds = null;

		Color _clrBounds = Color.FromArgb(0xE5, 0xE6, 0xEB);
		Color _backColor = Color.White;

		/// <summary>
		/// Divider offsets in pixels from the left and top edges. DrawBounds draws a divider only
		/// when its value is above zero.
		/// </summary>
		private int _vertLinePos = 0;
		private int _horzLinePos = 0;

		/// <summary>
		/// 세로 분할선 Position을 얻거나 설정합니다.
		/// </summary>
		[System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Category("모양")]
		[Browsable(true)]
		[DefaultValue(0)]
		public int VertLinePos
		{
			get { return _vertLinePos; }
			set { _vertLinePos = value; Invalidate(); }
		}
		/// <summary>
		/// 가로 분할선 Position을 얻거나 설정합니다.
		/// </summary>
		[Browsable(true)]
		[Category("모양")]
		[DefaultValue(0)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int HorzLinePos
		{
			get { return _horzLinePos; }
			set { _horzLinePos = value; Invalidate(); }
		}

		/// <summary>
		/// SmartRoundBox의 배경 색상을 얻거나 설정합니다.
		/// </summary>
		[Category("모양")]
		[DefaultValue(typeof(Color), "White")]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public Color BackgroundColor
		{
			get { return _backColor; }
			set { _backColor = value; Invalidate(); }
		}

		public SmartRoundBox()
		{
			InitializeComponent();
		}

		protected override void OnResize( EventArgs e )
		{
			base.OnResize (e);

			using (GraphicsPath pathWindowRgn = new GraphicsPath())
			{
				int		nImgLeft	= 0;
				int		nImgTop		= 0;
				int		nImgWidth	= this.Width;
				int		nImgHeight	= this.Height;
				// The clip region uses radius 6 on the full Width and Height. The border uses
				// radius 5 on sizes reduced by one, so the stroked border sits just inside the
				// clipped shape.
				int		nRadius		= 6;

				// The path runs clockwise from the top edge, and each straight edge is followed by
				// a quarter arc in a square of side 2*radius. For example, on a 100x40 box the
				// top-right arc sits in the 12x12 square at (88,0) and sweeps from 270 to 360
				// degrees.
				pathWindowRgn.AddLine( nImgLeft+nRadius, nImgTop, nImgLeft + nImgWidth - nRadius*2, nImgTop );
				pathWindowRgn.AddArc( nImgLeft+nImgWidth-nRadius*2, nImgTop, nRadius*2, nRadius*2, 270, 90 );

				pathWindowRgn.AddLine( nImgLeft+nImgWidth, nImgTop+nRadius, nImgLeft+nImgWidth, nImgTop+nImgHeight-(nRadius*2) );
				pathWindowRgn.AddArc( nImgLeft+nImgWidth-nRadius*2, nImgTop+nImgHeight-(nRadius*2), nRadius*2, nRadius*2, 0, 90 );

				pathWindowRgn.AddLine( nImgLeft+nImgWidth-(nRadius*2), nImgTop+nImgHeight, nImgLeft+nRadius, nImgTop+nImgHeight );
				pathWindowRgn.AddArc( nImgLeft, nImgTop+nImgHeight-(nRadius*2), nRadius*2, nRadius*2, 90, 90 );

				pathWindowRgn.AddLine( nImgLeft, nImgTop+nImgHeight-(nRadius*2), nImgLeft, nImgTop+nRadius );
				pathWindowRgn.AddArc( nImgLeft, nImgTop, nRadius*2, nRadius*2, 180, 90 );

				pathWindowRgn.CloseFigure();

				// Setting Region clips the control's window to the rounded shape, so the square
				// corners are neither painted nor hit.
				this.Region = new Region(pathWindowRgn);

				// The cached border was built for the old size, so it is discarded here and
				// rebuilt by the next DrawBounds call.
				if (_gpBounds != null)
				{
					_gpBounds.Dispose();
					_gpBounds = null;
				}
			}
			this.Invalidate();
		}

		protected override void OnPaint( PaintEventArgs e )
		{
			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

			// Only the invalidated clip rectangle is filled, and it uses BackgroundColor rather
			// than the inherited BackColor.
			using (Region rgnTemp = new Region(e.ClipRectangle))
			{
				using (Brush brush = new SolidBrush(_backColor))
				{
					e.Graphics.FillRegion(brush, rgnTemp);
				}
			}

			DrawBounds(e.Graphics);
			// Called last so Paint event handlers draw over the fill and the border.
			base.OnPaint( e );
		}
        /// <summary>
        /// 테두리 그리기
        /// </summary>
        /// <param name="g"></param>
        private void DrawBounds(Graphics g)
        {
            using (System.Drawing.Pen tPen = new System.Drawing.Pen(_clrBounds))
            {
                if (_gpBounds == null)
                {
                    _gpBounds = new GraphicsPath();

                    int nImgLeft = 0;
                    int nImgTop = 0;
                    // One is subtracted so the one-pixel pen on the right and bottom edges lands
                    // on the last visible column and row.
                    int nImgWidth = this.Width - 1;
                    int nImgHeight = this.Height - 1;
                    int nRadius = 5;

                    _gpBounds.AddLine(nImgLeft + nRadius, nImgTop, nImgLeft + nImgWidth - nRadius * 2, nImgTop);
                    // The literal 10 equals nRadius*2 for the radius of 5.
                    _gpBounds.AddArc(nImgLeft + nImgWidth - 10, nImgTop, 10, 10, 270, 90);

                    _gpBounds.AddLine(nImgLeft + nImgWidth, nImgTop + nRadius, nImgLeft + nImgWidth, nImgTop + nImgHeight - (nRadius * 2));
                    _gpBounds.AddArc(nImgLeft + nImgWidth - nRadius * 2, nImgTop + nImgHeight - (nRadius * 2), nRadius * 2, nRadius * 2, 0, 90);

                    _gpBounds.AddLine(nImgLeft + nImgWidth - (nRadius * 2), nImgTop + nImgHeight, nImgLeft + nRadius, nImgTop + nImgHeight);
                    _gpBounds.AddArc(nImgLeft, nImgTop + nImgHeight - (nRadius * 2), nRadius * 2, nRadius * 2, 90, 90);

                    _gpBounds.AddLine(nImgLeft, nImgTop + nImgHeight - (nRadius * 2), nImgLeft, nImgTop + nRadius);
                    _gpBounds.AddArc(nImgLeft, nImgTop, nRadius * 2, nRadius * 2, 180, 90);

                    _gpBounds.CloseFigure();
                }

                g.DrawPath(tPen, _gpBounds);

                if (_vertLinePos > 0)
                {
                    // Dividers span the full height or width and use the same pen color as the
                    // border.
                    g.DrawLine(tPen, _vertLinePos, 0, _vertLinePos, this.Height);
                }

                if (_horzLinePos > 0)
                {
                    g.DrawLine(tPen, 0, _horzLinePos, this.Width, _horzLinePos);
                }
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
				// The cached path is released only when disposing is true, together with the
				// components container.
				if(_gpBounds != null)
				{
					_gpBounds.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Designer 지원에 필요한 메서드입니다.
		/// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}

		#endregion
	}
}

/*
 * Implements a search box: a UserControl hosting a TextBoxEx child, which draws grey placeholder
 * text while the child is hidden and a remove image once a Value is committed. Setting Value makes
 * the text read-only. Clicking the remove image clears Value, restores editing and raises
 * ValueChanged. Focus, key and mouse events from the child are re-raised with this control as
 * sender. With no Value, the child is hidden when it loses focus and shown again on click or
 * focus, so Paint can draw the placeholder in its place.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace VelteRel.Prinevik.Common.WinForms.Smart
{
	/// <summary>
	/// 텍스트 관련 검색 박스 컨트롤
	/// </summary>
	internal class SearchTextBox : System.Windows.Forms.UserControl {
		TextBoxEx txt = new TextBoxEx();

		const int TextBoxLeft = 3;
        const int TextBoxTop = 5;
        const int TextBoxBottom = 3;

        /// <summary>
        /// Draw and hit-test area of the 9x9 remove image; its X and Y are recomputed from the
        /// control size, e.g. width 160 gives X = 160 - 18 = 142.
        /// </summary>
        Rectangle _rcRemove = new Rectangle(0, 8, 9, 9);
        /// <summary>
        /// Set only by Paint, so OnMouseClick treats the remove area as a button only if the last
        /// paint actually drew the image.
        /// </summary>
        bool _showRemoveBox = false;
        /// <summary>
        /// Space reserved on the right for the remove image, taken off both the child's width and
        /// the placeholder rectangle.
        /// </summary>
        const int RemoveWidth = 25;
		 
		Color _clrSelectedBorder = Color.FromArgb(26, 179, 148);
		
		string _backgroundText = string.Empty;
		string _value = string.Empty;

		System.ComponentModel.IContainer components;
		
		public event EventHandler GotFocus;
		public event EventHandler LostFocus;
		public event EventHandler ValueChanged;

		/// <summary>
		/// 컨트롤의 마우스 클릭을 받도록 하는 이벤트
		/// </summary>
		public event MouseEventHandler MouseClick;
		/// <summary>
		/// 키 이벤트를 처리할 수 있도록 하는 이벤트
		/// </summary>
		public event PreviewKeyDownEventHandler PreviewKeyDown;
		
		[System.ComponentModel.Browsable(true)]
		public override string Text {
			// Reads the child directly, so while the user is typing, Text can differ from the
			// committed Value.
			get { return txt.Text;; }
			set {
				txt.Text = value;

				// A non-empty assignment reveals the child so the text is not left behind the
				// placeholder; an empty one leaves visibility unchanged.
				if (value != string.Empty) {
					txt.Visible = true;
				}

                if (IsHandleCreated) {
                    Invalidate();
                }
			}
		}

		/// <summary>
		/// 텍스트 컨트롤 내의 값을 관리하는 프로퍼티
		/// </summary>
		public string Value {
			get { return _value; }
			set {
				// Both empty and null normalize to null, which the visibility checks elsewhere use
				// to mean no committed value.
				if (value == string.Empty || value == null) {
					_value = null;
					Text = string.Empty;
					txt.ReadOnly = false;
				} else {
					_value = value;
					Text = value;
					// A committed value locks editing; Paint then fills the background and shows
					// the remove image.
					txt.ReadOnly = true;
				}
			}
		}

		[System.ComponentModel.Browsable(true)]
		public string BackgroundText {
			get { return _backgroundText; }
			set {
				_backgroundText = value;
                if (IsHandleCreated) {
                    Invalidate();
                }
			}
		}
		
		[System.ComponentModel.Browsable(true)]
		public Color FocusBackColor {
			get { return txt.FocusBackColor; }
			set { txt.FocusBackColor = value; }
		}

		[System.ComponentModel.Browsable(true)]
		public Color FocusBorderColor {
			get { return _clrSelectedBorder; }
			// While StyleManager.IsInitialize is true, the assigned colour is ignored and the
			// default style colour is stored instead.
			set { _clrSelectedBorder = StyleManager.IsInitialize ? StyleManager.DefaultStyle.Color : value; }
		}
		
		[System.ComponentModel.Browsable(true)]
		public new Color ForeColor {
			get { return txt.ForeColor; }
			set { txt.ForeColor = value; }
		}
        
        [System.ComponentModel.Browsable(true)]
        public bool ReadOnly {
            get { return txt.ReadOnly; }
            set { txt.ReadOnly = value; }
        }

		[System.ComponentModel.Browsable(true)]
		public int MaxLength {
			get { return txt.MaxLength; }
			set { txt.MaxLength = value; }
		}
		
		[System.ComponentModel.Browsable(true)]
		public new event EventHandler TextChanged;
		[System.ComponentModel.Browsable(true)]
        public new event KeyEventHandler KeyDown;
		[System.ComponentModel.Browsable(true)]
        public new event KeyEventHandler KeyUp;
		[System.ComponentModel.Browsable(true)]
        public new event KeyPressEventHandler KeyPress;

		[System.ComponentModel.Browsable(true)]
		public HorizontalAlignment TextAlign
		{
			get { return txt.TextAlign; }
			set { txt.TextAlign = value; }
		}

		/// <summary>
		/// Child events are wired before the child is added, so none of its events are missed.
		/// </summary>
		public SearchTextBox() {
			InitializeComponent();

            Paint += new PaintEventHandler(SearchTextBox_Paint);
            Resize += new EventHandler(SearchTextBox_Resize);
			txt.TextChanged += new EventHandler(txt_TextChanged);
			txt.GotFocus += new EventHandler(txt_GotFocus);
			txt.LostFocus += new EventHandler(txt_LostFocus);
			txt.KeyDown += new KeyEventHandler(txt_KeyDown);
			txt.KeyUp += new KeyEventHandler(txt_KeyUp);
			txt.KeyPress += new KeyPressEventHandler(txt_KeyPress);
			txt.MouseClick += new MouseEventHandler(txt_MouseClick);
			txt.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(txt_PreviewKeyDown);
            Controls.Add(txt);
		}

		/// <summary>
		/// The child is shown before focusing because a hidden control cannot take focus.
		/// </summary>
		public void SelectAll() {
			txt.Visible = true;
			txt.Focus();
		}
		
		void SetFocus() {
			txt.Visible = true;
			txt.Focus();
		}

		/// <summary>
		/// Focus given to the container is passed straight on to the inner text box.
		/// </summary>
		protected override void OnGotFocus(EventArgs e) {
			SetFocus();
			 
			base.OnGotFocus(e);
		}

		protected override void OnLostFocus(EventArgs e) {
			// With no committed value, typed text is discarded and the child hidden, so the
			// placeholder reappears.
			if (Value == null) {
				txt.Text = string.Empty;
				txt.Visible = false;
			}
			base.OnLostFocus(e);
		}


        protected override void OnCreateControl() {
     
            // Remove image sits two widths from the right edge and is centred vertically, e.g.
            // height 26 gives Y = (26 - 9) / 2 = 8.
            _rcRemove.X = this.Width - _rcRemove.Width * 2;
            _rcRemove.Y = (this.Height - _rcRemove.Height) / 2;

            // Here the child is centred vertically, while the Resize handler later pins it at
            // TextBoxTop; its size for 160x26 is 132x18.
            txt.Location = new System.Drawing.Point(TextBoxLeft, (this.Height - txt.Height) / 2);
            txt.Size = new System.Drawing.Size(this.Width - RemoveWidth - TextBoxLeft, this.Height - TextBoxTop - TextBoxBottom);

			// An empty box starts hidden so the placeholder is painted instead.
			if (txt.Text == string.Empty) {
				txt.Visible = false;
			}
            BackColor = Color.White;
            txt.ForeColor = ForeColor;
            txt.Font = Font;
			base.OnCreateControl();
		}
		 

		protected override void OnMouseClick(MouseEventArgs e) {
            // Marks clicks that should reveal and focus the child.
            bool fireEvent = false;
            
            // The hit area is widened by 3 pixels on each side, turning 9x9 into 15x15 so the
            // small image is easier to hit.
            if (_showRemoveBox && Rectangle.Inflate(_rcRemove, 3, 3).Contains(e.Location)) {
                Value = null;
                txt.ReadOnly = false;
                fireEvent = true;

                if (ValueChanged != null) {
                    ValueChanged(this, null);
                }
            } else if (Value == null && txt.Visible == false) {
                fireEvent = true;
            } else {
                if (MouseClick != null) {
                    MouseClick(this, e);
                }
            }
            
            if (fireEvent) {
                Point location = txt.Location;

                // If the child is not at the Resize layout position, for example after
                // OnCreateControl centred it, it is laid out again before being shown.
                if (location.X != TextBoxLeft || txt.Location.Y != TextBoxTop) {
                    SearchTextBox_Resize(null, null);
                }

                txt.Visible = true;
                txt.Focus();

                if (MouseClick != null) {
                    MouseClick(this, e);
                }
            }

            base.OnMouseClick(e);
		}

		protected override void OnClick(EventArgs e) {
			base.OnClick(e);
		}
		 
		void txt_TextChanged(object sender, EventArgs e) {
			if (TextChanged != null)  TextChanged(this, e);
		}

        void txt_KeyDown(object sender, KeyEventArgs e) {
			if (KeyDown != null)  KeyDown(this, e);
		}
		
		void txt_KeyPress(object sender, KeyPressEventArgs e) {
			if (KeyPress != null)  KeyPress(this, e);
		}
		 
        void txt_PreviewKeyDown(object sender, System.Windows.Forms.PreviewKeyDownEventArgs e) {
			if (PreviewKeyDown != null) {
				PreviewKeyDown(this, e);
			}
		}


        void txt_KeyUp(object sender, KeyEventArgs e) {
			if (KeyUp != null)  KeyUp(this, e);
		}
		
		void txt_MouseClick(object sender, MouseEventArgs e) {
            if (MouseClick != null) {
                MouseClick(this, e);
            }
		}
		
		#region Focus Move
	  
		/// <summary>
		/// Mirrors OnLostFocus for the child; the repaint updates the border colour and
		/// placeholder.
		/// </summary>
		void txt_LostFocus(object sender, EventArgs e) {
			if (Value == null) {
				txt.Text = string.Empty; 
				txt.Visible = false;
			}
			Invalidate();
			
			if (LostFocus != null) LostFocus(this, e);
		}

		/// <summary>
		/// Repaint so the focused border colour is drawn.
		/// </summary>
		void txt_GotFocus(object sender, EventArgs e) {
			txt.Visible = true;
			Invalidate();
			if (GotFocus != null) GotFocus(this, e);
		}
		#endregion

		/// <summary>
		/// Pins the child at a fixed top offset and moves the remove image horizontally; its Y is
		/// only set in OnCreateControl.
		/// </summary>
		void SearchTextBox_Resize(object sender, EventArgs e) {
            txt.Location = new System.Drawing.Point(TextBoxLeft, TextBoxTop);
            txt.Size = new System.Drawing.Size(this.Width - RemoveWidth - TextBoxLeft, this.Height - TextBoxTop - TextBoxBottom);
            _rcRemove.X = this.Width - _rcRemove.Width * 2;
        }
         
		void SearchTextBox_Paint(object sender, PaintEventArgs e) {

			// A disabled or read-only box gets a light grey fill over the whole client area.
			if(txt.Enabled == false || txt.ReadOnly){
				e.Graphics.FillRectangle(Brushes.WhiteSmoke, ClientRectangle);
			}

            // Reset on every paint so the hit test follows what was last drawn.
            _showRemoveBox = false;
             
			if (Value != null) {
				if (txt.Enabled) {
					// The remove image is only drawn, and so only clickable, while the child is
					// enabled.
					e.Graphics.DrawImage(Resource.txt_remove, _rcRemove);
					_showRemoveBox = true;
				}
			}
			else if (txt.Visible == false) {
                // Placeholder text stays clear of the remove area, drawn on one line, vertically
                // centred and cut with an ellipsis when too long.
                Rectangle rcbackground = ClientRectangle;
                rcbackground.Width -= RemoveWidth;
				TextRenderer.DrawText(e.Graphics, _backgroundText, Font, rcbackground, 
				                      Color.FromArgb(153, 153, 153), 
				                      TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter | 
				                      TextFormatFlags.WordEllipsis
				                     );
            }

            // The highlight border appears only while the child is focused and editable; otherwise
            // a light grey border is drawn.
            if (txt.Focused && txt.ReadOnly == false && txt.Enabled == true) {
                ControlPaint.DrawBorder(e.Graphics, this.ClientRectangle, 
                                        _clrSelectedBorder, ButtonBorderStyle.Solid);
            } else {
                ControlPaint.DrawBorder(e.Graphics, this.ClientRectangle, 
                                        Color.FromArgb(229, 230, 231), ButtonBorderStyle.Solid);
            }
        }

		protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Font = new System.Drawing.Font("맑은 고딕", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "SearchTextBox";
            this.Size = new System.Drawing.Size(160, 26);
            this.ResumeLayout(false);
		}
		#endregion
	}
}

/*
 * Paints a user control as a button in three looks (normal, focused and disabled), picking
 * colours, border width and an optional background image for each state, and raises Click from
 * Enter or Space. Each style property keeps its own field, and the getter falls back to a base
 * value while that field is unset. Every setter calls Invalidate so the next paint uses the new
 * value. OnPaintBackground does all the drawing: it resolves the state once, then either stretches
 * an image or fills a colour and draws the captions, and draws the border last in both cases.
 * Focus, enable and key changes only request a repaint.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace Allevex.Compact.Forms
{
	public class ButtonImage : UserControl
	{
		/// <summary>
		/// Only backImage decides whether image mode is used; the focused and disabled images
		/// replace it only while it is non-null.
		/// </summary>
		Image backImage;
		Image focusedBackImage;
		Image disabledBackImage;
		
		/// <summary>
		/// A colour field left as Color.Empty counts as unset, and its getter then falls back to
		/// BackColor, ForeColor or another style colour.
		/// </summary>
		Color focusedBackColor;
		Color disabledBackColor;
		Color disabledForeColor;
		
		Color leftForeColor;
		Color rightForeColor;
		
		Font leftFont;
		Font rightFont;
		
		Color borderColor;
		Color focusedBorderColor;
		Color disabledBorderColor;
		
		int borderWidth = 1;
		int disabledBorderWidth = 1;
		int focusedBorderWidth = 1;
		
		String caption;
		String leftCaption = "";
		String rightCaption = "";

		IContainer components;

		#region Properties
		public Image BackImage
		{
			get
			{
				return backImage;
			}
			set
			{
				backImage = value;
				Invalidate();
			}
		}
		
		/// <summary>
		/// With no focused image set, the getter returns BackImage, so gaining focus alone does not
		/// change the picture.
		/// </summary>
		public Image FocusedBackImage
		{
			get
			{
				return focusedBackImage ?? BackImage;
			}
			set
			{
				focusedBackImage = value;
				Invalidate();
			}
		}
		
		public Image DisabledBackImage
		{
			get
			{
				return disabledBackImage ?? BackImage;
			}
			set
			{
				disabledBackImage = value;
				Invalidate();
			}
		}
		
		public Color FocusedBackColor
		{
			get
			{
				if (!focusedBackColor.IsEmpty)
					return focusedBackColor;
				
				return BackColor;
			}
			set
			{
				focusedBackColor = value;
				Invalidate();
			}
		}
		
		public Color DisabledBackColor
		{
			get
			{
				if (!disabledBackColor.IsEmpty)
					return disabledBackColor;

				return BackColor;
			}
			set
			{
				disabledBackColor = value;
				Invalidate();
			}
		}
		
		public Color DisabledForeColor
		{
			get
			{
				if (!disabledForeColor.IsEmpty)
					return disabledForeColor;
				
				return ForeColor;
			}
			set
			{
				disabledForeColor = value;
				Invalidate();
			}
		}
		
		public Color LeftForeColor
		{
			get
			{
				if (!leftForeColor.IsEmpty)
					return leftForeColor;
				
				return ForeColor;
			}
			set
			{
				leftForeColor = value;
				Invalidate();
			}
		}
		
		public Color RightForeColor
		{
			get
			{
				if (!rightForeColor.IsEmpty)
					return rightForeColor;
				
				return ForeColor;
			}
			set
			{
				rightForeColor = value;
				Invalidate();
			}
		}
		
		public Font LeftFont
		{
			get
			{
				return leftFont ?? Font;
			}
			set
			{
				leftFont = value;
				Invalidate();
			}
		}
		
		public Font RightFont
		{
			get
			{
				return rightFont ?? Font;
			}
			set
			{
				rightFont = value;
				Invalidate();
			}
		}
		
		/// <summary>
		/// When unset, this returns BackColor, so an unset border blends into the background and
		/// the control looks borderless.
		/// </summary>
		public Color BorderColor
		{
			get
			{
				if (!borderColor.IsEmpty)
					return borderColor;
					
				return BackColor;
			}
			set
			{
				borderColor = value;
				Invalidate();
			}
		}
		
		/// <summary>
		/// Falls back to FocusedBackColor rather than BorderColor, so by default the focused border
		/// matches the focused fill.
		/// </summary>
		public Color FocusedBorderColor
		{
			get
			{
				if (!focusedBorderColor.IsEmpty)
					return focusedBorderColor;
				
				return FocusedBackColor;
			}
			set
			{
				focusedBorderColor = value;
				Invalidate();
			}
		}
		
		/// <summary>
		/// Falls back to DisabledBackColor, so by default the disabled border matches the disabled
		/// fill.
		/// </summary>
		public Color DisabledBorderColor
		{
			get
			{
				if (!disabledBorderColor.IsEmpty)
					return disabledBorderColor;

				return DisabledBackColor;
			}
			set
			{
				disabledBorderColor = value;
				Invalidate();
			}
		}
		
		public int BorderWidth
		{
			get
			{
				return borderWidth;
			}
			set
			{
				borderWidth = value;
				Invalidate();
			}
		}
		
		public int DisabledBorderWidth
		{
			get
			{
				return disabledBorderWidth;
			}
			set
			{
				disabledBorderWidth = value;
				Invalidate();
			}
		}
		
		public int FocusedBorderWidth
		{
			get
			{
				return focusedBorderWidth;
			}
			set
			{
				focusedBorderWidth = value;
				Invalidate();
			}
		}
		
		public String Caption
		{
			get
			{
				return caption;
			}
			set
			{
				caption = value;
				Invalidate();
			}
		}
		
		public String LeftCaption
		{
			get
			{
				return leftCaption;
			}
			set
			{
				leftCaption = value;
				Invalidate();
			}
		}
		
		public String RightCaption
		{
			get
			{
				return rightCaption;
			}
			set
			{
				rightCaption = value;
				Invalidate();
			}
		}
		#endregion
		#region Constructors
		
		public ButtonImage()
		{
			InitializeComponent();
		}
		
		#endregion
		
		/// <summary>
		/// Disabled wins over focused, so a disabled control that still has focus is painted
		/// disabled. Focus changes only the back colour, border and image, never the fore colour.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			base.OnPaintBackground(e);
			
			// Starts from the backImage field rather than a getter, so image mode depends on
			// BackImage alone; for example, with FocusedBackImage set and BackImage null, focus
			// still paints the solid focused colour.
			Image currentBackImage = backImage;
			Color currentBackColor = BackColor;
			Color currentForeColor = ForeColor;
			Color currentBorderColor = BorderColor;
			int currentBorderWidth = BorderWidth;

			if (!Enabled)
			{
				if (currentBackImage != null)
					currentBackImage = DisabledBackImage;
				
				currentBackColor = DisabledBackColor;
				currentForeColor = DisabledForeColor;
				currentBorderColor = DisabledBorderColor;
				currentBorderWidth = DisabledBorderWidth;
			} 
			else if (Focused)
			{
				if (currentBackImage != null)
					currentBackImage = FocusedBackImage;
				
				currentBackColor = FocusedBackColor;
				currentBorderColor = FocusedBorderColor;
				currentBorderWidth = FocusedBorderWidth;
			}

			// In image mode no caption is drawn at all; only the image and the border appear.
			if (currentBackImage != null)
			{
				DrawImage(e.Graphics, currentBackImage);
			}
			else
			{
				DrawBackground(e.Graphics, currentBackColor);
					
				if (Caption != "")
					DrawCaption(e.Graphics, currentForeColor);
				
				// The side captions are hidden while the control is disabled, while the centred
				// caption stays and uses DisabledForeColor.
				if (LeftCaption != "" && Enabled)
					DrawLeftCaption(e.Graphics);
				
				if (RightCaption != "" && Enabled)
					DrawRightCaption(e.Graphics);
			}

			// Drawn last so the border sits on top of the image or captions.
			DrawBorder(e.Graphics, currentBorderColor, currentBorderWidth);
		}
		/// <summary>
		/// Stretches the whole source image into the client area minus the last pixel column and
		/// row, whatever the image's own size.
		/// </summary>
		void DrawImage(Graphics graphics, Image image)
		{
			Rectangle destrect = new Rectangle(0, 0, Width - 1, Height - 1);
			Rectangle srcrect = new Rectangle(0, 0, image.Width, image.Height);
			
			graphics.DrawImage(image, destrect, srcrect, GraphicsUnit.Pixel);
		}
		
		void DrawBackground(Graphics graphics, Color color)
		{
			SolidBrush brush = new SolidBrush(color);
			
			graphics.FillRectangle(brush, 0, 0, Width, Height);
			brush.Dispose();
		}
		
		void DrawCaption(Graphics graphics, Color color)
		{
			SolidBrush captionBrush = new SolidBrush(color);
			SizeF captionSize = graphics.MeasureString(Caption, Font);
			
			// Width / 2 and Height / 2 are integer divisions; for example, Width 200 and a caption
			// 50 wide give X = 100 - 25 = 75.
			float captionPointX = (Width / 2) - (captionSize.Width / 2);
			float captionPointY = (Height / 2) - (captionSize.Height / 2);
			
			graphics.DrawString(caption, Font, captionBrush, captionPointX, captionPointY);
			captionBrush.Dispose();
		}
		
		void DrawLeftCaption(Graphics graphics)
		{
				SolidBrush captionBrush = new SolidBrush(LeftForeColor);
				SizeF captionSize = graphics.MeasureString(LeftCaption, LeftFont);
				// Uses FocusedBorderWidth in every state, so the caption does not shift when focus
				// changes; with the default width of 1, it starts at x = 3.
				int borderOffset = FocusedBorderWidth + 2;
				
				float captionPointY = (Height / 2) - (captionSize.Height / 2);
				graphics.DrawString(LeftCaption, LeftFont, captionBrush, borderOffset, captionPointY);
				captionBrush.Dispose();
		}
		
		void DrawRightCaption(Graphics graphics)
		{
			SolidBrush captionBrush = new SolidBrush(RightForeColor);
			SizeF captionSize = graphics.MeasureString(RightCaption, RightFont);
			
			// Mirrors the left offset: Width 200, a text 40 wide and a focused border of 1 give X
			// = 200 - 40 - 1 - 2 = 157.
			float captionPointX = Width - captionSize.Width - FocusedBorderWidth - 2;
			float captionPointY = (Height / 2) - (captionSize.Height / 2);
			
			graphics.DrawString(RightCaption, RightFont, captionBrush, captionPointX, captionPointY);
			captionBrush.Dispose();
		}
		
		void DrawBorder(Graphics graphics, Color color, int width)
		{
			Pen pen = new Pen(color, width);
			
			// GDI+ centres the pen on the outline, so part of a wider border falls outside the
			// control and is clipped.
			graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
			pen.Dispose();
		}
		
		/// <summary>
		/// Focus decides the look, so gaining or losing it forces a repaint.
		/// </summary>
		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			Invalidate();
		}
		
		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
			Invalidate();
		}
		
		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged(e);
			Invalidate();
		}
		
		/// <summary>
		/// Enter and Space act as a click unless an earlier handler already marked the key handled;
		/// setting Handled stops further processing of the same key.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			
			if (e.Handled)
				return;
			
			if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Space)
			{
				OnClick(e);
				e.Handled = true;
			}
		}

		/// <summary>
		/// Repaints once Enter or Space is released.
		/// </summary>
		protected override void OnKeyUp(KeyEventArgs e)
		{
			base.OnKeyUp(e);
		
			if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Space)
			{
				Invalidate();
			}
		}
		
		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			
			Invalidate();
		}
		
		/// <summary>
		/// A left press on an unfocused control takes focus, and OnGotFocus repaints; an already
		/// focused control is repainted directly.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			
			if (e.Button != MouseButtons.Left)
				return;
			
			if (Focused)
				Invalidate();
			else
				Focus();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();

			base.Dispose(disposing);
		}

		/// <summary>
		/// Sets the default size to 200 by 30 pixels.
		/// </summary>
		void InitializeComponent()
		{
			SuspendLayout();
			AutoScaleMode = AutoScaleMode.Inherit;
			Name = "ButtonControl";
			Size = new Size(200, 30);
			ResumeLayout(false);
		}
	}
}

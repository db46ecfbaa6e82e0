/*
 * Draws a button with three text zones: a label derived from HotKey on the left, Info on the right
 * and the main Text centred between them. It uses one of four looks, chosen in the order disabled,
 * pressed, focused, normal. When a style value is unset, its getter falls back along a chain such
 * as pressed to focused to normal. Setters skip repainting when the value is unchanged, and border
 * widths are clamped to MAX_BORDER_WIDTH as they are stored. A left mouse press sets isPressed and
 * the release clears it, while Enter raises Click without using the pressed look.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using Allevex.Compact.Core;

namespace Allevex.Compact.Forms
{
	public class Button : System.Windows.Forms.Control
	{
		/// <summary>
		/// A clamped border covers at most pixels 0 to 2 on each edge, which keeps it clear of text
		/// placed from x = 3.
		/// </summary>
		const Byte MAX_BORDER_WIDTH = 3;
		
		#region Fields
		/// <summary>
		/// True only between a left mouse down and the matching up; keyboard clicks never set it.
		/// </summary>
		bool isPressed;

		Color focusedBackColor;
		Color pressedBackColor;
		Color disabledBackColor;
		Color borderColor;
		Color focusedBorderColor;
		Color pressedBorderColor;
		Color disabledBorderColor;
		Color hotKeyForeColor;
		Color infoForeColor;
		Color disabledForeColor;

		/// <summary>
		/// Widths start at 0, which DrawBorder treats as no border.
		/// </summary>
		Byte borderWidth;
		Byte focusedBorderWidth;
		Byte pressedBorderWidth;
		Byte disabledBorderWidth;

		Keys hotKey;
		String info;

		Font hotKeyFont;
		Font infoFont;

		IContainer components;
		#endregion
		#region Properties
		public override string Text 
		{
			get 
			{
				return base.Text;
			}
			set 
			{
				base.Text = value;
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
				if (focusedBackColor == value)
					return;

				focusedBackColor = value;
				Invalidate();
			}
		}

		/// <summary>
		/// When unset, this follows FocusedBackColor and then BackColor, so by default a press
		/// looks the same as focus.
		/// </summary>
		public Color PressedBackColor 
		{
			get
			{
				if (!pressedBackColor.IsEmpty) 
					return pressedBackColor;

				return FocusedBackColor;
			}
			set
			{
				if (pressedBackColor == value)
					return;

				pressedBackColor = value;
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
				if (disabledBackColor == value)
					return;

				disabledBackColor = value;
				Invalidate();
			}
		}

		/// <summary>
		/// When unset, this returns BackColor, so the border is invisible until a colour is given;
		/// the focused, pressed and disabled border colours all end in this chain.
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
				if (borderColor == value)
					return;

				borderColor = value;
				Invalidate();
			}
		}

		public Color FocusedBorderColor 
		{
			get
			{
				if (!focusedBorderColor.IsEmpty)
					return focusedBorderColor;

				return BorderColor;
			}
			set 
			{
				if (focusedBorderColor == value)
					return;

				focusedBorderColor = value;
				Invalidate();
			}
		}

		public Color PressedBorderColor 
		{
			get
			{
				if (!pressedBorderColor.IsEmpty)
					return pressedBorderColor;

				return FocusedBorderColor;
			}
			set
			{
				if (pressedBorderColor == value)
					return;

				pressedBorderColor = value;
				Invalidate();
			}
		}

		public Color DisabledBorderColor 
		{
			get
			{
				if (!disabledBorderColor.IsEmpty)
					return disabledBorderColor;

				return BorderColor;
			}
			set
			{
				if (disabledBorderColor == value)
					return;

				disabledBorderColor = value;
				Invalidate();
			}
		}

		public Color HotKeyForeColor 
		{
			get
			{
				if (!hotKeyForeColor.IsEmpty)
					return hotKeyForeColor;

				return ForeColor;
			}
			set
			{
				if (hotKeyForeColor == value)
					return;

				hotKeyForeColor = value;
				Invalidate();
			}
		}

		public Color InfoForeColor 
		{
			get
			{
				if (!infoForeColor.IsEmpty)
					return infoForeColor;

				return ForeColor;
			}
			set
			{
				if (infoForeColor == value)
					return;

				infoForeColor = value;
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
				if (disabledForeColor == value)
					return;

				disabledForeColor = value;
				Invalidate();
			}
		}
		
		public Byte BorderWidth 
		{
			get
			{
				return borderWidth;
			}
			set
			{
				// The equality test compares the raw value before clamping, so setting 5 on a
				// width of 3 still stores 3 and repaints.
				if (borderWidth == value)
					return;

				borderWidth = GetCorrectedBorderWidth(value);
				Invalidate();
			}
		}

		public Byte FocusedBorderWidth 
		{
			get
			{
				return focusedBorderWidth;
			}
			set
			{
				if (focusedBorderWidth == value)
					return;

				focusedBorderWidth = GetCorrectedBorderWidth(value);
				Invalidate();
			}
		}

		public Byte PressedBorderWidth 
		{
			get
			{
				return pressedBorderWidth;
			}
			set
			{
				if (pressedBorderWidth == value)
					return;

				pressedBorderWidth = GetCorrectedBorderWidth(value);
				Invalidate();
			}
		}

		public Byte DisabledBorderWidth 
		{
			get
			{
				return disabledBorderWidth;
			}
			set
			{
				if (disabledBorderWidth == value)
					return;

				disabledBorderWidth = GetCorrectedBorderWidth(value);
				Invalidate();
			}
		}

		public Keys HotKey 
		{
			get
			{
				return hotKey;
			}
			set
			{
				if (hotKey == value)
					return;
				
				hotKey = value;
				Invalidate();
			}
		}

		public String Info 
		{
			get
			{
				return info;
			}
			set
			{
				if (info == value)
					return;

				info = value;
				Invalidate();
			}
		}

		public Font HotKeyFont 
		{
			get
			{
				return hotKeyFont ?? Font;
			}
			set
			{
				// object.Equals treats two nulls as equal, so clearing a font that was never set
				// causes no repaint.
				if (object.Equals(hotKeyFont, value))
					return;
				
				hotKeyFont = value;
				Invalidate();
			}
		}

		public Font InfoFont 
		{
			get
			{
				return infoFont ?? Font;
			}
			set
			{
				if (object.Equals(infoFont, value))
					return;

				infoFont = value;
				Invalidate();
			}
		}
		#endregion

		/// <summary>
		/// Examples: 2 stays 2, and 7 becomes 3.
		/// </summary>
		Byte GetCorrectedBorderWidth(Byte width) 
		{
			if (width <= MAX_BORDER_WIDTH)
				return width;
			else
				return MAX_BORDER_WIDTH;
		}

		#region Constructors
		public Button()
		{
			InitializeComponent();
		}
		#endregion

		/// <summary>
		/// The order of checks sets the priority: disabled beats pressed, and pressed beats
		/// focused. When disabled, all three texts use DisabledForeColor.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			base.OnPaintBackground(e);

			if (!Enabled)
			{
				PaintBackground(e.Graphics, DisabledBackColor, DisabledBorderColor, DisabledBorderWidth, DisabledForeColor, DisabledForeColor, DisabledForeColor);
				return;
			}
			
			if (isPressed)
			{
				PaintBackground(e.Graphics, PressedBackColor, PressedBorderColor, PressedBorderWidth, ForeColor, HotKeyForeColor, InfoForeColor);
				return;
			}
			
			if (Focused)
			{
				PaintBackground(e.Graphics, FocusedBackColor, FocusedBorderColor, FocusedBorderWidth, ForeColor, HotKeyForeColor, InfoForeColor);
				return;
			}
			
			PaintBackground(e.Graphics, BackColor, BorderColor, BorderWidth, ForeColor, HotKeyForeColor, InfoForeColor);
		}

		void PaintBackground(Graphics graphics, Color currentBackColor, Color currentBorderColor, Byte currentBorderWidth, Color currentForeColor, Color currentHotKeyForeColor, Color currentInfoForeColor)
		{
			DrawBackground(graphics, currentBackColor);
			DrawBorder(graphics, currentBorderColor, currentBorderWidth);
			
			// The usable width leaves a 3-pixel margin on each side, and each side label is
			// measured against a third of it.
			float WIDTH = Width - 3 - 3;
			float COLUM_WIDTH = WIDTH / 3;

			String hotKeyText = GetHotKeyText();
			MeasuredText hotKeyLabelText = new MeasuredText(this, hotKeyText, HotKeyFont, COLUM_WIDTH);
			DrawText(graphics, hotKeyLabelText, currentHotKeyForeColor, HotKeyFont, HorizontalAlignment.Left);

			MeasuredText infoLabelText = new MeasuredText(this, Info, InfoFont, COLUM_WIDTH);
			DrawText(graphics, infoLabelText, currentInfoForeColor, InfoFont, HorizontalAlignment.Right);

			// The main text gets what remains after reserving the wider side label on both sides,
			// so it stays centred without running into either label. For example, Width 206 gives
			// 200; side labels 20 and 50 wide then leave 200 - 2 * 50 = 100.
			float mainMaximalWidth = WIDTH - Math.Max(hotKeyLabelText.Size.Width, infoLabelText.Size.Width) * 2;
			MeasuredText mainText = new MeasuredText(this, Text, Font, mainMaximalWidth);
			DrawText(graphics, mainText, currentForeColor, Font, HorizontalAlignment.Center);
		}
		
		/// <summary>
		/// Fills up to but not including the last pixel column and row, the same box the border is
		/// drawn inside.
		/// </summary>
		void DrawBackground(Graphics graphics, Color color)
		{
			SolidBrush brush = new SolidBrush(color);
			int x = 0;
			int y = 0;
			int width = Width - 1;
			int height = Height - 1;
			
			graphics.FillRectangle(brush, x, y, width, height);
			brush.Dispose();
		}
		
		void DrawBorder(Graphics graphics, Color color, Byte width) 
		{
			if (width == 0)
				return;
			
			Pen pen = new Pen(color, width);
			// GDI+ centres the pen on the outline, so shifting by half the width and shrinking by
			// the full width keeps the border inside the fill. For example, width 3 draws at (1,1)
			// with size Width - 4 by Height - 4, covering pixels 0 to Width - 2.
			int xx = width / 2;
			int yy = width / 2;
			int ww = Width - 1 - width;
			int hh = Height - 1 - width;

			graphics.DrawRectangle(pen, xx, yy, ww, hh);
			pen.Dispose();
		}
		
		#region Draw text tools
		void DrawText(Graphics graphics, MeasuredText text, Color color, Font font, HorizontalAlignment alignment)
		{
			Point point = new Point();
			
			switch (alignment) 
			{
					case HorizontalAlignment.Center:
						// Integer half of the width; for example, Width 200 and a text 60 wide
						// give X = 100 - 30 = 70.
						float x = Width / 2;
						point.X = (int) (x - text.Size.Width / 2);
						break;
					case HorizontalAlignment.Left:
						point.X = 3;
						break;
					case HorizontalAlignment.Right:
						// Right-aligned text ends at Width - 5, inside the 3-pixel margin before
						// the last pixel column.
						float xx = Width - 1 - 3 - 1;
						point.X = (int) (xx - text.Size.Width);
						break;
			}
			
			// Every zone is centred vertically; for example, Height 30 and a text 14 high give Y =
			// 15 - 7 = 8.
			float y = Height / 2;
			point.Y = (int) (y - text.Size.Height / 2);

			DrawText(graphics, text, color, font, point);
		}
		
		void DrawText(Graphics graphics, MeasuredText text, Color color, Font font, Point point)
		{
			SolidBrush brush = new SolidBrush(color);
			
			graphics.DrawString(text.Text, font, brush, point.X, point.Y);
			brush.Dispose();
		}
		
		/// <summary>
		/// Digit keys show as a numbered label such as " 3." and None shows nothing. Any other key
		/// shows its enum name, so Keys.F1 becomes "F1".
		/// </summary>
		String GetHotKeyText()
		{
			switch (HotKey)
			{
				case Keys.None		: return string.Empty;
				case Keys.D0		: return  " 0.";
				case Keys.D1		: return  " 1.";
				case Keys.D2		: return  " 2.";
				case Keys.D3		: return  " 3.";
				case Keys.D4		: return  " 4.";
				case Keys.D5		: return  " 5.";
				case Keys.D6		: return  " 6.";
				case Keys.D7		: return  " 7.";
				case Keys.D8		: return  " 8.";
				case Keys.D9		: return  " 9.";
				default				: return  hotKey.ToString("G");
			}
		}
		#endregion
		
		#region Base events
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
		
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			
			if (e.Handled)
				return;
			
			// Only Enter clicks here, and Space gets no special handling. isPressed is not set, so
			// the pressed look never shows for keys.
			if (e.KeyCode == Keys.Enter)
			{
				OnClick(EventArgs.Empty);
				e.Handled = true;
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			
			if (e.Button != MouseButtons.Left)
				return;

			// Focus triggers OnGotFocus, but the explicit Invalidate still repaints when the
			// control already has focus.
			isPressed = true;
			Focus();
			Invalidate();
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			
			if (e.Button != MouseButtons.Left)
				return;
			
			// Cleared only on a left-button release, matching the check in OnMouseDown.
			isPressed = false;
			Invalidate();			
		}
		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();

			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates the container that Dispose releases.
		/// </summary>
		void InitializeComponent()
		{
			components = new Container();
		}
	}
}

/*
 * Wraps text into lines that fit a width when drawn with a given font, measured with GDI+, and
 * scales fonts by shared static settings that SetRatioToFont reads.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Security.Cryptography;

namespace Allevex.CalsaTix.Forms
{
	public class DataModule
	{
		#region Static
		/// <summary>
		/// Multiplier for font size in SetRatioToFont, e.g. 8.5 with ratio 1.2 gives 10.2, rounded
		/// up to 11.
		/// </summary>
		public static double FontRatio = 1;
		public static bool ListFontIsBold = false;

		/// <summary>
		/// Adattha a string-et az adott rendererhez s ratio-hoz
		/// </summary>
		/// <param name="txt">A string</param>
		/// <param name="font">A renderelshez a Font</param>
		/// <param name="maxWidth">Devideszommho</param>
		public static string[] DevideString(string txt, Font font, double maxWidth, bool reformat)
		{
			// The throwaway control only supplies a Graphics for measuring; both are disposed on
			// return.
			using (Control ctr = new Control())
			{
				using (Graphics g = ctr.CreateGraphics())
				{
					if (reformat)
						txt = txt.Replace("\r\n", " ");
					SizeF size = g.MeasureString(txt, font);
					// Text that fits whole comes back as a single line.
					if (size.Width <= maxWidth)
						return new string[] { txt };

					string result = "";
					string actSentence = "";
					string[] sentences = txt.Split(' ');
					foreach (string sentenced in sentences)
					{
						// Greedy fill: the next word joins the current line if the combined width
						// still fits.
						size = g.MeasureString((actSentence == "" ? sentenced : actSentence + ' ' + sentenced), font);
						if (size.Width <= maxWidth)
							actSentence += (actSentence == "" ? sentenced : ' ' + sentenced);
						else
						{
							if (actSentence != "")
							{
								result += actSentence + "\r\n";
								actSentence = "";
							}

							size = g.MeasureString(sentenced, font);
							if (size.Width <= maxWidth)
								actSentence = sentenced;
							else
							{
								// A word wider than maxWidth on its own is split character by
								// character.
								foreach (char c in sentenced)
								{
									size = g.MeasureString(actSentence + Convert.ToString(c), font);
									if (size.Width <= maxWidth)
										actSentence += c;
									else
									{
										result += actSentence + "\r\n";
										actSentence = Convert.ToString(c);
									}
								}
							}
						}
					}
					if (result != "" && !result.EndsWith("\r\n"))
						result += "\r\n";
					result += actSentence;
					// Lines are built joined by CRLF, so removing CR and splitting on LF yields
					// the line array.
					return result.Replace("\r", "").Split('\n');
				}
			}
		}

		public static Font SetRatioToFont(Font mFont)
		{
			// When ListFontIsBold is set, bold replaces the original style.
			return new Font(mFont.Name, (int)Math.Ceiling(mFont.Size * FontRatio), (DataModule.ListFontIsBold ? FontStyle.Bold : mFont.Style));
		}
		#endregion
	}

}

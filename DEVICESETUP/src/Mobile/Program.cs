/*
 * Starts the configuration program: Program DESCRIPTION.xml [PREVIOUS-CONFIG.xml] [HIDDEN-ID ...].
 * A previous configuration that fits the description is applied; after an OK close the
 * configuration XML is printed on its own line.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
namespace Mobile {

internal class Program
{
	[STAThread]
	static void Main(string[] args)
											{
												int[] hidden = args.Skip(2).Select(Int32.Parse).ToArray();
												frmMain form = new frmMain(File.ReadAllText(args[0]), Path.GetFileName(args[0]), hidden);
												if (args.Length > 1 && args[1] != "")
													{
														string previous = File.ReadAllText(args[1]);
														if (form.validateConfigurationString(previous))
															{
																form.SetStrConfig(previous);
															}
													}
												Application.Run(form);
												if (form.OkClosing())
													{
														Console.WriteLine();
														Console.WriteLine(form.GetStrConfig());
													}
											}
} //class
} // namespace  Mobile

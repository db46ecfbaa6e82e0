/*
 * The parameter kinds of the device description. Each shows its name in a label (ValueGui) and
 * edits its value in a control (EditGui) placed by the FIXED_* constants; Show loads the editor
 * from Value/ValueNum and every edit writes them back.
 *   STRING:  a text box; Value only.
 *   NUMERIC: an up-down box within MIN..MAX; Value and ValueNum both hold the number.
 *   ENUM:    a list of the ITEM children (NAME shown, VALUE its number) in an EnumCollection;
 *            Value the shown name, ValueNum its number. VALUE of the parameter is the number.
 */
namespace DEVICE_SETUP {

using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

public abstract class EditedParameter : Parameter
{
	protected EditedParameter(Control editor)
															{
																Label label = new Label();
																label.Location = new Point(FIXED_X_1, FIXED_Y);
																label.Width = FIXED_X_2 - FIXED_X_1;
																ValueGui = label;
																editor.Location = new Point(FIXED_X_2, FIXED_Y);
																editor.Width = FIXED_WIDTH;
																EditGui = editor;
															}

	/// <summary>
	/// Sets the starting value given by the description's VALUE attribute.
	/// </summary>
	public abstract void SetValue(string value);

	public override void Show()
															{
																((Label)ValueGui).Text = Name;
															}

	public override void Update(DeviceSetup scanner)
															{
																if (ValueNum == null)
																	scanner.setParameterString(UInt32.Parse(id), Value);
																else
																	scanner.setParameter(UInt32.Parse(id), UInt32.Parse(ValueNum));
															}
} //class

public class StringParameter : EditedParameter
{
	public StringParameter() : base(new TextBox())
															{
																((TextBox)EditGui).TextChanged += delegate { Value = ((TextBox)EditGui).Text; };
															}

	public override void SetValue(string value)
															{
																Value = value;
															}

	public override void Show()
															{
																base.Show();
																((TextBox)EditGui).Text = Value;
															}
} //class

public class NumericParameter : EditedParameter
{
	private decimal min, max;

	public NumericParameter(XmlNode node) : base(new NumericUpDown())
															{
																min = Decimal.Parse(SetupNodeFactory.Attribute(node, "MIN"));
																max = Decimal.Parse(SetupNodeFactory.Attribute(node, "MAX"));
																((NumericUpDown)EditGui).ValueChanged += delegate { SetValue(((NumericUpDown)EditGui).Value.ToString()); };
															}

	public override void SetValue(string value)
															{
																Value = value;
																ValueNum = value;
															}

	public override void Show()
															{
																base.Show();
																NumericUpDown editor = (NumericUpDown)EditGui;
																string current = ValueNum;
																editor.Minimum = min;
																editor.Maximum = max;
																editor.Value = Math.Min(max, Math.Max(min, Decimal.Parse(current)));
																SetValue(editor.Value.ToString());
															}
} //class

public class EnumParameter : EditedParameter
{
	private EnumCollection items = new EnumCollection();

	public EnumParameter(XmlNode node) : base(new ComboBox())
															{
																ComboBox editor = (ComboBox)EditGui;
																editor.DropDownStyle = ComboBoxStyle.DropDownList;
																foreach (XmlNode item in node.SelectNodes("ITEM"))
																	{
																		items.Add(SetupNodeFactory.Attribute(item, "NAME"), SetupNodeFactory.Attribute(item, "VALUE"));
																		editor.Items.Add(SetupNodeFactory.Attribute(item, "NAME"));
																	}
																editor.SelectedIndexChanged += delegate
																	{
																		Value = (string)editor.SelectedItem;
																		ValueNum = items[Value];
																	};
															}

	public override void SetValue(string value)
															{
																ValueNum = value;
																Value = items.GetValueName(value);
															}

	public override void Show()
															{
																base.Show();
																((ComboBox)EditGui).SelectedItem = Value;
															}
} //class

} //namespace

/*
 * Turns one element of the XML device description into its setup node: the root and TYPE="NODE"
 * give a folder (GroupNode); STRING, NUMERIC and ENUM give the matching Parameter, with NAME, TYPE,
 * id and the starting VALUE taken from the element. Any other TYPE throws.
 */
namespace DEVICE_SETUP {

using System;
using System.Xml;

public class SetupNodeFactory
{
	public static SetupNode Create(XmlNode node, DeviceSetup device)
															{
																string type = Attribute(node, "TYPE");
																if (node == node.OwnerDocument.DocumentElement || type == "NODE")
																	{
																		GroupNode group = new GroupNode();
																		group.Name = Attribute(node, "NAME");
																		group.Type = "NODE";
																		return group;
																	}

																EditedParameter param;
																switch (type)
																	{
																		case "STRING":	param = new StringParameter(); break;
																		case "NUMERIC":	param = new NumericParameter(node); break;
																		case "ENUM":	param = new EnumParameter(node); break;
																		default:		throw new Exception("unknown TYPE '" + type + "' of " + Attribute(node, "NAME"));
																	}
																param.Name = Attribute(node, "NAME");
																param.Type = type;
																param.id = Attribute(node, "id");
																param.TheDevice = device;
																param.SetValue(Attribute(node, "VALUE"));
																return param;
															}

	internal static string Attribute(XmlNode node, string name)
															{
																XmlNode attribute = node.Attributes.GetNamedItem(name);
																return attribute == null ? null : attribute.Value;
															}
} //class
}

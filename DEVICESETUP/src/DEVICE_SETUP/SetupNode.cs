/*
 * Defines the abstract node types behind the configuration tree. SetupNode holds a name, a type,
 * two GUI objects and a checked flag that starts true; Parameter adds string and numeric values,
 * an id and the DeviceSetup it belongs to. Subclasses supply Show and Update; the form casts both
 * GUI objects to controls and treats a null ValueGui as a folder.
 */
namespace DEVICE_SETUP {

using System;
using System.Windows.Forms;

/// <summary>
/// This abstract class is a generic rapresentation of "Setup Node" and all
/// setup nodes will inherit that class.
/// </summary>
public abstract class SetupNode
{
	public string		Name;		// node name
	public string		Type;		// node type

	public object		ValueGui;	// GUI that shows the node value
	public object		EditGui;	// GUI that edits the node value

	/// <summary>
	/// Overrride from this method in order to show the right GUI.
	/// </summary>
	public abstract void Show();

	/// <summary>
	/// Overrride from this method in order to update the device setup
	/// from the GUI and update the ParamValues table directly.
	/// </summary>
	/// <param name="scanner"></param>
	public abstract void Update(DeviceSetup scanner);
	
	/// <summary>
	/// This member indicates if the node was checked in the last session
	/// </summary>
	public bool isChecked = true;
		
	public SetupNode()
															{
															}
	public override string ToString()
															{
																return null;
															}

} // class

/// <summary>
/// This class is the rapresentation a "Parameter" node
/// </summary>
public abstract class Parameter : SetupNode
{
	protected const int FIXED_Y = 96;
	protected const int FIXED_X_1 = 48;
	protected const int FIXED_X_2 = 192;
	protected const int FIXED_WIDTH = 140;

	public string		Value;		// string parameter value
	public string		ValueNum;	// numeric parameter value
	public string   	id;			// ID of the parameter
	public DeviceSetup TheDevice;	// a Parameter has a reference to the device


	public Parameter()
															{
															}

	/// <summary>
	/// Gives the text shown after the name in the status bar; e.g. id 12 with Value On yields id=12
	/// String[On].
	/// </summary>
	public override string ToString()
															{
																return "id=" + id + " String[" + Value  + "]";
															}

}
  

} //namespace

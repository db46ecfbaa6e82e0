/*
 * A folder of the configuration tree: it has no GUI of its own (a null ValueGui marks a folder to
 * the form) and nothing to show or send to the device.
 */
namespace DEVICE_SETUP {

using System;

public class GroupNode : SetupNode
{
	public override void Show()
															{
															}

	public override void Update(DeviceSetup scanner)
															{
															}
} //class
}

/*
 * Stores the XML device description text given at construction and exposes it read-only, with a
 * status value that starts at zero.
 */
namespace DEVICE_SETUP {

using System;


public class DeviceSetup
{




      private string m_XMLDescription;

      private int status=0;
      public DeviceSetup(string xmltext)
      {
            m_XMLDescription = xmltext;
      }
	
// 	readonly property
	public int Status
	{
		get {return status;}
	}

	public string XMLDescription
	{
		get {return m_XMLDescription;}
	}

	public void setParameter(uint ParameterIdentifier, uint ParameterValue)
	{
	}
	public void setParameterString(uint ParameterIdentifier,String ParameterValue)
	{
	}
} //class
}

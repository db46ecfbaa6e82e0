/*
 * Keeps name/value string pairs in insertion order and looks them up in either direction by linear
 * search with string equality. Each lookup returns the first match, or null when none matches;
 * duplicates are stored, so a later pair repeating a name or value is never returned by that
 * lookup.
 */
namespace DEVICE_SETUP {
using System;
using System.Collections;

public class EnumCollection
{
	internal class EnumPair
	{
		public string Name;
		public string Value;
		public EnumPair(string MyName, string MyValue)
											{
											    Name = MyName;
											    Value = MyValue;
											}
	}


	private ArrayList list;

	public EnumCollection()
											{
												list = new ArrayList();
												list.Clear();
											}

	public void Add(string Name, string Value)
											{
												list.Add( new EnumPair(Name, Value) );
											}

	public string GetValueName(string EnumValue)
											{

												for(int i=0; i<list.Count; i++)
													{
														EnumPair ep = (EnumPair) list[i];

														if(EnumValue == ep.Value)
															{
																return ep.Name;
															}
													}
												return null;
											}
	public string this[string EnumName]
											{
												get {
														for(int i=0; i<list.Count; i++)
															{
																EnumPair ep = (EnumPair) list[i];

																if(EnumName == ep.Name)
																	{
																		return ep.Value;
																	}
															}
														return null;
													}
											}
	/// <summary>
	/// Returns the value at that position, or null at or past Length; a negative index reaches
	/// ArrayList, which throws.
	/// </summary>
	public string this[int EnumIndex]
											{
												get {
														if(EnumIndex<list.Count)
															{
																EnumPair ep = (EnumPair) list[EnumIndex];
																return ep.Value;
															}
														return null;
													}
											}

	public int Length
											{
												get 
													{
														return list.Count;
													}
											}




} //class
}

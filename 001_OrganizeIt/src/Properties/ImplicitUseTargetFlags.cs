/*
 * Bit flags for use targets; Default equals Itself, and WithMembers equals 3.
 */
using System;

namespace OrganizeIt.Properties
{
	[Flags]
	public enum ImplicitUseTargetFlags
	{
		Default=Itself,
		Itself=1,     
		Members=2, 
		WithMembers=Itself|Members
	}
}

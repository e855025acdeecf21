/*
 * Bit flags for kinds of use; Default combines Access, Assign and fixed-signature instantiation
 * into the value 7.
 */
using System;

namespace OrganizeIt.Properties
{
	[Flags]
	public enum ImplicitUseKindFlags{
		Default=Access | Assign | InstantiatedWithFixedConstructorSignature,
		Access=1,
		Assign=2,  
		InstantiatedWithFixedConstructorSignature=4, 
		InstantiatedNoFixedConstructorSignature=8,  
	}
}

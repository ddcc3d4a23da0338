/*
 * Flags: Read is 1 and Write 2; ReadWrite is 3, while ReadExecute 5 and WriteExecute 6 add the
 * unnamed bit 4.
 */
namespace Core2
{
	#region Namespaces
	using System;
	#endregion
	
	[Flags]
	internal enum Permissions
	{
	    ReadWrite = 0x00000003,
	    NoAccess = 0,
	    Read = 0x00000001,
	    ReadExecute = 0x00000005,
	    Write = 0x00000002,
	    WriteExecute = 0x00000006,
	    Extended = 0x00001000,
	    Archive = 0x00002000
    }
}

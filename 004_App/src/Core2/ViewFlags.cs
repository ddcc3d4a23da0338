/*
 * Flags with combined members: Option3Combined is Option1|Option2, Option6Combined is
 * Option2|Option4, Option768 is Option256|Option512, and Option20, 0x14, includes Option4.
 * Option14 is 0x4000.
 */
namespace Core2
{
	#region Namespaces
	using System;
	#endregion
	
	[Flags]
	internal enum ViewFlags
	{
	    None = 0,
	    Option1 = 0x00000001,
	    Option4 = 0x00000004,
	    Option3Combined = 0x00000003,
	    Option14 = 0x00004000,
	    Option2 = 0x00000002,
	    Option6Combined = 0x00000006,
	    Option48 = 0x00000030,
	    Option64 = 0x00000040,
	    Option20 = 0x00000014,
	    Option10 = 0x0000000A,
	    Option256 = 0x00000100,
	    Option512 = 0x00000200,
	    Option768 = 0x00000300,
	    Option4096 = 0x00001000,
	    Option8192 = 0x00002000,
	    Option65536 = 0x00010000,
	    Option262144 = 0x00040000
    }
}

/*
 * Flags enum in which each BitN member equals 1 << N, so Bit11 is 2048; members are declared out
 * of order, and AllBits is int.MaxValue, covering bits 0 to 30.
 */
namespace Core2
{
	#region Namespaces
	using System;
	#endregion
	
	[Flags]
	internal enum BitFlags
	{
		AllBits = 0x7FFFFFFF,
		Bit27 = 0x08000000,
		Bit11 = 2048,
		Bit1 = 2,
		Bit2 = 4,
		Bit8 = 256,
		Bit16 = 65536,
		Bit7 = 128,
		Bit26 = 67108864,
		Bit18 = 262144,
		Bit5 = 32,
		Bit6 = 64,
		Bit3 = 8,
		Bit9 = 512,
		Bit10 = 1024,
		Bit17 = 131072,
		Bit0 = 1,
		Bit4 = 16,
		Bit14 = 16384,
		Bit12 = 4096,
		Bit15 = 32768
	}
}

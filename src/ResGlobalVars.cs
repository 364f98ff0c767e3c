/*
 * Keeps the state that parts of the program share in static fields: step flags, inputs, a count,
 * and a struct of settings reached through __R.
 */
namespace ProConOS_eCLR
{
	using System.Runtime.InteropServices;

	public struct ResRetainVars
	{
		public short iAmountOfBottlesForThisMachine;
		public uint tInfeedBottleCollectionTimer;
		public uint tInfeedCylinderWait;
	}

	public static unsafe class ResGlobalVars
	{
		/// <summary>
		/// Allocated zero-filled on first use of the class and never freed. Runtime.Set changes a
		/// boxed copy of the struct and writes that copy back through this pointer.
		/// </summary>
		public static ResRetainVars* __R = (ResRetainVars*)NativeMemory.AllocZeroed((nuint)sizeof(ResRetainVars));
		public static bool bBypassStep_1;
		public static bool bBypassStep_2;
		public static bool bBypassStep_3;
		public static bool bFillingBypass_Started;
		public static bool bDoFillingByPass;
		public static bool AUTO;
		public static bool KAP_STEG_STARTAD;
		public static bool DISK_STEG_STARTAT;
		public static bool IP_1;
		public static bool IP_2;
		public static bool ICM_1;
		public static bool ICM_2;
		public static bool IB_1;
		public static bool INP_1;
		public static bool bOKtoEjectBottles;
		public static short iCountedBottlesFillingBypass;
	}
}

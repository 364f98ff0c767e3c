// Stand-in for the eCLR runtime library System.Iec61131Lib (and the namespaces pcoLib and
// System.Iec61131Lib.Iec61131Types): the attributes and the IEC 61131-3 standard function blocks
// that the program uses. Timers read the runtime stand-in's millisecond clock, Runtime.Clock.
namespace pcoLib
{
}

namespace System.Iec61131Lib.Iec61131Types
{
}

namespace System.Iec61131Lib
{
	using ProConOS_eCLR;

	public class PROGRAM : Attribute
	{
	}

	public class FUNCTION_BLOCK : Attribute
	{
	}

	public class __CSS
	{
	}

	public class TimerBlock
	{
		public bool IN, Q;
		public uint PT;
		protected bool M;
		protected uint start;

		public void __Init()
		{
			IN = Q = M = false;
			PT = start = 0;
		}

		protected bool Elapsed => Runtime.Clock - start >= PT;
	}

	public class TON : TimerBlock
	{
		public void __Process()
		{
			if (IN && !M)
			{
				start = Runtime.Clock;
			}
			M = IN;
			Q = IN && Elapsed;
		}
	}

	public class TOF : TimerBlock
	{
		public void __Process()
		{
			if (!IN && Q && !M)
			{
				start = Runtime.Clock;
			}
			M = !IN && Q;
			Q = IN || M && !Elapsed;
		}
	}

	public class TP : TimerBlock
	{
		public void __Process()
		{
			if (IN && !M && !Q)
			{
				Q = true;
				start = Runtime.Clock;
			}
			M = IN;
			Q = Q && !Elapsed;
		}
	}

	/// <summary>
	/// CV rises on every CU edge without the upper limit that stops the IEC 61131-3 CTU.
	/// </summary>
	public class CTU
	{
		public bool CU, RESET, Q;
		public short PV, CV;
		bool lastCU;

		public void __Init()
		{
			CU = RESET = Q = lastCU = false;
			PV = CV = 0;
		}

		public void __Process()
		{
			if (RESET)
			{
				CV = 0;
			}
			else if (CU && !lastCU)
			{
				CV++;
			}
			lastCU = CU;
			Q = CV >= PV;
		}
	}

	public class EdgeBlock
	{
		public bool CLK, Q;
		protected bool lastCLK;

		public void __Init()
		{
			CLK = Q = lastCLK = false;
		}
	}

	public class R_TRIG : EdgeBlock
	{
		public void __Process()
		{
			Q = CLK && !lastCLK;
			lastCLK = CLK;
		}
	}

	public class F_TRIG : EdgeBlock
	{
		public void __Process()
		{
			Q = !CLK && lastCLK;
			lastCLK = CLK;
		}
	}
}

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

	public class TON
	{
		public bool IN, Q;
		public uint PT;
		bool running;
		uint start;

		public void __Init()
		{
			IN = Q = running = false;
			PT = start = 0;
		}

		public void __Process()
		{
			if (IN && !running)
			{
				running = true;
				start = Runtime.Clock;
			}
			running = IN;
			Q = IN && Runtime.Clock - start >= PT;
		}
	}

	public class TOF
	{
		public bool IN, Q;
		public uint PT;
		bool running;
		uint start;

		public void __Init()
		{
			IN = Q = running = false;
			PT = start = 0;
		}

		public void __Process()
		{
			if (!IN && Q && !running)
			{
				running = true;
				start = Runtime.Clock;
			}
			running = !IN && Q;
			Q = IN || running && Runtime.Clock - start < PT;
		}
	}

	public class TP
	{
		public bool IN, Q;
		public uint PT;
		bool lastIN;
		uint start;

		public void __Init()
		{
			IN = Q = lastIN = false;
			PT = start = 0;
		}

		public void __Process()
		{
			if (IN && !lastIN && !Q)
			{
				Q = true;
				start = Runtime.Clock;
			}
			lastIN = IN;
			Q = Q && Runtime.Clock - start < PT;
		}
	}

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

	public class R_TRIG
	{
		public bool CLK, Q;
		bool lastCLK;

		public void __Init()
		{
			CLK = Q = lastCLK = false;
		}

		public void __Process()
		{
			Q = CLK && !lastCLK;
			lastCLK = CLK;
		}
	}

	public class F_TRIG
	{
		public bool CLK, Q;
		bool lastCLK;

		public void __Init()
		{
			CLK = Q = lastCLK = false;
		}

		public void __Process()
		{
			Q = !CLK && lastCLK;
			lastCLK = CLK;
		}
	}
}

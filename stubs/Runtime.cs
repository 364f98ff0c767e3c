// Stand-in for the ProConOS eCLR runtime: creates the program, calls __Init() once and then
// __Process() every 10 ms scan, keeping the millisecond clock that the timers read. Input comes
// from standard input instead of the machine: see the README.
namespace ProConOS_eCLR
{
	using System;
	using System.Reflection;

	public unsafe class Runtime
	{
		public static uint Clock;
		readonly FillingBypassController Program = new FillingBypassController();

		public Runtime()
		{
			Program.__Init();
		}

		public static void Main()
		{
			Runtime runtime = new Runtime();
			for (string line; (line = Console.ReadLine()) != null;)
			{
				Console.WriteLine(runtime.Step(line));
			}
		}

		public string Step(string line)
		{
			uint ms = 1;
			foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
			{
				string[] pair = word.Split('=', 2);
				try
				{
					if (pair.Length == 1)
					{
						ms = uint.Parse(word);
					}
					else
					{
						Set(pair[0], pair[1]);
					}
				}
				catch (SystemException e)
				{
					return word + ": " + e.Message;
				}
			}
			for (uint end = Clock + ms; Clock < end;)
			{
				Clock += 10;
				Program.__Process();
			}
			return $"{Clock} ms: started={ResGlobalVars.bFillingBypass_Started} count={ResGlobalVars.iCountedBottlesFillingBypass} step1={ResGlobalVars.bBypassStep_1} step2={ResGlobalVars.bBypassStep_2} step3={ResGlobalVars.bBypassStep_3} eject={ResGlobalVars.bOKtoEjectBottles}";
		}

		void Set(string name, string text)
		{
			FieldInfo field = typeof(ResGlobalVars).GetField(name) ?? typeof(ResRetainVars).GetField(name) ?? typeof(FillingBypassController).GetField(name);
			if (field == null)
			{
				throw new MissingFieldException("no such variable");
			}
			object value = field.FieldType == typeof(bool) ? text == "1" : Convert.ChangeType(text, field.FieldType);
			if (field.DeclaringType == typeof(ResRetainVars))
			{
				object retain = *ResGlobalVars.__R;
				field.SetValue(retain, value);
				*ResGlobalVars.__R = (ResRetainVars)retain;
			}
			else
			{
				field.SetValue(field.IsStatic ? null : Program, value);
			}
		}
	}
}

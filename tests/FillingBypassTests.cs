/*
 * Drives the controller through Runtime.Step and checks the shared statics afterwards. Each Step
 * text first sets variables, then runs 10 ms scans for the given number of milliseconds, or one
 * scan when no number is given, so each wait below is a count of scans.
 */
namespace ProConOS_eCLR
{
	using System;
	using System.Reflection;
	using Xunit;

	public unsafe class FillingBypassTests
	{
		readonly Runtime runtime = new Runtime();

		public FillingBypassTests()
		{
			foreach (FieldInfo field in typeof(ResGlobalVars).GetFields())
			{
				// Activator cannot create a pointer, so the struct behind __R is zeroed through
				// the pointer below instead.
				if (!field.FieldType.IsPointer)
				{
					field.SetValue(null, Activator.CreateInstance(field.FieldType));
				}
			}
			*ResGlobalVars.__R = default;
		}

		[Fact]
		public void StartNeedsBypassWithoutAutoOrOtherSequence()
		{
			runtime.Step("bDoFillingByPass=1");
			Assert.True(ResGlobalVars.bFillingBypass_Started);
			foreach (string other in new[] { "AUTO", "KAP_STEG_STARTAD", "DISK_STEG_STARTAT" })
			{
				runtime.Step(other + "=1");
				Assert.False(ResGlobalVars.bFillingBypass_Started);
				runtime.Step(other + "=0");
			}
			ResGlobalVars.bBypassStep_1 = true;
			runtime.Step("AUTO=1 IP_1=1 IB_1=0");
			Assert.False(ResGlobalVars.bBypassStep_2);
		}

		[Fact]
		public void CountsBottlesThenStep1AfterCollectionTime()
		{
			runtime.Step("iAmountOfBottlesForThisMachine=2 tInfeedBottleCollectionTimer=500 IP_1=1 ICM_1=1 IB_1=1 ICM_2=1");
			runtime.Step("ICM_2=0 200");
			// An edge in the same scan that sets bDoFillingByPass is not counted: two rising edges
			// give a count of 1.
			runtime.Step("bDoFillingByPass=1 ICM_2=1");
			runtime.Step("ICM_2=0");
			runtime.Step("ICM_2=1 200");
			Assert.Equal(1, ResGlobalVars.iCountedBottlesFillingBypass);
			runtime.Step("ICM_2=0");
			runtime.Step("ICM_2=1");
			Assert.Equal(2, ResGlobalVars.iCountedBottlesFillingBypass);
			// 49 scans and then one more put step 1 exactly 500 ms after the second counted edge,
			// and by then the count is already back to 0.
			runtime.Step("ICM_2=0 490");
			Assert.Equal(0, ResGlobalVars.iCountedBottlesFillingBypass);
			Assert.False(ResGlobalVars.bBypassStep_1);
			runtime.Step("");
			Assert.True(ResGlobalVars.bBypassStep_1);
		}

		[Fact]
		public void Step2ThenStep3AfterCylinderWait()
		{
			ResGlobalVars.bBypassStep_1 = true;
			runtime.Step("tInfeedCylinderWait=300 bDoFillingByPass=1 IP_1=1 ICM_1=1");
			Assert.True(ResGlobalVars.bBypassStep_2);
			Assert.False(ResGlobalVars.bBypassStep_1);
			// 29 scans plus 1 put step 3 exactly 300 ms after the scan that set step 2.
			runtime.Step("ICM_1=0 290");
			Assert.False(ResGlobalVars.bBypassStep_3);
			runtime.Step("");
			Assert.True(ResGlobalVars.bBypassStep_3);
			Assert.False(ResGlobalVars.bBypassStep_2);
		}

		[Fact]
		public void EjectionSetAndReset()
		{
			runtime.Step("bDoFillingByPass=1 IP_1=1 INP_1=1 IB_1=1");
			runtime.Step("IP_1=0");
			Assert.True(ResGlobalVars.bOKtoEjectBottles);
			runtime.Step("IP_2=1");
			Assert.False(ResGlobalVars.bOKtoEjectBottles);
		}

		[Fact]
		public void ResetClearsSteps1And2Only()
		{
			ResGlobalVars.bBypassStep_1 = ResGlobalVars.bBypassStep_2 = ResGlobalVars.bBypassStep_3 = true;
			// An unknown name would make Step return an error without scanning. This test passes
			// only if Set finds bFillingBypassReset as a field on the controller.
			runtime.Step("bFillingBypassReset=1");
			Assert.False(ResGlobalVars.bBypassStep_1);
			Assert.False(ResGlobalVars.bBypassStep_2);
			Assert.True(ResGlobalVars.bBypassStep_3);
		}
	}
}

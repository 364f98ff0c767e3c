namespace ProConOS_eCLR
{
	using System;
	using pcoLib;
	using System.Iec61131Lib.Iec61131Types;
	using System.Iec61131Lib;

	#region __PrototypeDeclaration__
	#endregion

	#region PROGRAM
	[System.Iec61131Lib.PROGRAM()]
	public class FillingBypassController
	{
		#region Program Variables		
		public bool bFillingBypassReset; // Lets any part of the code reset bypass steps 1 and 2, manually or automatically
		[System.Iec61131Lib.FUNCTION_BLOCK()]
		public TON ton_Delay_Push = new TON();
		[System.Iec61131Lib.FUNCTION_BLOCK()]
		public TON InfeedCylinderPushTimer = new TON();
		[System.Iec61131Lib.FUNCTION_BLOCK()]
		public CTU countBottles = new CTU();
		[System.Iec61131Lib.FUNCTION_BLOCK()]
		public TOF timerOffResetCounter = new TOF();
		[System.Iec61131Lib.FUNCTION_BLOCK()]
		public TP tWaitingForLastBottlePulse = new TP();
		[System.Iec61131Lib.FUNCTION_BLOCK()]
		public F_TRIG fbFTRIG_last_bottle = new F_TRIG();
		[System.Iec61131Lib.FUNCTION_BLOCK()]
		public R_TRIG fbRTRIGbottleCount = new R_TRIG();
		[System.Iec61131Lib.FUNCTION_BLOCK()]
		public TP FalsePositivePulse = new TP();
		public System.Boolean FillingBypass__90;
		public System.Boolean FillingBypass__92;
		public System.Iec61131Lib.__CSS CssContext;
		public System.Boolean __temp_1;
		public System.Boolean __temp_2;
		public System.Boolean __temp_3;
		public System.Boolean __temp_4;
		public System.Boolean __temp_5;
		#endregion
		
		#region __INIT_RETAINS & __INITIALIZATION
		/// <summary>
		/// Initializes the timers, counters and edge detectors.
		/// </summary>
		public void __Init()
		{
			this.ton_Delay_Push.__Init();
			this.InfeedCylinderPushTimer.__Init();
			this.countBottles.__Init();
			this.timerOffResetCounter.__Init();
			this.tWaitingForLastBottlePulse.__Init();
			this.fbFTRIG_last_bottle.__Init();
			this.fbRTRIGbottleCount.__Init();
			this.FalsePositivePulse.__Init();
		}
		public void __RInit()
		{
		}
		public void rctor()
		{
		}
		#endregion
	
		#region __PROGRAM_CODE
		/// <summary>
		/// Resets the bypass steps on request
		/// Starts the filling bypass when its conditions are met
		/// Counts the pushed bottles and waits for the last one before step 1
		/// Advances through steps 2 and 3 and controls the bottle ejection
		/// </summary>
		unsafe public void __Process()
		{
			// The reset runs before the step logic, so a step set later in the same scan is kept
			// even if the reset is still active.
			this.__temp_1 = bFillingBypassReset;
			if (this.__temp_1) {
				ResGlobalVars.bBypassStep_1 = false;
			}
			if (this.__temp_1) {
				ResGlobalVars.bBypassStep_2 = false;
			}
			// Recomputed every scan, so dropping bDoFillingByPass, entering AUTO or starting
			// either other sequence stops the timers and blocks every further step.
			ResGlobalVars.bFillingBypass_Started = (ResGlobalVars.bDoFillingByPass & !ResGlobalVars.AUTO) & (!ResGlobalVars.KAP_STEG_STARTAD & !ResGlobalVars.DISK_STEG_STARTAT);
			this.FillingBypass__90 = ResGlobalVars.bFillingBypass_Started & ResGlobalVars.IP_1 & ResGlobalVars.ICM_1;
			// Counts pushed bottles
			this.fbRTRIGbottleCount.CLK = ResGlobalVars.ICM_2;
			this.fbRTRIGbottleCount.__Process();
			// convert it to a 200 ms pulse to avoid false positives when the conveyor is stopped
			this.FalsePositivePulse.IN = this.fbRTRIGbottleCount.Q;
			this.FalsePositivePulse.PT = 200;
			this.FalsePositivePulse.__Process();
			// count the bottles
			this.countBottles.CU = this.FalsePositivePulse.Q;
			// reset counter to keep clean when not in sequence
			this.timerOffResetCounter.IN = ResGlobalVars.iCountedBottlesFillingBypass >= (*ResGlobalVars.__R).iAmountOfBottlesForThisMachine;
			this.timerOffResetCounter.PT = 100;
			this.timerOffResetCounter.__Process();
			this.countBottles.RESET = this.timerOffResetCounter.Q | !ResGlobalVars.bFillingBypass_Started;
			// bottle count for speed
			this.countBottles.PV = (*ResGlobalVars.__R).iAmountOfBottlesForThisMachine;
			this.countBottles.__Process();
			// Wait a moment before we set the flag to false
			// This is to give the last bottle a chance to be pushed
			this.tWaitingForLastBottlePulse.IN = this.countBottles.Q;
			// Copied after the counter runs, so the reset check sees the previous scan's count.
			ResGlobalVars.iCountedBottlesFillingBypass = this.countBottles.CV;
			this.tWaitingForLastBottlePulse.PT = (*ResGlobalVars.__R).tInfeedBottleCollectionTimer;
			this.tWaitingForLastBottlePulse.__Process();
			// Step 1 latches on the falling edge of this pulse, when the collection time after
			// reaching the target count has run out, so any late bottle still gets pushed first.
			this.fbFTRIG_last_bottle.CLK = this.tWaitingForLastBottlePulse.Q;
			this.fbFTRIG_last_bottle.__Process();
			this.FillingBypass__92 = this.FillingBypass__90 & this.fbFTRIG_last_bottle.Q;
			if (this.FillingBypass__92) {
				ResGlobalVars.bBypassStep_1 = true;
			}
			// Step 2 is set and step 1 cleared on the same condition, so only one of the two steps
			// is active at a time.
			this.__temp_2 = (ResGlobalVars.bFillingBypass_Started & ResGlobalVars.bBypassStep_1 & ResGlobalVars.IP_1 & !ResGlobalVars.IB_1);
			if (this.__temp_2) {
				ResGlobalVars.bBypassStep_2 = true;
			}
			if (this.__temp_2) {
				ResGlobalVars.bBypassStep_1 = false;
			}
			// The push waits tInfeedCylinderWait after step 2 starts; leaving step 2 resets the
			// timer.
			this.InfeedCylinderPushTimer.IN = ResGlobalVars.bFillingBypass_Started & ResGlobalVars.bBypassStep_2;
			this.InfeedCylinderPushTimer.PT = (*ResGlobalVars.__R).tInfeedCylinderWait;
			this.InfeedCylinderPushTimer.__Process();
			this.__temp_3 = InfeedCylinderPushTimer.Q & !ResGlobalVars.ICM_1;
			// Always true, so ICM_2 has no effect on the step 3 transition.
			this.__temp_4 = !ResGlobalVars.ICM_2 | ResGlobalVars.ICM_2;
			this.__temp_5 = (__temp_3 & __temp_4 & !ResGlobalVars.INP_1);
			if (this.__temp_5) {
				ResGlobalVars.bBypassStep_3 = true;
			}
			if (this.__temp_5) {
				ResGlobalVars.bBypassStep_2 = false;
			}
			// Initiates the ejection sequence
			if (ResGlobalVars.bFillingBypass_Started & ResGlobalVars.IP_1 & ResGlobalVars.INP_1 & ResGlobalVars.IB_1) {
				ResGlobalVars.bOKtoEjectBottles = true;
			}
			// Resets the ejection sequence
			if (ResGlobalVars.bFillingBypass_Started & ResGlobalVars.bOKtoEjectBottles & ResGlobalVars.IP_2) {
				ResGlobalVars.bOKtoEjectBottles = false;
			}
		}
		#endregion
	}
	#endregion DECLARATION
}

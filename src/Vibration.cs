/*
 * Makes a short vibration pulse by driving every device reported by the coredll NLed API: the
 * count is read once when the class loads, and vibrate starts a thread that switches all of them
 * on, sleeps 20 ms and switches them off.
 */
using System.Runtime.InteropServices;
using System.Threading;

namespace BallGame
{
	[StructLayout(LayoutKind.Sequential)]
	internal class NLED_SETTINGS_INFO
	{
		public uint LedNum;
		public uint OffOnBlink;
		public int TotalCycleTime;
		public int OnTime;
		public int OffTime;
		public int MetaCycleOn;
		public int MetaCycleOff;
	}
 
	[StructLayout(LayoutKind.Sequential)]
	internal class NLED_COUNT_INFO
	{
		public int cLeds;
	}
 
	static class Vibration
	{
		const int NLED_COUNT_INFO_ID = 0;
		const int NLED_SETTINGS_INFO_ID = 2;
 
		[DllImport("coredll.dll")]
		private static extern bool NLedGetDeviceInfo(uint nID, NLED_COUNT_INFO pOutput);
 
		[DllImport("coredll.dll")]
		private static extern bool NLedSetDevice(uint nID, NLED_SETTINGS_INFO pOutput);
 
		private static void SetLedStatus(Status status)
		{
			NLED_SETTINGS_INFO settings = new NLED_SETTINGS_INFO();
			settings.OffOnBlink = (uint)status;
			for (int i = 0; i < _ledCount; i++)
			{
				settings.LedNum = (uint)i;
				NLedSetDevice(NLED_SETTINGS_INFO_ID, settings);
			}
		}
		
		public static void vibThread () {
			SetLedStatus(Status.ON);
			Thread.Sleep(20);
			SetLedStatus(Status.OFF);
		}
 
		/// <summary>
		/// Static initializers run in text order, so this count exists before any pulse; a failed
		/// query leaves 0 and pulses then do nothing.
		/// </summary>
		private static int _ledCount = GetLedCount();
		
		static Thread t = new Thread(vibThread);
		
		public static void vibrate () {
			if ( !Globals.doVibration )
				return;
			// Aborting the running pulse before starting a new one keeps rapid calls from
			// overlapping.
			t.Abort();
			t = new Thread(vibThread);
			t.Start();
		}
 
		private static int GetLedCount()
		{
			int result = 0;
			NLED_COUNT_INFO countInfo = new NLED_COUNT_INFO();
			if (NLedGetDeviceInfo(NLED_COUNT_INFO_ID, countInfo))
			{
				result = countInfo.cLeds;
			}
			return result;
		}
	}
}

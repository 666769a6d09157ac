/*
 * Declares enums for user gender, log verbosity levels, and the possible results of recording an
 * event.
 */
using UnityEngine;

namespace Analytics
{
	public enum UserGender
	{
		None, Male, Female
	}
	
	public enum LogLevel
	{
		None, 
		CriticalOnly, 
		Debug,
		All
	}
	
	public enum EventRecordStatus {
		Failed, 
		Recorded, 
		UniqueCountExceeded, 
		ParamsCountExceeded, 
		LogCountExceeded, 
		LoggingDelayed
	}
}

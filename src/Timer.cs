/*
 * Measures wall-clock seconds since construction or the last Reset, using DateTime.Now instead of
 * game time.
 */
using System;

public class Timer {
	private DateTime startTime;
	
	public Timer()
		{ Reset(); }
	
	public void Reset()
		{ startTime = DateTime.Now; }
	
	public float ElapsedSeconds() {
		TimeSpan ts = DateTime.Now.Subtract(startTime);
		return ts.Ticks / (float)TimeSpan.TicksPerSecond;
	}
}

/*
 * Tracks one transfer's byte count, rate and outcome. Setting Size restarts the clock for the
 * elapsed-time readings. AddDidSize adds bytes and recomputes Speed against a stopwatch that Start
 * or the first AddDidSize call starts. Stop halts that stopwatch and raises ForceStop.
 */
using System;
using System.Diagnostics;

namespace SELDABEX
{
	public class WebDownUpProgress
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string err;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool isLost;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool isSuccess;

		private long size = 0L;

		private long didSize;

		private int speed;

		private DateTime startTime;

		private Stopwatch stopwatch = new Stopwatch();

		private bool forceStop;

		public string Err
		{
			get
			{
				return err;
			}
			set
			{
				err = value;
			}
		}

		public long Size
		{
			get
			{
				return size;
			}
			set
			{
				size = value;
				startTime = DateTime.Now;
			}
		}

		public int TotalSeconds => (int)(DateTime.Now - startTime).TotalSeconds;

		public int TotalMilliseconds => (int)(DateTime.Now - startTime).TotalMilliseconds;

		public bool IsLost
		{
			get
			{
				return isLost;
			}
			set
			{
				isLost = value;
			}
		}

		public bool IsSuccess
		{
			get
			{
				return isSuccess;
			}
			set
			{
				isSuccess = value;
			}
		}

		public long DidSize
		{
			get
			{
				return didSize;
			}
			set
			{
				didSize = value;
			}
		}

		public void AddDidSize(long value)
		{
			didSize += value;
			// If the stopwatch is idle there is no timing base yet, so the first chunk only starts
			// it and Speed stays unchanged.
			if (!stopwatch.IsRunning)
			{
				stopwatch.Start();
				return;
			}
			long elapsed = stopwatch.ElapsedMilliseconds;
			// Clamping elapsed to 1 ms avoids division by zero; for example, 5000 bytes over 2000
			// ms gives 2500 bytes per second.
			if (elapsed < 1)
			{
				elapsed = 1L;
			}
			speed = (int)(didSize * 1000 / elapsed);
		}

		public float Percent
		{
			get
			{
				float percent;
				if (didSize == 0L)
				{
					percent = 0f;
				}
				else
				{
					// Long division truncates before the float conversion, so 150 of 400 bytes
					// gives 37, not 37.5.
					percent = didSize * 100 / Size;
				}
				return percent;
			}
		}

		public int Speed => speed;

		public string SpeedString
		{
			get
			{
				// The limits are strict, so a speed of exactly 1024 shows as 1024B/S.
				if (speed > 1048576)
				{
					int megabytes = speed / 1024 / 1024;
					return megabytes + "MB/S";
				}
				if (speed > 1024)
				{
					int kilobytes = speed / 1024;
					return kilobytes + "KB/S";
				}
				return speed + "B/S";
			}
		}

		public bool ForceStop => forceStop;

		public void Start()
		{
			stopwatch.Start();
		}

		public void Stop()
		{
			stopwatch.Stop();
			forceStop = true;
		}
	}
}

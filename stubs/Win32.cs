// Stand-in for the Windows waveOut API (winmm.dll), which this machine lacks. It plays no sound:
// a written buffer takes its real playing time (its bytes over the format's bytes per second), then
// the device sends MM_WOM_DONE to its callback window, through that window's WndProc on its own UI
// thread, as Windows does. A reset or close before then cancels it; a window that is gone by then
// gets nothing.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Timer = System.Threading.Timer;

[StructLayout(LayoutKind.Sequential)]
public struct WAVEFORMATEX
{
	public ushort	wFormatTag;
	public ushort	nChannels;
	public uint	nSamplesPerSec;
	public uint	nAvgBytesPerSec;
	public ushort	nBlockAlign;
	public ushort	wBitsPerSample;
	public ushort	cbSize;
}

/// <summary>
/// WAVEHDR in its 32-bit layout.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct WAVEHDR
{
	public int	lpData;
	public uint	dwBufferLength;
	public uint	dwBytesRecorded;
	public int	dwUser;
	public uint	dwFlags;
	public uint	dwLoops;
	public int	lpNext;
	public int	reserved;
}

public static class Win32
{
	public const int	MMSYSERR_NOERROR = 0;
	public const int	MMSYSERR_INVALHANDLE = 5;
	public const int	WAVERR_BADFORMAT = 32;
	public const int	WAVERR_UNPREPARED = 34;
	public const int	WAVE_MAPPER = -1;
	public const int	CALLBACK_WINDOW = 0x10000;
	public const int	MM_WOM_DONE = 0x3BD;
	public const uint	WHDR_PREPARED = 2;

	class Device
	{
		public int	hwnd;
		public uint	nAvgBytesPerSec;
		public Timer	timer;
	}

	static Dictionary<int,Device>	m_aDevice = new Dictionary<int,Device>();
	static int	m_nLastHandle;
	static MethodInfo	m_miWndProc = typeof(Control).GetMethod("WndProc",BindingFlags.Instance | BindingFlags.NonPublic);

	public static unsafe int waveOutOpen(out int phwo,int uDeviceID,WAVEFORMATEX * pwfx,int dwCallback,int dwInstance,int fdwOpen)
	{
		phwo = 0;
		if (pwfx->wFormatTag != 1 || pwfx->nAvgBytesPerSec == 0){
			return	WAVERR_BADFORMAT;
		}
		Device	dev = new Device();
		dev.hwnd = (fdwOpen & CALLBACK_WINDOW) != 0 ? dwCallback : 0;
		dev.nAvgBytesPerSec = pwfx->nAvgBytesPerSec;
		lock (m_aDevice){
			phwo = ++m_nLastHandle;
			m_aDevice[phwo] = dev;
		}

		return	MMSYSERR_NOERROR;
	}

	static Device GetDevice(int hwo)
	{
		Device	dev;

		lock (m_aDevice){
			m_aDevice.TryGetValue(hwo,out dev);
		}

		return	dev;
	}

	public static int waveOutPrepareHeader(int hwo,ref WAVEHDR pwh,int cbwh)
	{
		if (GetDevice(hwo) == null){
			return	MMSYSERR_INVALHANDLE;
		}
		pwh.dwFlags |= WHDR_PREPARED;

		return	MMSYSERR_NOERROR;
	}

	public static int waveOutUnprepareHeader(int hwo,ref WAVEHDR pwh,int cbwh)
	{
		if (GetDevice(hwo) == null){
			return	MMSYSERR_INVALHANDLE;
		}
		pwh.dwFlags &= ~WHDR_PREPARED;

		return	MMSYSERR_NOERROR;
	}

	public static int waveOutWrite(int hwo,ref WAVEHDR pwh,int cbwh)
	{
		Device	dev = GetDevice(hwo);

		if (dev == null){
			return	MMSYSERR_INVALHANDLE;
		}
		if ((pwh.dwFlags & WHDR_PREPARED) == 0){
			return	WAVERR_UNPREPARED;
		}
		long	lMSec = (long)pwh.dwBufferLength * 1000 / dev.nAvgBytesPerSec;
		lock (m_aDevice){
			dev.timer = new Timer(Done,hwo,lMSec,Timeout.Infinite);
		}

		return	MMSYSERR_NOERROR;
	}

	static void Done(object state)
	{
		int		hwo = (int)state;
		Device	dev = GetDevice(hwo);

		lock (m_aDevice){
			if (dev == null || dev.timer == null){
				return;		// reset or closed before the end
			}
			dev.timer.Dispose();
			dev.timer = null;
		}
		Control	ctl = Control.FromHandle((IntPtr)dev.hwnd);
		if (ctl == null || ctl.IsDisposed || !ctl.IsHandleCreated){
			return;
		}
		ctl.BeginInvoke((MethodInvoker)delegate {
			if (!ctl.IsDisposed){
				m_miWndProc.Invoke(ctl,new object[]{ Message.Create(ctl.Handle,MM_WOM_DONE,(IntPtr)hwo,IntPtr.Zero) });
			}
		});
	}

	public static int waveOutReset(int hwo)
	{
		Device	dev = GetDevice(hwo);

		if (dev == null){
			return	MMSYSERR_INVALHANDLE;
		}
		lock (m_aDevice){
			if (dev.timer != null){
				dev.timer.Dispose();
				dev.timer = null;
			}
		}

		return	MMSYSERR_NOERROR;
	}

	public static int waveOutClose(int hwo)
	{
		int		nRet = waveOutReset(hwo);

		lock (m_aDevice){
			m_aDevice.Remove(hwo);
		}

		return	nRet;
	}
}

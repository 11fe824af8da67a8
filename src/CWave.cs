using System.Runtime.InteropServices;

/// <summary>
/// The native wave block, 68 bytes, allocated by NativeWave.New(sizeof(CWave)): a PCM WAVEFORMATEX
/// at offset 0, the sample data handle at 20 and its byte count at 24, then the playing state, the
/// waveOut handle and its header.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct CWave
{
	public ushort	wFormatTag;
	public ushort	nChannels;
	public uint	nSamplesPerSec;
	public uint	nAvgBytesPerSec;
	public ushort	nBlockAlign;
	public ushort	wBitsPerSample;
	public ushort	cbSize;
	public uint	lpWave;			// NativeWave handle of the sample data, 0 when none
	public uint	dwDataSize;		// bytes of sample data
	public int	Playing;		// above 0 while playing
	public int	m_hWaveOutFirst;
	public WAVEHDR	WaveHdrFirst;

	/// <summary>
	/// Opens the waveOut device in this block's format with the window as callback, and writes the
	/// sample data to it; the device sends MM_WOM_DONE to the window when it has played it.
	/// Returns false, playing nothing, when there is no data or the device refuses.
	/// </summary>
	public unsafe bool Play(int hwnd)
	{
		if (lpWave == 0 || dwDataSize == 0){
			return	false;
		}
		fixed (CWave * cWave = &this){
			if (Win32.waveOutOpen(out m_hWaveOutFirst,Win32.WAVE_MAPPER,(WAVEFORMATEX *)cWave,hwnd,0,Win32.CALLBACK_WINDOW) != Win32.MMSYSERR_NOERROR){
				return	false;
			}
		}

		WaveHdrFirst = new WAVEHDR();
		WaveHdrFirst.lpData = (int)lpWave;
		WaveHdrFirst.dwBufferLength = dwDataSize;
		if (Win32.waveOutPrepareHeader(m_hWaveOutFirst,ref WaveHdrFirst,sizeof(WAVEHDR)) != Win32.MMSYSERR_NOERROR
			|| Win32.waveOutWrite(m_hWaveOutFirst,ref WaveHdrFirst,sizeof(WAVEHDR)) != Win32.MMSYSERR_NOERROR){
			Win32.waveOutUnprepareHeader(m_hWaveOutFirst,ref WaveHdrFirst,sizeof(WAVEHDR));
			Win32.waveOutClose(m_hWaveOutFirst);
			return	false;
		}
		Playing = 1;

		return	true;
	}
}

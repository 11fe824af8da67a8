using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

/// <summary>
/// The wave buffer layer: native CWave blocks, and their sample data kept behind uint handles.
/// Sample values are on the 16-bit scale (-32768..32767) whatever the block's format.
/// </summary>
public static class NativeWave
{
	static Dictionary<uint,byte[]>	m_aData = new Dictionary<uint,byte[]>();
	static uint	m_nLastHandle;

	/// <summary>
	/// A zeroed native block of nSize bytes.
	/// </summary>
	public static unsafe void * New(int nSize)
	{
		IntPtr	p = Marshal.AllocHGlobal(nSize);

		for (int i = 0 ; i < nSize ; i++){
			((byte *)p)[i] = 0;
		}

		return	(void *)p;
	}

	public static void Free(uint lpWave)
	{
		m_aData.Remove(lpWave);
	}

	/// <summary>
	/// Sets the PCM format; the block then holds no data.
	/// </summary>
	public static unsafe void Format(CWave * cWave,uint nSamplesPerSec,ushort wBitsPerSample,ushort nChannels)
	{
		cWave->wFormatTag = 1;		// WAVE_FORMAT_PCM
		cWave->nChannels = nChannels;
		cWave->nSamplesPerSec = nSamplesPerSec;
		cWave->wBitsPerSample = wBitsPerSample;
		cWave->nBlockAlign = (ushort)(nChannels * wBitsPerSample / 8);
		cWave->nAvgBytesPerSec = nSamplesPerSec * cWave->nBlockAlign;
		cWave->cbSize = 0;
		cWave->lpWave = 0;
		cWave->dwDataSize = 0;
	}

	/// <summary>
	/// New silent sample data of nFrames frames.
	/// </summary>
	public static unsafe void Alloc(CWave * cWave,int nFrames)
	{
		byte[]	abData = new byte[nFrames * cWave->nBlockAlign];

		if (cWave->wBitsPerSample == 8){
			for (int i = 0 ; i < abData.Length ; i++){
				abData[i] = 128;
			}
		}
		m_aData[++m_nLastHandle] = abData;
		cWave->lpWave = m_nLastHandle;
		cWave->dwDataSize = (uint)abData.Length;
	}

	static unsafe byte[] GetData(CWave * cWave)
	{
		return	m_aData[cWave->lpWave];
	}

	/// <summary>
	/// Byte offset of a frame's channel (1 or 2) in the sample data.
	/// </summary>
	static unsafe int GetPos(CWave * cWave,int nFrame,int nChannel)
	{
		return	nFrame * cWave->nBlockAlign + (nChannel - 1) * cWave->wBitsPerSample / 8;
	}

	/// <summary>
	/// Channel 1 or 2 of a frame; 0 for a channel that the block lacks.
	/// </summary>
	public static unsafe int GetSample(CWave * cWave,int nFrame,int nChannel)
	{
		if (nChannel > cWave->nChannels){
			return	0;
		}
		byte[]	abData = GetData(cWave);
		int		nPos = GetPos(cWave,nFrame,nChannel);

		if (cWave->wBitsPerSample == 8){
			return	(abData[nPos] - 128) * 256;
		}
		return	(short)(abData[nPos] | abData[nPos + 1] << 8);
	}

	/// <summary>
	/// Clamps the value to the 16-bit range and writes it in the block's format; a channel that the
	/// block lacks is left alone.
	/// </summary>
	public static unsafe void SetSample(CWave * cWave,uint nFrame,int nValue,int nChannel)
	{
		if (nChannel > cWave->nChannels){
			return;
		}
		byte[]	abData = GetData(cWave);
		int		nPos = GetPos(cWave,(int)nFrame,nChannel);

		nValue = Math.Max(-32768,Math.Min(32767,nValue));
		if (cWave->wBitsPerSample == 8){
			abData[nPos] = (byte)((nValue >> 8) + 128);
		}else{
			abData[nPos] = (byte)nValue;
			abData[nPos + 1] = (byte)(nValue >> 8);
		}
	}

	/// <summary>
	/// Writes the block as a RIFF/WAVE PCM file.
	/// </summary>
	public static unsafe void Write(CWave * cWave,sbyte * szFileName)
	{
		byte[]	abData = GetData(cWave);

		using (BinaryWriter bw = new BinaryWriter(File.Create(Marshal.PtrToStringAnsi((IntPtr)szFileName)))){
			bw.Write(Encoding.ASCII.GetBytes("RIFF"));
			bw.Write(36 + abData.Length);
			bw.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
			bw.Write(16);
			bw.Write(cWave->wFormatTag);
			bw.Write(cWave->nChannels);
			bw.Write(cWave->nSamplesPerSec);
			bw.Write(cWave->nAvgBytesPerSec);
			bw.Write(cWave->nBlockAlign);
			bw.Write(cWave->wBitsPerSample);
			bw.Write(Encoding.ASCII.GetBytes("data"));
			bw.Write(abData.Length);
			bw.Write(abData);
		}
	}
}

/*
 * Keeps one oscillator's settings, its five 480-column curves for pitch, filter, volume, pan and
 * waveform, and two native wave buffers: CDSound.MakeSound fills m_cWave2 with the oscillator's
 * own sound and m_cWave with that sound combined with its input. GetSpd turns a pitch curve value
 * into a frequency ratio, AddSound mixes m_cWave into a target wave, and ClearSound frees both
 * buffers. Save and Load write and read every field and curve as text lines in one fixed order.
 */
using System;
using System.Windows.Forms;
using System.IO;

public class CDOSC
{
	public int	m_nID;
	public int	m_nCat;
	public string	m_szName;
	/// <summary>
	/// ID of the oscillator whose m_cWave is the input; 0 means none.
	/// </summary>
	public int	m_nInputObjID;
	/// <summary>
	/// 0 adds, 1 multiplies, 2 clamps this sound to the input's magnitude.
	/// </summary>
	public int	m_nCalcMode;
	public int	m_nFreq;
	public int	m_nVolume;
	public int	m_nLength;
	public int	m_nStart;
	public int	m_nPitchWidth;
	public int	m_nFilter;
	public int	m_nPWidth;
	/// <summary>
	/// PWM: the duty swings by this many percent around m_nPWidth, over a period of m_nPWMSpeed ms.
	/// </summary>
	public int	m_nPWMDepth;
	public int	m_nPWMSpeed;
	/// <summary>
	/// Noise holds each random level for between m_nMinPW and m_nMaxPW frames.
	/// </summary>
	public int	m_nMaxPW;
	public int	m_nMinPW;

	public CDGraph	m_cGPitch;
	public CDGraph	m_cGFilter;
	public CDGraph	m_cGVolume;
	public CDGraph	m_cGPan;
	public CDGraph	m_cGWave;
	public object m_cDSound;

	/// <summary>
	/// Set by MakeSound and cleared when another oscillator takes this one as input; only flagged
	/// oscillators are mixed into the sound.
	/// </summary>
	public bool	m_bAddFlag;
	/// <summary>
	/// m_nLength in frames: 1000 ms at 44100 Hz gives 44100.
	/// </summary>
	public int	m_lLength;

	public unsafe CWave *	m_cWave;
	public unsafe CWave *	m_cWave2;

	public unsafe CDOSC()
	{
		m_nInputObjID = 0;
		m_nCalcMode = 0;
		m_nFreq = 400;			// 400Hz
		m_nVolume = 75;		// 75%
		m_nLength = 1000;		// 1sec
		m_nStart = 0;			// 0sec
		m_nPitchWidth = 3;
		m_nFilter = 0;
		m_nPWidth = 50;		// 50%
		m_nPWMDepth = 0;		// 0%
		m_nPWMSpeed = 1000;	// 1sec
		m_nMaxPW = 1;
		m_nMinPW = 1;

		CDGraph	cG;
		int		t;

		// PITCH
		m_cGPitch = new CDGraph();
		cG = m_cGPitch;
		cG.m_nMin = -100;
		cG.m_nMax = 100;
		cG.m_nLineIntervalX = 30;
		cG.m_nLineIntervalY = 20;
		for (t = 0 ; t < 480 ; t++){
			cG.m_anValues[t] = 0;
		}

		// FILTER
		m_cGFilter = new CDGraph();
		cG = m_cGFilter;
		cG.m_nMin = 0;
		cG.m_nMax = 100;
		cG.m_nLineIntervalX = 30;
		cG.m_nLineIntervalY = 10;
		for (t = 0 ; t < 480 ; t++){
			cG.m_anValues[t] = 100;
		}

		// VOLUME
		m_cGVolume = new CDGraph();
		cG = m_cGVolume;
		cG.m_nMin = 0;
		cG.m_nMax = 100;
		cG.m_nLineIntervalX = 30;
		cG.m_nLineIntervalY = 10;
		for (t = 0 ; t < 480 ; t++){
			cG.m_anValues[t] = 100;
		}

		// PAN
		m_cGPan = new CDGraph();
		cG = m_cGPan;
		cG.m_nMin = -100;
		cG.m_nMax = 100;
		cG.m_nLineIntervalX = 30;
		cG.m_nLineIntervalY = 20;
		for (t = 0 ; t < 480 ; t++){
			cG.m_anValues[t] = 0;
		}

		// WAVE
		m_cGWave = new CDGraph();
		cG = m_cGWave;
		cG.m_nMin = -100;
		cG.m_nMax = 100;
		cG.m_nLineIntervalX = 30;
		cG.m_nLineIntervalY = 20;
		for (t = 0 ; t < 480 ; t++){
			cG.m_anValues[t] = 0;
		}

		m_cWave = (CWave *)NativeWave.New(sizeof(CWave));
		if (m_cWave != null){
			// An lpWave of 0 marks no sample buffer, so ClearSound frees nothing yet.
			m_cWave->lpWave = 0;
		}
		m_cWave2 = (CWave *)NativeWave.New(sizeof(CWave));
		if (m_cWave2 != null){
			m_cWave2->lpWave = 0;
		}
	}

	public string GetCatName()
	{
		string	szCat = null;

		switch (m_nCat) {
		case 0:
			szCat = "サイン波";
			break;
		case 1:
			szCat = "三角波";
			break;
		case 2:
			szCat = "ノコギリ波";
			break;
		case 3:
			szCat = "矩形波";
			break;
		case 4:
			szCat = "ノイズ";
			break;
		case 5:
			szCat = "自由波形";
			break;
		}

		return	szCat;
	}

	public unsafe void ClearSound()
	{
		CWave *	cWave;
		uint	lpWave;

		cWave = m_cWave;
		lpWave = cWave->lpWave;
		if (lpWave != 0){
			NativeWave.Free(lpWave);
			// Zeroed so a second ClearSound skips the free.
			cWave->lpWave = 0;
		}

		cWave = m_cWave2;
		lpWave = cWave->lpWave;
		if (lpWave != 0){
			NativeWave.Free(lpWave);
			cWave->lpWave = 0;
		}
	}

	public double	GetSpd(int nValue)
	{
		double	dRes;

		dRes = 0;
		switch (m_nPitchWidth){
		case 0:
			// Curve values run -100..100; width 0 spans a sixth of an octave at 100, width 3 a
			// full octave (100 gives 2.0, -100 gives 0.5), width 2 seven semitones (about 1.498);
			// other widths return 0, which freezes the oscillator's phase.
			dRes = Math.Pow(2,((double)nValue / 100.0f / 6.0));
			break;
		case 1:
			dRes = Math.Pow(2,((double)nValue / 100.0f/ 3.0));
			break;
		case 2:
			dRes = Math.Pow(2,((double)nValue / 100.0f * 7.0 / 12.0));
			break;
		case 3:
			dRes = Math.Pow(2,((double)nValue / 100.0f));
			break;
		case 4:
			dRes = Math.Pow(4,((double)nValue / 100.0f));
			break;
		case 5:
			dRes = Math.Pow(8,((double)nValue / 100.0f));
			break;
		case 6:
			dRes = Math.Pow(16,((double)nValue / 100.0f));
			break;
		}

		return	dRes;
	}

	public unsafe void AddSound(CWave * cWave)
	{
		int		cnt;
		int		nLen;

		// Data bytes over bytes per frame gives the target's frame count.
		nLen = (int)(cWave->dwDataSize / cWave->nBlockAlign);

		for (cnt = 0 ; cnt < nLen ; cnt++){
			NativeWave.SetSample(cWave,(uint)cnt,NativeWave.GetSample(m_cWave,cnt,1)+NativeWave.GetSample(cWave,cnt,1),1);
			NativeWave.SetSample(cWave,(uint)cnt,NativeWave.GetSample(m_cWave,cnt,2)+NativeWave.GetSample(cWave,cnt,2),2);
		}
	}

	public void Save(StreamWriter sw)
	{
		// Writes 16 field lines, then 480 lines per curve, 2416 in all; Load reads them back in
		// this exact order.
		sw.WriteLine(m_nID);
		sw.WriteLine(m_nCat);
		sw.WriteLine(m_szName);
		sw.WriteLine(m_nInputObjID);
		sw.WriteLine(m_nCalcMode);
		sw.WriteLine(m_nFreq);
		sw.WriteLine(m_nVolume);
		sw.WriteLine(m_nLength);
		sw.WriteLine(m_nStart);
		sw.WriteLine(m_nPitchWidth);
		sw.WriteLine(m_nFilter);
		sw.WriteLine(m_nPWidth);
		sw.WriteLine(m_nPWMDepth);
		sw.WriteLine(m_nPWMSpeed);
		sw.WriteLine(m_nMaxPW);
		sw.WriteLine(m_nMinPW);
		m_cGPitch.Save(sw);
		m_cGFilter.Save(sw);
		m_cGVolume.Save(sw);
		m_cGPan.Save(sw);
		m_cGWave.Save(sw);
	}

	public void Load(StreamReader sr)
	{
		m_nID = int.Parse(sr.ReadLine());
		m_nCat = int.Parse(sr.ReadLine());
		m_szName = sr.ReadLine();
		m_nInputObjID = int.Parse(sr.ReadLine());
		m_nCalcMode = int.Parse(sr.ReadLine());
		m_nFreq = int.Parse(sr.ReadLine());
		m_nVolume = int.Parse(sr.ReadLine());
		m_nLength = int.Parse(sr.ReadLine());
		m_nStart = int.Parse(sr.ReadLine());
		m_nPitchWidth = int.Parse(sr.ReadLine());
		m_nFilter = int.Parse(sr.ReadLine());
		m_nPWidth = int.Parse(sr.ReadLine());
		m_nPWMDepth = int.Parse(sr.ReadLine());
		m_nPWMSpeed = int.Parse(sr.ReadLine());
		m_nMaxPW = int.Parse(sr.ReadLine());
		m_nMinPW = int.Parse(sr.ReadLine());
		m_cGPitch.Load(sr);
		m_cGFilter.Load(sr);
		m_cGVolume.Load(sr);
		m_cGPan.Load(sr);
		m_cGWave.Load(sr);
	}
}

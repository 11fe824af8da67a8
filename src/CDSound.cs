using System;
using System.Collections;
using System.Windows.Forms;
using System.IO;

/// <summary>
/// A named sound built from a list of oscillators and one native output buffer.
/// </summary>
public class CDSound
{
	public string	m_szName;
	public ArrayList	m_acDOSC;		// ArrayList of CDOSC
	public ArrayList	m_anCboID;	// IDs of the ComboBox entries
	public unsafe CWave *	m_cWave;

	public unsafe CDSound()
	{
		m_szName = "<新規サウンド>";
		m_acDOSC = new ArrayList();
		m_anCboID = new ArrayList();

		m_cWave = (CWave *)NativeWave.New(sizeof(CWave));
		if (m_cWave != null){
			m_cWave->lpWave = 0;
		}
	}

	public int AddOSC(int nCat,string szName)
	{
		int		nIndex;
		CDOSC	cDOSC;

		nIndex = m_acDOSC.Add(new CDOSC());
		cDOSC = (CDOSC)m_acDOSC[nIndex];
		// IDs are one above the current maximum, so deleting the highest-ID oscillator lets its ID
		// be reused.
		cDOSC.m_nID = GetMaxID() + 1;
		cDOSC.m_nCat = nCat;
		cDOSC.m_szName = szName;

		return	nIndex;
	}

	public void DrawOSCList(ListBox lb)
	{
		lb.Items.Clear();
		for (int i = 0 ; i < m_acDOSC.Count ; i++){
			lb.Items.Add(((CDOSC)m_acDOSC[i]).m_szName);
		}
	}

	public CDOSC	GetDOSC(int nIndex)
	{
		return	(CDOSC)m_acDOSC[nIndex];
	}

	public void DeleteOSC(int nIndex)
	{
		m_acDOSC.RemoveAt(nIndex);
	}

	public int GetMaxID()
	{
		int		i;
		int		nMax;
		int		nID;

		nMax = 0;
		for (i = 0 ; i < m_acDOSC.Count ; i++){
			nID = ((CDOSC)m_acDOSC[i]).m_nID;
			if (nMax < nID){
				nMax = nID;
			}
		}

		return	nMax;
	}

	/// <summary>
	/// Lists only oscillators with a lower ID than the current one, plus a silent entry with ID 0,
	/// so an input choice points only to an oscillator created earlier.
	/// </summary>
	public void DrawOSCCboNoCurrent(ComboBox cbo,int nCurID)
	{
		CDOSC	cDOSC;

		// m_anCboID is rebuilt in step with the combo items so an item index maps to an oscillator
		// ID.
		m_anCboID.Clear();
		cbo.Items.Clear();

		m_anCboID.Add(0);
		cbo.Items.Add("無音");
		for (int i = 0 ; i < m_acDOSC.Count ; i++){
			cDOSC = (CDOSC)m_acDOSC[i];
			if (cDOSC.m_nID < nCurID) {
				m_anCboID.Add(cDOSC.m_nID);
				cbo.Items.Add(cDOSC.m_szName);
			}
		}
	}

	/// <summary>
	/// Returns 0, the silent entry, when the ID is not in the list; if it appears more than once
	/// the last match wins.
	/// </summary>
	public int GetIndexFromCboID(int nID)
	{
		int		i;
		int		nIndex = 0;

		for (i = 0 ; i < m_anCboID.Count ; i++){
			if (int.Parse(m_anCboID[i].ToString()) == nID) {
				nIndex = i;
			}
		}

		return	nIndex;
	}

	public unsafe void ClearSound()
	{
		int	cnt;
		uint	lpWave;
		CDOSC	cDOSC;
		CWave *	cWave;

		for (cnt = 0 ; cnt < m_acDOSC.Count ; cnt++){
			cDOSC = (CDOSC)m_acDOSC[cnt];

			cWave = cDOSC.m_cWave;
			lpWave = cWave->lpWave;
			if (lpWave != 0){
				NativeWave.Free(lpWave);
				cWave->lpWave = 0;
			}
			cWave = cDOSC.m_cWave2;
			lpWave = cWave->lpWave;
			if (lpWave != 0){
				NativeWave.Free(lpWave);
				cWave->lpWave = 0;
			}
		}

		cWave = m_cWave;
		lpWave = cWave->lpWave;
		if (lpWave != 0){
			NativeWave.Free(lpWave);
			cWave->lpWave = 0;
		}
	}

	public unsafe CWave *	GetWaveFromID(int nID)
	{
		CWave *	cRet = null;

		for (int i = 0 ; i < m_acDOSC.Count ; i++){
			CDOSC	cDOSC = (CDOSC)m_acDOSC[i];
			if (cDOSC.m_nID == nID){
				cDOSC.m_bAddFlag = false;
				cRet = cDOSC.m_cWave;
			}
		}

		return	cRet;
	}

	/// <summary>
	/// Builds m_cWave (44100 Hz, 16 bit, stereo) from the oscillators in list order: each makes its
	/// own sound in m_cWave2, combines it with its input oscillator's m_cWave into its m_cWave, and
	/// is mixed into the sound unless another oscillator took it as its input.
	/// </summary>
	public unsafe void MakeSound()
	{
		const int	SPS = 44100;
		int		cnt,nFrame,nCh;
		int		nFrames;
		int		nOwn,nIn,nValue;
		CDOSC	cDOSC;
		CWave *	cIn;

		ClearSound();

		nFrames = 0;
		for (cnt = 0 ; cnt < m_acDOSC.Count ; cnt++){
			cDOSC = (CDOSC)m_acDOSC[cnt];
			nFrames = Math.Max(nFrames,(int)((long)(cDOSC.m_nStart + cDOSC.m_nLength) * SPS / 1000));
		}
		NativeWave.Format(m_cWave,SPS,16,2);
		NativeWave.Alloc(m_cWave,nFrames);

		for (cnt = 0 ; cnt < m_acDOSC.Count ; cnt++){
			cDOSC = (CDOSC)m_acDOSC[cnt];
			cDOSC.m_bAddFlag = true;
			NativeWave.Format(cDOSC.m_cWave2,SPS,16,2);
			NativeWave.Alloc(cDOSC.m_cWave2,nFrames);
			NativeWave.Format(cDOSC.m_cWave,SPS,16,2);
			NativeWave.Alloc(cDOSC.m_cWave,nFrames);
			cDOSC.m_lLength = (int)((long)cDOSC.m_nLength * SPS / 1000);
			MakeOSCSound(cDOSC,Math.Max(0,(int)((long)cDOSC.m_nStart * SPS / 1000)),SPS);

			// An ID of 0 (silence) or one not in the list finds no input: a plain copy.
			cIn = GetWaveFromID(cDOSC.m_nInputObjID);
			for (nFrame = 0 ; nFrame < nFrames ; nFrame++){
				for (nCh = 1 ; nCh <= 2 ; nCh++){
					nValue = nOwn = NativeWave.GetSample(cDOSC.m_cWave2,nFrame,nCh);
					if (cIn != null){
						nIn = NativeWave.GetSample(cIn,nFrame,nCh);
						switch (cDOSC.m_nCalcMode){
						case 0:		// add
							nValue = nOwn + nIn;
							break;
						case 1:		// multiply
							nValue = nOwn * nIn / 32768;
							break;
						case 2:		// distort
							nValue = Math.Max(-Math.Abs(nIn),Math.Min(Math.Abs(nIn),nOwn));
							break;
						}
					}
					NativeWave.SetSample(cDOSC.m_cWave,(uint)nFrame,nValue,nCh);
				}
			}
		}

		for (cnt = 0 ; cnt < m_acDOSC.Count ; cnt++){
			cDOSC = (CDOSC)m_acDOSC[cnt];
			if (cDOSC.m_bAddFlag){
				cDOSC.AddSound(m_cWave);
			}
		}
	}

	/// <summary>
	/// Writes the oscillator's own sound into its m_cWave2 from nStart for m_lLength frames; each
	/// curve spans those frames, 480 columns.
	/// </summary>
	unsafe void MakeOSCSound(CDOSC cDOSC,int nStart,int nSPS)
	{
		Random	rnd = new Random();
		double	dPhase = 0;
		double	dFilter = 0;
		double	dWave = 0;
		double	dDuty,dLevel;
		int		nHold = 0;
		int		nCol,nPan;

		for (int i = 0 ; i < cDOSC.m_lLength ; i++){
			nCol = (int)((long)i * 480 / cDOSC.m_lLength);

			switch (cDOSC.m_nCat){
			case 0:		// sine
				dWave = Math.Sin(2 * Math.PI * dPhase);
				break;
			case 1:		// triangle
				dWave = dPhase < 0.25 ? 4 * dPhase : dPhase < 0.75 ? 2 - 4 * dPhase : 4 * dPhase - 4;
				break;
			case 2:		// sawtooth
				dWave = 2 * dPhase - 1;
				break;
			case 3:		// square, its duty moved by the PWM sine
				dDuty = (cDOSC.m_nPWidth + cDOSC.m_nPWMDepth * Math.Sin(2 * Math.PI * i * 1000 / ((double)cDOSC.m_nPWMSpeed * nSPS))) / 100;
				dWave = dPhase < dDuty ? 1 : -1;
				break;
			case 4:		// noise: a random level held for MinPW..MaxPW frames
				if (nHold <= 0){
					dWave = rnd.NextDouble() * 2 - 1;
					nHold = rnd.Next(Math.Min(cDOSC.m_nMinPW,cDOSC.m_nMaxPW),Math.Max(cDOSC.m_nMinPW,cDOSC.m_nMaxPW) + 1);
				}
				nHold--;
				break;
			case 5:		// free wave: one cycle of the wave curve
				dWave = cDOSC.m_cGWave.m_anValues[(int)(dPhase * 480)] / 100.0;
				break;
			}
			if (cDOSC.m_nCat != 4){
				dPhase += cDOSC.m_nFreq * cDOSC.GetSpd(cDOSC.m_cGPitch.m_anValues[nCol]) / nSPS;
				dPhase -= Math.Floor(dPhase);
			}

			// one-pole low-pass: 100 passes the wave unchanged
			dFilter += (dWave - dFilter) * cDOSC.m_cGFilter.m_anValues[nCol] / 100;
			dLevel = dFilter * 32767 * cDOSC.m_nVolume / 100 * cDOSC.m_cGVolume.m_anValues[nCol] / 100;

			// pan: -100 silences the right channel, 100 the left one
			nPan = cDOSC.m_cGPan.m_anValues[nCol];
			NativeWave.SetSample(cDOSC.m_cWave2,(uint)(nStart + i),(int)(dLevel * Math.Min(100,100 - nPan) / 100),1);
			NativeWave.SetSample(cDOSC.m_cWave2,(uint)(nStart + i),(int)(dLevel * Math.Min(100,100 + nPan) / 100),2);
		}
	}

	/// <summary>
	/// Writes the name, the oscillator count, then each oscillator; Load relies on this order.
	/// </summary>
	public void Save(StreamWriter sw)
	{
		sw.WriteLine(m_szName);
		int		i;
		int		nCount;

		nCount = m_acDOSC.Count;
		sw.WriteLine(nCount);
		for (i = 0 ; i < nCount ; i++){
			((CDOSC)m_acDOSC[i]).Save(sw);
		}
	}

	public void Load(StreamReader sr)
	{
		int		i;
		int		nCount;
		int		nIndex;

		m_szName = sr.ReadLine();
		// Oscillators are appended to the existing list, so a sound already holding oscillators
		// keeps them.
		nCount = int.Parse(sr.ReadLine());
		for (i = 0 ; i < nCount ; i++){
			nIndex = m_acDOSC.Add(new CDOSC());
			((CDOSC)m_acDOSC[nIndex]).Load(sr);
		}
	}
}

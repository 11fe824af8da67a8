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

		m_cWave = (CWave *)NativeWave.New(68);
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
		int		nDetail;

		nMax = 0;
		for (i = 0 ; i < m_acDOSC.Count ; i++){
			nDetail = ((CDOSC)m_acDOSC[i]).m_nID;
			if (nMax < nDetail){
				nMax = nDetail;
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
			// Clears m_bAddFlag on every oscillator as a side effect, not just the matching one.
			cDOSC.m_bAddFlag = false;
			if (cDOSC.m_nID == nID){
				cRet = cDOSC.m_cWave;
			}
		}

		return	cRet;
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

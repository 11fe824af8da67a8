using System.Collections;
using System.Windows.Forms;
using System.IO;

/// <summary>
/// Top-level collection of all sounds, saved to a single text file.
/// </summary>
public class CDSounds
{
	public ArrayList	m_acDSound;	// ArrayList of class CDSound

	public CDSounds()
	{
		m_acDSound = new ArrayList();
	}

	public int AddSound()
	{
		CDSound	cDSound;
		int		nRet;

		cDSound = new CDSound();
		nRet = m_acDSound.Add(cDSound);

		return	nRet;
	}

	public void DrawList(ListBox lb)
	{
		CDSound	cDSound;

		lb.Items.Clear();
		for (int i = 0 ; i < m_acDSound.Count ; i++){
			cDSound = (CDSound)m_acDSound[i];
			lb.Items.Add(cDSound.m_szName);
		}
	}

	public CDSound	GetDSound(int nIndex)
	{
		CDSound	cDSound;

		cDSound = (CDSound)m_acDSound[nIndex];

		return	cDSound;
	}

	public void DeleteSound(int nIndex)
	{
		m_acDSound.RemoveAt(nIndex);
	}

	public void Save()
	{
		int		nCount;

		// The path is relative to the current working directory, not the program location.
		StreamWriter	sw = File.CreateText(@".\soundm.dat");
		nCount = m_acDSound.Count;
		sw.WriteLine(nCount);
		for (int i = 0 ; i < nCount ; i++){
			((CDSound)m_acDSound[i]).Save(sw);
		}

		sw.Close();
	}

	public void Load()
	{
		int		i;
		int		nCount;
		int		nIndex;

		StreamReader	sr = File.OpenText(@".\soundm.dat");
		// Loaded sounds are appended to those already present; a short or malformed file makes
		// int.Parse or short.Parse throw, and the file is closed all the same.
		try{
			nCount = int.Parse(sr.ReadLine());
			for (i = 0 ; i < nCount ; i++){
				nIndex = m_acDSound.Add(new CDSound());
				((CDSound)m_acDSound[nIndex]).Load(sr);
			}
		}finally{
			sr.Close();
		}
	}
}

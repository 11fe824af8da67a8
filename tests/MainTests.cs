/*
 * Each test runs in a new temporary directory that the constructor makes current and Dispose
 * switches away from, since soundm.dat is read and written relative to the working directory. One
 * test saves a CDSounds with non-default fields and curve points and compares a fresh Load field
 * by field. The other drives two FMain windows in turn, so closing the first saves and opening the
 * second loads.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using soundm_s;
using Xunit;

public class MainTests : IDisposable
{
	readonly string m_szOldDir = Directory.GetCurrentDirectory();

	public MainTests()
	{
		string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		Directory.CreateDirectory(dir);
		// xUnit builds a new instance for each test, so no two tests share a directory or a
		// soundm.dat.
		Directory.SetCurrentDirectory(dir);
	}

	public void Dispose() => Directory.SetCurrentDirectory(m_szOldDir);

	[Fact]
	public void SoundsSaveAndLoadBackEqual()
	{
		CDSounds saved = new CDSounds();
		CDSound s = saved.GetDSound(saved.AddSound());
		s.m_szName = "bell";
		s.AddOSC(5, "free");
		CDOSC o = s.GetDOSC(s.AddOSC(3, "pulse"));
		// These values differ from the defaults, down to single curve points, so a field left out
		// of Save or Load shows up as a mismatch.
		o.m_nInputObjID = 1;
		o.m_nCalcMode = 2;
		o.m_nPWidth = 30;
		o.m_nMinPW = 4;
		o.m_cGPan.m_anValues[7] = -55;
		o.m_cGWave.m_anValues[479] = 99;
		saved.Save();
		Assert.True(File.Exists("soundm.dat"));

		CDSounds loaded = new CDSounds();
		loaded.Load();
		CDSound l = loaded.GetDSound(0);
		Assert.Equal("bell", l.m_szName);
		Assert.Equal(2, l.m_acDOSC.Count);
		for (int i = 0; i < 2; i++)
		{
			CDOSC a = s.GetDOSC(i), b = l.GetDOSC(i);
			Assert.Equal(new object[] { a.m_nID, a.m_nCat, a.m_szName, a.m_nInputObjID, a.m_nCalcMode, a.m_nFreq, a.m_nVolume, a.m_nLength, a.m_nStart, a.m_nPitchWidth, a.m_nFilter, a.m_nPWidth, a.m_nPWMDepth, a.m_nPWMSpeed, a.m_nMaxPW, a.m_nMinPW },
				new object[] { b.m_nID, b.m_nCat, b.m_szName, b.m_nInputObjID, b.m_nCalcMode, b.m_nFreq, b.m_nVolume, b.m_nLength, b.m_nStart, b.m_nPitchWidth, b.m_nFilter, b.m_nPWidth, b.m_nPWMDepth, b.m_nPWMSpeed, b.m_nMaxPW, b.m_nMinPW });
			foreach (Func<CDOSC, CDGraph> g in new Func<CDOSC, CDGraph>[] { x => x.m_cGPitch, x => x.m_cGFilter, x => x.m_cGVolume, x => x.m_cGPan, x => x.m_cGWave })
				Assert.Equal(g(a).m_anValues, g(b).m_anValues);
		}
	}

	[Fact]
	public void WindowAddsSoundsAndOscillatorsAndKeepsThem()
	{
		using (FMain f = new FMain())
		{
			f.Show();
			Ui.Call(f, "btnAddSound_Click");
			Ui.Enter(f, "txtSndName", "drum");
			Ui.Get<ComboBox>(f, "cboCat").SelectedIndex = 3;
			Ui.Call(f, "btnAddOSC_Click");
			Assert.Equal(new object[] { "drum" }, Ui.Get<ListBox>(f, "lstSound").Items.Cast<object>());
			Assert.Equal(new object[] { "矩形波" }, Ui.Get<ListBox>(f, "lstOSC").Items.Cast<object>());
			Assert.Equal(3, f.m_cDSounds.GetDSound(0).GetDOSC(0).m_nCat);
			// Closing raises FormClosed, which writes soundm.dat for the second window to load.
			f.Close();
		}
		using (FMain f = new FMain())
		{
			f.Show();
			Assert.Equal(new object[] { "drum" }, Ui.Get<ListBox>(f, "lstSound").Items.Cast<object>());
			Ui.Get<ListBox>(f, "lstSound").SelectedIndex = 0;
			Assert.Equal(new object[] { "矩形波" }, Ui.Get<ListBox>(f, "lstOSC").Items.Cast<object>());
			Ui.Get<ListBox>(f, "lstOSC").SelectedIndex = 0;
			Ui.Call(f, "btnDelOSC_Click");
			Assert.Empty(Ui.Get<ListBox>(f, "lstOSC").Items);
			// Deleting the only sound leaves nothing selected, so the name box and both lists end
			// up empty.
			Ui.Call(f, "btnDelSound_Click");
			Assert.Empty(Ui.Get<ListBox>(f, "lstSound").Items);
			Assert.Empty(Ui.Get<ListBox>(f, "lstOSC").Items);
			Assert.Equal("", Ui.Get<TextBox>(f, "txtSndName").Text);
		}
	}
}

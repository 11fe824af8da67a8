using System.Windows.Forms;
using soundm_s;
using Xunit;

public class PlayTests
{
	static FOSC Editor(int nLength)
	{
		CDSound s = new CDSound();
		CDOSC o = s.GetDOSC(s.AddOSC(0, "sine"));
		o.m_nLength = nLength;
		FOSC f = new FOSC { m_szSndName = s.m_szName, m_cDSound = s, m_cDOSC = o };
		f.Show();
		return f;
	}

	[Fact]
	public unsafe void PlayEndsWithTheDoneMessage()
	{
		using (FOSC f = Editor(200))
		{
			Ui.Call(f, "btnPlay_Click");
			Assert.Equal(1, f.m_cDSound.m_cWave->Playing);
			Assert.False(Ui.Get<Button>(f, "btnPlay").Enabled);
			Assert.True(Ui.Pump(() => Ui.Get<Button>(f, "btnPlay").Enabled));
			Assert.Equal(0, f.m_cDSound.m_cWave->Playing);
			Assert.False(Ui.Get<Button>(f, "btnStop").Enabled);
		}
	}

	[Fact]
	public unsafe void StopEndsPlaying()
	{
		using (FOSC f = Editor(10000))
		{
			Ui.Call(f, "btnPlay_Click");
			Ui.Call(f, "btnStop_Click");
			Assert.Equal(0, f.m_cDSound.m_cWave->Playing);
			Assert.True(Ui.Get<Button>(f, "btnPlay").Enabled);
			Assert.False(Ui.Get<Button>(f, "btnStop").Enabled);
		}
	}

	[Fact]
	public unsafe void AnEmptySoundDoesNotPlay()
	{
		using (FOSC f = Editor(-1))
		{
			Ui.Call(f, "btnPlay_Click");
			Assert.Equal(0, f.m_cDSound.m_cWave->Playing);
			Assert.True(Ui.Get<Button>(f, "btnPlay").Enabled);
		}
	}
}

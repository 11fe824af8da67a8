/*
 * Plays the editor's sound and checks the wave block's Playing flag and the Play and Stop buttons
 * after playback ends, after Stop, and for a sound with no data.
 */
using System.Windows.Forms;
using soundm_s;
using Xunit;

public class PlayTests
{
	[Fact]
	public unsafe void PlayEndsWithTheDoneMessage()
	{
		using (FOSC f = Ui.Editor(0, 200))
		{
			Ui.Call(f, "btnPlay_Click");
			Assert.Equal(1, f.m_cDSound.m_cWave->Playing);
			Assert.False(Ui.Get<Button>(f, "btnPlay").Enabled);
			// The done message is posted to the window, so the message loop must run before Play
			// is enabled again.
			Assert.True(Ui.Pump(() => Ui.Get<Button>(f, "btnPlay").Enabled));
			Assert.Equal(0, f.m_cDSound.m_cWave->Playing);
			Assert.False(Ui.Get<Button>(f, "btnStop").Enabled);
		}
	}

	[Fact]
	public unsafe void StopEndsPlaying()
	{
		using (FOSC f = Ui.Editor(0, 10000))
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
		using (FOSC f = Ui.Editor(0, -1))
		{
			Ui.Call(f, "btnPlay_Click");
			Assert.Equal(0, f.m_cDSound.m_cWave->Playing);
			Assert.True(Ui.Get<Button>(f, "btnPlay").Enabled);
		}
	}
}

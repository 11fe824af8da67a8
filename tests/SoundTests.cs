/*
 * Renders oscillators with CDSound.MakeSound and checks the output samples: pitch, length and
 * level, start and pan, and pulse duty. It also checks the three ways of combining with an input,
 * that an input is heard only through its taker, and noise hold times.
 */
using System;
using Xunit;

public class SoundTests
{
	static CDOSC Add(CDSound s, int nCat, int nFreq = 441, int nLength = 1000)
	{
		CDOSC o = s.GetDOSC(s.AddOSC(nCat, "osc"));
		o.m_nFreq = nFreq;
		o.m_nLength = nLength;
		return o;
	}

	static unsafe int Frames(CDSound s) => (int)(s.m_cWave->dwDataSize / s.m_cWave->nBlockAlign);

	static unsafe int At(CDSound s, int f, int ch) => NativeWave.GetSample(s.m_cWave, f, ch);

	[Fact]
	public void SineHasItsFrequencyAndLength()
	{
		CDSound s = new CDSound();
		Add(s, 0);
		s.MakeSound();
		// Length 1000 gives 44100 frames, one second at 44100 Hz.
		Assert.Equal(44100, Frames(s));
		int rises = 0, peak = 0;
		for (int f = 1; f < 44100; f++)
		{
			if (At(s, f - 1, 1) < 0 && At(s, f, 1) >= 0) rises++;
			peak = Math.Max(peak, At(s, f, 2));
		}
		// At 441 Hz, one second holds 441 cycles; the loop starts at frame 1, so a rise at frame 0
		// may go uncounted.
		Assert.InRange(rises, 440, 441);
		Assert.InRange(peak, 32767 * 3 / 4 - 10, 32767 * 3 / 4);
	}

	[Fact]
	public void StartOffsetAndPan()
	{
		CDSound s = new CDSound();
		CDOSC o = Add(s, 2, 441, 100);
		o.m_nStart = 100;
		o.m_cGPan.ResetValue(100);
		s.MakeSound();
		// Start 100 plus length 100 gives 8820 frames, of which the first 4410 are silent; pan 100
		// puts all the sound on channel 2.
		Assert.Equal(8820, Frames(s));
		bool heard = false;
		for (int f = 0; f < 8820; f++)
		{
			Assert.Equal(0, At(s, f, 1));
			if (f < 4410) Assert.Equal(0, At(s, f, 2));
			heard |= At(s, f, 2) != 0;
		}
		Assert.True(heard);
	}

	[Fact]
	public void SquareHasItsDuty()
	{
		CDSound s = new CDSound();
		Add(s, 3).m_nPWidth = 25;
		s.MakeSound();
		int high = 0;
		for (int f = 0; f < 44100; f++)
			if (At(s, f, 1) > 0) high++;
		Assert.InRange(high, 44100 / 4 - 441, 44100 / 4 + 441);
	}

	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	[InlineData(2)]
	public unsafe void CalcModeCombinesWithTheInput(int nMode)
	{
		CDSound s = new CDSound();
		CDOSC a = Add(s, 0, 100);
		CDOSC b = Add(s, 2, 441);
		b.m_nInputObjID = a.m_nID;
		b.m_nCalcMode = nMode;
		s.MakeSound();
		for (int f = 0; f < 44100; f += 7)
		{
			int own = NativeWave.GetSample(b.m_cWave2, f, 1), input = NativeWave.GetSample(a.m_cWave, f, 1);
			// Mode 0 adds, mode 1 multiplies and divides by 32768, and mode 2 limits own to plus
			// or minus the input's size. With own and input both 20000, mode 0 clamps 40000 to
			// 32767 and mode 1 gives 12207.
			int expected = nMode == 0 ? own + input : nMode == 1 ? own * input / 32768 : Math.Max(-Math.Abs(input), Math.Min(Math.Abs(input), own));
			Assert.Equal(Math.Max(-32768, Math.Min(32767, expected)), At(s, f, 1));
		}
	}

	[Fact]
	public unsafe void AnInputIsHeardOnlyThroughItsTaker()
	{
		CDSound s = new CDSound();
		CDOSC a = Add(s, 0, 100);
		CDOSC c = Add(s, 1, 300);
		CDOSC b = Add(s, 2, 441);
		b.m_nInputObjID = a.m_nID;
		s.MakeSound();
		Assert.False(a.m_bAddFlag);
		Assert.True(b.m_bAddFlag && c.m_bAddFlag);
		for (int f = 0; f < 44100; f += 7)
		{
			int sum = NativeWave.GetSample(b.m_cWave, f, 2) + NativeWave.GetSample(c.m_cWave, f, 2);
			Assert.Equal(Math.Max(-32768, Math.Min(32767, sum)), At(s, f, 2));
		}
	}

	[Fact]
	public void NoiseHoldsEachLevelForAtLeastMinPW()
	{
		CDSound s = new CDSound();
		CDOSC o = Add(s, 4);
		o.m_nMinPW = 20;
		o.m_nMaxPW = 30;
		o.m_nPitchWidth = -1;
		s.MakeSound();
		int run = 1, changes = 0;
		for (int f = 1; f < 44100; f++, run++)
			if (At(s, f, 1) != At(s, f - 1, 1))
			{
				Assert.True(run >= 20, "held " + run);
				run = 0;
				changes++;
			}
		// More than 1422 changes means the mean hold is under 31 frames, so the levels do keep
		// changing.
		Assert.True(changes > 44100 / 31);
	}
}

using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using soundm_s;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the program's windows as a person would: their controls and handlers, and a click on
/// OK for each message box.
/// </summary>
static class Ui
{
	const BindingFlags ANY = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

	public static T Get<T>(object o, string name) => (T)o.GetType().GetField(name, ANY).GetValue(o);

	public static void Call(object o, string handler, EventArgs e = null) =>
		o.GetType().GetMethod(handler, ANY).Invoke(o, new object[] { null, e ?? EventArgs.Empty });

	/// <summary>The editor window, shown, for a new oscillator of a new sound.</summary>
	public static FOSC Editor(int nCat, int nLength = 1000)
	{
		CDSound s = new CDSound();
		CDOSC o = s.GetDOSC(s.AddOSC(nCat, "osc"));
		o.m_nLength = nLength;
		FOSC f = new FOSC { m_szSndName = s.m_szName, m_cDSound = s, m_cDOSC = o };
		f.Show();
		return f;
	}

	/// <summary>Types into a text box and leaves it; returns the caption of the message box shown, if any.</summary>
	public static string Enter(Form f, string box, string text)
	{
		Get<TextBox>(f, box).Text = text;
		return Answer(() => Call(f, box + "_Leave"));
	}

	/// <summary>Runs act, clicking OK on any message box it shows; returns that box's caption.</summary>
	public static string Answer(Action act)
	{
		string caption = null;
		using (Timer timer = new Timer { Interval = 50 })
		{
			timer.Tick += (s, e) =>
			{
				foreach (Form f in Application.OpenForms)
					if (f.GetType().Name.Contains("MessageBox"))
					{
						caption = f.Text;
						f.Close();
						return;
					}
			};
			timer.Start();
			act();
		}
		return caption;
	}

	/// <summary>Runs the message loop until done holds, or five seconds have passed.</summary>
	public static bool Pump(Func<bool> done)
	{
		Stopwatch sw = Stopwatch.StartNew();
		while (!done() && sw.ElapsedMilliseconds < 5000)
			Application.DoEvents();
		return done();
	}
}

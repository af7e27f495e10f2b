using System.Reflection;
using WindowsApplication1;
using Xunit;
using Reco = WindowsApplication1.CMC7Demo.CMC7Demo;

// Mono's X11 driver is one-threaded: every test that shows a window is in this one class.
public class Form1Tests
{
	static int Field(Form1 form, string name)
	{
		return (int)typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
	}

	[Fact]
	public void LoadOpensASessionAndClosingEndsIt()
	{
		var form = new Form1();
		form.Show();
		int session = Field(form, "Session");
		Assert.NotEqual(0, session);
		Assert.Equal(Reco.CMC7_OK, Field(form, "Errore"));

		form.Close();
		Assert.Equal(Reco.CMC7_OK, Field(form, "Errore"));
		Assert.Equal(Reco.CMC7_INVALIDHANDLE, Reco.CMC7_Done(session));
	}
}

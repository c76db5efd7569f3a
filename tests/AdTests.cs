/*
 * Drives the path from a death to the upgrade screen with a local ad host behind the default HTTP
 * proxy. With the host up, the ad shows, opens its offer when tapped and closes on its cross; once
 * the host stops, no ad shows and no rune is earned.
 */
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using UnityEngine;
using Xunit;

public class AdTests
{
	static void AskForAnAdAgain()
	{
		// Clears the static flag that allows one ad showing, so the next upgrade screen requests
		// an ad again.
		typeof(DeadGs).GetField("msAdAlreadyShown", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
	}

	[Fact]
	public void TheFirstUpgradeScreenShowsTheAdHostsAdOrNoneWhenNoHostAnswers()
	{
		var host = AdHost.Build(0);
		host.StartAsync().Wait();
		try
		{
			Play.NewLevel(quiet: true);
			HttpClient.DefaultProxy = new WebProxy(host.Urls.First());
			AskForAnAdAgain();
			Play.Die();
			Renderer ad = Play.Get<Renderer>("PubFromInternet");
			Play.WaitFor(() => ad.enabled, 10);
			Assert.Equal(160, ad.material.mainTexture.width);
			string log = Play.Output(() => Play.Tap("PubFromInternet"));
			Assert.Contains("OpenURL http://www.ads-host.example/game/offer?platform=android", log);
			Assert.False(ad.enabled);

			AskForAnAdAgain();
			Play.Key(KeyCode.T);
			Play.Step();
			ad = Play.Get<Renderer>("PubFromInternet");
			Play.WaitFor(() => ad.enabled, 10);
			Play.Tap("PubFromInternetCross");
			Assert.False(ad.enabled);
			Assert.False(Play.Get<Collider>("PubFromInternetCross").enabled);
		}
		finally
		{
			host.StopAsync().Wait();
		}

		// NewLevel points the proxy at a port where nothing answers, so the download fails and the
		// ad stays hidden.
		Play.NewLevel(quiet: true);
		AskForAnAdAgain();
		Play.Die();
		Play.WaitFor(() => !Engine.Downloading, 10);
		Play.Step();
		Assert.False(Play.Get<Renderer>("PubFromInternet").enabled);
		Assert.Equal("0", Play.Text("RuneCount"));
	}
}

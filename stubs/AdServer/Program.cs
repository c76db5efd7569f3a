// Stand-in for the ad host that the upgrade screen asks (DeadGs.DownloadAdInfo): a small web app
// bound to 127.0.0.1 on the port it is given. GET /game/ad.php?platform=P answers an image address
// and a link address on the same host, and /game/ad.png is that image, a blank placeholder. The
// game reaches it through the standard proxy setting, HTTP_PROXY=http://127.0.0.1:PORT.
using System;
using System.IO;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;

AdHost.Build(args.Length > 0 ? int.Parse(args[0]) : 8085).Run();

public static class AdHost
{
	public static WebApplication Build(int port)
	{
		var builder = WebApplication.CreateSlimBuilder();
		builder.WebHost.UseUrls("http://127.0.0.1:" + port);
		var app = builder.Build();
		app.MapGet("/game/ad.php", (HttpRequest request, string platform) =>
			"http://" + request.Host + "/game/ad.png\nhttp://" + request.Host + "/game/offer?platform=" + platform + "\n");
		app.MapGet("/game/ad.png", () => Results.File(Path.Combine(AppContext.BaseDirectory, "ad.png"), "image/png"));
		return app;
	}
}

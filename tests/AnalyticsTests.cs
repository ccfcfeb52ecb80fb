// Analytics: events posted, the device reported once, offline events queued and sent as one batch.
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class AnalyticsTests : GameTest
{
	string Queue => Path.Combine(home, "Library/Application Support/quabeTix Games/Spotter/Logs/EventAnalytics.txt");

	[Fact]
	public void EventsReachTheServerAndTheDeviceIsReportedOnce()
	{
		// With the current culture's short date set to d.M.yy, the pattern at the end shows the
		// date is still sent as two-digit day and month and a four-digit year, whatever the
		// culture.
		var shortDate = (CultureInfo)CultureInfo.InvariantCulture.Clone();
		shortDate.DateTimeFormat.ShortDatePattern = "d.M.yy";
		CultureInfo.CurrentCulture = shortDate;
		Serve();
		Start();
		Host.Quit();
		Assert.Contains("scene=Intro&event=Start Game", Analytics);
		Assert.Contains("scene=Game 1&event=Load Scene", Analytics);
		Assert.Contains("event=Quit Game", Analytics);
		Assert.Contains("game=Spotter&platform=Linux&version=3.0.0.0", Analytics);
		Assert.Contains("language=English", Analytics);
		Assert.Matches(@"date=\d\d/\d\d/\d{4}&time=\d\d:\d\d:\d\d&", Analytics);

		// The server keeps running across the restart, so both starts post to it, yet
		// adddevice.php is logged once while Start Game is logged twice.
		Restart();
		Start();
		Assert.Single(Regex.Matches(Analytics, "adddevice.php"));
		Assert.Equal(2, Regex.Matches(Analytics, "event=Start Game").Count);
	}

	[Fact]
	public void OfflineEventsQueueAndGoAsOneBatch()
	{
		// No web host is served here, so each event goes to the queue file and the device stays
		// unreported.
		Start();
		Assert.Contains("|Intro|Start Game|", File.ReadAllText(Queue));
		Assert.Contains("|Game 1|Load Scene|", File.ReadAllText(Queue));
		Assert.Equal(0, PlayerPrefs.GetInt("AnalytiksDeviceReported"));
		Host.Quit();

		Restart();
		Serve();
		Start();
		Assert.False(File.Exists(Queue));
		// Only the log from addbatch.php onward is checked, so the events found there came in the
		// batch; the two Start Game entries carry 1 and 2, one for each start.
		var batch = Analytics.Substring(Analytics.IndexOf("addbatch.php"));
		Assert.Contains("|Intro|Start Game|1|", batch);
		Assert.Contains("|Game 1|Quit Game|", batch);
		Assert.Contains("|Intro|Start Game|2|", batch);
	}
}

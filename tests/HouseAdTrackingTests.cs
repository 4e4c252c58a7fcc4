/*
 * Checks that house ad impressions and clicks are buffered and posted as form data to a LogServer
 * on the loopback address, whose URL replaces HOUSE_AD_LOG_URL after launch. The game advances by
 * EngineHost frames while the server's background task records each request. RunUntil and short
 * sleeps give the posts time to arrive before the copy returned by Received is checked.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using UnityEngine;
using Xunit;

// The house ad that the first load shows is logged and posted to a log server on this machine.
public class HouseAdTrackingTests {
	[Fact]
	public void ImpressionReachesTheServerAfter120SecondsAndTheBufferIsCleared() {
		using var server = new LogServer(HttpStatusCode.OK);
		TestScene.Launch();
		Environment.SetEnvironmentVariable("HOUSE_AD_LOG_URL", server.url);
		// 7190 frames, just under 120 s at 60 frames a second, send nothing; the post follows once
		// about 7200 frames have passed.
		EngineHost.RunFrames(7190);
		Assert.Empty(server.Received);
		RunUntil(() => server.Received.Count == 1);
		(string path, NameValueCollection form) = server.Received[0];
		Assert.Equal("/log/impression", path);
		Assert.Equal("41", form["i"]);
		Assert.Equal(new[] { "house-slot-1" }, form.GetValues("r[]"));
		Assert.Equal(new[] { "1760000000" }, form.GetValues("u[]"));
		// Each record list in the form carries one value, and t[] must lie between 0 and 60.
		Assert.InRange(int.Parse(form["t[]"]), 0, 60);

		// Another 7300 frames pass a second 120 s mark, yet only one request exists, so the sent
		// record was not posted again.
		EngineHost.RunFrames(7300);
		Thread.Sleep(200);
		Assert.Single(server.Received);
	}

	[Fact]
	public void FailedPostIsTriedThreeTimesAndTheDataKept() {
		using var server = new LogServer(HttpStatusCode.InternalServerError);
		TestScene.Launch();
		Environment.SetEnvironmentVariable("HOUSE_AD_LOG_URL", server.url);
		EngineHost.RunFrames(200);
		Scene0.houseAd.ClickAd();
		// Pausing sends the buffered impression and click. With every answer a 500, six requests
		// arrive, and 100 more frames add none.
		EngineHost.SendApplicationPause(true);
		RunUntil(() => server.Received.Count == 6);
		Thread.Sleep(200);
		EngineHost.RunFrames(100);
		Thread.Sleep(200);
		Assert.Equal(6, server.Received.Count);

		// Once the server answers 200, quitting posts the kept records in two more requests.
		server.status = HttpStatusCode.OK;
		EngineHost.Quit();
		Assert.Equal(8, server.Received.Count);
		Assert.Equal(new[] { "house-slot-1" }, server.Received[7].form.GetValues("r[]"));
	}

	[Fact]
	public void RecordsAddedWhileAPostIsInFlightAreSentWithTheNextPost() {
		using var server = new LogServer(HttpStatusCode.OK);
		TestScene.Launch();
		Environment.SetEnvironmentVariable("HOUSE_AD_LOG_URL", server.url);
		EngineHost.RunFrames(200);
		Scene0.houseAd.ClickAd();
		EngineHost.SendApplicationPause(true);
		// A new impression and click are added while the pause's posts are still in flight.
		Scene0.houseAd.ActivateAd();
		Scene0.houseAd.ClickAd();
		RunUntil(() => server.Received.Count == 2);
		Thread.Sleep(200);
		EngineHost.RunFrames(10);

		EngineHost.Quit();
		// Quit sends only the two later records, one per path, so no request carries more than one
		// r[] entry.
		Assert.Equal(4, server.Received.Count);
		Assert.Equal(new[] { "/log/click", "/log/impression" }, server.Received.Skip(2).Select(r => r.path).OrderBy(p => p));
		Assert.All(server.Received, r => Assert.Single(r.form.GetValues("r[]")));
	}

	/// <summary>
	/// Runs one frame and sleeps 5 ms per round, for up to 1000 rounds, so posts on other threads
	/// can finish; it fails if the condition is still false.
	/// </summary>
	static void RunUntil(Func<bool> done) {
		for (int i = 0; i < 1000 && !done(); i++) {
			EngineHost.RunFrames(1);
			Thread.Sleep(5);
		}
		Assert.True(done());
	}

	/// <summary>An HTTP listener on a free port of 127.0.0.1 that answers every post with one status.</summary>
	sealed class LogServer : IDisposable {
		readonly HttpListener listener = new HttpListener();
		readonly List<(string path, NameValueCollection form)> received = new List<(string, NameValueCollection)>();
		public readonly string url;
		/// <summary>
		/// Volatile because the test thread changes the status while Serve reads it for each
		/// request.
		/// </summary>
		public volatile HttpStatusCode status;

		public LogServer(HttpStatusCode status) {
			this.status = status;
			// Port 0 lets the system pick a free port; the probe is then stopped so the
			// HttpListener can bind that port.
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			url = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/";
			probe.Stop();
			listener.Prefixes.Add(url);
			listener.Start();
			Task.Run(Serve);
		}

		/// <summary>
		/// Returns a copy taken under the lock, since Serve adds entries from another thread.
		/// </summary>
		public List<(string path, NameValueCollection form)> Received {
			get {
				lock (received) {
					return new List<(string, NameValueCollection)>(received);
				}
			}
		}

		async Task Serve() {
			while (listener.IsListening) {
				HttpListenerContext context;
				try {
					context = await listener.GetContextAsync();
				} catch (Exception) {
					return;
				}
				// Each body is parsed as URL-encoded form fields, keyed by names such as r[].
				string body = new StreamReader(context.Request.InputStream).ReadToEnd();
				lock (received) {
					received.Add((context.Request.Url.AbsolutePath, HttpUtility.ParseQueryString(body)));
				}
				context.Response.StatusCode = (int)status;
				context.Response.Close();
			}
		}

		public void Dispose() => listener.Close();
	}
}

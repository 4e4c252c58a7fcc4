// Stand-in for the house-ad log server: listens on 127.0.0.1 at the port given (default 2095),
// accepts POST /log/impression and /log/click, answers 200 and prints each record it received.
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Web;

int port = args.Length > 0 ? int.Parse(args[0]) : 2095;
var listener = new HttpListener();
listener.Prefixes.Add($"http://127.0.0.1:{port}/");
listener.Start();
Console.WriteLine($"House-ad log server listening on http://127.0.0.1:{port}/");
while (true) {
	HttpListenerContext context = listener.GetContext();
	string path = context.Request.Url.AbsolutePath;
	if (context.Request.HttpMethod != "POST" || (path != "/log/impression" && path != "/log/click")) {
		context.Response.StatusCode = 404;
		context.Response.Close();
		continue;
	}
	NameValueCollection form = HttpUtility.ParseQueryString(new StreamReader(context.Request.InputStream).ReadToEnd());
	// r[], t[] and u[] are parallel: slot reference, seconds since the record, slot update time.
	string[] slots = form.GetValues("r[]") ?? new string[0];
	string[] ages = form.GetValues("t[]") ?? new string[0];
	string[] updates = form.GetValues("u[]") ?? new string[0];
	for (int i = 0; i < slots.Length; i++) {
		Console.WriteLine($"{path.Substring(5)}: app {form["i"]}, slot {slots[i]}, {(i < ages.Length ? ages[i] : "?")} s ago, slot updated {(i < updates.Length ? updates[i] : "?")}");
	}
	context.Response.StatusCode = 200;
	context.Response.Close();
}

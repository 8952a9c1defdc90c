using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Net;
using UnityEngine;
using Xunit;

/// <summary>Job 5: CGMHTTPRequest, CGMHTTPFormRequest, CGMHTTPEncryptRequest with Encryption and CGMJSON.</summary>
public class HttpTests : GameTest
{
	// A local server: GET /hello?name=x answers "hello x"; POST /form echoes the form fields sorted;
	// POST /secure decrypts the JSON in "_data" and answers an encrypted JSON greeting; else 404.
	static HttpListener Serve(out string url)
	{
		return Listen(c =>
		{
			string form = new StreamReader(c.Request.InputStream).ReadToEnd();
			var fields = form.Split('&').Where(p => p.Contains("=")).ToDictionary(
				p => WebUtility.UrlDecode(p.Substring(0, p.IndexOf('='))), p => WebUtility.UrlDecode(p.Substring(p.IndexOf('=') + 1)));
			string answer = null;
			if (c.Request.Url.AbsolutePath == "/hello") answer = "hello " + c.Request.QueryString["name"];
			if (c.Request.Url.AbsolutePath == "/form") answer = string.Join(";", fields.OrderBy(f => f.Key).Select(f => f.Key + "=" + f.Value));
			if (c.Request.Url.AbsolutePath == "/secure")
			{
				Hashtable sent = CGMJSON.ToHashtable(Encryption.decrypt(fields["_data"]));
				answer = Encryption.encrypt(CGMJSON.ToJSON(new Hashtable { { "greeting", "hi " + sent["user"] } }));
			}
			Answer(c, answer == null ? 404 : 200, answer ?? "none");
		}, out url);
	}

	[Fact]
	public void RequestsReachTheServerAndReportBackThroughTheirDelegates()
	{
		string url;
		HttpListener listener = Serve(out url);
		try
		{
			string hello = null, form = null, formError = null, secure = null, missing = null;
			CGMHTTPRequest get = CGMHTTPRequest.requestWithURL(url + "hello?name=ann");
			get.finishDelegate = r => hello = r.responseString;
			get.Send();
			get.Send(); // a request is sent once only
			Assert.Contains("Log: Warning: CGMHTTPRequest dose not design for resend data.", EngineLoop.Log);

			CGMHTTPFormRequest post = CGMHTTPFormRequest.requestWithURL(url + "form");
			post.SetString("name", "ann");
			post.SetString("score", "12 & more");
			post.finishDelegate = r => { form = r.responseString; formError = r.error; };
			post.Send();

			CGMHTTPEncryptRequest enc = CGMHTTPEncryptRequest.requestWithURL(url + "secure");
			enc.SetString("user", "ann");
			enc.finishDelegate = r => secure = r.responseString;
			enc.Send();

			CGMHTTPRequest bad = CGMHTTPRequest.requestWithURL(url + "missing");
			bad.finishDelegate = r => missing = r.error + "|" + r.responseString;
			bad.Send();

			Run(0.2f);
			Assert.Equal("hello ann", hello);
			Assert.Equal("name=ann;score=12 & more", form);
			Assert.Null(formError);
			Assert.Equal("hi ann", CGMJSON.ToHashtable(secure)["greeting"]);
			Assert.Equal("404 Not Found|", missing);
			Assert.Empty(UnityEngine.Object.FindObjectsOfType(typeof(CGMHTTPRequest))); // each request object destroys itself
			Assert.Empty(UnityEngine.Object.FindObjectsOfType(typeof(CGMHTTPEncryptRequest)));

			// the encrypted "_data" carries no plain text, and md5 is the standard digest
			string data = EngineLoop.Log.Single(l => l.StartsWith("Log: _data ")).Substring(11);
			Assert.DoesNotContain("ann", data);
			Assert.Equal("{\"user\":\"ann\"}", Encryption.decrypt(data));
			Assert.Equal("900150983cd24fb0d6963f7d28e17f72", Encryption.md5("abc"));
			Assert.Null(Encryption.decrypt(Convert.ToBase64String(new byte[32]))); // not encrypted with the key
		}
		finally
		{
			listener.Close();
		}
	}
}

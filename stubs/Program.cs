/*
 * Stand-in for the back-end web service that Restt posts to; the real one can't be had here.
 * Listens on a loopback prefix (first argument, default http://127.0.0.1:8080/), prints the
 * posted source and source1, and answers 200 with tickets/<source>.json, or 404 without one.
 */
using System;
using System.IO;
using System.Net;
using System.Web;

string prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:8080/";
HttpListener listener = new HttpListener();
listener.Prefixes.Add(prefix);
listener.Start();
Console.WriteLine("listening on " + prefix);
while (true)
{
    HttpListenerContext context = listener.GetContext();
    string body = new StreamReader(context.Request.InputStream).ReadToEnd();
    var form = HttpUtility.ParseQueryString(body);
    Console.WriteLine("source=" + form["source"] + " source1=" + form["source1"]);
    string file = Path.Combine(AppContext.BaseDirectory, "tickets", form["source"] + ".json");
    if (File.Exists(file))
    {
        byte[] ticket = File.ReadAllBytes(file);
        context.Response.OutputStream.Write(ticket, 0, ticket.Length);
    }
    else
    {
        context.Response.StatusCode = 404;
    }
    context.Response.Close();
}

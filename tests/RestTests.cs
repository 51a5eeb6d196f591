/*
 * Tests of Restt.Post against replies served by an HttpListener on a free loopback port, and of
 * a ticket reply (the stand-in's stubs/tickets/12.json, led by a byte order mark) read into
 * PreTicket.mesa.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading.Tasks;
using PrintWPF.WS;
using Xunit;

/// <summary>
/// Each test starts its own HttpListener through Serve, calls Restt.Post against it, then checks
/// what the listener recorded and what Post returned. xUnit builds a new RestTests for each test,
/// so the requests and bodies lists start empty every time. The network-failure test needs no
/// listener: it captures console output and expects the thrown exception.
/// </summary>
public class RestTests
{
    /// <summary>
    /// The shape the non-200 test reads its reply into, so that its errorCode and log can be
    /// asserted.
    /// </summary>
    public class Error
    {
        public string errorCode { get; set; }
        public string log { get; set; }
    }

    /// <summary>
    /// Filled in the order the listener takes posts, so index 0 is the first post a test makes and
    /// requests[i] pairs with bodies[i].
    /// </summary>
    private readonly List<HttpListenerRequest> requests = new List<HttpListenerRequest>();
    private readonly List<string> bodies = new List<string>();

    private static string FreeUrl()
    {
        // Port 0 lets the system pick a free port; stopping the TcpListener releases it so
        // HttpListener can bind the same number.
        TcpListener tcp = new TcpListener(IPAddress.Loopback, 0);
        tcp.Start();
        int port = ((IPEndPoint)tcp.LocalEndpoint).Port;
        tcp.Stop();
        return "http://127.0.0.1:" + port + "/";
    }

    // Answers each post with the status and reply given, recording what was sent.
    private string Serve(int status, byte[] reply)
    {
        string url = FreeUrl();
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add(url);
        listener.Start();
        // The loop never ends and the listener is never stopped; it keeps answering for as long as
        // the test process lives.
        Task.Run(async () =>
        {
            while (true)
            {
                HttpListenerContext context = await listener.GetContextAsync();
                requests.Add(context.Request);
                // The body is read before the reply is written, so it is recorded even if the
                // client stops reading afterwards.
                bodies.Add(new StreamReader(context.Request.InputStream).ReadToEnd());
                context.Response.StatusCode = status;
                context.Response.OutputStream.Write(reply, 0, reply.Length);
                context.Response.Close();
            }
        });
        return url;
    }

    [Fact]
    public async Task PostSendsSourcesAsFormAndReadsReply()
    {
        string url = Serve(200, System.Text.Encoding.UTF8.GetBytes("{'id':'7','status':'ok'}"));
        PreTicket.mesa mesa = await new Restt().Post<PreTicket.mesa>(url, new Params { source = "12", source1 = "a b" }, 1);
        // Form encoding turns the space in "a b" into "+".
        Assert.Equal("source=12&source1=a+b", bodies[0]);
        Assert.Equal("application/x-www-form-urlencoded; charset=UTF-8", requests[0].ContentType);
        Assert.Equal("application/json", requests[0].Headers["Accept"]);
        Assert.Equal("7", mesa.id);
        Assert.Equal("ok", mesa.status);
    }

    [Fact]
    public async Task PostWithOtherValueResendsEarlierBody()
    {
        string url = Serve(200, System.Text.Encoding.UTF8.GetBytes("{}"));
        Restt restt = new Restt();
        await restt.Post<PreTicket.mesa>(url, new Params { source = "12", source1 = "x" }, 1);
        // With 2 as the last argument on the same Restt, the body sent is the earlier one
        // (source=12), not source=99.
        await restt.Post<PreTicket.mesa>(url, new Params { source = "99", source1 = "y" }, 2);
        Assert.Equal("source=12&source1=x", bodies[1]);
        // A new Restt with 2 sends its own fields, so the reused body belongs to one Restt
        // instance.
        await new Restt().Post<PreTicket.mesa>(url, new Params { source = "5", source1 = "z" }, 2);
        Assert.Equal("source=5&source1=z", bodies[2]);
    }

    [Fact]
    public async Task ReplyThatIsNot200ComesBackAsErrorObject()
    {
        string url = Serve(404, new byte[0]);
        Error error = await new Restt().Post<Error>(url, new Params { source = "1" }, 1);
        // A 404 still comes back as errorCode "500", and log holds the status name.
        Assert.Equal("500", error.errorCode);
        Assert.Equal("NotFound", error.log);
    }

    [Fact]
    public async Task NetworkFailureIsLoggedAndThrown()
    {
        StringWriter log = new StringWriter();
        // Console output stays redirected after this test.
        Console.SetOut(log);
        // Nothing listens on the fresh port, so the connection fails.
        await Assert.ThrowsAsync<HttpRequestException>(() => new Restt().Post<Error>(FreeUrl(), new Params(), 1));
        Assert.Contains("segundo mensaje----", log.ToString());
    }

    [Fact]
    public async Task TicketReplyReadsIntoMesa()
    {
        byte[] ticket = File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "12.json"));
        string url = Serve(200, ticket);
        PreTicket.mesa mesa = await new Restt().Post<PreTicket.mesa>(url, new Params { source = "12" }, 1);
        Assert.Equal("12", mesa.id);
        Assert.Equal(new[] { "cocina", "barra" }, mesa.productos.ConvertAll(g => g.impresora));
        Assert.Equal("Tacos", mesa.productos[0].productos[0].nombre);
        Assert.Equal("3", mesa.productos[1].productos[0].cantidad);
        Assert.Equal("145.00", mesa.cobro.total);
        // cortesias is compared as the number 1, while total is compared as text.
        Assert.Equal(1, mesa.cobro.cortesias);
        Assert.Equal("barra", mesa.impresoras[1].impresora);
        Assert.Equal("Fonda Centro", mesa.datos.nombre);
    }
}

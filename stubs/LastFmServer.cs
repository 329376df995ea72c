// Stand-in for the Last.fm web service, for the tests: an HTTP server on 127.0.0.1, on a port
// chosen when it starts. It answers method=artist.getimages for the artist, page and limit
// asked, in Last.fm's XML form, from the pictures a test gives it (status "failed" for an
// artist it does not know), and serves the picture files that it lists.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Xml.Linq;

public class LastFmServer
{
    private readonly HttpListener listener = new HttpListener();
    private readonly Dictionary<string, byte[][]> pictures;

    public LastFmServer(Dictionary<string, byte[][]> pictures)
    {
        this.pictures = pictures;
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        Address = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
        probe.Stop();
        listener.Prefixes.Add(Address);
        listener.Start();
        listener.BeginGetContext(Answer, null);
    }

    public string Address { get; private set; }

    private void Answer(IAsyncResult result)
    {
        HttpListenerContext context = listener.EndGetContext(result);
        listener.BeginGetContext(Answer, null);
        // A picture is at pictures/<artist>/<number>, its smaller size at .../large.
        string[] path = context.Request.Url.AbsolutePath.Split('/');
        byte[] body = path[1] == "pictures"
            ? pictures[Uri.UnescapeDataString(path[2])][int.Parse(path[3])]
            : Encoding.UTF8.GetBytes(Images(context.Request.QueryString).ToString());
        context.Response.OutputStream.Write(body, 0, body.Length);
        context.Response.Close();
    }

    private XElement Images(NameValueCollection query)
    {
        string artist = query["artist"];
        byte[][] files;
        if (query["method"] != "artist.getimages" || !pictures.TryGetValue(artist, out files))
        {
            return new XElement("lfm", new XAttribute("status", "failed"),
                new XElement("error", new XAttribute("code", 6), "The artist you supplied could not be found"));
        }
        int page = int.Parse(query["page"]);
        int limit = int.Parse(query["limit"]);
        string folder = Address + "pictures/" + Uri.EscapeDataString(artist) + "/";
        return new XElement("lfm", new XAttribute("status", "ok"),
            new XElement("images",
                new XAttribute("artist", artist), new XAttribute("page", page), new XAttribute("perPage", limit),
                new XAttribute("totalPages", (files.Length + limit - 1) / limit), new XAttribute("total", files.Length),
                Enumerable.Range(0, files.Length).Skip((page - 1) * limit).Take(limit).Select(i =>
                    new XElement("image",
                        new XElement("sizes",
                            new XElement("size", new XAttribute("name", "original"), folder + i),
                            new XElement("size", new XAttribute("name", "large"), folder + i + "/large"))))));
    }
}

// Stand-in for the game's market server (the real one is not rebuilt): it listens
// on 127.0.0.1 only, keeps listings in memory, and answers the five paths the game posts to.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

public class Program
{
    class Listing
    {
        public int Id;
        public string User, Resource, Amount, Price;
        public bool Sold;
    }

    static int nextId = 1;

    public static void Main(string[] args) => Serve(int.Parse(args[0]), CancellationToken.None).Wait();

    /// <summary>Each server keeps its own listings, from none.</summary>
    public static async Task Serve(int port, CancellationToken token)
    {
        var listings = new List<Listing>();
        var listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Console.WriteLine("market stand-in listening on http://127.0.0.1:" + port + "/");
        using (token.Register(listener.Stop))
        {
            while (!token.IsCancellationRequested)
            {
                HttpListenerContext ctx;
                try { ctx = await listener.GetContextAsync(); }
                catch (Exception) when (token.IsCancellationRequested) { break; }
                Handle(ctx, listings);
            }
        }
    }

    static void Handle(HttpListenerContext ctx, List<Listing> listings)
    {
        var f = new Dictionary<string, string>();
        foreach (string pair in new StreamReader(ctx.Request.InputStream).ReadToEnd().Split('&'))
        {
            string[] kv = pair.Split('=', 2);
            f[kv[0]] = WebUtility.UrlDecode(kv.Length > 1 ? kv[1] : "");
        }
        string Get(string key) => f.TryGetValue(key, out string v) ? v : "";
        string user = Get("usernamePost");
        string reply = null;
        lock (listings)
        {
            switch (Path.GetFileNameWithoutExtension(ctx.Request.Url.AbsolutePath))
            {
                case "insertListing":
                    listings.Add(new Listing { Id = nextId++, User = user, Resource = Get("resourcePost"),
                        Amount = Get("amountPost"), Price = Get("pricePost") });
                    reply = "Listing created";
                    break;
                case "listingsData":
                    reply = Format(listings, l => !l.Sold && l.Resource == Get("resourcePost") && l.User != user);
                    break;
                case "buyListing":
                    foreach (var l in listings.Where(l => l.Id.ToString() == Get("idPost")))
                        l.Sold = true;
                    reply = "Listing bought";
                    break;
                case "ownerListingsData":
                    reply = Format(listings, l => l.Sold && l.User == user);
                    break;
                case "removeSoldListings":
                    listings.RemoveAll(l => l.Sold && l.User == user);
                    reply = "Sold listings removed";
                    break;
            }
        }
        ctx.Response.StatusCode = reply == null ? 404 : 200;
        ctx.Response.Close(Encoding.UTF8.GetBytes(reply ?? ""), false);
    }

    static string Format(List<Listing> listings, Func<Listing, bool> match) => string.Concat(listings.Where(match).Select(l =>
        $"ID:{l.Id}|Username:{l.User}|Resource:{l.Resource}|Amount:{l.Amount}|Price:{l.Price};"));
}

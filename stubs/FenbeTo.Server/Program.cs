// Stand-in for the app's server host (web API, sign-in, chat hub, push sender): loopback only, in-memory store.
using System;
using System.IO;
using System.Linq;
using System.Security.Claims;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace FenbeTo.Server
{
    // One request as a handler sees it: the caller, the route/query values and the raw body.
    public class Ctx
    {
        public HttpContext H; public User Me; public Store S; public string Text;
        public string R(string key) => H.GetRouteValue(key)?.ToString();
        public int I(string key) => int.TryParse(R(key), out var i) ? i : 0;
        public string Q(string key) => H.Request.Query[key].ToString();
        public int QI(string key) => int.TryParse(Q(key), out var i) ? i : 0;
        public T Body<T>() => J.Read<T>(Text);
        public string Base => $"{H.Request.Scheme}://{H.Request.Host}";
    }

    public static class Program
    {
        public static Store S;

        // An error reply: empty body (for DTO replies) or a JSON string (for replies the app reads as a message).
        public static IResult Fail(int code, string message = null) =>
            message == null ? Results.StatusCode(code) : Results.Content(J.Write(message), "application/json", null, code);

        // Maps one call. The handler runs under the store lock; its result is sent as Newtonsoft JSON the way the
        // app reads it (null = empty body, a string = a JSON string), or as is when it is an IResult.
        public static void On(this IEndpointRouteBuilder app, string verb, string pattern, Func<Ctx, object> handler, bool anonymous = false) =>
            app.MapMethods(pattern, new[] { verb }, async (HttpContext h) =>
            {
                var me = h.Items.TryGetValue("user", out var o) ? o as User : null;
                if (me == null && !anonymous) return Results.StatusCode(401);
                var text = await new StreamReader(h.Request.Body).ReadToEndAsync();
                lock (Store.Lock)
                {
                    var r = handler(new Ctx { H = h, Me = me, S = S, Text = text });
                    return r as IResult ?? Results.Content(r == null ? "" : J.Write(r), "application/json");
                }
            });

        public static void Main(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);
            var urls = builder.Configuration["urls"] ?? Environment.GetEnvironmentVariable("FENBETO_SERVER") ?? "http://127.0.0.1:5080";
            if (urls.Split(';').Any(u => !new Uri(u.Replace("*", "x").Replace("+", "x")).IsLoopback))
                throw new ArgumentException("The server listens on loopback only: " + urls);
            builder.WebHost.UseUrls(urls);
            builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
            builder.Services.AddSignalR();
            S = Store.Load(Path.Combine(AppContext.BaseDirectory, "seed.json"));

            var app = builder.Build();
            // Bearer token (header, or access_token in the query for the hub) → the user it was issued to.
            app.Use(async (h, next) =>
            {
                var header = h.Request.Headers.Authorization.ToString();
                var token = header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) ? header.Substring(7).Trim() : null;
                if (string.IsNullOrEmpty(token)) token = h.Request.Query["access_token"].ToString();
                User user = null;
                if (!string.IsNullOrEmpty(token))
                    lock (Store.Lock)
                    {
                        var t = S.Tokens.FirstOrDefault(x => x.Access == token && x.Expires > DateTime.UtcNow);
                        user = t == null ? null : S.U(t.UserID);
                    }
                if (user != null && user.IsActive)
                {
                    h.Items["user"] = user;
                    h.User = new ClaimsPrincipal(new ClaimsIdentity(new[] { new Claim(ClaimTypes.NameIdentifier, user.Id) }, "Bearer"));
                }
                else if (h.Request.Path.StartsWithSegments("/chathub")) { h.Response.StatusCode = 401; return; }
                await next();
            });

            Auth.Map(app);
            Home.Map(app);
            Sessions.Map(app);
            People.Map(app);
            Extras.Map(app);
            app.MapHub<ChatHub>("/chathub");
            app.Run();
        }
    }
}

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test: a new engine, a new Globals and a temporary persistentDataPath. The engine's
/// state is static, so the tests run one at a time.
/// </summary>
public abstract class EngineTest : IDisposable
{
    protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "tower-test-" + Guid.NewGuid().ToString("N"));

    protected EngineTest()
    {
        Engine.Reset();
        Directory.CreateDirectory(DataPath);
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", DataPath);
        Environment.SetEnvironmentVariable("WWW_REDIRECT", null);
        typeof(Globals).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Scenes.Register();
    }

    public virtual void Dispose()
    {
        Engine.Reset();
        Environment.SetEnvironmentVariable("WWW_REDIRECT", null);
        try { Directory.Delete(DataPath, true); } catch (IOException) { }
    }

    /// <summary>The menu scene loaded, as the app starts.</summary>
    protected static PageContainer StartApp()
    {
        Application.LoadLevel(PageModel.PageSceneEnum.MenuPhone.ToString());
        Engine.Step();
        return Globals.Instance.Menu;
    }

    /// <summary>One touch: began at from, moved in the given steps, ended; a frame each.</summary>
    protected static void Touch(Vector2 from, params Vector2[] moves)
    {
        Vector2 at = from;
        Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = at } };
        Engine.Step();
        foreach (Vector2 move in moves)
        {
            at += move;
            Input.touches = new[] { new Touch { phase = TouchPhase.Moved, position = at, deltaPosition = move } };
            Engine.Step();
        }
        Input.touches = new[] { new Touch { phase = TouchPhase.Ended, position = at } };
        Engine.Step();
        Input.touches = new Touch[0];
        Engine.Step();
    }

    /// <summary>Runs the action on a device whose locale writes decimals with a comma.</summary>
    protected static void InCommaLocale(Action action)
    {
        CultureInfo was = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try { action(); } finally { CultureInfo.CurrentCulture = was; }
    }

    protected static void SetStatic(Type type, string field, object value)
    {
        type.GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static).SetValue(null, value);
    }
}

/// <summary>
/// A web server on 127.0.0.1 that answers every request with the handler's answer (null: 404), and
/// the setting WWW_REDIRECT pointed at it, so the app's web requests reach it.
/// </summary>
public sealed class LocalServer : IDisposable
{
    readonly HttpListener listener = new HttpListener();
    public readonly List<string> Requests = new List<string>();

    public LocalServer(Func<string, byte[]> handler)
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        string origin = "http://127.0.0.1:" + port;
        listener.Prefixes.Add(origin + "/");
        listener.Start();
        Environment.SetEnvironmentVariable("WWW_REDIRECT", origin);
        Task.Run(async () =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await listener.GetContextAsync(); } catch (Exception) { return; }
                string pathAndQuery = context.Request.Url.PathAndQuery;
                lock (Requests) Requests.Add(pathAndQuery);
                byte[] body = handler(pathAndQuery);
                context.Response.StatusCode = body == null ? 404 : 200;
                if (body != null) await context.Response.OutputStream.WriteAsync(body, 0, body.Length);
                context.Response.Close();
            }
        });
    }

    public LocalServer(Func<string, string> handler) : this(path => { string s = handler(path); return s == null ? null : System.Text.Encoding.UTF8.GetBytes(s); }) { }

    public void Dispose() { listener.Stop(); listener.Close(); }
}

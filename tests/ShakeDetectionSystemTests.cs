/*
 * Each test builds a fresh ShakeDetectionSystem against a local HTTP stub that answers every
 * request with the current Body and Status. A test changes what the feed returns by setting those
 * two fields before a poll. Show and Detect set the JSON, start a poll, and pump the message loop
 * until Change_tm reflects the poll's result. Tick runs one rotation step. Together they check the
 * embedded font, the feed's parsing and errors, area rotation with flashing, and the fallback to
 * standby.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace CS_ShakeDetectionSystem.Tests
{
    /// <summary>
    /// The real form and EarthquakeFeed, fed by an HttpListener on 127.0.0.1 that EQLEVEL_URL
    /// points at. Both timers are slowed, so each test calls their handlers one tick at a time.
    /// </summary>
    public class ShakeDetectionSystemTests : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        /// <summary>
        /// Volatile because the listener thread reads Body and Status while the test thread assigns
        /// them.
        /// </summary>
        volatile string Body = "{}";
        volatile int Status = 200;
        ShakeDetectionSystem form;

        public ShakeDetectionSystemTests()
        {
            // Binding port 0 lets the OS choose a free port, and stopping the probe releases it
            // for HttpListener.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            Environment.SetEnvironmentVariable("EQLEVEL_URL", $"http://127.0.0.1:{port}/EQLevel.json");
            // Answers every request the same way, whatever its path, using Body and Status as they
            // are at that moment.
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        // Once Dispose closes the listener, GetContext throws and the empty catch
                        // ends the thread.
                        var context = listener.GetContext();
                        var bytes = Encoding.UTF8.GetBytes(Body);
                        context.Response.StatusCode = Status;
                        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                        context.Response.Close();
                    }
                }
                catch (Exception) { }
            }) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            form?.Dispose();
            listener.Close();
        }

        /// <summary>Shows the form, so Load polls once, and waits until that poll starts Change_tm.</summary>
        void Show(string p)
        {
            // The JSON is built by concatenation, so p must not contain quotes or backslashes.
            Body = "{\"p\":\"" + p + "\"}";
            // Lets awaited continuations return to this thread, where they run during the DoEvents
            // calls in WaitFor.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            form = new ShakeDetectionSystem();
            // One-hour intervals keep both timers from firing on their own during a test.
            form.Detection_tm.Interval = form.Change_tm.Interval = 3600000;
            form.Change_tm.Stop();
            form.Show();
            WaitFor(() => form.Change_tm.Enabled);
        }

        void Detect(string p)
        {
            Body = "{\"p\":\"" + p + "\"}";
            // After this Stop, Change_tm becomes enabled again only when this poll finishes, not
            // an earlier one.
            form.Change_tm.Stop();
            Call("Detection_tm_Tick");
            WaitFor(() => form.Change_tm.Enabled);
        }

        void Tick() => Call("Change_tm_Tick");

        /// <summary>
        /// Invokes the private handler by reflection with a null sender.
        /// </summary>
        void Call(string handler) => typeof(ShakeDetectionSystem)
            .GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(form, new object[] { null, EventArgs.Empty });

        /// <summary>
        /// Searches nested controls and takes the first match, so an unknown name throws.
        /// </summary>
        Control Find(string name) => form.Controls.Find(name, true)[0];

        static void WaitFor(Func<bool> condition)
        {
            var end = DateTime.Now.AddSeconds(10);
            // Pumps messages every 10 ms and fails the test after 10 seconds.
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        [Fact]
        public void StartShowsStandbyAndPutsTheEmbeddedFontOnTheRControls()
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            form = new ShakeDetectionSystem();
            form.Show();

            Assert.True(Find("stand_by_pnl").Visible);
            // Reads the form's private font collection to learn the embedded family name.
            var fonts = (PrivateFontCollection)typeof(ShakeDetectionSystem)
                .GetField("fonts", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            foreach (var (name, size) in new[] { ("く_lbl_R", 9.75F), ("EarthquakeDetection_lbl_R", 12F), ("ShakeDetecion_lbl_R", 21.75F) })
            {
                Assert.Equal(fonts.Families[0].Name, Find(name).Font.FontFamily.Name);
                Assert.Equal(size, Find(name).Font.Size);
            }
        }

        [Fact]
        public async Task FeedReadsPAndThrowsOnAnHttpError()
        {
            Body = "{\"p\":\"13,14\"}";
            Assert.Equal("13,14", (await EarthquakeFeed.Run()).p);
            Body = "{}";
            // A body without p still parses and leaves p null.
            Assert.Null((await EarthquakeFeed.Run()).p);
            Status = 500;
            // A 500 status makes Run throw instead of returning a Root.
            await Assert.ThrowsAsync<HttpRequestException>(EarthquakeFeed.Run);
        }

        [Fact]
        public void DetectionRotatesTheAreasEveryThirdTickAndFlashes()
        {
            Show("13,14,99");
            var area = Find("ShakeDetecion_lbl_R");
            var flash = Find("EarthquakeDetection_lbl_R");
            // Each area lasts three ticks, so ticks 0-2 show 13, ticks 3-5 show 14, ticks 6-8 show
            // 99, and tick 9 wraps back to 13. The flash colour alternates on every tick.
            var shown = new string[10];
            for (int i = 0; i < 10; i++)
            {
                // A new list of the same length keeps the rotation where it was.
                if (i == 5) Detect("13,14,99");
                Tick();
                shown[i] = area.Text;
                Assert.Equal(i % 2 == 0 ? Color.WhiteSmoke : Color.FromArgb(55, 55, 55), flash.ForeColor);
                Assert.False(Find("stand_by_pnl").Visible);
                Assert.True(Find("く_lbl_R").Visible);
            }
            Assert.Equal(new[] { "東京都", "東京都", "東京都", "神奈川県", "神奈川県", "神奈川県",
                "対象地域外", "対象地域外", "対象地域外", "東京都" }, shown);

            // A shorter list restarts at its first area; one area hides ">".
            Detect("14");
            // Three ticks stay within one area's span, so the only area remains shown.
            Tick(); Tick(); Tick();
            Assert.Equal("神奈川県", area.Text);
            Assert.False(Find("く_lbl_R").Visible);
            Assert.False(Find("stand_by_pnl").Visible);
            // Two areas bring ">" back.
            Detect("14,13");
            Tick(); Tick(); Tick();
            Assert.True(Find("く_lbl_R").Visible);
        }

        [Theory]
        [InlineData("{}", 200)]
        [InlineData("{\"p\":\"13\"}", 500)]
        public void NoShakingOrAFailedFetchShowsStandbyAndTheNextDetectionStartsOver(string body, int status)
        {
            Show("13,14,15");
            // With three-tick spans, ticks 0-2 show 13 and ticks 3-4 show 14, so the second area
            // is current.
            for (int i = 0; i < 5; i++) Tick();
            Assert.Equal("神奈川県", Find("ShakeDetecion_lbl_R").Text);

            // Two cases: a body with no p, and an HTTP 500. Either one has to stop Change_tm and
            // bring back standby.
            Body = body;
            Status = status;
            Call("Detection_tm_Tick");
            WaitFor(() => !form.Change_tm.Enabled);
            Assert.True(Find("stand_by_pnl").Visible);

            Status = 200;
            // This is the same list as before, yet it starts at 13. Standby reset the rotation,
            // unlike the same-length refresh at tick 5 in the rotation test.
            Detect("13,14,15");
            Tick();
            Assert.Equal("東京都", Find("ShakeDetecion_lbl_R").Text);
            Assert.False(Find("stand_by_pnl").Visible);
        }
    }
}

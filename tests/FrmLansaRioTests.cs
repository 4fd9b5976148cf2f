/*
 * Drives FrmLansaRio end to end through its buttons against small HTML pages fetched by file
 * address. Each test writes session.json, builds the form, clicks a button and pumps the message
 * loop until the run ends. It then checks the grid, the session and the file read back. All tests
 * share that one file, so parallel runs are turned off.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json;
using Obsalin;
using Obsalin.Utils;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Scraper.Tests
{
    public class FrmLansaRioTests
    {
        /// <summary>
        /// Shared by every test: Open deletes and rewrites it, and Saved reads what the form wrote.
        /// </summary>
        private static readonly string SessionFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "session.json");

        /// <summary>
        /// Writes the HTML under a temp folder and returns its file URI, which the form's browser
        /// fetches like any web address.
        /// </summary>
        private static string Page(string name, string html)
        {
            string path = Path.Combine(Path.GetTempPath(), "scraper-tests", name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, html);
            return new Uri(path).AbsoluteUri;
        }

        /// <summary>
        /// Expected to yield the name Toko Sari with the bold tag flattened, and the phone 0812
        /// from the tel link.
        /// </summary>
        private static readonly string WithPhone = Page("a.html", "<html><body><h1>Toko <b>Sari</b></h1><a href=\"tel:0812\">call</a></body></html>");
        private static readonly string WithoutPhone = Page("b.html", "<html><body><h1>No Phone</h1></body></html>");
        /// <summary>
        /// Never written, so its fetch fails and the run logs one message naming this address.
        /// </summary>
        private static readonly string Missing = new Uri(Path.Combine(Path.GetTempPath(), "scraper-tests", "missing.html")).AbsoluteUri;

        /// <summary>
        /// With null settings no session file exists and the form starts fresh; otherwise the
        /// session carries the settings and the given targets.
        /// </summary>
        private static FrmLansaRio Open(AppSettings cfg, params string[] urls)
        {
            File.Delete(SessionFile);
            if (cfg != null)
            {
                AppSession session = new AppSession("test", "test", cfg);
                session.Targets.AddRange(urls.Select(url => new LeadTarget { Url = url }));
                File.WriteAllText(SessionFile, JsonConvert.SerializeObject(session));
            }
            // Lets awaited work inside the form resume on this thread, where Pump runs the message
            // loop.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            FrmLansaRio form = new FrmLansaRio();
            form.Show();
            return form;
        }

        /// <summary>
        /// Runs queued window messages until the condition holds or time runs out; it returns
        /// quietly on timeout, so the asserts after it catch a stall.
        /// </summary>
        private static void Pump(Func<bool> done, double seconds)
        {
            DateTime end = DateTime.UtcNow.AddSeconds(seconds);
            while (!done() && DateTime.UtcNow < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        private static void Run(FrmLansaRio form, Button button)
        {
            button.PerformClick();
            // Finished once the session no longer reports processing; 30 seconds covers the waits
            // between pages.
            Pump(() => !form.Session.IsProcessing, 30);
        }

        private static AppSession Saved()
        {
            return JsonConvert.DeserializeObject<AppSession>(File.ReadAllText(SessionFile));
        }

        [Fact]
        public void WindowOpensReadyToStart()
        {
            using (FrmLansaRio form = Open(null))
            {
                Assert.Equal("Start", form.BtnProses.Text);
                Assert.False(form.BtnContinue.Visible);
            }
        }

        [Fact]
        public void ContinueFetchesTheTargetsAndSavesTheSession()
        {
            // Zero intervals remove the wait between pages; the missing page still counts toward
            // progress, hence 3 of 3 with only 2 leads.
            using (FrmLansaRio form = Open(new AppSettings { IntervalDetailMin = 0, IntervalDetailMax = 0 }, WithPhone, WithoutPhone, Missing))
            {
                Run(form, form.BtnContinue);

                Assert.Equal(new[] { "Toko Sari", "No Phone" }, form.Result.Datas.Select(lead => lead.Name));
                Assert.Equal(new[] { "0812", "" }, form.Result.Datas.Select(lead => lead.Phone));
                Assert.Contains(Missing, Assert.Single(form.Session.Logs).Message);
                Assert.Equal(3, form.Progres.Maximum);
                Assert.Equal(3, form.Progres.Value);
                Assert.Equal("Start", form.BtnProses.Text);
                Assert.True(form.BtnExportToExcel.Visible);
                AppSession saved = Saved();
                Assert.Equal(2, saved.Results.Count);
                Assert.Equal(DateTimeKind.Utc, saved.LastUpdate.Kind);
            }
        }

        [Fact]
        public void StopEndsTheRunAndSavesIt()
        {
            // A one second interval leaves time to stop after the first lead arrives.
            using (FrmLansaRio form = Open(new AppSettings { IntervalDetailMin = 1, IntervalDetailMax = 1 }, WithPhone, WithoutPhone, Missing))
            {
                form.BtnProses.PerformClick();
                Pump(() => form.Result.Datas.Count > 0, 30);
                form.BtnProses.PerformClick();
                Pump(() => false, 1.5);

                Assert.Single(form.Result.Datas);
                Assert.True(form.LimitResults.Enabled);
                Assert.True(form.Category.Enabled);
                Assert.Equal("Start", form.BtnProses.Text);
                Assert.Single(Saved().Results);
            }
        }

        [Fact]
        public void StartRightAfterStopGoesOnInOneRun()
        {
            using (FrmLansaRio form = Open(new AppSettings { IntervalDetailMin = 1, IntervalDetailMax = 1 }, WithPhone, WithoutPhone, Missing))
            {
                form.BtnProses.PerformClick();
                Pump(() => form.Result.Datas.Count > 0, 30);
                form.BtnProses.PerformClick();
                // The second click stops and Run's click starts again; exactly two leads in order
                // show the run resumes after the first page.
                Run(form, form.BtnProses);

                Assert.Equal(new[] { WithPhone, WithoutPhone }, form.Result.Datas.Select(lead => lead.Url));
                Assert.Equal("Start", form.BtnProses.Text);
            }
        }

        [Fact]
        public void SaveOnlyHasPhoneIgnoresThePageWithoutPhone()
        {
            // With IsSaveOnlyHasPhone the phoneless page is counted in JmlIgnored instead of
            // added.
            using (FrmLansaRio form = Open(new AppSettings { IntervalDetailMin = 0, IntervalDetailMax = 0, IsSaveOnlyHasPhone = true }, WithPhone, WithoutPhone))
            {
                Run(form, form.BtnContinue);

                Assert.Equal(WithPhone, Assert.Single(form.Result.Datas).Url);
                Assert.Equal(1, form.Session.JmlIgnored);
            }
        }

        [Fact]
        public void FilteredTargetIsLoggedAndNotFetched()
        {
            string blocked = Page("blocked.html", "<h1>Blocked</h1>");
            // The blocked page's address contains blocked, so the *blocked* pattern fits it; the
            // test expects a log entry and no lead.
            string filters = "*blocked*" + Module1.SERT("琺", 1161524294) + "*nothing*";
            using (FrmLansaRio form = Open(new AppSettings { IntervalDetailMin = 0, IntervalDetailMax = 0, FilterUrls = filters }, WithPhone, blocked))
            {
                Run(form, form.BtnContinue);

                Assert.Equal(WithPhone, Assert.Single(form.Result.Datas).Url);
                Assert.Contains(blocked, Assert.Single(form.Session.Logs).Message);
            }
        }
    }
}

/*
 * Runs a page-by-page lead collection session in a WinForms form and keeps its state in
 * session.json beside the executable. The constructor loads that file, or creates a default
 * AppSession, and Load binds the saved results to the Result control. The Start button calls
 * ShowProses, which locks the inputs and starts GetDetail. GetDetail visits each pending target
 * URL after a random pause, takes the page's first h1 text and first tel: link as a Lead, and adds
 * it or counts it as ignored. When the run ends or is stopped, StopProses unlocks the form and
 * writes the whole session back to disk, and timerSaveSetting also saves it periodically while a
 * run is active.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;
using Newtonsoft.Json;
using Obsalin.LansaRio;
using Obsalin.Shared;
using Obsalin.Utils;
using Scraper_Base.Common;
using Sunny.UI;

namespace Obsalin
{
    public partial class FrmLansaRio : FrmWithCallBack
    {
        /// <summary>
        /// The path is resolved against the application's base directory rather than the current
        /// working directory, and each save replaces the entire file.
        /// </summary>
        private static readonly string SessionFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "session.json");

        /// <summary>
        /// Json.NET serializes and deserializes this object whole, so its public state (targets,
        /// results, logs, counters and Cfg) is what survives a restart.
        /// </summary>
        public AppSession Session { get; set; }

        /// <summary>
        /// GetDetail is async void, so this flag is the only thing that stops a second call from
        /// starting another loop over the same targets while one is still running.
        /// </summary>
        private bool isGettingDetail;

        public FrmLansaRio()
        {
            InitializeComponent();
            // A malformed session file makes JsonConvert throw here, so the form cannot be
            // constructed until the file is fixed or removed.
            Session = File.Exists(SessionFile)
                ? JsonConvert.DeserializeObject<AppSession>(File.ReadAllText(SessionFile))
                : new AppSession(Name, Text, new AppSettings());
        }

        private void FrmLansaRio_Load(object sender, EventArgs e)
        {
            // URL filters are installed before any page is fetched, so they apply from the first
            // request.
            SetFilterUrls();
            // Result.Datas and Session.Results become the same list, so leads added through Result
            // are the ones SaveSession serializes.
            Result.Datas = Session.Results;
            Session.SetData(Result.Datas, Session.Logs);
            LimitResults.Value = Session.TargetLimit;
            // Continue appears only when an earlier session left targets without a matching
            // result.
            BtnContinue.Visible = PendingTargets().Any();
        }

        /// <summary>
        /// A target is pending while no lead in Result.Datas has the same Url, compared by exact
        /// string equality. For example, with targets A, B and C and a saved lead for B, this
        /// yields A and C. The query is lazy and is re-evaluated on each enumeration, and each
        /// target scans every result.
        /// </summary>
        private IEnumerable<LeadTarget> PendingTargets()
        {
            return Session.Targets.Where(target => !Result.Datas.Exists(lead => lead.Url == target.Url));
        }

        /// <summary>
        /// The button toggles: a click while a run is active stops it, and any other click tries to
        /// start one.
        /// </summary>
        private void BtnProses_Click(object sender, EventArgs e)
        {
            if (Session.IsProcessing)
            {
                StopProses();
            }
            else
            {
                ShowProses();
            }
        }

        private void BtnContinue_Click(object sender, EventArgs e)
        {
            ShowProses();
        }

        /// <summary>
        /// This timer is enabled only between ShowProses and StopProses, so periodic saves happen
        /// only during a run.
        /// </summary>
        private void timerSaveSetting_Tick(object sender, EventArgs e)
        {
            SaveSession(true);
        }

        private void ShowProses()
        {
            // Continue is hidden before the check below, so it disappears even when no run starts.
            BtnContinue.Visible = false;
            // A run starts only when Session.LastProcess equals the value Module1.SERT returns for
            // these arguments. Otherwise the click has no further effect.
            if (Session.LastProcess == Module1.SERT("", 665863823))
            {
                Category.Enabled = false;
                LimitResults.Enabled = false;
                SaveToList.Enabled = false;
                BtnOtherOptions.Enabled = false;
                BtnActions.Enabled = false;
                Progres.Visible = true;
                BtnExportToExcel.Visible = false;
                Session.IsProcessing = true;
                Session.IsStopScroll = true;
                // The button caption is taken from BaseConfig<CT>.Current so it matches the
                // configured Stop text, and StopProses sets the Start text back.
                BtnProses.Text = BaseConfig<CT>.Current.Stop;
                BtnProses.Enabled = true;
                timerSaveSetting.Enabled = true;
                timerSaveToDb.Enabled = true;
                GetDetail();
            }
        }

        private async void GetDetail()
        {
            if (isGettingDetail)
            {
                return;
            }

            isGettingDetail = true;
            // The list of pending targets is fixed once at the start and cut to the limit. For
            // example, 10 pending targets with a limit of 3 give 3 fetches and a progress maximum
            // of 3. Duplicate Urls in Targets are both kept in this snapshot.
            List<LeadTarget> targets = PendingTargets().Take((int)LimitResults.Value).ToList();
            Progres.Maximum = targets.Count;
            Progres.Value = 0;
            Random random = new Random();
            // Checking IsProcessing in the loop condition lets a Stop click end the run after the
            // current page instead of in the middle of it.
            for (int i = 0; i < targets.Count && Session.IsProcessing; i++)
            {
                Waiting.Visible = true;
                // Random.Next excludes its upper bound, so the +1 makes IntervalDetailMax
                // reachable. With a minimum of 2 and a maximum of 5, the pause is 2, 3, 4 or 5
                // seconds. Random.Next throws when IntervalDetailMin exceeds IntervalDetailMax +
                // 1, and that happens outside the try block.
                await Task.Delay(random.Next(Session.Cfg.IntervalDetailMin, Session.Cfg.IntervalDetailMax + 1) * 1000);
                HideIdling();
                // A second check after the pause keeps a Stop pressed during the wait from
                // triggering one more fetch.
                if (!Session.IsProcessing)
                {
                    break;
                }

                string url = targets[i].Url;
                try
                {
                    string html = await Browser.GetHtml(url);
                    // The lazy match with Singleline takes only the first h1, even if it spans
                    // several lines. A page with no h1 gives an empty group value, so Name becomes
                    // empty and no exception is thrown.
                    string name = Regex.Match(html, "<h1[^>]*>(.*?)</h1>", RegexOptions.IgnoreCase | RegexOptions.Singleline).Groups[1].Value;
                    // Inner tags are removed before entity decoding, so "<h1><span>Tom &amp;
                    // Co</span></h1>" becomes "Tom & Co" rather than keeping span markup. The
                    // phone is the raw text of the first tel: href and is not decoded.
                    Lead lead = new Lead
                    {
                        Url = url,
                        Name = WebUtility.HtmlDecode(Regex.Replace(name, "<[^>]*>", "")).Trim(),
                        Phone = Regex.Match(html, "href\\s*=\\s*[\"']tel:([^\"']*)", RegexOptions.IgnoreCase).Groups[1].Value
                    };
                    // An ignored page is only counted and never added to Result.Datas, so it stays
                    // pending and is fetched again in a later run.
                    if (Session.Cfg.IsSaveOnlyHasPhone && string.IsNullOrEmpty(lead.Phone))
                    {
                        Session.JmlIgnored++;
                    }
                    else
                    {
                        Result.AddData(lead);
                        Session.JmlInsert++;
                    }
                }
                catch (Exception ex)
                {
                    // A failed fetch is logged with a UTC time and then skipped. Because no lead
                    // is added, the target also stays pending for the next run.
                    Session.Logs.Add(new Log { Time = DateTime.UtcNow, Message = url + ": " + ex.Message });
                }
                // Progress advances once for every target attempted, whether the attempt succeeded
                // or failed. It does not advance when the loop breaks after a stop.
                AddProgres();
            }

            // The flag is cleared before StopProses so a later Start can begin a new loop.
            isGettingDetail = false;
            // If IsProcessing is still true, the loop used up its snapshot on its own and has to
            // unlock the form itself. A user stop has already gone through StopProses.
            if (Session.IsProcessing)
            {
                StopProses();
            }
        }

        private void HideIdling()
        {
            TimerWaiting.Stop();
            Waiting.Visible = false;
        }

#pragma warning disable CA1822 // Mark members as static
        public static string b30f0c3520a147ec249c23b2dc7d5f2d() => "aa2a9e7fed41751ddae2545376f8c8da";
#pragma warning restore CA1822

        private void SetFilterUrls()
        {
            // An empty or null FilterUrls setting installs no filters at all.
            if (string.IsNullOrEmpty(Session.Cfg.FilterUrls))
            {
                return;
            }

            // Entries are split on the separator returned by Module1.SERT. StringSplitOptions.None
            // keeps empty entries, which happen with adjacent or trailing separators.
            string[] filterUrls = Session.Cfg.FilterUrls.Split(Module1.SERT("琺", 1161524294), StringSplitOptions.None);
            // The filter list is applied to every WebView2 resource context, not only to document
            // requests.
            Browser.InitFilterUrl(filterUrls, CoreWebView2WebResourceContext.All);
        }
#pragma warning disable CA1822 // Mark members as static
        public static string b499fafdbf72b6b6cd16b3571bcd93ea() => "cb9533dc5119ab006794772c07e2aa86";
#pragma warning restore CA1822

#pragma warning disable CA1822 // Mark members as static
        public static string b42d8f4f314233d844bf44e96c6cba6d() => "b4eff5b2fcb4496cde6a8356b519267a";
#pragma warning restore CA1822

#pragma warning disable CA1822 // Mark members as static
        public static string b0d82c6ac63a11598eed8b6b1d9e6063() => "b4dfbc8f34330616ebecb1b9eb184232";
#pragma warning restore CA1822

#pragma warning disable CA1822 // Mark members as static
        public static string bfb6e055964e13c3f6e1dbaddbf4d0e9() => "bdee4e290a8e75c2471b32893fab43d8";
#pragma warning restore CA1822

#pragma warning disable CA1822 // Mark members as static
        public static string ddf03515d59f6ef846aef66e8a3d9093() => "bf31bacee65fbed9b130a58589d138e0";
#pragma warning restore CA1822

#pragma warning disable CA1822 // Mark members as static
        public static string ccab4cdc4148031dd0542c2408d61e9b() => "e0aa933de39097ae578f4ad5164a73f8";
#pragma warning restore CA1822

#pragma warning disable CA1822 // Mark members as static
        public static string e763fc0d3bb395bb3185f4246c0ffa05() => "bc10cbbf413bcf09237c1e194fbc9df0";
#pragma warning restore CA1822

        private void StopProses()
        {
            Session.IsStopScroll = true;
            Session.IsProcessing = false;
            Category.Enabled = true;
            LimitResults.Enabled = true;
            SaveToList.Enabled = true;
            BtnAddList.Enabled = true;
            BtnRefreshList.Enabled = true;
            BtnOtherOptions.Enabled = true;
            BtnActions.Enabled = true;
            BtnProses.Text = BaseConfig<CT>.Current.Start;
            BtnProses.Enabled = true;
            Progres.Visible = false;
            // Export is offered only when at least one lead exists, counting leads from earlier
            // sessions as well.
            BtnExportToExcel.Visible = Result.Datas.Count > 0;
            timerSaveSetting.Enabled = false;
            timerSaveToDb.Enabled = false;
            // LastUpdate is stamped in UTC just before the save, so the file on disk records when
            // the run stopped.
            Session.LastUpdate = DateTime.UtcNow;
            SaveSession(false);
        }

        /// <summary>
        /// Each call rewrites the whole session as indented JSON, whether it comes from the timer
        /// or from StopProses. An I/O failure is not caught here and goes to the caller.
        /// </summary>
        private void SaveSession(bool isAuto)
        {
            Session.SetData(Result.Datas, Session.Logs);
            File.WriteAllText(SessionFile, JsonConvert.SerializeObject(Session, Formatting.Indented));
        }

#pragma warning disable CA1822 // Mark members as static
        public static string b5304123a70ec24dc677e8bfe88aeadd() => "cd0d4e1a3da6a0a475127a62ad0f24dd";
#pragma warning restore CA1822

        private void AddProgres()
        {
            // Progress stays within Progres.Maximum because GetDetail calls this at most once per
            // target in its snapshot.
            Progres.Value += 1;
        }

#pragma warning disable CA1822 // Mark members as static
        public static string d112bbabfc5e522b6428d209ba48972e() => "a90364f2e445df4b74247c4185f6c5f9";
#pragma warning restore CA1822

#pragma warning disable CA1822 // Mark members as static
        public static string bba2fd90f891cb596f8b1f76e2587501() => "b0b028af48ab9bd92bee87d38d0961c8";
#pragma warning restore CA1822

        public static string ba2f187596a204b7c68bce9cfbffa26b() => "bf6f4a42ec81a3f4da8d5287e6b08b45";
        public static string b4adb76d24fb8edf70826f2330f80b07() => "bd569333abbc9e26646dc6a39bb91324";
        public static string b921ffd63bd5e5fd424e4c197eb294b6() => "bde729aeca93680a2b14ee4b04efb8bb";
        public static string bf5de67ebdfd97bf73c82fbb1295bc9b() => "bc779505cb7f2b59528c09b22c4d1b49";
        public static string w2wcb1wwd5a1a99wacw3deaeb895a3f3() => "wwd466w8ww174w138d39fw5b7c66e752";
        public static string ff009e6577343b42fe95053b3f42c24b() => "w091b0cacef0aa602331cfa055e83w3b";
        public static string wf60wa4e6d77841181c85d371cbd1c8c() => "wc9d07a53dd58ccwc9658793754ewd37";
        public static string wcwa30c58bwaaf0f01016dcff96a0e6f() => "w97ee58cbaf2be57b95a4616781w1d19";
        public static string w6c36ebwwbea95ed0c9ead69wab9w6e5() => "efc2bf5b0040047def59f53393dd4658";
        public static string wd381ea201bb16b6c93bd1c2fa0f2871() => "w5abda383c6d8e61wdade71a3594awd7";
        public static string w8ea3bc6fa4de64a3ddb5b8a497w74e3() => "wb0920c69c35179cf553042db1c7e49f";
        public static string af05922dffd62114982f6626369026cc() => "b1edbde2591fcd979daa2faff3a7f9ae";
        public static string w37e2w9aee19351ad58fw4aw83529edc() => "b4f97b22b64a93380f600e75112dcbe7";
        public static string w001bb13a2wa5252c833c0601df52130() => "w6976daf6ad9e2dff5e778c58d447c65";
        public static string w73865b588ed6535367d3w3094cc4fc7() => "ef483d935e8c6e7de27a72fe140a9bdd";
        public static string wf990c84b89d4385bb05edae3c4d4879() => "w094wa4377cbdfa1e0deb78d4593f73w";
        public static string w2c7b63085b2e6fd38bac9dead15be9c() => "ea3f03de26bda3622af3f740338fa401";
        public static string w53114c3d7210b039448aw0e1a4b0832() => "wwf9ff9c0c463w66cb9fb9d5854acb94";
        public static string w545bcw6ddw7d1414b185eeb5ww27fde() => "w4wa82d3wbdbd08c1b7f3ac8469a1w64";
        public static string fb3213c5fd6e8d4c52c7bb57d9bec73d() => "d9bef01379231be19cff042c0d17e42d";
        public static string w161bfccb2facd17776f79b834f19af3() => "e660b16b25dba3623b200ed999916066";
        public static string wc254f254616c426711a31c8d2w7bbaa() => "w30ae1866410a3a937272bef466c6bc6";
        public static string w7373e50706dw5aw4d35ea53961e93a3() => "db72401a645a983a066f0050a5715d19";
        public static string wa31f10a06044352w3d042ef384w0e64() => "w6d1e9eb33c95b244946ca93a383e3fe";
        public static string wa89c5d2wa2d18dec0a6f296919d621d() => "w923e359265b48c9816bca03493d6be4";
        public static string ad69695fd710970c6737ea21b9554d9f() => "w6f7fb5w7e1689dc6ewe0we6662w47f8";
        public static string cc9484e847fab86460a55660758e4340() => "wbe570151dw4bdc8016b82235dff15fw";
        public static string wwebb095edad5w979a9a8390ec3bwe09() => "w7caf0f8eaa7b58b2b2459fb8945230f";
        public static string ww72efa3a2a7b9af1a9139e78a3e1f88() => "w16563b1c65w1e54edf6f41wf5e134f3";
        public static string wbc8e37be043w9b089cwdfwd719w8ad5() => "wb47da7cc65d66a337c23be50e7f66ed";
        public static string df77198f30e12b2be3a03fc859ecd84d() => "bc621327d19320c85a68634275b68d05";
        public static string w00c84b92da022f5cf09fdaf9w9515e1() => "waaaw31f818171fcf39911a1cwfw7f19";
        public static string ef7ab4b653e0bedbef2d266eb2a34814() => "weff29a91ewbfd9e142ea8dw13e342d2";
        public static string c4f2c11533cd2d2872675f164814e346() => "wa38ffa106bc0f68c4922a960f14w1b4";
        public static string wc1eeawb2w2fdf23db5f78ae7593db50() => "a648efbd74e6a3935fc420c9a8c6aa17";
        public static string w2c7w8d40637ecfw0b2dbea2w87ebfc0() => "w9dacd804cee3048dc6w8361bb0e8197";
        public static string cbb47a6a73116318c34611457d59e595() => "wawwb756a6f431cwb2c9w9faw22a4cea";
        public static string b8ed868b88e6d357e9c681a3476b576d() => "e9fda85015d3855cdbd63cc28d18e3d0";
        public static string eb51715d51a69c863e57d85a73cace85() => "wwcw17ac7a599037we7bd64efffc36bc";
        public static string db3e8237fa7072c6a39ccabaad4d575e() => "ww50e200044b6ew3572bdc52c4878cw0";
        public static string de18b630ab18ee264980c35c32875bf6() => "cfe3d5f076cad65b3344eefd6f0c67b1";
        public static string d38f6e33d34c3d6185931189205e98e0() => "w9ccwdc885f8866cf7508d3cf8d7dd2w";
        public static string a0cf9f5cab1ca9e35cb7a50e01c71106() => "fa2f82eda609af2f7675a3582fd056ee";
        public static string de050a180e0317bd4657a849d6d22f62() => "wf3cbw437e483a9c40a91093wa2d6093";
        public static string wd1962bc6d5447729b2we527a92692b5() => "w125b0042dd3w440d27b40f0c65aed2c";
        public static string w5529960d2acbeaae9b9d19wdb1f1635() => "w1c48818w2a815c41a7ba82w8w221e2d";
        public static string a3bbc84ca00da62e1034c4bb0dfaaf54() => "wfeb8c92fc992dcc445da4858e3e724b";
        public static string f5bd454f31265c768600436e94a8b72c() => "wccdewe36fwe86fwa68dc69ec7e44d3d";
        public static string e5cf7870406b7f7ef1464caf2b85f4eb() => "e56beb141f8336ff067459dd5b9fd563";
        public static string w46dwwd77aa8wcfaw9ac97a68a635ce3() => "df61fa635eec63754f80de7de18395f5";
        public static string w66da4a4f9dw49f3ww4wcd6391ff1fw3() => "e6fae6dc7e5129d3dc4e3c8c10a53e82";
        public static string f0a9574b24a2785293e1f1f19cad84b8() => "w088909df5ddcw36e650cda0a926w7d4";
        public static string w483ac82bf316c4a0ba3cw70618df087() => "dd46f488f09a08be5de2dea3915f7aa4";
        public static string ec563a6e9eac2172acc073d97eef8767() => "w2d930c4d4fac5d9e8d3b571b71db298";
        public static string cb1878cdf6dcfd5196b3862219a804be() => "cd86f3787a8ecc631c97f258c17616c8";
        public static string w5634c08ab62e00b4477d36fbe1102b6() => "w1be4f4e03a6f4e696bd2697afw19d4d";
        public static string wd6ce647fa1d895b0210bbe4221dfc82() => "dfa8bdd1ae9636e41c3a6599b1666bca";
        public static string w8w3bc24037348awe3fb688w57184e23() => "a3a0955ba0e059dca38d6cc4dfe0b810";
        public static string wc0372636655a61b6w41fc5cb0fb42a5() => "w69a5c906dcfwc2f56f87869ddbda989";
        public static string e474761a71e03b88becef14219f6099c() => "d075d7e8476eb504c8132dcaa5a81ca7";
        public static string wcde0884fa52w3f931b05e05fd43ae57() => "w6wbe5f77c6b2e7bf957d05342eaeb5e";
        public static string e03e354a31848a13436fa6f4dcb956eb() => "w7f05eba281we146e2bc542c18889478";
        public static string wd1a599a16c989dbaee118f3f47512d8() => "w70e5cb5acf741d1d311cbe8cb3d75b7";
        public static string w888w6229w660c8db9d613web5b65wa4() => "w38w28b447241375a9751wba4wfc9b34";
        public static string c90ee3f930ae2f114ee0f13b9f5750c2() => "b07ebb3b1d156239e633d3fd758ef1f2";
        public static string wa5e6d09f7d87cb98aw8w3ac239ebaw6() => "a0e48162a318bbb233aa9a40caa682f1";
        public static string wf1bfa8c98b1w64wd67fbf3b33w183ea() => "w453c3955f45ea34c041f4c4a5275c5b";
        public static string bcd94733b769aeb640f1b2d0197ab0d1() => "w5b9ww22a4b60542cc7686wf997f4deb";
        public static string w716w75ew8eb77fc12d60189aa609059() => "wae3f5860731466waaew87e20adbbwcd";
        public static string w093ee0cadw6cfewc2ca7f4fd039ae65() => "we23waeb98c092bb2w6cfa6796a20630";
        public static string b6bdbdae1328599bb53caa97d385cc65() => "a8b5cf4c0bb086a83255f5448af31e80";
        public static string we054bdd86b4w59cae8526dwc8536682() => "c1d69c276dff8d884a5857e4a968f6a9";
        public static string wf38ww70w1ede951783581bc74619e54() => "ca5fe0750f3101aaadfd15c6bbf300ec";
        public static string wcb1afb9885f7f9d16bb9w6dbee4f28f() => "c42afbc63d184d22c7a3b17abcc20bc5";
        public static string w9079e7e48703w3335443a958ce5fw35() => "w9e9w1869ec11070cba6059wcb454d17";
        public static string wb1dfa6096fd8fwe98387ee9ef940fa4() => "dfa7395d0d060bbbd8bdf6b197fb2927";
        public static string w9w61aaw26fwa19e2a5eaa28da195d6a() => "w03w161b7b31ba964bb1591fb5dfc168";
        public static string ebd4e992cf902daa7d38c696e9c78fa6() => "bf6bb504ac9a9abe96ca579b5fe2af39";
        public static string w3b82cdbfw663cwee77e1c06a1793ffw() => "e7f9267eec7f390431c255d9439649f9";
        public static string e26ece6ef95c5bfee2a40721a466cf4a() => "w205bwwaw2717d0b6555dfw73124b175";
        public static string eb67cb522b68f347a2dd0d9ada7d79e1() => "w34f784f304w73wcw59c4bf1379304cf";
        public static string wfc7b637bbw34cdc648498c2146e8fdb() => "bd191048a4f36d1fba91dacbbade3b64";
        public static string wea0awabc9eb7f69c0b26347ecwf229w() => "c1cb13548cf0cded9e93e9cdf1f85ce1";
        public static string daf436759f715ed0b303011358c37801() => "w5wefw0d19b150587w3dwc7b5af25b1f";
        public static string e31ceefde51372b13e43dfb098bc1b53() => "w2c5wabbf74d1c32ac16aa314519ea7d";
    }
}

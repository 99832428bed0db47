/*
 * Polls a JSON feed for area codes and shows them one at a time in a small window. Detection_tm
 * fetches every 2000 ms through EarthquakeFeed.Run and stores the comma-split codes in Areas.
 * Change_tm ticks every 750 ms: on every third tick it maps the code at num to a prefecture name
 * and advances num, and on every tick it blinks the heading label. Both handlers share Areas, num
 * and count, and each falls back to the lime stand-by panel when there is nothing to show or
 * something throws. On load, the bundled font is registered and applied to controls whose names
 * contain "_R".
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.Linq;
using CS_ShakeDetectionSystem.Properties;
using System.Drawing.Text;
using System.Runtime.InteropServices;

namespace CS_ShakeDetectionSystem
{
    public class EarthquakeFeed
    {
        // One client for every poll, so its connections are reused rather than piling up.
        static HttpClient Client = new HttpClient();

        /// <summary>
        /// Network and JSON errors are not caught here; they surface in the catch of
        /// Detection_tm_Tick.
        /// </summary>
        public static async Task<Root> Run()
        {
            // The EQLEVEL_URL environment variable overrides the feed address; the fixed address
            // is used only when it is unset.
            var Url = Environment.GetEnvironmentVariable("EQLEVEL_URL") ?? "https://kwatch-24h.net/EQLevel.json";

            string Json = await Client.GetStringAsync(Url);

            // Deserializes the whole response into Root, of which Detection_tm_Tick reads only p.
            return (Root)new JsonSerializer().Deserialize(new JsonTextReader(new System.IO.StringReader(Json)), typeof(Root));
        }
    }
    public partial class ShakeDetectionSystem : Form
    {
        private Panel panel1;
        private Label EarthquakeDetection_lbl_R;
        private Label ShakeDetecion_lbl_R;
        private Panel ShakeDetection_pnl;
        private Panel stand_by_pnl;
        public Timer Detection_tm;
        public Timer Change_tm;
        private Label く_lbl_R;

        /// <summary>
        /// Registers the font bytes with GDI as well, alongside the PrivateFontCollection
        /// registration in the Load handler.
        /// </summary>
        [DllImport("gdi32.dll")]
        private static extern IntPtr AddFontMemResourceEx(IntPtr pbFont, uint cbFont, IntPtr pdv, [In] ref uint pcFonts);

        private PrivateFontCollection fonts = new PrivateFontCollection();

        /// <summary>
        /// The font's bytes, which fonts draws from. Freed in Dispose, after fonts.
        /// </summary>
        IntPtr destBuffer;

        /// <summary>
        /// Index into Areas of the next code to show. It wraps to 0 at the end and is reset to 0
        /// when a fetch returns fewer codes or none.
        /// </summary>
        int num = 0;

        /// <summary>
        /// Counts Change_tm ticks since the last area change. The area advances only when this
        /// reads 2, and then it drops to 0, so each name stays for three 750 ms ticks (2250 ms).
        /// Setting it to 2 makes the next tick show an area at once.
        /// </summary>
        int count = 2;
        
        /// <summary>
        /// Codes from the latest fetch with a non-null p. While this is empty, indexing it in
        /// Change_tm_Tick throws, which keeps the stand-by panel up.
        /// </summary>
        string[] Areas = new string[] { };

        public ShakeDetectionSystem()
        {
           InitializeComponent();
        }

        /// <summary>
        /// Starts the first fetch at once instead of waiting 2000 ms for Detection_tm. That call
        /// returns at its first await, so the font below loads while the fetch is still running.
        /// </summary>
        private void ShakeDetectionSystem_Load(object sender, EventArgs e)
        {
            stand_by_pnl.Visible = true;
            Detection_tm_Tick(sender, e);
            // Copies the embedded font into unmanaged memory and registers it twice: with the
            // PrivateFontCollection, whose family is applied below, and with GDI.
            byte[] fontBuffer = Properties.Resources.Koruri_Bold;
            destBuffer = Marshal.AllocCoTaskMem(fontBuffer.Length);
            System.Runtime.InteropServices.Marshal.Copy(fontBuffer, 0, destBuffer, fontBuffer.Length);
            uint i = 0;
            fonts.AddMemoryFont(destBuffer, Properties.Resources.Koruri_Bold.Length);
            AddFontMemResourceEx(destBuffer, (uint)Properties.Resources.Koruri_Bold.Length, IntPtr.Zero, ref i);
            var controls = GetAllControls(this);
            foreach (var control in controls)
            {
                // Each matching control gets the loaded family at its designer point size; all
                // other controls keep their designer font.
                if (control.Name.Contains("_R")) control.Font = new Font(fonts.Families[0],control.Font.Size); 
            }
        }

        /// <summary>
        /// Builds a depth-first list of every descendant of top, with each parent before its own
        /// children; top itself is not included.
        /// </summary>
        public Control[] GetAllControls(Control top)
        {
            var controls = new System.Collections.ArrayList();
            foreach (Control control in top.Controls)
            {
                controls.Add(control);
                controls.AddRange(GetAllControls(control));
            }
            return (Control[])controls.ToArray(typeof(Control));
        }

        /// <summary>
        /// True while a fetch runs. Ticks meanwhile are skipped, so a slow fetch's older result
        /// can't overwrite a newer one.
        /// </summary>
        bool fetching = false;

        /// <summary>
        /// The fetch runs on the thread pool through Task.Run. The code after the await resumes on
        /// the UI thread, so it can change controls.
        /// </summary>
        private async void Detection_tm_Tick(object sender, EventArgs e)
        {
            if (fetching) return;
            fetching = true;
            try
            {
                Root Detection = await Task.Run(() => EarthquakeFeed.Run());
                // A null p means nothing to show: rotation stops and the stand-by panel returns.
                if (Detection.p != null)
                {
                    // For example, p = "13,14" gives {"13","14"}. An empty p gives a single empty
                    // code, which the switch shows as the default text.
                    string[] Areanum = Detection.p.Split(',');
                    // If the new list is shorter, num could point past its end, so rotation
                    // restarts at the first code. Otherwise num is kept and the rotation continues
                    // where it was.
                    if (Areas.Count() > Areanum.Count())
                    {
                        num = 0;
                    }
                    Areas = Areanum;
                    // Restarts rotation after a null result or an error has stopped it.
                    if (!Change_tm.Enabled) Change_tm.Start();
                }
                else
                {
                    Change_tm.Stop();
                    stand_by_pnl.Visible = true;
                    // With count at 2, the first tick after a later restart shows an area
                    // immediately.
                    count = 2;
                    num = 0;
                }
            }
            catch (Exception ex)
            {
                // Any fetch or parse failure is treated like a null p, and the exception is
                // written to the console.
                Change_tm.Stop();
                count = 2;
                num = 0;
                stand_by_pnl.Visible = true;
                Console.WriteLine(ex);
            }
            // Reached after both success and failure, because the catch takes every exception.
            fetching = false;
        }

        /// <summary>
        /// Toggles the heading colour on every tick, and on every third tick shows the next area.
        /// </summary>
        private void Change_tm_Tick(object sender, EventArgs e)
        {
            try
            {
                if (count == 2)
                {
                    try
                    {
                        stand_by_pnl.Visible = false;
                        var arrylength = Areas.Count();
                        // The ">" label appears only when there is more than one code to rotate
                        // through.
                        if (!(arrylength > 1)) く_lbl_R.Visible = false;
                        else く_lbl_R.Visible = true;
                        // Codes "01" to "47" map to prefecture names; any other code, including an
                        // empty one, shows the default text.
                        switch (Areas[num])
                        {
                            case "01":
                                ShakeDetecion_lbl_R.Text = "北海道";
                                break;
                            case "02":
                                ShakeDetecion_lbl_R.Text = "青森県";
                                break;
                            case "03":
                                ShakeDetecion_lbl_R.Text = "岩手県";
                                break;
                            case "04":
                                ShakeDetecion_lbl_R.Text = "宮城県";
                                break;
                            case "05":
                                ShakeDetecion_lbl_R.Text = "秋田県";
                                break;
                            case "06":
                                ShakeDetecion_lbl_R.Text = "山形県";
                                break;
                            case "07":
                                ShakeDetecion_lbl_R.Text = "福島県";
                                break;
                            case "08":
                                ShakeDetecion_lbl_R.Text = "茨城県";
                                break;
                            case "09":
                                ShakeDetecion_lbl_R.Text = "栃木県";
                                break;
                            case "10":
                                ShakeDetecion_lbl_R.Text = "群馬県";
                                break;
                            case "11":
                                ShakeDetecion_lbl_R.Text = "埼玉県";
                                break;
                            case "12":
                                ShakeDetecion_lbl_R.Text = "千葉県";
                                break;
                            case "13":
                                ShakeDetecion_lbl_R.Text = "東京都";
                                break;
                            case "14":
                                ShakeDetecion_lbl_R.Text = "神奈川県";
                                break;
                            case "15":
                                ShakeDetecion_lbl_R.Text = "新潟県";
                                break;
                            case "16":
                                ShakeDetecion_lbl_R.Text = "富山県";
                                break;
                            case "17":
                                ShakeDetecion_lbl_R.Text = "石川県";
                                break;
                            case "18":
                                ShakeDetecion_lbl_R.Text = "福井県";
                                break;
                            case "19":
                                ShakeDetecion_lbl_R.Text = "山梨県";
                                break;
                            case "20":
                                ShakeDetecion_lbl_R.Text = "長野県";
                                break;
                            case "21":
                                ShakeDetecion_lbl_R.Text = "岐阜県";
                                break;
                            case "22":
                                ShakeDetecion_lbl_R.Text = "静岡県";
                                break;
                            case "23":
                                ShakeDetecion_lbl_R.Text = "愛知県";
                                break;
                            case "24":
                                ShakeDetecion_lbl_R.Text = "三重県";
                                break;
                            case "25":
                                ShakeDetecion_lbl_R.Text = "滋賀県";
                                break;
                            case "26":
                                ShakeDetecion_lbl_R.Text = "京都府";
                                break;
                            case "27":
                                ShakeDetecion_lbl_R.Text = "大阪府";
                                break;
                            case "28":
                                ShakeDetecion_lbl_R.Text = "兵庫県";
                                break;
                            case "29":
                                ShakeDetecion_lbl_R.Text = "奈良県";
                                break;
                            case "30":
                                ShakeDetecion_lbl_R.Text = "和歌山県";
                                break;
                            case "31":
                                ShakeDetecion_lbl_R.Text = "鳥取県";
                                break;
                            case "32":
                                ShakeDetecion_lbl_R.Text = "島根県";
                                break;
                            case "33":
                                ShakeDetecion_lbl_R.Text = "岡山県";
                                break;
                            case "34":
                                ShakeDetecion_lbl_R.Text = "広島県";
                                break;
                            case "35":
                                ShakeDetecion_lbl_R.Text = "山口県";
                                break;
                            case "36":
                                ShakeDetecion_lbl_R.Text = "徳島県";
                                break;
                            case "37":
                                ShakeDetecion_lbl_R.Text = "香川県";
                                break;
                            case "38":
                                ShakeDetecion_lbl_R.Text = "愛媛県";
                                break;
                            case "39":
                                ShakeDetecion_lbl_R.Text = "高知県";
                                break;
                            case "40":
                                ShakeDetecion_lbl_R.Text = "福岡県";
                                break;
                            case "41":
                                ShakeDetecion_lbl_R.Text = "佐賀県";
                                break;
                            case "42":
                                ShakeDetecion_lbl_R.Text = "長崎県";
                                break;
                            case "43":
                                ShakeDetecion_lbl_R.Text = "熊本県";
                                break;
                            case "44":
                                ShakeDetecion_lbl_R.Text = "大分県";
                                break;
                            case "45":
                                ShakeDetecion_lbl_R.Text = "宮崎県";
                                break;
                            case "46":
                                ShakeDetecion_lbl_R.Text = "鹿児島県";
                                break;
                            case "47":
                                ShakeDetecion_lbl_R.Text = "沖縄県";
                                break;
                            default:
                                ShakeDetecion_lbl_R.Text = "対象地域外";
                                break;
                        }
                        num++;
                        // For example, with three codes num goes 0, 1, 2 and then back to 0.
                        if (num == arrylength) num = 0;
                        // count is reset only when a code was shown. After an exception it stays
                        // at 2, so the next tick tries again.
                        count = 0;
                    }
                    catch (Exception ex)
                    {
                        // Reached, for example, while Areas is still empty and Areas[0] throws;
                        // the stand-by panel then covers the labels.
                        ShakeDetecion_lbl_R.Text = "対象地域外";
                        stand_by_pnl.Visible = true;
                        Console.WriteLine(ex);
                    }
                }
                else
                {
                    count++;
                }
                // This runs on every tick regardless of count, so each colour phase of the heading
                // lasts 750 ms.
                if (EarthquakeDetection_lbl_R.ForeColor == Color.WhiteSmoke)
                {
                    EarthquakeDetection_lbl_R.ForeColor = Color.FromArgb(55, 55, 55);
                }
                else
                {
                    EarthquakeDetection_lbl_R.ForeColor = Color.WhiteSmoke;
                }
            }
            catch (Exception ex)
            {
                // Outer guard around the count update and the colour toggle; it falls back to the
                // stand-by view in the same way.
                ShakeDetecion_lbl_R.Text = "対象地域外";
                stand_by_pnl.Visible = true;
                Console.WriteLine(ex);
            }
        }
    }
}

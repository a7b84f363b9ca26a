// Stand-in for the game's config server: an HTTP listener on 127.0.0.1 (a free port) that answers
// every request with the stage table, the survey questions and the settings, as JSON in the shape
// ConnectionCode reads. The settings can be changed, or a key left out, before a download.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace UnityEngine
{
    internal class ConfigServer
    {
        internal readonly Dictionary<string, string> settings = new Dictionary<string, string>
        {
            { "ios_review_url", "https://store.example/ios-review" },
            { "android_review_url", "https://store.example/android-review" },
            { "trap_count0", "3" }, { "trap_count1", "3" }, { "trap_count2", "3" }, { "trap_count3", "3" }, { "trap_count4", "3" },
            { "trap_time0", "1" }, { "trap_time1", "1" }, { "trap_time2", "1" }, { "trap_time3", "1" }, { "trap_time4", "1" },
            { "interstitial_count0", "3" }, { "interstitial_count1", "3" }, { "interstitial_count2", "3" }, { "interstitial_count3", "3" }, { "interstitial_count4", "3" },
            { "dialog_review_shows", "5,10,15,20,25,30,35,40,45,50" },
            { "local_push_short", "Today's puzzle is waiting" },
            { "local_push_long", "Come back and solve the rest" },
            { "twitter_message0", "I am solving this puzzle" },
            { "twitter_message1", "I missed <title>" },
            { "twitter_message2", "I solved <title>" },
            { "twitter_message3", "Puzzle share 3" },
            { "twitter_message4", "Puzzle share 4" },
            { "dialog_review_auto", "Enjoying the puzzles? Please review the game." },
            { "qa_use_max", "2" },
            { "ignore_timer", "2" },
            { "review_hint_count", "1" },
            { "dialog_review_hint", "Review the game to see this hint." },
            { "line_app_name", "@example-account" },
            { "line_keyward", "KEYWORD" },
            { "use_rectangle2", "0" },
            { "Android_off_trap", "0" },
            { "Android_use_line", "0" },
            { "Android_use_rakuten", "1" },
            { "Android_normal_rectangle_percent", "100,0,0" },
            { "Android_trap_rectangle_percent", "100,0,0" },
            { "Android_use_banner_iron_source", "0" },
            { "Android_use_interstitial_iron_source", "0" }
        };
        internal string address;
        HttpListener listener;
        int port;

        internal void Start()
        {
            if (port == 0)
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            address = "http://127.0.0.1:" + port + "/table.json";
            listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            HttpListener current = listener;
            new Thread(() => Serve(current)) { IsBackground = true }.Start();
        }

        internal void Stop()
        {
            listener.Close();
        }

        void Serve(HttpListener current)
        {
            try
            {
                while (true)
                {
                    HttpListenerContext context = current.GetContext();
                    Console.WriteLine("config server: GET " + context.Request.RawUrl);
                    byte[] body = Encoding.UTF8.GetBytes(Reply());
                    context.Response.ContentType = "application/json";
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            }
            catch (Exception)
            {
                // the listener was closed
            }
        }

        /// <summary>
        /// 200 stages in three group runs; stage i's WORD has 2 to 7 distinct letters, W0.. hold
        /// them in order and then two other letters.
        /// </summary>
        string Reply()
        {
            Dictionary<string, object> data = new Dictionary<string, object>();
            for (int i = 0; i < 200; i++)
            {
                string word = "";
                for (int k = 0; k < 2 + i % 6; k++) word += (char)('A' + (i + k) % 20);
                string pieces = word + "YZ";
                Dictionary<string, string> stage = new Dictionary<string, string>
                {
                    { "STAGE_ID", (i + 1).ToString() },
                    { "STAGE_NAME", "Stage " + (i + 1) },
                    { "GROUP", (i * 3 / 200).ToString() },
                    { "QUEST_IMG_ID", "quest" + (i + 1) },
                    { "QUEST_MES", "Question " + (i + 1) },
                    { "ANS_MES", "Answer " + (i + 1) + ": " + word },
                    { "HINT_MES", "Hint " + (i + 1) },
                    { "HINT_MES_2", "Second hint " + (i + 1) },
                    { "ANS_IMG_ID", (i + 1).ToString() },
                    { "WORD", word }
                };
                for (int k = 0; k < 14; k++) stage["W" + k] = k < pieces.Length ? pieces[k].ToString() : "";
                data["element" + i] = stage;
            }
            Dictionary<string, object> questions = new Dictionary<string, object>();
            for (int i = 0; i < 360; i++)
                questions["element" + i] = new Dictionary<string, string> { { "MES", "Survey question " + i }, { "YES", "Yes to " + i }, { "NO", "No to " + i } };
            Dictionary<string, object> reply = new Dictionary<string, object> { { "data", data }, { "data_qa", questions } };
            foreach (KeyValuePair<string, string> setting in settings) reply[setting.Key] = setting.Value;
            return JsonSerializer.Serialize(reply);
        }
    }
}

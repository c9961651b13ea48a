/*
 * Checks that statistics records leave the game and reach the server's statistics list. Received
 * polls that list, because most records are posted later from HttpThread's own thread. The tests
 * cover three things: the start record's fields, the two switches that stop a send, and a value
 * holding form characters arriving as one field.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using GameServer;
using UnityEngine;
using Xunit;

namespace CyviDor.Tests
{
    /// <summary>Statistics records: StatisticsVo through StatisticsCommand and HttpThread to the stand-in's statistics address.</summary>
    [Collection("game")]
    public class StatisticsTests
    {
        public StatisticsTests(GameStart game) { }

        /// <summary>
        /// Polls for up to 10 seconds, sleeping 10 ms between looks. Returns the newest record
        /// whose "type" equals the given text, or null once time runs out.
        /// </summary>
        private static Dictionary<string, string> Received(string type)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (watch.Elapsed.TotalSeconds < 10)
            {
                // Records with no "type" key are skipped instead of throwing on the indexer.
                Dictionary<string, string> record = Server.Statistics().LastOrDefault(r => r.ContainsKey("type") && r["type"] == type);
                if (record != null)
                {
                    return record;
                }
                Thread.Sleep(10);
            }
            return null;
        }

        [Fact]
        public void The_start_posts_its_record_with_the_device_and_account_through_HttpThread()
        {
            // GameIndex.startGame sends record 20 on every start; HttpThread posts it from its own thread.
            Dictionary<string, string> record = Received(StatisticsVo.StatisticsTypeOpenGameEveryTime.ToString());
            Assert.NotNull(record);
            Assert.Equal("set", record["action"]);
            Assert.Equal(SystemInfo.deviceUniqueIdentifier, record["deviceid"]);
            Assert.Equal(GameCommonInfo.PF_ID.ToString(), record["pfid"]);
        }

        [Fact]
        public void A_record_goes_out_only_with_statistics_on_and_an_address_and_type_35_before_send_returns()
        {
            // The address is saved so the finally block can restore it and the flag even if a send
            // throws, leaving later tests in the collection able to post.
            string url = GameCommonInfo.GAME_STATISTICS_URL;
            try
            {
                GameCommonInfo.bOpenStatistics = false;
                StatisticsVo.send(901);
                GameCommonInfo.bOpenStatistics = true;
                GameCommonInfo.GAME_STATISTICS_URL = string.Empty;
                StatisticsVo.send(902);
            }
            finally
            {
                GameCommonInfo.bOpenStatistics = true;
                GameCommonInfo.GAME_STATISTICS_URL = url;
            }

            // The loading record (35) is posted on the caller's thread, the others queued in order.
            StatisticsVo.send(35, 7);
            // Checked at once, without polling, so it passes only if type 35 was posted before
            // send returned.
            Assert.Contains(Server.Statistics(), r => r.ContainsKey("type") && r["type"] == "35" && r["value"] == "7");
            StatisticsVo.send(903);
            Assert.NotNull(Received("903"));
            // Checked after 903 arrived; since the queue keeps order, 901 or 902 would have come
            // first had either been queued.
            Assert.DoesNotContain(Server.Statistics(), r => r.ContainsKey("type") && (r["type"] == "901" || r["type"] == "902"));
        }

        /// <summary>A value with the form's own signs (HttpWebResponseUtility's POST body) arrives whole in its own field.</summary>
        [Fact]
        public void A_record_value_with_ampersand_equals_plus_and_percent_arrives_as_one_field()
        {
            StatisticsVo.send(904, "a&b=c+d 50%");
            Dictionary<string, string> record = Received("904");
            Assert.NotNull(record);
            // The field is URL-decoded before comparing, and the absent "b" key shows the
            // ampersand did not split the body into another field.
            Assert.Equal("a&b=c+d 50%", System.Net.WebUtility.UrlDecode(record["value1"]));
            Assert.False(record.ContainsKey("b"));
        }
    }
}

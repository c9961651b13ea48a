/*
 * Checks the config layer against the game's real config files. Rows are looked up by table type
 * and int key, string-keyed tables are parsed from raw XML text, and row helpers are checked.
 * Unknown tables or keys give null. The tests share the GameStart fixture, whose Assets folder
 * supplies the XML and whose Persistent folder takes a temporary file.
 */
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace CyviDor.Tests
{
    /// <summary>
    /// Tests in one xUnit collection do not run in parallel, so the shared GameStart and its
    /// folders are never used by two tests at once.
    /// </summary>
    [Collection("game")]
    public class ConfigTests
    {
        private readonly GameStart m_game;

        public ConfigTests(GameStart game)
        {
            m_game = game;
        }

        [Fact]
        public void A_table_is_loaded_from_its_file_and_looked_up_by_int_key()
        {
            // The "as" cast gives null, not an exception, if the row is of another type, so the
            // NotNull below also checks the row's class.
            GameUrlConfig url = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.GAME_URL_CONFIG_DATA, 3) as GameUrlConfig;
            Assert.NotNull(url);
            Assert.Equal("http://127.0.0.1:8080/redis/main_notice.php", url.sMainNotice);
            // A key with no row gives null rather than throwing.
            Assert.Null(ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.GAME_URL_CONFIG_DATA, 99));
        }

        [Fact]
        public void A_resource_loads_now_with_a_file_of_its_path_in_the_persistent_folder()
        {
            // An empty file at this persistent path is enough for the immediate load asserted
            // below to return an object.
            string copy = Path.Combine(m_game.Persistent, "ui", "RankUpPromptPF");
            Directory.CreateDirectory(Path.GetDirectoryName(copy));
            File.WriteAllText(copy, string.Empty);
            try
            {
                Assert.NotNull(ApplicationControllerCenter.getInstance().loadApplicationController().startLoadNow<UnityEngine.GameObject>(
                    LoadApplicationController.LoadAssetType.GameObject, "ui/RankUpPromptPF", "RankUpPromptPF", false, false, true));
            }
            finally
            {
                // Deleted in finally so later tests never see the copy, even if the load throws.
                File.Delete(copy);
            }
        }

        [Fact]
        public void An_unregistered_table_gives_no_rows()
        {
            Assert.Null(ConfigDataManagerCenter.getInstance().getDataArray(9999));
            Assert.Null(ConfigDataManagerCenter.getInstance().getData(9999, 1));
        }

        [Fact]
        public void A_string_keyed_table_is_parsed_from_version_text_as_the_updater_does()
        {
            string xml = File.ReadAllText(Path.Combine(m_game.Assets, "Resources", "Config", "VersionMD5.xml"));
            BaseConfigData root = null;
            // The root element's data comes back through root, and each "download" row is keyed by
            // its file path.
            Dictionary<string, BaseConfigData> files = ConfigDataManagerCenter.getInstance().parseStrKeyConfid(104, xml, "download", ref root);
            Assert.IsType<VersionResourceRootConfigdata>(root);
            Assert.True(files.ContainsKey("Config/language.xml"));
            Assert.False(files.ContainsKey("Config/missing.xml"));
        }

        [Fact]
        public void Helpers_compute_from_the_rows()
        {
            Assert.Equal("Blue", ConfigDataManagerCenter.getQualityName(3));
            Assert.NotNull(ConfigDataManagerCenter.getConstConfig(21));
            Assert.Null(ConfigDataManagerCenter.getConstConfig(9999));
        }

        [Fact]
        public void A_string_list_is_encoded_into_its_separated_text()
        {
            string text = string.Empty;
            List<string> fields = new List<string> { "a", "b" };
            Assert.Equal(0, CUtility.EncodeStringList(ref text, 64, ",", ref fields));
            Assert.Equal("a,b", text);
        }

        [Fact]
        public void A_copy_row_gives_its_boss_id_also_as_a_base_copy_row()
        {
            // Setting boss_id to 7 makes the asserted id differ from the file's 0.
            string xml = File.ReadAllText(Path.Combine(m_game.Assets, "Resources", "Config", "copy.xml")).Replace("boss_id=\"0\"", "boss_id=\"7\"");
            Mono.Xml.SecurityParser parser = new Mono.Xml.SecurityParser();
            parser.LoadXml(xml);
            System.Security.SecurityElement row = parser.ToXml().SearchForChildByTag("copy").SearchForChildByTag("c");
            CopyConfigData copy = new CopyConfigData(row);
            // The row is passed to the constructor and again to initData, and the boss id is read
            // only after both calls.
            copy.initData(row);
            Assert.Equal(7, ((BaseCopyConfigData)copy).getBossID());
        }
    }
}

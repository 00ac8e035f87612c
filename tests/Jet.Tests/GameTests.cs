/*
 * Covers the save-game base class and the boot sequence. A private Profile subclass fills the
 * Serialize, DeSerialize and Reset hooks with one coins field, so the file on disk shows when Load
 * deserializes and when it falls back to Reset. The boot test adds a Game component and steps
 * frames to watch the scene controllers change over.
 */
using System.IO;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

namespace Jet.Tests
{
    public class GameTests : HostTest
    {
        private class Profile : SaveGame
        {
            public int m_Coins;
            public bool m_WasReset;

            /// <summary>
            /// Serialize and DeSerialize must use the same key, coins, for the value to round-trip.
            /// </summary>
            protected override void Serialize(JObject saveData) { saveData["coins"] = m_Coins; }
            protected override void DeSerialize(JObject saveData) { m_Coins = (int)saveData["coins"]; }
            protected override void Reset() { m_WasReset = true; m_Coins = 0; }
        }

        [Fact]
        public void SaveGameRoundTripsAndResetsOnAMissingOrAlteredFile()
        {
            // A fresh temporary folder per run means no earlier save exists.
            Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "JetTests" + System.Guid.NewGuid());
            SaveGame.SetVersionString("_v2");
            // The file name is PlayerProfile, then the version string, then .dat.
            string path = Application.persistentDataPath + "/PlayerProfile_v2.dat";

            Profile missing = new Profile();
            // With no file to read, Load calls Reset.
            missing.Load();
            Assert.True(missing.m_WasReset);

            new Profile { m_Coins = 250 }.Save();
            Assert.Contains("{\"coins\":250}", File.ReadAllText(path));
            Profile loaded = new Profile();
            loaded.Load();
            Assert.Equal(250, loaded.m_Coins);
            Assert.False(loaded.m_WasReset);

            // Editing only the number in place is enough for Load to reject the file. Reset then
            // runs and sets the coins to 0.
            File.WriteAllText(path, File.ReadAllText(path).Replace("250", "999"));
            Profile altered = new Profile();
            altered.Load();
            Assert.True(altered.m_WasReset);
            Assert.Equal(0, altered.m_Coins);
        }

        [Fact]
        public void BootHandsOverToTheFrontEnd()
        {
            new GameObject("Main").AddComponent<Game>();
            UnityHost.RunFrame();
            // After one frame the Boot scene is loaded and asks for the loading display.
            SceneController boot = Game.GetSceneInfo(SceneID.eBoot).m_Controller;
            Assert.Equal("Boot", boot.GetSceneRoot().name);
            Assert.True(boot.ShouldShowLoading());

            // The next frame removes Boot, loads FrontEnd without the loading display and logs the
            // change.
            UnityHost.RunFrame();
            SceneController frontEnd = Game.GetSceneInfo(SceneID.eFrontEnd).m_Controller;
            Assert.Null(GameObject.Find("Boot"));
            Assert.Equal("FrontEnd", frontEnd.GetSceneRoot().name);
            Assert.False(frontEnd.ShouldShowLoading());
            Assert.Contains("Game: loading scene FrontEnd", Log.ToString());
        }
    }
}

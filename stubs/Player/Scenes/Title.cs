// Stand-in for the title scene file ("Title", the scene that holds StartScene): the buttons, the
// download gauge, the version text and the downloader of the asset bundles; and the music bundle's
// prefabs, AudioManager and SoundChangeManager, that the title takes out of the bundle.
using UnityEngine;
using UnityEngine.UI;
using static Player.Kit;

namespace Player
{
    public static partial class Scenes
    {
        /// <summary>The bundles that the title downloads: music, effects and one a cat.</summary>
        public static string[] Bundles()
        {
            var list = new string[GameData.CatCount + 2];
            list[0] = "music";
            list[1] = "effect";
            for (int i = 0; i < GameData.CatCount; i++) list[i + 2] = GameData.Bundle(i);
            return list;
        }

        static void Title()
        {
            MainCamera();
            var canvas = Canvas();
            Text(canvas, "TitleText", "にゃんこチェイン");
            var loading = Obj("Loading", canvas);
            var gauge = Image(loading, "Gauge", "gauge");
            gauge.fillAmount = 0f;
            var version = Text(canvas, "VersionText");
            var start = Obj("StartScene");
            var scene = Add<StartScene>(start, "gauge", gauge.transform, "strMusicAssetBundleName", "music",
                "LoadingObject", loading, "VersionText", version);
            Button(canvas, "StartButton", scene, "PushStart");
            Button(canvas, "CacheClearButton", scene, "PushCacheClearButton");
            Add<AssetBundleDownloader>(Obj("AssetBundleDownloader"), "downloadAssetBundleList", Bundles(),
                "type", AssetBundleDownloader.DownloadType.Server, "_urlToServer", GamePlayer.ServerUrl);
        }

        static void MusicBundle()
        {
            AssetBundle.Register("AudioManager", Prefab("AudioManager", go =>
            {
                var bgm = Obj("BGM", go);
                foreach (var name in GameData.Music) Sound(bgm, name);
                var se = Obj("SE", go);
                foreach (var name in GameData.SoundEffects) Sound(se, name);
                for (int i = 0; i < GameData.CatCount; i++) Sound(se, GameData.Voice(i));
                go.AddComponent<AudioManager>();
            }));
            AssetBundle.Register("SoundChangeManager", Prefab("SoundChangeManager", go =>
                Add<SoundChangeManager>(go, "bgmName", GameData.Music)));
        }

        static void Sound(GameObject parent, string clip)
        {
            Obj(clip, parent).AddComponent<AudioSource>().clip = AudioClip.Create(clip);
        }
    }
}

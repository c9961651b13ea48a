using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using FMOD.Studio;
using UnityEngine;
using Xunit;

namespace CyviDor.Tests
{
    /// <summary>The music of each scene and the sounds of the buttons, as they reach the audio device (the FMOD stand-in).</summary>
    [Collection("loggedin")]
    public class AudioTests : IDisposable
    {
        public AudioTests(LoggedInGame game)
        {
            AreaSteps.BackToCity();
        }

        public void Dispose()
        {
            AreaSteps.BackToCity();
        }

        /// <summary>The device's playing copies of an event, found by its path in the shipped GUID list.</summary>
        private static List<EventInstance> Instances(string eventPath)
        {
            string root = global::Player.Program.FindRoot(AppContext.BaseDirectory);
            string guid = File.ReadAllLines(Path.Combine(root, "Assets/Resources/Config/GUIDs.txt"))
                .Select(l => l.Split(' ')).First(p => p[1] == eventPath)[0];
            EventDescription description = FMODUnity.RuntimeManager.GetEventDescription(guid);
            return (List<EventInstance>)typeof(EventDescription).GetField("m_instances", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(description);
        }

        private static bool Playing(string eventPath)
        {
            return Instances(eventPath).Any(i => { PLAYBACK_STATE state; i.getPlaybackState(out state); return state == PLAYBACK_STATE.PLAYING; });
        }

        private static float Volume(string eventPath)
        {
            float volume;
            Instances(eventPath)[0].getVolume(out volume);
            return volume;
        }

        [Fact]
        public void The_settings_music_slider_scales_the_music_played_on_the_device_and_not_the_sounds()
        {
            LoggedInGame.Until("the city's music", () => Playing("event:/bgm/harbour_town"));
            LoggedInGame.Input("click UIRoot/Camera/bottomLeft/OfficialMainPF(Clone)/btnLeftContainer/set");
            LoggedInGame.Until("the settings", () => LoggedInGame.IsWindowShown("SYS_SET_MEDIATOR"));
            string settings = "UIRoot/Camera/center/SysSetPF(Clone)/";
            UISlider music = GameObject.Find(settings + "pbMusic").GetComponent<UISliderWrapper>().slider;
            UISlider sounds = GameObject.Find(settings + "pbVolume").GetComponent<UISliderWrapper>().slider;
            try
            {
                // What dragging the sliders does (the players take a new scale on their next frame): the music follows
                // its slider, the sounds' slider leaves it alone.
                music.value = 1f;
                EngineHost.RunFrames(1);
                float full = Volume("event:/bgm/harbour_town");
                music.value = 0.4f;
                EngineHost.RunFrames(1);
                Assert.Equal(0.4f * full, Volume("event:/bgm/harbour_town"), 4);
                sounds.value = 0.2f;
                EngineHost.RunFrames(1);
                Assert.Equal(0.4f * full, Volume("event:/bgm/harbour_town"), 4);
            }
            finally
            {
                music.value = 1f;
                sounds.value = 1f;
                GameFunction.hideMediator("SYS_SET_MEDIATOR");
            }
            Assert.Empty(EngineHost.Exceptions);
        }

        /// <summary>The settings' volume sliders read their value back from the slider's fill (SysSetMediator); a slider whose
        /// range does not start at 0 gives the value within its range.</summary>
        [Fact]
        public void A_slider_reads_back_the_value_of_its_fill_within_its_range()
        {
            GameObject parent = new GameObject("sliders");
            try
            {
                UISliderWrapper slider = NGUITools.AddChild<UIHorizonSliderWrapper>(parent);
                slider.initImmediate();
                slider.setValue(50, 50, 200);
                slider.setCurrentPercent(0.5f);
                Assert.Equal(0.5f, slider.getCurrentPercent(), 4);
                Assert.Equal(125, slider.getCurrentValue());
            }
            finally
            {
                UnityEngine.Object.DestroyImmediate(parent);
            }
        }

        /// <summary>A slider made with its range at 0 to 0 whose minimum is set above its maximum (kept at it) shows no fill.</summary>
        [Fact]
        public void A_slider_of_an_empty_range_shows_no_fill()
        {
            GameObject parent = new GameObject("sliders");
            try
            {
                UISliderWrapper slider = NGUITools.AddChild<UIHorizonSliderWrapper>(parent);
                slider.initImmediate();
                slider.setMinValue(10);
                Assert.Equal(0f, slider.getCurrentPercent());
                Assert.False(slider.slider.foregroundWidget.gameObject.activeSelf);
            }
            finally
            {
                UnityEngine.Object.DestroyImmediate(parent);
            }
        }

        /// <summary>The settings' sliders are of the vertical layout; one set reversed, or set back, fills the other way than
        /// the plain one it was made as.</summary>
        [Fact]
        public void A_vertical_slider_set_reversed_fills_the_other_way()
        {
            GameObject parent = new GameObject("sliders");
            try
            {
                UISliderWrapper slider = NGUITools.AddChild<UIVerticalSliderWrapper>(parent);
                slider.initImmediate();
                Assert.Equal(UIProgressBar.FillDirection.TopToBottom, slider.slider.fillDirection);
                slider.reverse = true;
                Assert.Equal(UIProgressBar.FillDirection.BottomToTop, slider.slider.fillDirection);
                slider.reverse = false;
                Assert.Equal(UIProgressBar.FillDirection.TopToBottom, slider.slider.fillDirection);
            }
            finally
            {
                UnityEngine.Object.DestroyImmediate(parent);
            }
        }

        /// <summary>A slider whose prefab has it reversed fills the reversed way from its start, and setting it reversed keeps it so.</summary>
        [Fact]
        public void A_vertical_slider_made_reversed_fills_bottom_to_top()
        {
            GameObject parent = new GameObject("sliders");
            try
            {
                parent.SetActive(false);
                UISliderWrapper slider = NGUITools.AddChild<UIVerticalSliderWrapper>(parent);
                typeof(UISliderWrapper).GetField("m_reverse", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(slider, true);
                parent.SetActive(true);
                Assert.Equal(UIProgressBar.FillDirection.BottomToTop, slider.slider.fillDirection);
                slider.reverse = true;
                Assert.Equal(UIProgressBar.FillDirection.BottomToTop, slider.slider.fillDirection);
            }
            finally
            {
                UnityEngine.Object.DestroyImmediate(parent);
            }
        }

        [Fact]
        public void The_city_and_the_sea_play_their_music_and_a_close_button_its_sound_on_the_device()
        {
            IAudioApplicationController audio = ApplicationControllerCenter.getInstance().audioApplicationController();
            LoggedInGame.Until("the city's music", () => audio.isCurrentBGM(AreaSteps.City, 0, 0, 0));
            Assert.True(Playing("event:/bgm/harbour_town"));
            Assert.True(Playing("event:/env/harbour_waves"));

            // A close button plays the close sound the common resources name (a one-shot: the device is looked at as
            // the click is raised).
            LoggedInGame.Input("click UIRoot/Camera/topRight/StSmallMapPF(Clone)/btnMap");
            LoggedInGame.Until("the world map", () => LoggedInGame.IsWindowShown("NEW_MAP_MEDIATOR"));
            Assert.False(Playing("event:/ui/btn_close"));
            AreaSteps.RaiseNow("click UIRoot/Camera/center/StMapPF(Clone)/btnClose");
            Assert.True(Playing("event:/ui/btn_close"));

            // Another scene, its own music: the city's stops.
            ApplicationFacade.getInstance().SendNotification("REQ_SERVER_ENTER_SCENE_DO", 1101);
            AreaSteps.UntilIn(1101);
            LoggedInGame.Until("the sea's music", () => Playing("event:/bgm/harbour_sea"));
            Assert.False(Playing("event:/bgm/harbour_town"));
            Assert.Empty(EngineHost.Exceptions);
        }
    }
}

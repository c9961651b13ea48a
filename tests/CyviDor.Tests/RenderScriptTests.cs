using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace CyviDor.Tests
{
    /// <summary>The scene scripts of 002_part where the levels place them: the city's decorations, the sea's water.</summary>
    [Collection("loggedin")]
    public class RenderScriptTests : IDisposable
    {
        public RenderScriptTests(LoggedInGame game)
        {
            AreaSteps.BackToCity();
        }

        public void Dispose()
        {
            AreaSteps.BackToCity();
        }

        [Fact]
        public void The_city_decorations_and_the_sea_water_change_what_they_drive_frame_by_frame()
        {
            // The city: a windmill turning 30 degrees a second, a neon sign stepping red, green, blue, a light whose
            // alpha follows a sine, the camera's frame counter.
            Transform windmill = GameObject.Find("Windmill").transform;
            Material neon = GameObject.Find("NeonSign").GetComponent<Renderer>().material;
            Material light = GameObject.Find("HarbourLight").GetComponent<Renderer>().material;
            float turned = windmill.eulerAngles.y;
            HashSet<Color> tints = new HashSet<Color>();
            List<float> alphas = new List<float>();
            for (int i = 0; i < 60; i++)
            {
                EngineHost.RunFrames(1);
                tints.Add(neon.GetColor("_TintColor"));
                alphas.Add(light.GetColor("_TintColor").a);
            }
            Assert.Equal(Mathf.Repeat(turned + 60 * EngineHost.FrameTime * 30f, 360f), windmill.eulerAngles.y, 2);
            Assert.Subset(tints, new HashSet<Color> { Color.red, Color.green, Color.blue });
            Assert.All(alphas, a => Assert.InRange(a, 0.05f, 0.551f));
            Assert.True(alphas[59] != alphas[0]);
            Assert.True(Camera.main.GetComponent<FPSCounter>().fps > 0f);

            // The sea: the water cycles its caustics ten a second and hands each to its material and to the projectors
            // under it; the tile took the water's parts from its parent.
            ApplicationFacade.getInstance().SendNotification("REQ_SERVER_ENTER_SCENE_DO", 1101);
            AreaSteps.UntilIn(1101);
            SmartWaterBrain water = GameObject.Find("Scene1101/Water").GetComponent<SmartWaterBrain>();
            Projector caustics = GameObject.Find("Scene1101/Water/Caustics").GetComponent<Projector>();
            Projector shore = GameObject.Find("Scene1101/Water/Shore").GetComponent<Projector>();
            HashSet<string> shown = new HashSet<string>();
            for (int i = 0; i < 15; i++)
            {
                // The projectors update before the water's late update: they show the frame before.
                Texture before = SmartWaterBrain.causticsTexture;
                EngineHost.RunFrames(1);
                Texture current = SmartWaterBrain.causticsTexture;
                Assert.Same(water.caustics[water.index], current);
                Assert.Same(current, water.GetComponent<Renderer>().material.GetTexture("_Caustics"));
                Assert.Same(before, caustics.material.GetTexture("_MainTex"));
                Assert.Same(before, shore.material.GetTexture("_MainTex"));
                shown.Add(current.name);
            }
            Assert.True(shown.Count >= 2);
            Assert.NotNull(water.GetComponent<WaterBase>());
            Assert.Same(water.GetComponent<WaterBase>(), GameObject.Find("Scene1101/Water/Tile").GetComponent<WaterTile>().waterBase);
            Assert.Empty(EngineHost.Exceptions);
        }
    }
}

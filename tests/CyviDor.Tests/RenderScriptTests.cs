using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace CyviDor.Tests
{
    /// <summary>The scene scripts where the levels place them: the city's decorations, the sea's water; the render
    /// scripts where the game places them: the role window's model, a monster's header in a fight.</summary>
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
            Assert.Equal(0f, Mathf.DeltaAngle(turned + 60 * EngineHost.FrameTime * 30f, windmill.eulerAngles.y), 0.01f);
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

        /// <summary>An environment's render object (a value of its renderers' material blended to a target) starts its blend
        /// from the value its material shows.</summary>
        [Fact]
        public void A_render_objects_blend_starts_from_the_value_its_material_shows()
        {
            GameObject lamp = new GameObject("lamp");
            try
            {
                MeshRenderer renderer = lamp.AddComponent<MeshRenderer>();
                renderer.material = new Material(Shader.Find("Unlit/Texture"));
                renderer.material.SetFloat("_Glow", 0.5f);
                DynamicRenderObject blend = new DynamicRenderObject();
                blend.renderObjects.Add(renderer);
                blend.renderProperties.Add(new DynamicRenderObjectFloatProperty { propertyName = "_Glow", propertyValue = 1f, duration = 1f, method = UITweener.Method.Linear });
                DynamicRenderObjectUpdater updater = new DynamicRenderObjectUpdater();
                updater.setObject(blend);
                updater.update(0.5f);
                Assert.Equal(0.75f, renderer.material.GetFloat("_Glow"), 3);
            }
            finally
            {
                UnityEngine.Object.DestroyImmediate(lamp);
            }
        }

        [Fact]
        public void The_role_windows_model_renders_off_screen_and_a_hit_monsters_header_shows_and_fades_its_hp_bar()
        {
            // The role window shows the role through the texture renderer of its key: its own camera, far off, renders the
            // model into the texture the window shows; a drag turns the model, frame by frame.
            Social.Open(Items.Main + "role", "ROLE_MEDIATOR");
            UIRoleRenderHookWrapper avatar = GameObject.Find(Social.Center + "RolePF(Clone)/avatar").GetComponent<UIRoleRenderHookWrapper>();
            Transform container = avatar.getHookContainer();
            Transform model = container.GetComponentInChildren<RoleSpriteConfig>().transform;
            try
            {
                Assert.Equal(-3000f - 100f * int.Parse(container.name.Replace("Renderer", string.Empty)), container.position.x);
                Assert.Same(avatar.getHookCamera().targetTexture, avatar.GetComponent<UITexture>().mainTexture);
                Assert.Equal(new Vector3(0f, 0.7f, -10f), avatar.getHookCamera().transform.localPosition);
                Assert.Equal(container.position, model.position);
                for (int i = 1; i <= 3; i++)
                {
                    UICamera.Notify(avatar.gameObject, "OnDrag", new Vector2(10f, 0f));
                    EngineHost.RunFrames(1);
                    Assert.Equal(360f - 10f * i * avatar.rotateSpeed, model.localEulerAngles.y, 3);
                }
            }
            finally
            {
                Social.Close("ROLE_MEDIATOR");
            }
            Assert.False(container.gameObject.activeSelf);
            Assert.Null(avatar.GetComponent<UITexture>().mainTexture);

            // A monster's header: its hp bar (a batch of two sprites) shows when the monster is hurt, at the hp left, and 5 s
            // after the last change fades out, the batch handing its alpha to its sprites each frame, then hides. The stand-in
            // culls nothing: the monster's body coming into the camera's view is raised as the engine sends it.
            Battle.RoleFromServer(1, 50, 2, 10, 3, 500, 4, 0, 5, 10, 6, 60, 7, 20, 8, 100, 9, 500, 10, 100);
            Battle.Enter();
            try
            {
                IPlayer pirate = Battle.Fighter(Battle.Pirate);
                pirate.getVisualObject().SendMessage("OnBecameVisible");
                RoleHeaderSprite header = GameObject.Find(Battle.Pirate + "Header").GetComponent<RoleHeaderSprite>();
                LoggedInGame.Until("a hit on the pirate", () =>
                {
                    Battle.Hit();
                    return pirate.getRoleData().getCurrentHP() < 3f;
                });
                Assert.True(header.isHpShown());
                Assert.Equal(pirate.getRoleData().getCurrentHP() / pirate.getRoleData().getHP(), header.hpBar.scaleX, 3);
                float hit = Time.time, fade = 0f;
                List<float> alphas = new List<float>();
                while (header.isHpShown() && Time.time - hit < 7f)
                {
                    EngineHost.RunFrames(1);
                    alphas.Add(header.hpContainer.localAlpha);
                    fade = alphas[alphas.Count - 1] < 1f && fade == 0f ? Time.time : fade;
                    Assert.Equal(header.hpContainer.globalAlpha, header.hpBar.basicAlpha);
                    Assert.Equal(header.hpContainer.globalAlpha, header.hpBackground.basicAlpha);
                }
                Assert.InRange(fade - hit, 4f, 5.1f);
                Assert.InRange(Time.time - fade, 0.4f, 0.6f);
                Assert.False(header.hpBackground.visible);
                Assert.Contains(alphas, a => a > 0f && a < 1f);
                Assert.Equal(alphas.OrderByDescending(a => a), alphas);
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                Battle.Leave();
            }
        }
    }
}

// The host's builder for the level scenes: the player, the track generator with its segment
// prefab, pickups, a launch pad, the finish (campaign levels), speed effects and music, the HUD.
using System.Linq;
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// Adds a BoxCollider and sets its center, size and trigger flag in the setter, before Add
        /// returns. Trigger boxes mark the zones, pickups, launch pad and finish; solid boxes are
        /// the platforms and the player's body.
        /// </summary>
        static BoxCollider Box(GameObject g, Vector3 center, Vector3 size, bool trigger = false) =>
            Add<BoxCollider>(g, b => { b.center = center; b.size = size; b.isTrigger = trigger; });

        /// <summary>The track's segment: a box platform 40 long whose top is at the segment's height.</summary>
        static GameObject Segment()
        {
            // The segment root stays empty and its child carries the geometry, so whatever places
            // the root positions the platform.
            var segment = Make("Segment");
            var platform = Make("Platform", segment.transform);
            Add<MeshRenderer>(platform);
            // The box is centred 1 below the child and is 2 high, so it spans -1 to 0: its top
            // face lies at the root's height. It is 12 wide (x -6 to 6) and 40 long.
            Box(platform, new Vector3(0, -1, 0), new Vector3(12, 2, 40));
            // The returned prefab is assigned as slugModel by both track builders.
            return Engine.Prefab(segment);
        }

        /// <summary>
        /// Builds a root-level pickup at the given point: renderer, particle emitter, a "pickup"
        /// sound and a 4×4×4 trigger centred on it. T is added last and filled right away, so Fill
        /// sees every component made so far.
        /// </summary>
        static void Pickup<T>(string name, Vector3 at) where T : MonoBehaviour
        {
            var g = Make(name);
            g.transform.position = at;
            Add<MeshRenderer>(g);
            Add<ParticleEmitter>(g);
            Sound(g, "pickup");
            Box(g, Vector3.zero, new Vector3(4, 4, 4), true);
            Fill(Add<T>(g));
        }

        /// <summary>The tutorial's track: slug_tutorial with its named curves, the instruction text, the hold/release zones.</summary>
        static slug_tutorial Tutorial(GameObject track, GameObject player, CharacterController controller)
        {
            // GUIText positions are in viewport units, so (0.5, 0.5) is the middle of the screen.
            var text = Make("text1");
            text.transform.position = new Vector3(0.5f, 0.5f, 0);
            Add<GUIText>(text);
            // These objects get no script; they exist under these names, with RELEASE parented to
            // txtHOLD.
            Add<MeshRenderer>(Make("TUTORIAL"));
            Make("RELEASE", Make("txtHOLD").transform);
            // Two zones: a hold zone at z 200 (hold true) and a release zone at z 400 (hold
            // false). Each is a 10×60×10 trigger carrying TutorialHoldRelease.
            foreach (var (z, hold) in new[] { (200f, true), (400f, false) })
            {
                var zone = Make(hold ? "HoldZone" : "ReleaseZone");
                zone.transform.position = new Vector3(0, 0, z);
                Box(zone, Vector3.zero, new Vector3(10, 60, 10), true);
                Add<TutorialHoldRelease>(zone, t => t.hold = hold);
            }
            // A single curve entry named "tutorial". Curve takes (time, value) pairs, so
            // platform_height is 0 up to 10, falls to -10 from 11 to 13, climbs back to 0 at 14
            // and stays flat to 1000. platform_land is 1 everywhere.
            var segments = Add<level_segment>(track, l => l.curveList = new[] { new myCurve { platform_name = "tutorial",
                platform_height = Curve(0, 0, 10, 0, 11, -10, 13, -10, 14, 0, 1000, 0), platform_land = Curve(0, 1, 1000, 1) } });
            return Add<slug_tutorial>(track, s =>
            {
                // The tutorial keeps 8 segments alive, against 6 for the normal track.
                s.nSlug = 8; s.player1 = player.transform; s.player1Controller = controller; s.slugModel = Segment();
                // newcon comes from the NewCon on the player's RAYCASTER child. Level adds it
                // before calling Tutorial; without it GetComponentInChildren would return null.
                s.text1 = text; s.newcon = player.GetComponentInChildren(typeof(NewCon)) as NewCon; s.segments = segments;
                // The jump dip is -10 from 34 to 36. The landing dip below is the same shape,
                // moved to 40–42.
                s.height_jump_curve = Curve(0, 0, 33, 0, 34, -10, 36, -10, 37, 0, 1000, 0);
                s.height_landing_curve = Curve(0, 0, 39, 0, 40, -10, 42, -10, 43, 0, 1000, 0);
            });
        }

        /// <summary>
        /// Builds every track level. campaign adds the finish line at z 3000. tutorial swaps slug
        /// for slug_tutorial, leaves out the pickups and pad, and hands the score manager to the
        /// lesson.
        /// </summary>
        static void Level(bool campaign, bool tutorial = false)
        {
            // GUI_Service goes in first; the first call also reads the translations table.
            Service();
            var player = Make("Player");
            // With the 2-high box centred on the player, its bottom sits at 0.1, just above a
            // segment top placed at height 0.
            player.transform.position = new Vector3(0, 1.1f, 0);
            var controller = Add<CharacterController>(player);
            Box(player, Vector3.zero, new Vector3(1, 2, 1));
            var motor = Add<CharacterMotor>(player);
            var raycaster = Make("RAYCASTER", player.transform);
            Add<NewCon>(raycaster);
            var perno = Make("perno", player.transform);
            // The name "Main Camera" is also what NewEffect is given to look for further down.
            var camera = Make("Main Camera", perno.transform);
            Add<Camera>(camera);
            Add<AudioListener>(camera);
            Fill(Add<FotonicaEffect>(camera));
            Add<Vignetting>(camera); Add<GlowEffect>(camera); Add<Fisheye>(camera); Add<FastBloom>(camera); Add<GrayscaleEffect>(camera);
            var capriola = Make("Capriola", camera.transform);
            Add<Capriola>(capriola);
            Add<Animation>(capriola);
            // Components that get Fill are filled as soon as they are added. Anything Fill
            // resolves by scene search can only find objects made before this point.
            Fill(Add<SpeedCameraFOV>(camera)); Add<Skin>(camera); Add<FlipCamera>(camera);
            Add<Animation>(player);
            Fill(Add<RunningAnimation>(player)); Fill(Add<AnimazioneSalto>(player));
            var hands = Make("hands", camera.transform);
            Add<Animation>(hands);
            Fill(Add<handsAnimation>(hands));
            Fill(Add<FPSInputControllerOneButton>(player));
            // effect is set inside the setter, so it is non-null before Fill runs and Fill leaves
            // it as set.
            Fill(Add<GravityJump>(player, g => g.effect = Add<ParticleEmitter>(player)));
            // These are value fields, and Fill never touches value fields, so 150/100/10 are what
            // the game reads.
            Fill(Add<Boost>(player, b => { b.lento = 150; b.boost = 100; b.normalAcceleration = 10; }));

            var track = Make("Track");
            // Exactly one of these two gets set. slugScript later becomes the manager's track, so
            // in the tutorial that track is null.
            slug slugScript = null;
            slug_tutorial lesson = null;
            if (tutorial)
                lesson = Tutorial(track, player, controller);
            else
            slugScript = Add<slug>(track, s =>
            {
                s.nSlug = 6; s.player1 = player.transform; s.player1Controller = controller; s.slugModel = Segment();
                // Every curve here except height_trend is flat from 0 to 1000: hole chance 0.4,
                // hole size 2, holes between 1 and 3, platform minimum 2.
                s.hole_chance = Curve(0, 0.4f, 1000, 0.4f);
                s.hole_size = Curve(0, 2, 1000, 2);
                // 200 keys at times 0 to 199, alternating (0, 1), (1, -1), (2, 1) and so on. Loop
                // post-wrap repeats this zigzag past time 199.
                s.height_trend = Curve(Enumerable.Range(0, 200).SelectMany(i => new float[] { i, i % 2 == 0 ? 1 : -1 }).ToArray());
                s.height_trend.postWrapMode = WrapMode.Loop;
                s.hole_max = Curve(0, 3, 1000, 3);
                s.hole_min = Curve(0, 1, 1000, 1);
                s.platform_min = Curve(0, 2, 1000, 2);
            });

            if (!tutorial)
            {
                // All three pickups are named "Dot", but only those carrying BonusScript are
                // collected for PinkDaisy below. The TriggerExplode one at z 90 is excluded.
                Pickup<BonusScript>("Dot", new Vector3(0, 1, 50));
                Pickup<BonusScript>("Dot", new Vector3(0, 1, 70));
                Pickup<TriggerExplode>("Dot", new Vector3(0, 1, 90));
                var pad = Make("Cannon");
                pad.transform.position = new Vector3(0, 1, 160);
                // The pad is pitched -30° about x. Its 12×4×6 trigger turns with it.
                pad.transform.rotation = Quaternion.Euler(-30, 0, 0);
                Sound(pad, "cannon");
                Box(pad, Vector3.zero, new Vector3(12, 4, 6), true);
                // warpAnimation runs linearly from 0 at time 0 to 1 at time 1.
                Add<Cannon>(pad, c => c.warpAnimation = Curve(0, 0, 1, 1));
            }

            // finish stays null outside campaign levels and is handed to the score manager as it
            // is.
            FadeAndLoad finish = null;
            if (campaign)
            {
                var line = Make("Finish");
                line.transform.position = new Vector3(0, 0, 3000);
                // At 100 wide and 4000 high, the thin trigger covers the whole track cross-section
                // at z 3000.
                Box(line, Vector3.zero, new Vector3(100, 4000, 4), true);
                var fondo = Make("fondopunti", line.transform);
                Add<MeshRenderer>(fondo);
                finish = Add<FadeAndLoad>(line, f => { f.pianofade = Add<MeshRenderer>(line); f.fondopunti = fondo; });
            }

            // Only root objects are searched, which works because Pickup makes its objects with no
            // parent. A normal level yields 2 bonuses (z 50 and 70); the tutorial yields an empty
            // array.
            var dots = Engine.Roots.Where(g => g.name == "Dot").Select(g => g.GetComponent<BonusScript>()).Where(b => b != null).ToArray();
            Add<PinkDaisy>(Make("PinkDaisy"), d => d.bonuses = dots);
            foreach (var music in new[] { "MusicBase", "MusicGold" })
            {
                var g = Make(music);
                Sound(g, music);
                // MusicBase gets SpeedMusicBase and MusicVolume; MusicGold gets SpeedMusicGold
                // only.
                if (music == "MusicBase") { Fill(Add<SpeedMusicBase>(g)); Add<MusicVolume>(g); } else Fill(Add<SpeedMusicGold>(g));
            }
            // The "random" AudioSource is added to the same object inside the setter, before Fill
            // runs.
            Fill(Add<RandomSound>(Make("RandomSound"), r => Sound(r.gameObject, "random")));
            Fill(Add<EffettiVelocita>(Make("EffettiVelocita"), e => e.texturemani = hands.transform));
            // This name must match the camera object's name given above.
            Fill(Add<NewEffect>(Make("NewEffect"), n => n.nomecamera = "Main Camera"));
            var cube = Make("Cube");
            Add<MeshFilter>(cube); Add<MeshRenderer>(cube);
            // RANDOMIZER receives the cube as a prefab and a count of 10; SCIECHIMICHE below gets
            // the trail prefab and a limit of 4.
            Fill(Add<RANDOMIZER>(Make("RANDOMIZER"), r => { r.cubeWithShader = Engine.Prefab(cube); r.cubeNum = 10; }));
            var trail = Make("Trail");
            Add<TrailRenderer>(trail);
            Fill(Add<SCIECHIMICHE>(Make("SCIECHIMICHE"), t => { t.trail = Engine.Prefab(trail); t.maxTrails = 4; }));
            Add<makeblind>(Make("makeblind"), m => m.Player1 = player.transform);

            // Props sit at x 10, outside the 12-wide track (x -6 to 6), at the given distance
            // along z. Each has a renderer and an Animation.
            GameObject Prop(string name, float z)
            {
                var g = Make(name);
                g.transform.position = new Vector3(10, 0, z);
                Add<MeshRenderer>(g); Add<Animation>(g);
                return g;
            }
            var post = Prop("PaloDistanza", 500);
            // The distance post at z 500 tracks the player and writes into a TextMesh on the post
            // itself.
            Add<PaloDistanza>(post, p => { p.giocatore = player.transform; p.testo = Add<TextMesh>(post); });
            Add<Porta>(Prop("Porta", 600), p => { Sound(p.gameObject, "door"); p.player1 = player.transform; });
            // GameObject.Find needs the MusicBase object made in the loop above, so this line has
            // to stay after it.
            Fill(Add<GoldClip>(GameObject.Find("MusicBase")));
            // As a layer mask, 1 selects only layer 0.
            Add<RaycastCheck>(Prop("RaycastCheck", 300), r => r.layersToCheck = 1);
            var trigger = Prop("TriggerAnimation", 250);
            // A 40×40×4 trigger across the track at z 250.
            Box(trigger, Vector3.zero, new Vector3(40, 40, 4), true);
            Fill(Add<TriggerAnimation>(trigger));
            Fill(Add<randomFrameAnimation>(Prop("randomFrameAnimation", 350)));
            // The trigger distance is 200, measured from the player's transform.
            Fill(Add<visibilityAnimationTrigger>(Prop("visibilityAnimationTrigger", 400), v => { v.player = player.transform; v.triggerDistance = 200; }));
            Add<wallanimated_random>(Prop("wallanimated_random", 450));
            var decor = Make("Decor");
            Add<Rotate>(decor); Add<MeshRenderer>(decor); Add<RenderEnable>(decor); Add<RenderOn>(decor); Add<ANImText>(decor); Add<gizmo>(decor);
            Add<Rigidbody>(decor); Add<ForceUp>(decor);
            var tools = Make("EditorTools");
            Add<SceneViewCameraFollower>(tools); Add<RePrefabbatorAssets>(tools); Add<NormalsImportValues>(tools);
            // The two mobile-only tools are added only when the host was started with --mobile.
            if (Mobile) { Add<UpdateGeoForMobile>(tools); Fill(Add<MobileWireframe>(tools)); }
            Add<f>(Make("Restart"), r => r.player1 = player.transform);
            Add<push_session>(Make("push_session"));
            Add<NoCursor>(Make("NoCursor"));
            var fps = Make("FPS");
            Add<GUIText>(fps);
            Add<FPScounter>(fps);

            // The HUD object holds the sound, pause, end-game and score components together.
            var hud = Make("HUD");
            Fill(Add<SonicBoom>(hud, s => s.player1 = controller));
            Fill(Add<SFXManager>(hud));
            var pauseTexture = Make("PauseTexture");
            Add<GUITexture>(pauseTexture);
            Add<TextureSize>(pauseTexture);
            // Both pause textures point to the one GUITexture on PauseTexture.
            var pauseMenu = Add<ShowPauseMenu>(hud, m => m.pauseGuiTexture = m.versusPauseGuiTexture = pauseTexture.GetComponent<GUITexture>());
            // The pause menu starts disabled.
            pauseMenu.enabled = false;
            Fill(Add<PauseTime>(hud, p => p.menuScript = pauseMenu));
            // Fill returns its component, so endHud keeps its type for the wiring below.
            var endHud = Fill(Add<ShowEndGameHUD>(hud));
            var manager = Add<LoadAndScore_mysql>(hud, m => { m.player = controller; m.endGameHUD = endHud; m.track = slugScript; m.finish = finish; });
            // The pause menu and the end HUD share this one score manager.
            pauseMenu.gameManager = endHud.gameManager = manager;
            if (tutorial)
            {
                // In the tutorial the lesson takes over the level's end. The manager's flag is
                // turned off, and both the lesson and TutorialPush are given the manager.
                manager.endLevelManaged = false;
                lesson.LS = manager;
                Add<TutorialPush>(Make("TutorialPush"), t => t.LS = manager);
            }
            // The pause menu is filled only after gameManager is set. That field is then non-null,
            // so Fill keeps it instead of searching for one.
            Fill(pauseMenu);
            // SaltoOK is added last, after all the objects its fields could be resolved to already
            // exist.
            Fill(Add<SaltoOK>(player));
        }
    }
}

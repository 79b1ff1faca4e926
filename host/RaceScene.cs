// The host's builder for the local race: a fixed course to the finish, one player for each of the
// four slots (each on its own button, camera and trail) and MultiplayerManager.
using System.Linq;
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>A race is played when the versus lobby set it up for more than one player.</summary>
        static bool Versus => PlayerPrefs.GetInt("Multiplayer", 0) == 1 && PlayerPrefs.GetInt("MultiPlayerNum") > 1;

        /// <summary>
        /// Builds the local race: a flat course with one gap and four players, each with two
        /// cameras, a trail and its own input. All of them are wired into one MultiplayerManager,
        /// which the finish line also uses.
        /// </summary>
        static void Race()
        {
            Service();
            const float finishZ = 900;
            // A platform every 40 from z 0 up to 1100 gives 28 positions, 0 to 1080. Since 40 is
            // exact in float, the == checks hold.
            for (float z = 0; z <= finishZ + 200; z += 40)
            {
                // Skipping 320 and 360 leaves an 80-long gap: the platform at 280 ends at 300 and
                // the one at 400 starts at 380.
                if (z == 320 || z == 360) continue;
                var platform = Make("Platform");
                // Centred at x 20 and 80 wide, each platform spans x -20 to 60. All four players
                // start at x 0.
                platform.transform.position = new Vector3(20, 0, z);
                Add<MeshRenderer>(platform);
                Box(platform, new Vector3(0, -1, 0), new Vector3(80, 2, 40));
            }
            var players = new Transform[4];
            var controllers = new CharacterController[4];
            var cameraBN = new Camera[4];
            var cameraColori = new Camera[4];
            var trails = new TrailRenderer[4];
            for (int p = 0; p < 4; p++)
            {
                var player = Make("Player" + (p + 1));
                player.transform.position = new Vector3(0, 1, 0);
                var controller = controllers[p] = Add<CharacterController>(player);
                Box(player, Vector3.zero, new Vector3(1, 2, 1));
                Add<CharacterMotor>(player);
                // playerNum runs 0 to 3, matching the player's slot in the arrays here.
                int index = p;
                var newCon = Add<NewCon>(Make("RAYCASTER", player.transform), n => n.playerNum = index);
                var camera = Make("Camera", player.transform);
                // Each player gets two cameras: the one stored in cameraBN carries the effects,
                // and the CameraColori one is plain. Their FlipCamera components start disabled.
                cameraBN[p] = Add<Camera>(camera);
                Add<Animation>(camera); Add<FlipCamera>(camera).enabled = false;
                // The filled FotonicaEffect is passed on to this player's Boost as its effect.
                var effect = Fill(Add<FotonicaEffect>(camera));
                Add<Vignetting>(camera); Add<GlowEffect>(camera); Add<Fisheye>(camera); Add<FastBloom>(camera);
                var colour = Make("CameraColori", player.transform);
                cameraColori[p] = Add<Camera>(colour);
                Add<FlipCamera>(colour).enabled = false;
                trails[p] = Add<TrailRenderer>(Make("Trail", player.transform));
                // Input, gravity jump and boost are wired to this player's own NewCon and
                // controller instead of being found by a scene search.
                Add<FPSInputControllerOneButton>(player, f => f.NewCon = newCon);
                Add<GravityJump>(player, g => { g.effect = Add<ParticleEmitter>(player); g.check = controller; g.NewCon = newCon; });
                Add<Boost>(player, b => { b.player1 = controller; b.NewCon = newCon; b.effect = effect; b.lento = 150; b.boost = 100; b.normalAcceleration = 10; });
                players[p] = player.transform;
            }
            // These shared objects only give MultiplayerManager something to hold. The trail
            // object starts inactive.
            var hands = Make("hands");
            var trail = Make("playerOneTrail");
            trail.SetActive(false);
            var valori = Make("ValoriHud");
            var bonuses = Make("Bonuses");

            var hud = Make("HUD");
            var multi = Fill(Add<MultiplayerManager>(hud, m =>
            {
                m.players = players; m.cameraBN = cameraBN; m.cameraColori = cameraColori; m.trailRenderer = trails;
                // Five colours, matched by five textures named colour0 to colour4.
                m.colors = new[] { Color.red, Color.green, Color.blue, Color.white, Color.black };
                m.playerOneHands = hands.transform; m.playerOneTrail = trail.transform; m.valoriHud = valori; m.bonuses = bonuses.transform;
                m.colorsTexture = Texs("colour", 5);
            }));
            var line = Make("Finish");
            line.transform.position = new Vector3(20, 0, finishZ);
            Box(line, Vector3.zero, new Vector3(100, 4000, 4), true);
            var fondo = Make("fondopunti", line.transform);
            Add<MeshRenderer>(fondo);
            // The finish here reports to the multiplayer manager.
            Add<FadeAndLoad>(line, f => { f.pianofade = Add<MeshRenderer>(line); f.fondopunti = fondo; f.multiManager = multi; });
            // SonicBoom gets the first controller as player1 and all four as players.
            Fill(Add<SonicBoom>(hud, s => { s.player1 = controllers[0]; s.players = controllers; }));
            var pauseTexture = Make("PauseTexture");
            Add<GUITexture>(pauseTexture);
            var pauseMenu = Add<ShowPauseMenu>(hud, m => m.pauseGuiTexture = m.versusPauseGuiTexture = pauseTexture.GetComponent<GUITexture>());
            pauseMenu.enabled = false;
            Fill(Add<PauseTime>(hud, p => p.menuScript = pauseMenu));
            // The score manager only knows the first player and has no end-game HUD set.
            pauseMenu.gameManager = Add<LoadAndScore_mysql>(hud, m => m.player = controllers[0]);
            // As in Level, the pause menu is filled after gameManager is set, so Fill keeps it.
            Fill(pauseMenu);
        }
    }
}

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>FANTASTIC_ATTRACT, the arcade cabinet's menu: players join by holding; the idle timer that brings every scene back here.</summary>
        static void Attract()
        {
            // GUI_Service is added first, as in the level builders.
            Service();
            Fill(Add<GUI_VersusFantastic>(Make("GUI_VersusFantastic")));
            // Each Text is a new child of the given parent that carries a UI Text.
            UnityEngine.UI.Text Text(string name, Transform parent) => Add<UnityEngine.UI.Text>(Make(name, parent));
            var cabinet = Make("ReturnToMenu");
            Add<ReturnToMenu>(cabinet, r =>
            {
                // All four texts and the logo and copy objects are children of the ReturnToMenu
                // object.
                r.returnText = Text("returnText", cabinet.transform); r.initialsText = Text("initialsText", cabinet.transform);
                r.scoresText = Text("scoresText", cabinet.transform); r.rankInitText = Text("rankInitText", cabinet.transform);
                r.logo = Make("logo", cabinet.transform); r.copy = Make("copy", cabinet.transform);
            });
        }
    }
}

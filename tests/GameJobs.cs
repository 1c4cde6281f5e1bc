/*
 * Each test starts the game, either from the intro with Game or already in play with Playing. It
 * then drives it with scripted host input through Do (waits, key presses and releases, mouse and
 * tilt values, clicks that name an object and a method) and checks objects, texts, saved integers
 * and the log. Saved sets the stored integers before the scene starts, so each test begins from
 * known records, points and settings. Where the moment of an event varies, a test steps
 * Engine.Frame in a loop bounded by a frame count and stops as soon as the event has happened.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

/// <summary>One test a job of the game (jobs 12 to 24).</summary>
public class GameJobs : Play
{
    /// <summary>Runs frames, gathering every object that was alive at the end of one of them.</summary>
    static HashSet<GameObject> Seen(float seconds)
    {
        // Counts 50 frames per second of game time: Seen(1) runs 50 frames, and Seen(0.05) runs 3
        // because the loop goes on while i is below 2.5. An object created and destroyed within
        // one frame is never gathered.
        var seen = new HashSet<GameObject>();
        for (int i = 0; i < seconds * 50; i++)
        {
            Engine.Frame();
            seen.UnionWith(Engine.Objects);
        }
        return seen;
    }

    [Fact]
    public void Intro_BubblesTextsConversationWalkZoomAndPlayStart()
    {
        Game();
        // The waits add up. Texto1 shows at 4.7 s, Texto2 at 6.7 s, the conversation at 8.7 s,
        // Texto3 at 15.2 s, Texto4 at 17.2 s, the walk and zoom at 20.2 s and play at 24.2 s.
        Do("wait 4.7");
        Assert.True(Get<Text>("Texto1").enabled);
        Assert.False(Get<Text>("Texto2").enabled);
        Assert.Null(Find("Conver1"));
        Do("wait 2");
        Assert.True(Get<Text>("Texto2").enabled);
        Do("wait 2");
        Assert.True(Get<Animator>("Conver2").GetBool("Conver"));
        Do("wait 6.5");
        Assert.True(Get<Text>("Texto3").enabled);
        Assert.False(Get<Text>("Texto4").enabled);
        Do("wait 2");
        Assert.True(Get<Text>("Texto4").enabled);
        Do("wait 3");
        Assert.True(Levels.animationplayer);
        Assert.Null(Find("Texto1"));
        // The camera starts with an orthographic size of 5, so anything smaller means it has
        // zoomed in.
        Assert.True(Camera.main.orthographicSize < 5);
        Assert.True(Obj("Player").transform.position.x < 4);
        Do("wait 4");
        Assert.True(Player.activeMovement);
        Assert.True(Get<Text>("puntos").enabled && Obj("DirectionalLight").activeSelf && !Obj("PointerLightPlayer").activeSelf);
        Assert.All(Pieces, p => Assert.True(p.activarOleadas));
        // AudioSource.Play writes the music to the log instead of playing it, so the test looks
        // for that log line.
        Assert.Contains("[sound] Musica plays cancion", Log);
        Do("wait 1");
        Assert.StartsWith("Puntos: ", Text("puntos"));
        Assert.True(Levels.count > 0);
    }

    [Fact]
    public void Skip_TheNextButtonEndsTheIntro()
    {
        Game();
        // Clicking saltarEscena early ends the intro, and play has started 4 s later, far sooner
        // than the full 24 s.
        Do("click Player saltarEscena", "wait 4");
        Assert.True(Player.activeMovement);
        Assert.Null(Find("NextButton"));
        Assert.Null(Find("Texto1"));
    }

    [Fact]
    public void Move_MouseTiltAndButtonsMoveSideways_AndThePlayerBobs()
    {
        Playing();
        var player = Obj("Player").transform;
        float x = player.position.x;
        // Moving more than 2 units in 0.5 s means the mouse drives the player at over 4 units a
        // second.
        Do("mouse 1", "wait 0.5", "mouse 0");
        Assert.True(player.position.x > x + 2);
        x = player.position.x;
        Do("click Player moveLeft", "wait 0.02");
        Assert.True(player.position.x < x);
        x = player.position.x;
        // With a tilt set, the device counts as a touch device. The tilt of -0.5 then moves the
        // player 2.5 units left in 1 s, even though the mouse is pushing right.
        Do("tilt -0.5", "mouse 1", "wait 1");
        Assert.Equal(x - 2.5f, player.position.x, 0.1f);
        // A tilt of 0 still counts as touch, so the mouse's 1 is ignored and the player stays put.
        Do("tilt 0", "wait 0.5");
        Assert.Equal(x - 2.5f, player.position.x, 0.1f);
        var heights = Enumerable.Range(0, 60).Select(_ =>
        {
            Do("wait 0.05");
            return player.position.y;
        }).ToList();
        // Samples 3 s in 60 steps of 0.05 s; the bob has to rise above -3.3 and fall below -3.7.
        Assert.True(heights.Max() > -3.3f && heights.Min() < -3.7f);
    }

    [Fact]
    public void Shoot_KeysFireAtTheRateAlternatingKinds_ARocketCostsAMissile_BothKeysRaiseAShield()
    {
        Saved(("Escudos", 1), ("Misiles", 1), ("Puntos", 100));
        Playing();
        Do("key a down");
        // Holding a for one second fires 3 or 4 plain shots; which one depends on where the window
        // falls between shots.
        Assert.InRange(Seen(1).Count(g => g.name == "Bala(Clone)"), 3, 4);
        Do("key a up", "key s down");
        var kinds = Seen(1).Select(g => g.name).Where(n => n.StartsWith("Bala") && n.EndsWith("(Clone)")).Distinct();
        // Holding s fires only the three other kinds, Bala2, Bala3 and Bala4.
        Assert.Equal(new[] { "Bala2(Clone)", "Bala3(Clone)", "Bala4(Clone)" }, kinds.OrderBy(n => n));
        Do("key s up", "click Player shootCenter", "wait 0.02");
        Assert.NotNull(Find("Cohete(Clone)"));
        // The single saved missile is spent on this rocket.
        Assert.Equal(0, Pref("Misiles"));
        Do("key a down", "key s down", "wait 0.1");
        // Pressing both keys at once uses the one saved shield.
        Assert.True(Obj("Escudo").activeSelf && Obj("EscudoImg").activeSelf);
        Assert.Equal(0, Pref("Escudos"));
        Do("key a up", "key s up", "wait 5");
        // The shield is gone again within 5 s.
        Assert.False(Obj("Escudo").activeSelf);
    }

    [Fact]
    public void Waves_HitsBreakTheBubble_ThePiecesFallAndAreCounted_ThenTheNextWave()
    {
        Playing();
        var piece = Get<BurbleChatFalls>("Trozo00");
        // Turned off here, so the check after the wave can show that the wave's end brings the
        // heart back.
        Obj("Corazon5").SetActive(false);
        Do("key a down");
        // Bounded at 100 frames (2 s) of holding fire, and stops once the bubble has 3 lives or
        // fewer.
        for (int i = 0; i < 100 && piece.lifeBurbles > 3; i++) Engine.Frame();
        Do("wait 0.02");
        // A broken piece jumps to its own distanceBreak x.
        Assert.Equal(piece.distanceBreak, piece.transform.position.x);
        for (int i = 0; i < 150 && piece.transform.position.y > -2; i++) Engine.Frame();
        Assert.True(piece.transform.position.y < -2);
        // One that fell straight down, still at its own x, comes back as well.
        piece.transform.position = new Vector3(piece.normalPositionX, -5, 0);
        Do("key a up", "wait 3");
        // Every piece has moved on to wave 1, and the banner reads NIVEL 1.
        Assert.All(Pieces, p => Assert.Equal(1, p.NumeroOleada));
        Assert.Equal("NIVEL 1", Text("textoOleadas"));
        Assert.True(Obj("Corazon5").activeSelf);
        Assert.Equal(piece.normalPositionY, piece.transform.position.y);
        // The piece is back at its height with a full 8 lives.
        Assert.Equal(8, piece.lifeBurbles);
        // The next wave brings in enemy 1 in battle mode and turns enemy 0 off.
        Assert.True(piece.enemys[1].battle && !piece.enemys[0].enabled);
        Assert.Contains("Volteando camara", Log);
        int count = Levels.count;
        Do("key a down", "wait 8");
        Assert.Equal(2, piece.NumeroOleada);
        // At least 50 points in 8 s of firing, and by then the second wave has begun.
        Assert.True(Levels.count >= count + 50);
    }

    [Fact]
    public void EnemyFire_AHitCostsAHeartWithAnExplosion()
    {
        Playing();
        // Waits at most 150 frames (3 s) for enemy fire to take one of the 4 hearts.
        for (int i = 0; i < 150 && Player.posCorazones == 4; i++) Engine.Frame();
        Assert.True(Player.posCorazones < 4);
        Assert.False(Obj("Corazon5").activeSelf);
        Assert.True(Obj("Explosion").activeSelf);
    }

    [Fact]
    public void Death_KeepsTheTopFiveRecords_BanksThePoints_ShowsTheResetMenu()
    {
        // Five records already fill the table, and 100 points are banked from earlier games.
        Saved(("RecordPos#0", 500), ("RecordPos#1", 400), ("RecordPos#2", 300), ("RecordPos#3", 200), ("RecordPos#4", 100), ("Puntos", 100));
        Playing();
        for (int i = 0; i < 30 && Player.posCorazones > -1; i++) Do("wait 1");
        Do("wait 0.1");
        int points = Pref("Puntos");
        Assert.True(Obj("MenuReset").activeSelf && Player.dead);
        // Points between 101 and 199 mean this run earned between 1 and 99. That is no more than
        // the lowest record of 100, so the table stays the same.
        Assert.InRange(points, 101, 199);
        Assert.Equal(new[] { 500, 400, 300, 200, 100 }, Enumerable.Range(0, 5).Select(i => Pref("RecordPos#" + i)));
        Assert.Contains("1. 500\n", Text("recordPuntos"));

        // A score between two records takes its place, and is banked whole.
        Do("click Player reinentar", "wait 0.1", "click Player saltarEscena", "wait 4");
        Levels.count = 250;
        Player.posCorazones = -1;
        Do("wait 0.1");
        // The 250 takes the fourth place and the old 100 drops off the end.
        Assert.Equal(new[] { 500, 400, 300, 250, 200 }, Enumerable.Range(0, 5).Select(i => Pref("RecordPos#" + i)));
        // All 250 points are added on top of what was banked after the first death.
        Assert.Equal(points + 250, Pref("Puntos"));
    }

    [Fact]
    public void Continue_ThreeAdsReviveThePlayer_TheFourthSaysLimit()
    {
        Playing();
        for (int i = 0; i < 3; i++)
        {
            Player.posCorazones = -1;
            // Each of the first three ads brings the player back with 4 hearts, at the starting
            // height.
            Do("wait 0.1", "click unityAds ShowAd");
            Assert.False(Obj("MenuReset").activeSelf);
            Assert.False(Player.dead);
            Assert.Equal(4, Player.posCorazones);
            Assert.Equal(-3.549985f, Obj("Player").transform.position.y);
        }
        Player.posCorazones = -1;
        // The fourth death cannot be revived: the menu stays and the banner reads LÍMITE.
        Do("wait 0.1", "click unityAds ShowAd");
        Assert.True(Obj("MenuReset").activeSelf);
        Assert.Equal("LÍMITE", Text("textoOleadas"));
    }

    [Fact]
    public void ResetMenu_RetryReloadsTheGame_ExitAfterDeathKeepsThePointsBankedOnceAndReturnsToTheMenu()
    {
        Playing();
        // Retry reloads the Game scene from the start of the intro, with the skip button back.
        Do("click Player reinentar", "wait 0.1");
        Assert.Equal("Game", Scene);
        Assert.False(Player.activeMovement);
        Assert.NotNull(Find("NextButton"));
        Levels.count = 20;
        Player.posCorazones = -1;
        // Exiting after a death goes to the menu. The 20 points of the run are banked at the
        // death, and Salir must not bank them again.
        Do("wait 0.02", "click Player Salir", "wait 0.02");
        Assert.Equal("Menu", Scene);
        Assert.Equal(120, Pref("Puntos"));
    }

    [Fact]
    public void Missions_PaidInPlayOnceWithTheirMessage()
    {
        Saved(("Misiles", 3), ("Obanel", 2), ("Puntos", 0));
        Playing();
        // Moves the player 0.6 s to the right. Then one rocket is fired with full hearts, which
        // pays mission 2: its flag is stored at index 1, and it is worth 50 points.
        Do("mouse 1", "wait 0.6", "mouse 0");
        Player.posCorazones = 4;
        Do("click Player shootCenter", "wait 0.1");
        Assert.Equal(("MISIÓN 2\nSUPERADA", 1, 50), (Text("textoOleadas"), Pref("Mision[1]"), Pref("Puntos")));

        // A wave ends at 1 with full hearts: missions 3, 6 (more than one missile) and 7 (the face).
        foreach (var p in Pieces) p.NumeroOleada = 1;
        Levels.contarTrozos = 16;
        Do("wait 0.1");
        // Missions 3, 6 and 7 pay 350, 450 and 300, for a total of 1150.
        Assert.Equal(50 + 350 + 450 + 300, Pref("Puntos"));
        // After 20 s of full hearts the next wave end pays mission 8, with its own banner.
        Do("wait 20");
        foreach (var p in Pieces) p.NumeroOleada = 2;
        Levels.contarTrozos = 16;
        Do("wait 0.1");
        // Mission 8 adds 500, bringing the total to 1650.
        Assert.Equal(("MISIÓN 8\nSUPERADA", 1650), (Text("textoOleadas"), Pref("Puntos")));
        // Wave 5 with full hearts and every missile kept: missions 4 and 5.
        foreach (var p in Pieces) p.NumeroOleada = 5;
        // Resets the rocket count to its starting value, so that it looks as if no missile was
        // used.
        Player.cantCohetes = Levels.cantCohetesInicio;
        Levels.contarTrozos = 16;
        Do("wait 0.1");
        // Mission 4 adds 500 and mission 5 adds 600, for 2750. Indexes 1 to 7 are the missions
        // from 2 to 8.
        Assert.Equal(1650 + 500 + 600, Pref("Puntos"));
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7 }, Enumerable.Range(0, 10).Where(i => Pref("Mision[" + i + "]") == 1));

        Levels.contarTrozos = 16;
        Do("wait 0.1");
        // Ending a wave again pays nothing more, because every mission is paid only once.
        Assert.Equal(2750, Pref("Puntos"));

        // Wave 10 cleared: mission 10 once, then the waves start again from 0.
        foreach (var p in Pieces) p.NumeroOleada = 10;
        Levels.contarTrozos = 16;
        Do("wait 0.1");
        // Mission 10 is stored at index 9 and adds 10000, making 12750.
        Assert.Equal((12750, 1), (Pref("Puntos"), Pref("Mision[9]")));
        Assert.All(Pieces, p => Assert.Equal(0, p.NumeroOleada));
    }

    [Fact]
    public void Face_ABulletBreaksTheBackground_LaterHitsDropThePiecesAndTheyComeBack()
    {
        Playing();
        var face = Get<FaceController>("Face");
        Do("key a down");
        // Fires for at most 30 s of game time until the background breaks.
        for (int i = 0; i < 60 && Obj("Background").activeSelf; i++) Do("wait 0.5");
        Do("wait 0.1");
        Assert.False(Obj("Background").activeSelf);
        Assert.True(Get<SpriteRenderer>("Background2").enabled && Get<SpriteRenderer>("PiezaCara1").enabled);
        Assert.Equal(2, Pref("Obanel"));
        var dropped = new HashSet<string>();
        // Checks every 0.5 s, for up to 50 s, until a piece of the face is falling.
        for (int i = 0; i < 100 && dropped.Count == 0; i++)
        {
            Do("wait 0.5");
            dropped.UnionWith(face.ObanelFaces.Where(f => f.Fall).Select(f => f.gameObject.name));
        }
        var piece = Get<FaceFalling>(dropped.First());
        for (int i = 0; i < 20 && piece.transform.position.y > -6; i++) Do("wait 0.5");
        Do("wait 2.1");
        // Once the piece has fallen below -6, it is back at its own height and no longer falling
        // within 2.1 s.
        Assert.Equal((piece.normalY, false), (piece.transform.position.y, piece.Fall));
    }

    [Fact]
    public void Pause_BlurTimeStoppedBanner_Resume_RestartTheWaves_Instructions_Exit()
    {
        Playing();
        Do("click PausaMenu activePause");
        // Pausing swaps the main camera for the blur camera.
        Assert.True(Obj("PausaMenu").activeSelf && Get<Camera>("BlurCamera").enabled && !Get<Camera>("Main Camera").enabled);
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("[banner] ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX shown", Log);
        var count = Levels.count;
        Do("wait 2");
        // Time is stopped, so 2 s of waiting adds no points.
        Assert.Equal(count, Levels.count);
        Do("click PausaMenu desactivePause");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Obj("PausaMenu").activeSelf || Get<Camera>("BlurCamera").enabled);
        Assert.Contains("[banner] ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX removed", Log);

        foreach (var p in Pieces) p.NumeroOleada = 3;
        Do("click PausaMenu activePause");
        // Pausing at wave 3 plays a rewarded video, which the plain pause earlier did not.
        Assert.Contains("[rewarded video] played", Log);
        Do("click PausaMenu reiniciar");
        Assert.All(Pieces, p => Assert.Equal(0, p.NumeroOleada));
        Do("click PausaMenu DesactivarReinicio");
        Assert.Equal(1, Time.timeScale);
        Do("click PausaMenu activarInstrucciones");
        Assert.True(Obj("Instrucciones").activeSelf);
        Do("click PausaMenu desactivarInstrucciones");
        Assert.False(Obj("Instrucciones").activeSelf);
        Do("click PausaMenu Salir", "wait 0.02");
        Assert.Equal("Menu", Scene);
    }

    [Fact]
    public void Effects_ShakeVibrationBackgroundsExplosionGunsShieldSpinAndTheTopWall()
    {
        // Turns on screen shake, phone vibration and one saved shield.
        Saved(("VibracionPantalla", 1), ("VibracionCelular", 1), ("Escudos", 1));
        Playing();
        Assert.True(Get<SpriteRenderer>("Arma1").enabled && Get<SpriteRenderer>("Arma2").enabled);
        Assert.True(Obj("ShakeCamera").activeSelf && Get<Twirl>("Main Camera").enabled);
        float background = Obj("FondoMovil").transform.position.y;
        var shakeCamera = Obj("ShakeCamera").transform;
        Do("key a down");
        // Shaking shows up as the shake camera's z taking more than one value over 25 frames.
        Assert.True(Enumerable.Range(0, 25).Select(_ => { Engine.Frame(); return shakeCamera.position.z; }).Distinct().Count() > 1);
        Assert.Contains("[vibration]", Log);
        Assert.True(Obj("Explosion").activeSelf);
        Assert.NotEqual(background, Obj("FondoMovil").transform.position.y);

        Do("key s down", "wait 0.1");
        // Compares the shield's rotation 0.5 s apart, to see that it spins.
        float spin = Obj("Escudo").transform.rotation.z;
        Do("wait 0.5");
        Assert.NotEqual(spin, Obj("Escudo").transform.rotation.z);
        Assert.False(Obj("PointerEscudo").activeSelf);

        // Moves away and stays idle for 1.5 s, so that the explosion has ended.
        Do("key a up", "key s up", "mouse 1", "wait 0.7", "mouse 0", "wait 1.5");
        Assert.False(Obj("Explosion").activeSelf);
        // Fires for 2 frames, which is enough for a single shot.
        Do("key a down", "wait 0.04", "key a up");
        var shot = Obj("Bala(Clone)");
        Assert.False(shot.transform.Find("PointerLight").gameObject.activeSelf);
        Do("wait 1.2");
        // The shot no longer exists 1.2 s later.
        Assert.False(shot);

        // Moving 0.7 s to the left puts the player where the fire sets off an explosion again
        // within 50 frames.
        Do("mouse -1", "wait 0.7", "mouse 0", "key a down");
        Assert.Contains(true, Enumerable.Range(0, 50).Select(_ => { Engine.Frame(); return Obj("Explosion").activeSelf; }));
    }
}

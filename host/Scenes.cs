/*
 * The two scenes, built in code from the game's own classes as the engine would load them from its
 * scene files: the names and tags that the scripts look up, the counts that they index and the
 * inspector values, wired as the scripts read them. No art: renderers and images have no picture.
 * Positions are local to the parent; the UI sits under a canvas far from the play area.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Builds each scene in code. Register gives SceneManager one builder per scene, and Engine.Load
/// runs that builder with loading set, so SetActive here wakes nothing; Load walks the active roots
/// once the build returns. Builders make objects through Obj, add components and write their fields
/// directly, as the inspector would. Objects meant only for Instantiate go through Engine.Template,
/// which takes them out of the roots, so they never wake and only their clones run. Renaming,
/// retagging or reparenting an object here changes what GameObject.Find, the tag lookups and the
/// host's click and show commands reach.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Registration order is the build index: Menu is 0, which Program loads first, and Game is
        // 1, so loading a scene by number depends on this order.
        SceneManager.AddScene("Menu", Menu);
        SceneManager.AddScene("Game", Game);
    }

    /// <summary>
    /// SetParent moves the object out of the roots into its parent's children, and localPosition is
    /// applied after it, so x and y are offsets from the parent's world position: a child at (1, 0)
    /// under the Canvas at (0, 100) lands at (1, 100). SetActive comes last. An inactive object
    /// stays in Engine.Objects, so the host can still click it, but it is left out of Live, so Find
    /// and the tag lookups skip it and all its children.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, string tag = "Untagged", bool active = true)
    {
        var g = new GameObject(name) { tag = tag };
        if (parent != null) g.transform.SetParent(parent.transform);
        g.transform.localPosition = new Vector3(x, y, 0);
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// The Text sits on a new child object of its own, so the name given here is the one the show
    /// command prints beside the text.
    /// </summary>
    static Text Label(string name, GameObject parent, string text = "")
    {
        var t = Obj(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    /// <summary>
    /// Adds one AudioSource per clip name, all with the same clip length, and returns them in
    /// argument order, so index 0 holds the first name; ToArray makes the sources get added now
    /// rather than on first enumeration.
    /// </summary>
    static AudioSource[] Sounds(GameObject g, float length, params string[] clips) => clips.Select(c =>
    {
        var s = g.AddComponent<AudioSource>();
        s.clip = new AudioClip(c, length);
        return s;
    }).ToArray();

    /// <summary>
    /// dynamic binds numero and seconds at run time, so any controller type with those fields fits;
    /// a type without them throws a binder exception and the scene build stops. The Chat object
    /// carries its own Text besides the one on its Numero child.
    /// </summary>
    static void Chat<T>(GameObject ui, int n) where T : MonoBehaviour, new()
    {
        var g = Obj("Chat" + n, ui);
        g.AddComponent<Text>();
        dynamic chat = g.AddComponent<T>();
        chat.numero = Label("Numero" + n, g);
        chat.seconds = 3f;
    }

    static void Menu()
    {
        var ui = Obj("Canvas", null, 0, 100);
        var points = Label("textPoints", ui);
        // The three panels and the alert start inactive, so the objects under them stay out of
        // Find and the tag lookups until something shows them, yet the click command still reaches
        // them through Engine.Objects.
        var misiones = Obj("Misiones", ui, active: false);
        var tienda = Obj("Tienda", ui, active: false);
        var ajustes = Obj("Ajustes", ui, active: false);
        var alerta = Obj("AlertaMensaje", ui, active: false);
        var alertImage = alerta.AddComponent<Image>();
        var alertText = Label("textAlerta", alerta);

        var save = Obj("SaveData").AddComponent<SaveData>();
        // The array holds Check1 to Check10 in order, so checksFree[0] is Check1; all of them sit
        // under the inactive Misiones panel.
        save.checksFree = Enumerable.Range(1, 10).Select(i => Obj("Check" + i, misiones)).ToArray();
        save.vibracionesPantalla = Obj("VibracionPantalla", ajustes).AddComponent<Toggle>();
        save.vibracionesCelular = Obj("VibracionCelular", ajustes).AddComponent<Toggle>();
        save.musicaJuego = Obj("MusicaJuego", ajustes).AddComponent<Toggle>();

        var menu = Obj("Menu").AddComponent<WhatsPlay>();
        menu.precioMisil = 100;
        menu.precioEscudo = 100;
        menu.precioModoNocturno = 1000;
        menu.misiones = misiones;
        menu.tienda = tienda;
        menu.ajustes = ajustes;
        menu.quitarMisiones = Obj("QuitarMisiones", ui, active: false);
        menu.quitarTienda = Obj("QuitarTienda", ui, active: false);
        menu.quitarAjustes = Obj("QuitarAjustes", ui, active: false);
        menu.blurImagen = Obj("BlurImagen", ui, active: false);
        menu.manual = Obj("Manual", ui, active: false);
        menu.alertaMensaje = alerta;
        menu.imagenAlerta = alertImage;
        menu.textAlerta = alertText;
        menu.textPoints = points;
        // One Text object fills both fields, so a write through either field changes the same
        // label; the same holds for the shield's pair on the next line.
        menu.txtMisil = menu.txtPrecioMisil = Label("PrecioMisil", tienda);
        menu.txtEscudo = menu.txtPrecioEscudo = Label("PrecioEscudo", tienda);
        menu.txtModoNocturno = Label("PrecioModoNocturno", tienda);
        menu.textCantMisil = Label("CantMisiles", tienda);
        menu.textEscudos = Label("CantEscudos", tienda);

        // Its menu flag is set here; the Game scene builds its own unityAds with game set instead.
        var ads = Obj("unityAds").AddComponent<unityAds>();
        ads.menu = true;
        ads.puntosGanados = 250;
        ads.alertaMensaje = alerta;
        ads.imagenAlerta = alertImage;
        ads.textAlerta = alertText;
        ads.textPuntos = points;
        ads.textRecompensa = Label("textRecompensa", Obj("BotonVideo", ui));

        // Builds five chat objects, Chat0 to Chat4, each with a Numero child of the same number
        // and its own controller type.
        Chat<TextoChatController>(ui, 0);
        Chat<TextoChatController1>(ui, 1);
        Chat<TextoChatController2>(ui, 2);
        Chat<TextoChatController3>(ui, 3);
        Chat<TextoChatController4>(ui, 4);
        Obj("VideoProm").AddComponent<VideoProm>();
        // Each button object gets an Image and a FlowButtons, under a name the click command can
        // use.
        foreach (var button in new[] { "BotonJugar", "BotonModoDificil", "BotonMisiones", "BotonTienda", "BotonAjustes" })
        {
            var b = Obj(button, ui);
            b.AddComponent<Image>();
            b.AddComponent<FlowButtons>();
        }
        var emojis = Obj("Emojis", ui).AddComponent<RotateEmojis>();
        emojis.animRotate = true;
        emojis.left = true;
        emojis.angle = 15;
        emojis.plus = 1;
        Obj("Prueba", ui).AddComponent<Prueba>().texto = Label("textoPrueba", ui);

        // BalaPistola leaves the roots as a template, so its BalaPController never wakes;
        // Instantiate copies it with speed 5 and seconds 2 already set. Unlike the Game scene's
        // player bullets, it is kinematic.
        var bala = Engine.Template(Obj("BalaPistola"));
        bala.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        var shot = bala.AddComponent<BalaPController>();
        shot.speed = 5;
        shot.seconds = 2;
        // With no parent, these coordinates are world ones: the gun sits at (-3, 2) and the coin
        // at (2, 4).
        var pistola = Obj("Pistola", null, -3, 2).AddComponent<PistolaController>();
        pistola.bala = bala;
        pistola.seconds = 1;
        var coin = Obj("Moneda", null, 2, 4);
        coin.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        coin.AddComponent<MoneyController>().speed = 1;
    }

    /// <summary>
    /// Builds a bullet template, with rocket choosing the speed: 6 for the Cohete and 10 for the
    /// others. Clone points the copy's pointerLight at the copy's own PointerLight child, because
    /// the field refers to an object inside the copied tree.
    /// </summary>
    static GameObject Bullet(string name, string tag, bool rocket)
    {
        var g = Engine.Template(Obj(name, tag: tag));
        // The body keeps its default type, unlike the kinematic enemy bullet built next.
        g.AddComponent<Rigidbody2D>();
        g.AddComponent<BoxCollider2D>().size = new Vector2(0.2f, 0.4f);
        var b = g.AddComponent<BulletController>();
        b.speed = rocket ? 6 : 10;
        b.seconds = 3;
        b.rocket = rocket;
        b.pointerLight = Obj("PointerLight", g);
        return g;
    }

    static void Game()
    {
        var ui = Obj("Canvas", null, 0, 100);
        var bullet = Bullet("Bala", "NormalBullet", false);
        var enemyBullet = Engine.Template(Obj("BalaEnemigo", tag: "BulletEnemy"));
        enemyBullet.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        var enemyBox = enemyBullet.AddComponent<BoxCollider2D>();
        enemyBox.isTrigger = true;
        enemyBox.size = new Vector2(0.2f, 0.4f);
        enemyBullet.AddComponent<FireEnemy>().speed = 3;
        // Explosion is an inactive scene object and is not passed to Template. Its Animator
        // schedules nothing at load. Once the object is set active, Walk times the clip, and 0.5 s
        // later Frame sends desactivar to each MonoBehaviour on it, here Boom.
        var explosion = Obj("Explosion", active: false);
        explosion.AddComponent<SpriteRenderer>();
        explosion.AddComponent<Boom>();
        var burst = explosion.AddComponent<Animator>();
        (burst.clipLength, burst.clipEndEvent) = (0.5f, "desactivar");

        // The main camera is tagged MainCamera and set back to z = -10. Its intro AudioSource
        // stays on it even though the array Sounds returns is dropped.
        var cam = Obj("Main Camera", tag: "MainCamera");
        cam.transform.position = new Vector3(0, 0, -10);
        cam.AddComponent<Camera>();
        cam.AddComponent<AudioListener>();
        cam.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        Sounds(cam, 3, "intro");
        cam.AddComponent<CameraController>();
        // Twirl starts disabled, so Each skips it; setting enabled later sends OnEnable through
        // Toggled.
        cam.AddComponent<Twirl>().enabled = false;
        // The camera and listener on BlurCamera start disabled, which leaves the main camera's
        // listener as the only enabled one.
        var blur = Obj("BlurCamera", tag: "BlurCamera");
        blur.AddComponent<Camera>().enabled = false;
        blur.AddComponent<AudioListener>().enabled = false;
        var shakeCamera = Obj("ShakeCamera");
        shakeCamera.transform.position = new Vector3(0, 0, -10);
        // This one shake component is handed to all sixteen bubble pieces below.
        var shaking = shakeCamera.AddComponent<shake>();
        Obj("CameraEffects").AddComponent<CameraEffects>();
        Obj("Background").AddComponent<SpriteRenderer>();
        var background2 = Obj("Background2");
        background2.AddComponent<SpriteRenderer>();
        background2.AddComponent<Background2Controller>();
        var bg1 = Obj("BG1");
        bg1.AddComponent<SpriteRenderer>();
        bg1.AddComponent<BG1>();
        var moving = Obj("FondoMovil");
        moving.AddComponent<SpriteRenderer>();
        moving.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        var movin = moving.AddComponent<BackgroundMovin>();
        movin.limitUp = 0.3f;
        movin.limitDown = -0.3f;
        movin.speedY = 0.2f;
        movin.up = true;

        // Face sits at (0, 3.5), tagged Obanel. Its five pieces are spaced 0.4 apart around it,
        // from -0.8 for PiezaCara1 to 0.8 for PiezaCara5.
        var face = Obj("Face", null, 0, 3.5f, "Obanel");
        face.AddComponent<CircleCollider2D>().radius = 1;
        face.AddComponent<FaceController>();
        for (int i = 0; i < 5; i++)
        {
            var piece = Obj("PiezaCara" + (i + 1), face, (i - 2) * 0.4f, 0);
            piece.AddComponent<SpriteRenderer>();
            piece.AddComponent<Rigidbody2D>();
            piece.AddComponent<FaceFalling>().secondsForReset = 2;
        }
        var wall = Obj("ParedArriba", null, 0, 6);
        wall.AddComponent<BoxCollider2D>().size = new Vector2(20, 1);
        wall.AddComponent<ParedArriba>();

        var messages = new[] { "¡Hola!", "¿Me escuchas?", "¡Ahí viene!", "¡Dispara!" };
        var textos = new TextController[4];
        for (int i = 0; i < 4; i++)
        {
            // Texto1 to Texto4 are tagged Texts and stacked one unit apart under the Canvas, at
            // world y 100 to 103; each has a Recuadro child with an Image.
            var t = Obj("Texto" + (i + 1), ui, 0, i, "Texts");
            t.AddComponent<Text>().text = messages[i];
            textos[i] = t.AddComponent<TextController>();
            Obj("Recuadro" + (i + 1), t).AddComponent<Image>();
        }
        for (int i = 0; i < 4; i++)
        {
            // Burbuja1 to Burbuja4 alternate sides, at x -2, 2, -2, 2, and step down from y 4 to
            // 1. Each gets exactly one of the four message flags, and only the second also gets
            // audioRep.
            var b = Obj("Burbuja" + (i + 1), null, i % 2 == 0 ? -2 : 2, 4 - i, "BurbleChat").AddComponent<BurbleController>();
            b.animacion = true;
            // audio[0] plays mensaje and audio[1] plays golpe. All five BurbleControllers share
            // the one textos array.
            b.audio = Sounds(b.gameObject, 1, "mensaje", "golpe");
            b.textos = textos;
            b.primerMsj = i == 0;
            b.segundoMsj = b.audioRep = i == 1;
            b.tercerMsj = i == 2;
            b.cuartoMsj = i == 3;
        }
        var conver1 = Obj("Conver1");
        conver1.AddComponent<Conver1>();
        var conver2 = Obj("Conver2");
        conver2.AddComponent<SpriteRenderer>();
        conver2.AddComponent<Animator>();
        conver2.AddComponent<Conver2>();

        // The wave bubble: 16 pieces that overlap a little, each hiding one enemy per wave.
        var bubble = Obj("BurbujaOleadas", tag: "BurbleChat");
        bubble.AddComponent<BoxCollider2D>().size = new Vector2(4, 4);
        var bubbleController = bubble.AddComponent<BurbleController>();
        bubbleController.audio = Sounds(bubble, 1, "mensaje", "golpe");
        bubbleController.textos = textos;
        for (int r = 0; r < 4; r++)
            for (int c = 0; c < 4; c++)
            {
                // Column and row centres are (index - 1.5) * 0.95, which gives -1.425, -0.475,
                // 0.475 and 1.425 around the bubble's centre.
                float x = (c - 1.5f) * 0.95f;
                var piece = Obj("Trozo" + r + c, bubble, x, (r - 1.5f) * 0.95f, "TrozosBurble");
                piece.AddComponent<Rigidbody2D>();
                piece.AddComponent<SpriteRenderer>();
                piece.AddComponent<BoxCollider2D>();
                var falls = piece.AddComponent<BurbleChatFalls>();
                falls.burbujaActual = true;
                falls.breakThisShit = true;
                // distanceBreak pushes the column's x 0.1 further out from the centre: -1.425
                // becomes -1.525, and 0.475 becomes 0.575.
                falls.distanceBreak = x + (x < 0 ? -0.1f : 0.1f);
                falls.secondsForReset = 2;
                falls.speedRotate = 5;
                falls.explosion = explosion;
                falls.shakeEffect = shaking;
                falls.secondsToAttackMinus = 0.5f;
                // Each piece holds eleven enemies, Enemigo0 to Enemigo10, all at the piece's own
                // position. Only Trozo01 (row 0, column 1) gets shooting enemies, and only Trozo21
                // gets animated ones.
                for (int n = 0; n < 11; n++)
                {
                    var enemy = Obj("Enemigo" + n, piece);
                    enemy.AddComponent<SpriteRenderer>();
                    var e = enemy.AddComponent<EnemyController>();
                    e.secondsToAttack = 5;
                    if (r == 0 && c == 1)
                    {
                        e.haveBullets = true;
                        e.bulletEnemy = enemyBullet;
                    }
                    if (r == 2 && c == 1)
                    {
                        e.haveAnimation = true;
                        enemy.AddComponent<Animator>();
                    }
                }
            }

        // Player starts at world (4, -6), tagged Player. The children added below are offsets from
        // there, so firePosition lands at (3.7, -5.2).
        var player = Obj("Player", null, 4, -6, "Player");
        player.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        player.AddComponent<BoxCollider2D>();
        Sounds(player, 0.2f, "disparo");
        var pc = player.AddComponent<PlayerController>();
        var lc = player.AddComponent<LevelsController>();
        player.AddComponent<MovingAcelerometro>().speed = 5;
        var music = player.AddComponent<MusicController>();
        // The twenty songs live on a separate root object, Musica, from cancion1 at index 0 to
        // cancion20 at index 19, each 120 s long.
        music.songs = Sounds(Obj("Musica"), 120, Enumerable.Range(1, 20).Select(i => "cancion" + i).ToArray());
        Obj("firePosition", player, -0.3f, 0.8f);
        Obj("firePosition2", player, 0.3f, 0.8f);
        Obj("firePosition3", player, 0, 0.8f);
        for (int i = 0; i < 2; i++)
        {
            var gun = Obj("Arma" + (i + 1), player, i == 0 ? -0.4f : 0.4f, 0.3f);
            // Both guns start with their SpriteRenderer disabled, so they are not drawn.
            gun.AddComponent<SpriteRenderer>().enabled = false;
            gun.AddComponent<GunController>();
        }
        pc.bullet = bullet;
        // Adds three more NormalBullet templates and a rocket tagged BigBullet; all four are built
        // through Bullet and so stay out of the scene.
        pc.bullet2 = new[] { Bullet("Bala2", "NormalBullet", false), Bullet("Bala3", "NormalBullet", false), Bullet("Bala4", "NormalBullet", false) };
        pc.bigBullet = Bullet("Cohete", "BigBullet", true);
        pc.explosion = explosion;
        // Corazon1 to Corazon5 sit under the Canvas, at indices 0 to 4.
        pc.Corazones = Enumerable.Range(1, 5).Select(i =>
        {
            var heart = Obj("Corazon" + i, ui);
            heart.AddComponent<Image>();
            return heart;
        }).ToArray();
        // The shield starts inactive under the player, so its RotateEscudo is not awoken until the
        // shield is shown; EscudoImg is the inactive counterpart in the UI.
        pc.escudo = Obj("Escudo", player, active: false);
        var spin = pc.escudo.AddComponent<RotateEscudo>();
        spin.velocity = 180;
        spin.pointerEscudo = Obj("PointerEscudo", pc.escudo);
        pc.escudoImg = Obj("EscudoImg", ui, active: false);
        pc.escudoImg.AddComponent<Image>();
        pc.limitUp = -3.2f;
        pc.limitDown = -3.8f;
        pc.speed = 3;
        pc.speedY = 0.5f;

        lc.left = true;
        lc.startAnimation = true;
        lc.activarSongPrincipal = true;
        // Five records, all zero at the start.
        lc.records = new int[5];
        lc.leftLimit = -0.2f;
        lc.upLimit = -3.55f;
        lc.speed = 2;
        // Holds the two conversation objects in order, Conver1 then Conver2.
        lc.conversaciones = new[] { conver1, conver2 };
        lc.nextButton = Obj("NextButton", ui);
        lc.nextButton.AddComponent<Image>();
        lc.nextButton.AddComponent<BoxCollider2D>();
        lc.menuReset = Obj("MenuReset", ui, active: false);
        lc.recordPuntos = Label("recordPuntos", lc.menuReset);
        lc.trialLeft = Obj("TrialLeft", player);
        lc.trialRight = Obj("TrialRight", player);
        var waves = Obj("ImagenOleadas", ui);
        lc.imagenOleadas = waves.AddComponent<Image>();
        lc.textoOleadas = Label("textoOleadas", waves);
        lc.puntos = Label("puntos", ui);
        lc.pointerLightPlayer = Obj("PointerLightPlayer", player);
        lc.directionalLight = Obj("DirectionalLight");
        lc.pauseLight = Obj("PauseLight", ui);
        lc.secondsToRotateCamera = 10;

        // PausaMenu and its Instrucciones start inactive, so PausaMenu does not run until it is
        // shown.
        Obj("PausaMenu", ui, active: false).AddComponent<PausaMenu>().instrucciones = Obj("Instrucciones", ui, active: false);
        // The Game scene's ad object builds its own inactive AlertaMensaje. It uses MenuReset as
        // its pause menu and shares the puntos label with LevelsController, so both components
        // hold the same objects.
        var ads = Obj("unityAds").AddComponent<unityAds>();
        ads.game = true;
        ads.player = pc;
        ads.menuPausa = lc.menuReset;
        ads.alertaMensaje = Obj("AlertaMensaje", ui, active: false);
        ads.imagenAlerta = ads.alertaMensaje.AddComponent<Image>();
        ads.textAlerta = Label("textAlerta", ads.alertaMensaje);
        ads.textPuntos = lc.puntos;
        Obj("PickUp").AddComponent<PickUpController>();
    }
}

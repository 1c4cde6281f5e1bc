/*
 * Drives the menu scene end to end: each test optionally seeds PlayerPrefs with Saved, loads the
 * menu with Menu, sends click and wait commands through Do, then reads back prefs, label texts,
 * object activity and the captured console log. The base class clears PlayerPrefs and the ad
 * plugin's shared video per test, so a test without Saved sees a first start. Calling Menu again
 * acts as a later start that rebuilds the screen from stored values.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a job of the menu (jobs 1 to 11).</summary>
public class MenuJobs : Play
{
    [Fact]
    public void SavedData_FirstStartStoresDefaults_LaterStartsLoadThem()
    {
        Menu();
        // The first start with empty prefs must write these defaults in this order: Puntos 100,
        // Misiles 1, Escudos 0, VibracionPantalla 1, VibracionCelular 0, MusicaJuego 1.
        var keys = new[] { "Puntos", "Misiles", "Escudos", "VibracionPantalla", "VibracionCelular", "MusicaJuego" };
        Assert.Equal(new[] { 100, 1, 0, 1, 0, 1 }, keys.Select(Pref));
        Assert.True(Get<Toggle>("VibracionPantalla").isOn);
        Assert.False(Get<Toggle>("VibracionCelular").isOn);

        // Values written after the first start must survive the next load. Mision[2] counts from
        // zero, so it shows Check3 while Check1 stays hidden.
        PlayerPrefs.SetInt("Puntos", 700);
        PlayerPrefs.SetInt("Mision[2]", 1);
        Menu();
        Assert.Contains("Existe 1", Log);
        Assert.Equal("Puntos: 700", Text("textPoints"));
        Assert.True(Obj("Check3").activeSelf);
        Assert.False(Obj("Check1").activeSelf);
    }

    [Fact]
    public void Labels_ShowPointsCountsAndPricesThatGrowWithWhatIsOwned()
    {
        // The prices fit 100 + 500 per missile owned and 100 + 250 per shield owned: 2 missiles
        // give 1100 and 1 shield gives 350.
        Saved(("Puntos", 500), ("Misiles", 2), ("Escudos", 1));
        Menu();
        Assert.Equal("Puntos: 500", Text("textPoints"));
        Assert.Equal("PRECIO: 1100", Text("PrecioMisil"));
        Assert.Equal("PRECIO: 350", Text("PrecioEscudo"));
        Assert.Equal("PRECIO: 1000", Text("PrecioModoNocturno"));
        Assert.Equal(("2", "1"), (Text("CantMisiles"), Text("CantEscudos")));
    }

    [Theory]
    [InlineData("Misiones")]
    [InlineData("Tienda")]
    [InlineData("Ajustes")]
    public void Panels_OpenAndCloseOverTheBlur(string panel)
    {
        Menu();
        Do("click Menu activar" + panel);
        Assert.True(Obj(panel).activeSelf && Obj("Quitar" + panel).activeSelf && Obj("BlurImagen").activeSelf);
        Do("click Menu desactivar" + panel);
        Assert.False(Obj(panel).activeSelf || Obj("Quitar" + panel).activeSelf || Obj("BlurImagen").activeSelf);
    }

    [Fact]
    public void Settings_SwitchAndAreKept()
    {
        Menu();
        // Each click flips one stored flag, taking 1,0,1 to 0,1,0. The reload must set the toggles
        // from those values, and a further click flips MusicaJuego back to 1.
        Do("click Menu vibracionPantalla", "click Menu vibracionCelular", "click Menu musicaJuego");
        Assert.Equal((0, 1, 0), (Pref("VibracionPantalla"), Pref("VibracionCelular"), Pref("MusicaJuego")));
        Menu();
        Assert.False(Get<Toggle>("VibracionPantalla").isOn);
        Assert.True(Get<Toggle>("VibracionCelular").isOn);
        Assert.False(Get<Toggle>("MusicaJuego").isOn);
        Do("click Menu musicaJuego");
        Assert.Equal(1, Pref("MusicaJuego"));
    }

    [Fact]
    public void BuyMissile_PaysAndKeepsTheCount_AndThePriceGrowsAsAStartPricesIt()
    {
        // At 1 missile the price is 600 (3000 → 2400), and the label moves to the next price: 1100
        // at 2 missiles, 1600 at 3. A fresh load shows the same price from the stored count.
        Saved(("Puntos", 3000), ("Misiles", 1));
        Menu();
        Do("click Menu ComprarCohetes");
        Assert.Equal((2400, 2), (Pref("Puntos"), Pref("Misiles")));
        Assert.Equal(("2", "Puntos: 2400"), (Text("CantMisiles"), Text("textPoints")));
        Assert.Equal("PRECIO: 1100", Text("PrecioMisil"));
        Do("click Menu ComprarCohetes");
        Assert.Equal((1300, 3), (Pref("Puntos"), Pref("Misiles")));
        Assert.Equal("PRECIO: 1600", Text("PrecioMisil"));
        Menu();
        Assert.Equal("PRECIO: 1600", Text("PrecioMisil"));
    }

    [Fact]
    public void BuyShield_PaysAndKeepsTheCount()
    {
        // With no shields the first costs 100 (1000 → 900) and the second 350 (900 → 550), which
        // leaves 600 shown for a third.
        Saved(("Puntos", 1000));
        Menu();
        Do("click Menu ComprarEscudo");
        Assert.Equal((900, 1), (Pref("Puntos"), Pref("Escudos")));
        Assert.Equal("1", Text("CantEscudos"));
        Assert.Equal("PRECIO: 350", Text("PrecioEscudo"));
        Do("click Menu ComprarEscudo");
        Assert.Equal((550, 2), (Pref("Puntos"), Pref("Escudos")));
        Assert.Equal("PRECIO: 600", Text("PrecioEscudo"));
        Menu();
        Assert.Equal("PRECIO: 600", Text("PrecioEscudo"));
    }

    [Fact]
    public void BuyNightMode_PaidOnceAndPaysMission9()
    {
        // The 1000 price would leave 500, yet points end at 5500, so mission 9's reward
        // (Mision[8], Check9) lands in the same click. A second click only alerts and charges
        // nothing.
        Saved(("Puntos", 1500));
        Menu();
        Do("click Menu ComprarModoNocturno");
        Assert.Equal((5500, 2, 1), (Pref("Puntos"), Pref("ModoNocturno"), Pref("Mision[8]")));
        Assert.Equal("Puntos: 5500", Text("textPoints"));
        Assert.True(Obj("Check9").activeSelf);
        Do("click Menu ComprarModoNocturno");
        Assert.Equal("ESTA COMPRA YA SE HA REALIZADO", Text("textAlerta"));
        Assert.Equal(5500, Pref("Puntos"));
    }

    [Fact]
    public void StartNormalGame_ManualModeZeroBannerGoneAndTheGameTwoSecondsLater()
    {
        Menu();
        // Manual mode, Modo 0 and the banner removal happen at once. The Game scene loads only
        // after about two seconds: still Menu at 1.9 s, Game at 2.1 s.
        Do("click Menu empezarJuego");
        Assert.True(Obj("Manual").activeSelf);
        Assert.Equal(0, Pref("Modo"));
        Assert.Contains("[banner] YOUR_BANNER_AD_UNIT_ID removed", Log);
        Do("wait 1.9");
        Assert.Equal("Menu", Scene);
        Do("wait 0.2");
        Assert.Equal("Game", Scene);
    }

    [Fact]
    public void VideoAd_PaysItsPoints_AndTheNotificationPaysTheRandomBonus()
    {
        Menu();
        // From the default 100 a video adds 250. The notification then adds whatever
        // PuntajesAleatorios holds, which is read first because its value varies.
        Do("click unityAds ShowAd");
        Assert.Equal(350, Pref("Puntos"));
        Assert.Equal(("GANASTE 250 PUNTOS", "Puntos: 350"), (Text("textAlerta"), Text("textPoints")));
        int bonus = Pref("PuntajesAleatorios");
        Do("click unityAds OnAction puntos");
        Assert.Equal(350 + bonus, Pref("Puntos"));
        Do("click unityAds ShowAd");
        Assert.Equal(600 + bonus, Pref("Puntos"));
    }

    [Fact]
    public void AdPlugin_BannerLoads_AndTheRewardedVideoLoadsInTheBackgroundThenReachesBothHandlers()
    {
        Menu();
        Assert.Contains("[banner] YOUR_BANNER_AD_UNIT_ID loaded", Log);
        Assert.Contains("No se pudo cargar la Ad", Log);
        Assert.Contains("Todavía no carga el videoAnuncio", Log);
        Assert.DoesNotContain("[rewarded video] played", Log);
        // After 1.5 s the background load is done: one play is logged, but the 10-point reward
        // line appears twice.
        Do("wait 1.5", "click Menu showAd");
        Assert.Single(Log.Split('\n'), l => l.StartsWith("[rewarded video] played"));
        Assert.Equal(2, Log.Split('\n').Count(l => l.StartsWith("Obteniste 10 puntos!")));
    }

    [Fact]
    public void MenuLife_ChatEmojisButtonsTestButtonShotsAndCoin()
    {
        Menu();
        Assert.Equal(("¿Qué esperas?", "1"), (Text("Chat0"), Text("Numero0")));
        var emojis = Obj("Emojis").transform;
        Do("wait 3.1");
        Assert.Equal(("¡Ven a jugar!", "2"), (Text("Chat0"), Text("Numero0")));
        Assert.Equal(new[] { "Pero intentalo", "Gana puntos", "Gasta tus puntos", "¿No te gustan las vibraciones?" },
            new[] { "Chat1", "Chat2", "Chat3", "Chat4" }.Select(Text));
        // Ten samples 0.1 s apart must give more than five distinct rotations, so the emojis keep
        // turning.
        Assert.True(Enumerable.Range(0, 10).Select(_ => { Do("wait 0.1"); return emojis.rotation.z; }).Distinct().Count() > 5);

        Do("click BotonJugar flow");
        Assert.Equal(50f / 255, Get<Image>("BotonJugar").color.a);
        Do("click BotonJugar noflow");
        Assert.Equal(0, Get<Image>("BotonJugar").color.a);
        Do("click Prueba TocandoBoton");
        Assert.Equal("TOQUE", Text("textoPrueba"));

        // The menu decor moves by itself: a pistol shot has passed x -3, and the coin, below y 4,
        // is gone within a second.
        Assert.True(Obj("BalaPistola(Clone)").transform.position.x > -3);
        Assert.True(Obj("Moneda").transform.position.y < 4);
        Do("wait 1");
        Assert.Null(Find("Moneda"));
    }
}

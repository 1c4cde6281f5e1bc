/*
 * Checks where purchases and in-game abilities refuse or change course: short funds, the shield
 * cap, the hard mode lock, an empty stock, shield absorption and the wave cycle. Some tests stay
 * in the menu. Others use Playing to reach a running game and then set player or piece fields
 * directly.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

/// <summary>The rules, branches and refusals that the jobs rest on.</summary>
public class Rules : Play
{
    [Fact]
    public void Purchase_ShortOfPoints_ChargesNothing_AndTheAlertShowsThenFades()
    {
        // The default 100 points cannot pay the 600 missile, so nothing is charged. The red alert
        // is still up at 1.5 s and gone by 2.5 s.
        Menu();
        Do("click Menu ComprarCohetes");
        Assert.True(Obj("AlertaMensaje").activeSelf);
        Assert.Equal("NO TIENES PUNTOS SUFICIENTES", Text("textAlerta"));
        Assert.True(Get<Image>("AlertaMensaje").color.r > 0 && Get<Image>("AlertaMensaje").color.g == 0);
        Assert.Equal((100, 1), (Pref("Puntos"), Pref("Misiles")));
        Do("wait 1.5");
        Assert.True(Obj("AlertaMensaje").activeSelf);
        Do("wait 1");
        Assert.False(Obj("AlertaMensaje").activeSelf);
    }

    [Fact]
    public void Shields_AreCappedAtThree()
    {
        // From 2 shields the third still costs 600 (5000 → 4400) and already shows the cap alert.
        // At 3 shields a further click charges nothing.
        Saved(("Puntos", 5000), ("Escudos", 2));
        Menu();
        Do("click Menu ComprarEscudo");
        Assert.Equal((3, 5000 - 600), (Pref("Escudos"), Pref("Puntos")));
        Assert.Equal("SOLO PUEDES TENER 3 ESCUDOS", Text("textAlerta"));
        Do("wait 3", "click Menu ComprarEscudo");
        Assert.Equal((3, 4400), (Pref("Escudos"), Pref("Puntos")));
        Assert.Equal("SOLO PUEDES TENER 3 ESCUDOS", Text("textAlerta"));
    }

    [Fact]
    public void HardMode_IsLockedUntilNightModeIsBought_ThenPlaysInTheDark()
    {
        Saved(("Puntos", 1000), ("Escudos", 1));
        Menu();
        Do("click Menu modoDificil", "wait 2.1");
        Assert.Equal("Menu", Scene);
        Assert.Equal("DEBES COMPRAR ESTE MODO EN LA TIENDA", Text("textAlerta"));

        // Buying night mode with exactly its 1000 unlocks hard mode: Modo 1, the Game scene, then
        // darkness with the player's light on.
        Do("click Menu ComprarModoNocturno", "click Menu modoDificil", "wait 2.1");
        Assert.Equal(("Game", 1), (Scene, Pref("Modo")));
        Do("click Player saltarEscena", "wait 4");
        Assert.True(LevelsController.oscuro && Obj("PointerLightPlayer").activeSelf && !Obj("DirectionalLight").activeSelf);
        // Holding a and s raises the shield and fires. In the dark, both the shield's pointer and
        // the bullet's own light are lit.
        Do("key a down", "key s down", "wait 0.04");
        Assert.True(Obj("PointerEscudo").activeSelf);
        Assert.True(Obj("Bala(Clone)").transform.Find("PointerLight").gameObject.activeSelf);
    }

    [Fact]
    public void WithoutMissilesOrShields_TheRocketAndTheShieldDoNothing()
    {
        Saved(("Misiles", 0), ("Escudos", 0));
        Playing();
        Do("click Player shootCenter", "key a down", "key s down", "wait 0.1");
        Assert.Null(Find("Cohete(Clone)"));
        Assert.False(Player.usarCohete);
        Assert.False(Obj("Escudo").activeSelf);
    }

    [Fact]
    public void TheShield_AbsorbsEnemyShots()
    {
        Saved(("Escudos", 1));
        Playing();
        int hearts = Player.posCorazones;
        // The hearts must not drop through 4.5 s of play, and the Explosion object ends at 0.3
        // scale.
        Do("key a down", "key s down", "wait 0.1", "key a up", "key s up", "wait 4.5");
        Assert.Equal(hearts, Player.posCorazones);
        Assert.Equal(0.3f, Obj("Explosion").transform.localScale.x);
    }

    [Fact]
    public void AfterWaveTen_TheWavesStartAgainInTheDark_AndFromWaveFourTheCameraTwirls()
    {
        Playing();
        // With contarTrozos set to 16, wave 4 gives the camera Twirl a positive angle while it
        // stays light. Wave 10 resets every piece to 0 and turns dark.
        foreach (var p in Pieces) p.NumeroOleada = 4;
        Levels.contarTrozos = 16;
        Do("wait 0.5");
        Assert.True(Get<Twirl>("Main Camera").angle > 0);
        Assert.False(LevelsController.oscuro);
        foreach (var p in Pieces) p.NumeroOleada = 10;
        Levels.contarTrozos = 16;
        Do("wait 0.5");
        Assert.All(Pieces, p => Assert.Equal(0, p.NumeroOleada));
        Assert.True(LevelsController.oscuro && Obj("PointerLightPlayer").activeSelf && !Obj("DirectionalLight").activeSelf);
    }
}

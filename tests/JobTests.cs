/*
 * Exercises the game's jobs through SampleScene, each fact starting from the scene that Joc loads
 * in its constructor. Most tests first call Quiet so that nothing spawns and the player does not
 * shoot, then change fields on gm, spawner or freshly spawned prefab copies. They advance
 * simulated time with Run in 0.02-second frames and assert on positions, counts, texts, panels and
 * Time values. Input axes and keys are set through Input before a Run, and a test that holds an
 * axis clears it when later frames must not move the player.
 */
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// One short test a job, through SampleScene.
public class JobTests : Joc
{
    [Fact]
    public void PlayerMovesWithTheAxesAndTheCameraFollows()
    {
        Quiet();
        Input.SetAxis("Horizontal", 1);
        Input.SetAxis("Vertical", -1);
        // One second is 50 frames; with both axes held, the player is expected to travel
        // velocitatJugador along +x and -y from the origin, so the speed is in units per second.
        Run(1);
        // The axes are cleared before the next Run so that the two seconds given to the camera do
        // not move the player any further.
        Input.SetAxis("Horizontal", 0);
        Input.SetAxis("Vertical", 0);
        float speed = gm.Jugador.velocitatJugador;
        Assert.Equal(speed, player.transform.position.x, 2);
        Assert.Equal(-speed, player.transform.position.y, 2);
        Run(2);
        Vector3 camera = GameObject.FindObjectOfType<CameraFollow>().transform.position;
        // Subtracting (0, 0, -10) removes the camera's depth of -10, so a distance of 0 means the
        // camera sits over the player's x and y.
        Assert.Equal(0, Distance(player.transform, camera - new Vector3(0, 0, -10)), 2);
    }

    [Fact]
    public void PlayerFiresABalaEveryTempsDeRecarrega()
    {
        Quiet();
        // Quiet's reload of 1000 is replaced here; 1.1 s is 55 frames and spans two 0.5-second
        // reloads, so exactly two balas are expected.
        gm.Jugador.tempsDeRecarrega = 0.5f;
        Run(1.1f);
        // Bullets are found through their Rigidbody2D and kept only if tagged Bala, which leaves
        // out any other body.
        GameObject[] balas = GameObject.FindObjectsOfType<Rigidbody2D>().Select(r => r.gameObject).Where(g => g.tag == "Bala").ToArray();
        Assert.Equal(2, balas.Length);
        Assert.All(balas, b => Assert.Equal(gm.Jugador.velocitatBala, b.GetComponent<Rigidbody2D>().velocity.x));
    }

    [Fact]
    public void SpawnerKeepsEachKindToItsCapAndInterval()
    {
        Quiet();
        spawner.Enemig1Top = 2;
        spawner.Enemig2Top = 1;
        spawner.maxFrecuenciaGeneracion2 = 100;
        spawner.tempsEnemig3 = 5;
        // Zero speed on all four prefabs keeps each spawned enemy where it appeared, which the
        // AtSpawnPoint check depends on.
        gm.enemig1.velocitatEnemic = gm.enemig2.velocitatEnemic = gm.enemig3.velocitatEnemic = gm.enemig4.velocitatEnemic = 0;
        // 4.9 s stays under tempsEnemig3 = 5, so no kind-3 enemy is expected yet, and kind 4 waits
        // for Enemig4Bool.
        Run(4.9f);
        Assert.Equal(new[] { 2, 1, 0, 0 }, new[] { Count<Enemig1>(), Count<Enemig2>(), Count<Enemig3>(), Count<Enemig4>() });
        Assert.All(GameObject.FindObjectsOfType<Enemig1>(), e => Assert.True(AtSpawnPoint(e)));

        Enemig1 dead = GameObject.FindObjectOfType<Enemig1>();
        dead.vida = 0;
        // The kill frees a place under the kind-1 cap; 2.2 more seconds bring the total to 7.1 s,
        // past the 5-second kind-3 timer, so one kind-3 enemy is expected alongside a refilled
        // kind 1.
        Run(2.2f);
        // A destroyed object is read as equal to null.
        Assert.True(dead == null);
        Assert.Equal(new[] { 2, 1, 1, 0 }, new[] { Count<Enemig1>(), Count<Enemig2>(), Count<Enemig3>(), Count<Enemig4>() });

        gm.Enemig4Bool = true;
        Run(0.5f);
        Assert.Equal(1, Count<Enemig4>());
    }

    [Fact]
    public void EnemiesChaseThePlayer()
    {
        Quiet();
        // Each kind is placed 6 units from the player, who starts at the origin, one on each side.
        Component[] enemies =
        {
            Spawn<Enemig1>(gm.enemig1, 6, 0), Spawn<Enemig2>(gm.enemig2, 0, 6),
            Spawn<Enemig3>(gm.enemig3, -6, 0), Spawn<Enemig4>(gm.enemig4, 0, -6),
        };
        float[] speeds = { gm.enemig1.velocitatEnemic, gm.enemig2.velocitatEnemic, gm.enemig3.velocitatEnemic, gm.enemig4.velocitatEnemic };
        Run(1);
        // After one second each enemy should be 6 - velocitatEnemic from the player, which holds
        // only if it moved straight toward the player at that speed per second.
        for (int i = 0; i < 4; i++) Assert.Equal(6 - speeds[i], Distance(enemies[i], player.transform.position), 2);
    }

    [Fact]
    public void BalaLowersVidaAndPassesThroughOnlyWithVidasBalaMes()
    {
        Quiet();
        // The target needs zero speed so that the bullet from x = 1 at 10 units per second reaches
        // it 2 units away within the 0.3 s.
        Enemig3 target = Spawn<Enemig3>(gm.enemig3, 3, 0);
        target.velocitatEnemic = 0;
        Shoot(1, 0);
        Run(0.3f);
        Assert.Equal(3 - gm.DañoBala, target.vida);
        // With the default vidasBalaMes the bullet is expected to be gone after its first hit.
        Assert.Equal(0, Tagged("Bala"));

        // With three bullet lives the next bala should kill the weakened target and fly on: 0.4 s
        // at 10 units per second from x = 1 puts it near x = 5, beyond 4.
        gm.vidasBalaMes = gm.vidasBala = 3;
        GameObject bala = Shoot(1, 0);
        Run(0.4f);
        Assert.True(target == null);
        Assert.True(bala != null && bala.transform.position.x > 4);
    }

    [Fact]
    public void KillsScoreCountAndDropPickups()
    {
        Quiet();
        // donarVida is set so that these kills also drop a Healt pickup.
        gm.donarVida = true;
        Spawn<Enemig1>(gm.enemig1, 5, 3).vida = 0;
        Spawn<Enemig2>(gm.enemig2, -5, 3).vida = 0;
        Spawn<Enemig3>(gm.enemig3, 5, -3).vida = 0;
        Spawn<Enemig4>(gm.enemig4, -5, -3).vida = 0;
        Run(0.02f);
        // The four kills together are expected to score 75.
        Assert.Equal("75", gm.puntuacioTXT.text);
        // Enemig4 kills are expected to count under Enemigs3Morts, so that counter reaches 2 while
        // there are no Enemigs4Morts.
        Assert.Equal(new[] { 1, 1, 2 }, new[] { gm.Enemigs1Morts, gm.Enemigs2Morts, gm.Enemigs3Morts });
        Assert.Equal(5, Count<Exp>());
        Assert.Equal(1, Count<Healt>());
        // Each death is expected to leave one object named Explosio, and all are gone once the
        // prefab's cadaver time has passed; the extra 0.04 s covers the frames rounded off by Run.
        Assert.Equal(4, GameObject.FindObjectsOfType<Transform>().Count(t => t.gameObject.name == "Explosio"));
        Run(gm.enemig1.cadaver + 0.04f);
        Assert.Equal(0, GameObject.FindObjectsOfType<Transform>().Count(t => t.gameObject.name == "Explosio"));
    }

    [Fact]
    public void Enemig2FiresAtThePlayerAndItsShotHurts()
    {
        Quiet();
        // The shooter stays 5 units straight above the player with zero speed and fires once a
        // second, so after 1.1 s exactly one enemy shot exists, moving down at velocidadBala.
        Enemig2 shooter = Spawn<Enemig2>(gm.enemig2, 0, 5);
        shooter.velocitatEnemic = 0;
        shooter.tempsEntreDisparo = 1;
        Run(1.1f);
        Rigidbody2D shot = GameObject.FindObjectsOfType<Rigidbody2D>().Single(r => r.gameObject.tag == "BalaEnemiga");
        Assert.Equal(-shooter.velocidadBala, shot.velocity.y, 3);
        // One more second lets that first shot reach the player and cost dañoBalaEnemiga out of
        // 1000, while a second shot has been fired in the meantime.
        Run(1);
        Assert.Equal(1000 - gm.Jugador.dañoBalaEnemiga, gm.vidaActual);
        Assert.True(shot == null);
        Assert.Equal(1, Tagged("BalaEnemiga"));
    }

    [Fact]
    public void TouchingEnemiesHurtsAndTheHealthBarFollows()
    {
        Quiet();
        // Both enemies touch the player from either side and stay put; 0.1 s is 5 frames, and 2
        // enemies over 5 frames make the 10 contacts of dañoContacte expected.
        Spawn<Enemig1>(gm.enemig1, 0.5f, 0).velocitatEnemic = 0;
        Spawn<Enemig3>(gm.enemig3, -0.5f, 0).velocitatEnemic = 0;
        Run(0.1f);
        Assert.Equal(1000 - 10 * gm.Jugador.dañoContacte, gm.vidaActual);
        // The health bar's fill is expected to equal vidaActual / vidaMaxima.
        Assert.Equal(gm.vidaActual / gm.vidaMaxima, gm.vidaIMG.fillAmount, 4);
    }

    [Fact]
    public void ExpFliesToThePlayerAndAdds50()
    {
        Quiet();
        // The pickup is copied from the Exp object that the kind-1 prefab refers to and placed 3
        // units from the player.
        Exp pickup = Spawn<Exp>(gm.enemig1.Exp.transform, 3, 0);
        Run(0.1f);
        // After 5 frames it should have moved toward the player but not yet reached it.
        Assert.InRange(pickup.transform.position.x, 2, 2.9f);
        Run(1);
        Assert.True(pickup == null);
        Assert.Equal(50, gm.Experiencia);
        // 50 experience against the starting cap of 100 fills half the bar.
        Assert.Equal(0.5f, gm.ExperienciaIMG.fillAmount);
    }

    [Fact]
    public void LevelUpOpensTheUpgradeMenuAndStopsTime()
    {
        Quiet();
        gm.Experiencia = 100;
        Run(0.02f);
        // Reaching 100 is expected to raise nivel to 2, reset Experiencia to 0 and grow the cap to
        // 150.
        Assert.Equal((2, 0f, 150f), (gm.nivel, gm.Experiencia, gm.experienciaMaxima));
        Assert.True(gm.upgradeMenu.activeSelf);
        // Time should stand still while the upgrade menu is open, and Escape must not open the
        // pause menu over it.
        float t = Time.time;
        Input.PressKey(KeyCode.Escape);
        Run(0.1f);
        Assert.Equal(t, Time.time);
        Assert.False(gm.menuPause.activeSelf);
    }

    [Fact]
    public void UpgradesApplyCloseTheMenuAndResumeTime()
    {
        Quiet();
        // Filling experience up to the current cap causes a level-up within one frame, and time
        // stops while the upgrade menu shows.
        void LevelUp()
        {
            gm.Experiencia = gm.experienciaMaxima;
            Run(0.02f);
            Assert.Equal(0, Time.timeScale);
        }
        void Closed()
        {
            Assert.False(gm.upgradeMenu.activeSelf);
            Assert.Equal(1, Time.timeScale);
        }
        LevelUp();
        float recarrega = gm.Jugador.tempsDeRecarrega;
        gm.Millora1();
        Closed();
        Assert.Equal(recarrega - 0.5f, gm.Jugador.tempsDeRecarrega);
        LevelUp();
        gm.Millora1();
        // The first Millora1 cuts the reload by 0.5 and the second by only 0.015 more, so a
        // repeated pick gives a smaller step.
        Assert.Equal(recarrega - 0.515f, gm.Jugador.tempsDeRecarrega, 3);

        LevelUp();
        float frecuencia = spawner.maxFrecuenciaGeneracion1, top = spawner.Enemig1Top;
        gm.Millora2();
        Closed();
        // Millora2 is expected to lower maxFrecuenciaGeneracion1 by 35, raise the kind-1 cap by 5,
        // and bring in the axe.
        Assert.Equal((frecuencia - 35, top + 5), (spawner.maxFrecuenciaGeneracion1, spawner.Enemig1Top));
        // The cap goes back to zero so the raised cap does not fill the scene with kind-1 enemies
        // while the test waits for the axe.
        spawner.Enemig1Top = 0;
        Run(2.9f);
        Assert.False(gm.AzadaObject.activeSelf);
        Run(0.2f);
        Assert.True(gm.AzadaObject.activeSelf);
        // The axe should still be hidden at 2.9 s, show between 2.9 s and 3.1 s, and come with 2
        // vidasAzad.
        Assert.Equal(2, gm.vidasAzad);

        LevelUp();
        gm.Millora3();
        Closed();
        Assert.Equal(2, gm.vidasBalaMes);
    }

    [Fact]
    public void AxeCirclesThePlayerHitsEnemiesAndComesBack()
    {
        Quiet();
        // Millora2 is called straight away, without a level-up, only to bring in the axe.
        gm.Millora2();
        spawner.Enemig1Top = 0;
        Run(3.1f);
        Vector3 above = gm.AzadaObject.transform.position;
        // The axe first shows alturaEncima above the player at the origin, checked to whole units.
        Assert.Equal(gm.Azada.alturaEncima, above.y, 0);
        Run(1);
        Vector3 turned = gm.AzadaObject.transform.position;
        Assert.Equal(gm.Azada.alturaEncima, Distance(player.transform, turned), 3);
        // A second later it is still alturaEncima from the player but has swung more than one unit
        // to the left.
        Assert.True(turned.x < above.x - 1);

        Enemig3 enemy = Spawn<Enemig3>(gm.enemig3, turned.x, turned.y);
        enemy.velocitatEnemic = 0;
        Run(0.04f);
        // An enemy placed on the axe's path is expected to take DañoHacha twice over these two
        // frames, after which the axe hides.
        Assert.Equal(3 - 2 * gm.DañoHacha, enemy.vida);
        Assert.False(gm.AzadaObject.activeSelf);
        Run(3.1f);
        Assert.True(gm.AzadaObject.activeSelf);
        // About 3 s later the axe returns, again above the player.
        Assert.Equal(gm.Azada.alturaEncima, gm.AzadaObject.transform.position.y, 0);
    }

    [Fact]
    public void Level2StepMakesKind1ComeFasterAndMoreOnce()
    {
        Quiet();
        float frecuencia = spawner.maxFrecuenciaGeneracion1, top = spawner.Enemig1Top;
        gm.Experiencia = 100;
        Run(0.02f);
        gm.Millora3();
        Run(0.5f);
        // Half a second of frames after Millora3 at level 2 should have lowered the kind-1
        // interval by 50 and raised the cap by 10 only once, and not once for every frame.
        Assert.Equal((frecuencia - 50, top + 10), (spawner.maxFrecuenciaGeneracion1, spawner.Enemig1Top));
    }

    [Fact]
    public void TwentiethKind1KillGrantsAHealtThatRestoresHealth()
    {
        Quiet();
        gm.Enemigs1Morts = 19;
        // With 19 kills this death is the 20th kind-1 kill, which is expected to set donarVida.
        Spawn<Enemig1>(gm.enemig1, 5, 3).vida = 0;
        Run(0.04f);
        Assert.True(gm.donarVida);
        gm.vidaActual = 500;
        // The 21st kill, 0.6 units from the player, drops the Healt, which is picked up and brings
        // vidaActual from 500 back to 1000.
        Spawn<Enemig1>(gm.enemig1, 0.6f, 0).vida = 0;
        Run(0.1f);
        Assert.Equal(1000, gm.vidaActual);
        Assert.Equal(0, Count<Healt>());

        // Two kills in one frame that step over the 40th still grant it
        gm.Enemigs1Morts = 39;
        Spawn<Enemig1>(gm.enemig1, 5, 3).vida = 0;
        Spawn<Enemig1>(gm.enemig1, -5, 3).vida = 0;
        Run(0.04f);
        Assert.True(gm.donarVida);
    }

    [Fact]
    public void MagicKillsEveryEnemyUntilDuracionMagia()
    {
        Quiet();
        // The cap is raised to 1000 so that the Exp from the magic kills cannot cause a level-up
        // and stop time.
        gm.experienciaMaxima = 1000;
        gm.vidasBalaMes = gm.vidasBala = 3;
        Spawn<Enemig1>(gm.enemig1, 5, 3);
        Spawn<Enemig2>(gm.enemig2, -11.7f, 0);
        Spawn<Enemig3>(gm.enemig3, 11.7f, 0);
        // The Magic object is taken from the kind-4 prefab, moved onto the player and activated so
        // that it is picked up.
        GameObject magic = gm.enemig4.Magic;
        magic.transform.position = player.transform.position;
        magic.SetActive(true);
        Run(0.1f);
        Assert.True(gm.mag);
        Assert.False(magic.activeSelf);
        Assert.Equal(0, Count<Enemig1>() + Count<Enemig2>() + Count<Enemig3>());
        // The three kills are expected to score 35.
        Assert.Equal("35", gm.puntuacioTXT.text);
        // Enemies on a border take no bullet or axe lives and destroy no border
        Assert.Equal((3, 2, 4), (gm.vidasBala, gm.vidasAzad, Tagged("Bordes")));
        Run(gm.duracionMagia);
        Assert.False(gm.mag);

        // Picked again, it lasts its whole time
        Spawn<Enemig4>(gm.enemig4, 0, -6.7f);
        magic.SetActive(true);
        // Half a second before duracionMagia runs out the effect must still be on, so the second
        // pick is timed from when it was picked.
        Run(gm.duracionMagia - 0.5f);
        Assert.True(gm.mag);
        Assert.Equal((0, 3, 2), (Count<Enemig4>(), gm.vidasBala, gm.vidasAzad));
    }

    [Fact]
    public void BordersRemoveBulletsAndSmallEnemiesAndSendOthersToASpawnPoint()
    {
        Quiet();
        // A bala at x = 11 moving right reaches the right border, and the kind-1 enemy at y = 6.7
        // sits on the top border.
        Shoot(11, 0);
        Enemig1 small = Spawn<Enemig1>(gm.enemig1, 2, 6.7f);
        Enemig3 other = Spawn<Enemig3>(gm.enemig3, -11.7f, 0);
        other.velocitatEnemic = 0;
        Run(0.2f);
        Assert.Equal(0, Tagged("Bala"));
        Assert.True(small == null);
        Assert.True(AtSpawnPoint(other));
        // Enemies removed by a border do not count as kills.
        Assert.Equal(0, gm.Enemigs1Morts);
    }

    [Fact]
    public void GameOverShowsTheScoreStopsThePlayerAndSavesTheRecord()
    {
        Quiet();
        gm.AumentarPuntuacion(40);
        // A vidaActual of 100 is expected to end the game within one frame.
        gm.vidaActual = 100;
        Run(0.02f);
        Assert.True(gm.panelGameOver.activeSelf);
        Assert.False(gm.panelKills.activeSelf);
        Assert.Equal(("40", "40"), (gm.puntuacioActualTXT.text, gm.puntuacioRecord.text));
        Input.SetAxis("Horizontal", 1);
        Input.PressKey(KeyCode.Escape);
        Run(0.1f);
        // After game over the held axis no longer moves the player, and Escape no longer opens the
        // pause menu.
        Assert.Equal(0, player.transform.position.x);
        Assert.False(gm.menuPause.activeSelf);
        // The record is written to this test's own PlayerPrefs file.
        Assert.Contains("record=40", File.ReadAllLines(prefs));

        // Reloading the scene shows that the record is read back from that file.
        Load();
        Run(0.02f);
        Assert.Equal("40", gm.puntuacioRecord.text);
    }

    [Fact]
    public void PauseAndMenuButtons()
    {
        Quiet();
        Input.PressKey(KeyCode.Escape);
        Run(0.02f);
        float t = Time.time;
        Run(0.1f);
        // Escape pauses the game, so Time.time stays the same over the next 0.1 s.
        Assert.Equal(t, Time.time);
        Assert.True(gm.menuPause.activeSelf);
        gm.MostrarScreen();
        Assert.Equal((true, false), (gm.panelScreen.activeSelf, gm.menuPauseSecundario.activeSelf));
        gm.SortirScreen();
        Assert.Equal((false, true), (gm.panelScreen.activeSelf, gm.menuPauseSecundario.activeSelf));
        Input.PressKey(KeyCode.Escape);
        Run(0.02f);
        // A second Escape closes the pause menu and sets timeScale back to 1.
        Assert.Equal((false, 1f), (gm.menuPause.activeSelf, Time.timeScale));

        gamemanager old = gm;
        Input.PressKey(KeyCode.Escape);
        Run(0.02f);
        // inici, called on the manager of the paused scene, reloads the scene; the old gamemanager
        // is destroyed, so gm is looked up again, and the new scene starts unpaused.
        old.inici();
        gm = GameObject.FindObjectOfType<gamemanager>();
        Assert.True(old == null);
        Assert.Equal((false, 1f), (gm.menuPause.activeSelf, Time.timeScale));
        gm.botosortir();
        Assert.True(Application.quitRequested);
        gm.menu_principal();
        // menu_principal loads inici_joc, a scene that holds no gamemanager.
        Assert.Equal("inici_joc", SceneManager.GetActiveScene().name);
        Assert.Null(GameObject.FindObjectOfType<gamemanager>());
    }

    [Fact]
    public void ScreenMenuShowsAndChangesTheResolution()
    {
        // The toggle is set from the fullscreen flag when the scene loads, so the scene is
        // reloaded after each SetResolution.
        Screen.SetResolution(1920, 1080, false);
        Load();
        Run(0.02f);
        Assert.False(gm.toggle.isOn);
        Screen.SetResolution(1920, 1080, true);
        Load();
        Run(0.02f);
        Assert.True(gm.toggle.isOn);

        TMP_Dropdown dropdown = gm.resolucionesDropDown;
        gm.RevisarResolucion();
        Assert.Equal(new[] { "1280 x 720", "1600 x 900", "1920 x 1080" }, dropdown.options);
        dropdown.value = 1;
        // Index 1 picks the second entry of the list, 1600 x 900.
        gm.CambiarResolucion(1);
        Assert.Equal((1600, 900), (Screen.currentResolution.width, Screen.currentResolution.height));
        Screen.SetResolution(1280, 720, true);
        Load();
        gm.RevisarResolucion();
        Assert.Equal(1, gm.resolucionesDropDown.value);
    }
}

// Loads SampleScene and runs it from typed commands, one a line, each frame lasting 0.02 s.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

SampleScene.Register();
SceneManager.LoadScene("SampleScene");
string line;
// The loop stops at end of input or once Application.Quit has set quitRequested, which is checked
// before the next line is read.
while (!Application.quitRequested && (line = Console.ReadLine()) != null)
{
    try
    {
        // Repeated spaces give no empty words; a blank line gives an empty array, which falls
        // through to the unknown-command error.
        Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
        Console.WriteLine(Status());
    }
    catch (Exception e)
    {
        // Buttons are called by reflection, which wraps their exceptions, so the inner message is
        // shown; a missing or malformed argument also lands here, and no status line follows.
        Console.WriteLine($"error: {line}: {(e as TargetInvocationException)?.InnerException.Message ?? e.Message}");
    }
}

static void Run(string[] words)
{
    switch (words.FirstOrDefault())
    {
        case "frames":
            // For example, "frames 50" runs 50 frames of 0.02 s, which is one second of game time
            // at a timeScale of 1.
            for (int i = int.Parse(words[1]); i > 0; i--) Host.Frame(0.02f);
            break;
        case "eix":
            float value = float.Parse(words[2]);
            // The && binds first, so this rejects any other axis name or a value beyond ±1; the
            // value is parsed before the name is checked.
            if (words[1] != "Horizontal" && words[1] != "Vertical" || Math.Abs(value) > 1) throw new ArgumentException("eix Horizontal|Vertical from -1 to 1");
            Input.SetAxis(words[1], value);
            break;
        case "tecla":
            Input.PressKey(Enum.Parse<KeyCode>(words[1]));
            break;
        case "boto":
            gamemanager gm = GameObject.FindObjectOfType<gamemanager>() ?? throw new InvalidOperationException("no game manager in this scene");
            MethodInfo button = typeof(gamemanager).GetMethod(words[1]) ?? throw new ArgumentException("no such button");
            // A third word is passed as one int argument; otherwise the method is called with no
            // arguments.
            button.Invoke(gm, words.Length > 2 ? new object[] { int.Parse(words[2]) } : null);
            break;
        default:
            throw new ArgumentException("unknown command; use frames, eix, tecla or boto");
    }
}

static string Status()
{
    string status = $"t={Time.time:0.00} escena={SceneManager.GetActiveScene().name}";
    gamemanager gm = GameObject.FindObjectOfType<gamemanager>();
    if (gm != null)
    {
        Vector3 p = gm.Jugador.transform.position;
        string[] panels = { "panelGameOver", "menuPause", "upgradeMenu", "panelScreen", "panelKills", "barraVida", "menuPauseSecundario" };
        var oberts = panels.Where(n => ((GameObject)typeof(gamemanager).GetField(n).GetValue(gm)).activeSelf);
        status += $" jugador={p.x:0.00},{p.y:0.00} vida={gm.vidaActual} exp={gm.Experiencia}/{gm.experienciaMaxima} nivel={gm.nivel}"
            + $" punts={gm.puntuacioTXT.text} record={gm.puntuacioRecord.text} morts={gm.Enemigs1Morts}/{gm.Enemigs2Morts}/{gm.Enemigs3Morts}"
            + $" enemics={Count<Enemig1>()}/{Count<Enemig2>()}/{Count<Enemig3>()}/{Count<Enemig4>()} oberts={string.Join(",", oberts)}"
            + $" destral={(gm.AzadaObject.activeSelf ? "si" : "no")} magia={(gm.mag ? "si" : "no")}";
    }
    return status + $" pantalla={Screen.currentResolution.width}x{Screen.currentResolution.height}";
}

// Prefabs are outside the scene, so only placed enemies are counted.
static int Count<T>() where T : MonoBehaviour => GameObject.FindObjectsOfType<T>().Length;

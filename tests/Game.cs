using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts in example/'s main menu with no saved prefs and no input held, and plays
/// through its commands as a player would.
/// </summary>
public abstract class Game
{
    protected const float Z = 10.61f;

    protected Game()
    {
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "space-shooter-tests", "PlayerPrefs.txt");
        PlayerPrefs.DeleteAll();
        CrossPlatformInputManager.SetAxis("Horizontal", 0);
        CrossPlatformInputManager.SetAxis("Vertical", 0);
        Program.Start();
    }

    protected static string Play(params string[] commands)
    {
        var output = new StringWriter();
        foreach (string command in commands) Program.Command(command, output);
        return output.ToString();
    }

    /// <summary>From the menu into the game: the wave 1 banner is up, and the wave starts 5 s on.</summary>
    protected static void StartGame() => Play("click MainMenu.PlayGame", "wait 0.1");

    /// <summary>Purple with an empty reserve: the ship stops firing.</summary>
    protected static void Silence()
    {
        OrbWeaponPurple.reserves = 0;
        Play("click Controls.WeaponPurpleLaserSelect", "wait 1.1");
    }

    protected static Controls Ship => Find<Controls>();

    protected static Vector3 ShipCollider => GameObject.Find("RocketCollider").transform.position;

    protected static T Find<T>() where T : Component =>
        Engine.Objects.SelectMany(go => go.GetComponents<T>()).FirstOrDefault();

    protected static GameObject[] Active(string name) =>
        Engine.Objects.Where(go => go.activeInHierarchy && go.name == name).ToArray();

    protected static string Text(string path) => GameObject.Find(path).GetComponent<Text>().text;

    /// <summary>The prefab of type T that a scene component holds, as the editor set it.</summary>
    protected static T Prefab<T>(Component holder)
    {
        for (System.Type type = holder.GetType(); ; type = type.BaseType)
        {
            FieldInfo field = type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                .FirstOrDefault(f => f.FieldType == typeof(T));
            if (field != null) return (T)field.GetValue(holder);
        }
    }

    protected static T Spawn<T>(T prefab, Vector3 position) where T : Object => Object.Instantiate(prefab, position, Quaternion.identity);

    protected static T SpawnEnemy<T>(float x, float y) where T : Component => Spawn(Prefab<T>(Find<EnemySpawn>()), new Vector3(x, y, Z));

    /// <summary>A pooled shot of the ship's, sent right from the given place.</summary>
    protected static void Shoot(string pooled, Vector3 at)
    {
        GameObject shot = Engine.Objects.First(go => go.name == pooled && !go.activeSelf);
        shot.transform.position = at;
        shot.transform.rotation = Quaternion.Euler(0, 90, 0);
        shot.SetActive(true);
    }
}

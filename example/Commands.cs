// The host's typed input: one command a line (wait, click, touch, move, release, key, option, screen, quit), as
// README.md lists them; a pointer or key event takes one frame. Tests drive the game through the same commands.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Commands
{
    private readonly TextWriter m_Output;

    public Commands(TextWriter _Output)
    {
        m_Output = _Output;
    }

    /// <summary>Runs one command line; false once the script asks to quit.</summary>
    public bool Execute(string _Line)
    {
        string[] words = _Line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#"))
            return true;
        m_Output.WriteLine("> " + _Line.Trim());
        switch (words[0])
        {
            case "wait": Host.Run(Number(words[1])); break;
            case "click": Click(words[1]); break;
            case "touch": Host.PointerDown(Number(words[1]), Number(words[2])); Host.Frame(); break;
            case "move": Host.PointerMove(Number(words[1]), Number(words[2])); Host.Frame(); break;
            case "release": Host.PointerUp(); Host.Frame(); break;
            case "key" when Enum.TryParse(words[1], out KeyCode key): Host.KeyPress(key); Host.Frame(); break;
            case "option": Option(words[1], words.Length > 2 ? words[2] : null); break;
            case "screen": m_Output.Write(Screen()); break;
            case "quit": return false;
            default: m_Output.WriteLine("unknown command: " + words[0]); break;
        }
        return true;
    }

    private static float Number(string _Word) => float.Parse(_Word, CultureInfo.InvariantCulture);

    /// <summary>Presses the Button on the active GameObject of that name, as a tap on it would.</summary>
    public void Click(string _Name)
    {
        Button button = Host.SceneObjects.Where(g => g.name == _Name && IsShown(g, true))
            .Select(g => g.GetComponent<Button>()).FirstOrDefault(b => b != null && b.interactable);
        if (button == null)
            m_Output.WriteLine("no active button " + _Name);
        else
            Host.Call(button.onClick.Invoke);
    }

    /// <summary>The debug panel's part: sets an SROptions property, a number kept inside its NumberRange, or calls its method.</summary>
    public void Option(string _Name, string _Value)
    {
        PropertyInfo property = typeof(SROptions).GetProperty(_Name);
        MethodInfo method = typeof(SROptions).GetMethod(_Name, Type.EmptyTypes);
        if (property != null)
            Host.Call(() => property.SetValue(SROptions.Current, InRange(property, Convert.ChangeType(_Value, property.PropertyType, CultureInfo.InvariantCulture))));
        else if (method != null)
            Host.Call(() => method.Invoke(SROptions.Current, null));
        else
            m_Output.WriteLine("unknown option " + _Name);
    }

    private static object InRange(PropertyInfo _Property, object _Value)
    {
        SROptions.NumberRangeAttribute range = _Property.GetCustomAttribute<SROptions.NumberRangeAttribute>();
        return range == null ? _Value : Convert.ChangeType(Math.Clamp(Convert.ToDouble(_Value), range.Min, range.Max), _Property.PropertyType);
    }

    /// <summary>What the screen shows: the phase, the visible views, every active text, the players and the ball.</summary>
    public static string Screen()
    {
        var screen = new StringBuilder();
        GameObject[] objects = Host.SceneObjects.Where(g => IsShown(g, false)).ToArray();
        screen.AppendLine($"phase: {SingletonMB<FSMManager>.Instance.currentPhase}");
        var views = objects.SelectMany(g => g.GetComponents<MonoBehaviour>()).Where(IsVisibleView).Select(v => v.GetType().Name);
        screen.AppendLine("views: " + string.Join(", ", views));
        foreach (GameObject gameObject in objects)
        {
            string text = gameObject.GetComponent<Text>()?.text ?? gameObject.GetComponent<TMP_Text>()?.text;
            if (!string.IsNullOrEmpty(text))
                screen.AppendLine($"  {gameObject.name}: {text.Replace("\n", " ")}");
        }
        PlayerManager playerManager = SingletonMB<PlayerManager>.Instance;
        foreach (Player player in playerManager.GetPlayers()?.Where(p => p != null) ?? Enumerable.Empty<Player>())
            screen.AppendLine($"  player {player.name} team {player.Team} {player.PlayerType} at {Flat(player.transform.position)} {player.State}");
        Ball ball = SingletonMB<Ball>.Instance;
        screen.AppendLine($"  ball at {Flat(ball.transform.position)} holder {(ball.Holder != null ? ball.Holder.name : "none")}");
        return screen.ToString();
    }

    private static string Flat(Vector3 _Position) => string.Format(CultureInfo.InvariantCulture, "({0:0}, {1:0})", _Position.x, _Position.z);

    /// <summary>
    /// Active and drawn: no CanvasGroup above it (a hidden view's among them) is transparent, nor, for a press,
    /// non-interactable.
    /// </summary>
    private static bool IsShown(GameObject _Object, bool _Pressed)
    {
        for (Transform transform = _Object.transform; transform != null; transform = transform.parent)
        {
            CanvasGroup group = transform.GetComponent<CanvasGroup>();
            if (group != null && (group.alpha <= 0f || _Pressed && !group.interactable))
                return false;
        }
        return _Object.activeInHierarchy;
    }

    private static bool IsVisibleView(MonoBehaviour _Behaviour)
    {
        for (Type type = _Behaviour.GetType(); type != null; type = type.BaseType)
        {
            if (type.IsGenericType && type.GetGenericTypeDefinition().Name == "View`1")
                return (bool)type.GetField("m_Visible", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_Behaviour);
        }
        return false;
    }
}

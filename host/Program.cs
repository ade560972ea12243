// エンジンの役をする短い例 (the host): シーンを登録して Main を読み込み、標準入力のコマンドでフレームと入力を進める
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

internal static class Program
{
    private static string sceneName;

    /// <summary>
    /// コマンド (1 行に 1 つ):
    ///   wait SECONDS                          フレームを進める (60 フレーム毎秒)
    ///   click Type.Method [args]              アクティブな Type の部品の public メソッドを呼ぶ (ボタンを押すのと同じ)
    ///   click Type[N].Method [args]           N 番目 (0 から) のアクティブな Type の部品
    ///   type Type.field TEXT                  部品のフィールドの InputField に TEXT を入れる (Dropdown なら TEXT 番の項目を選ぶ)
    ///   pause / resume                        アプリが裏に回る / 戻る
    ///   touch X Y / release                   ポインターを押す / 離す
    ///   show                                  アクティブな Text の文字 (空でないもの) を 1 行ずつ
    ///   quit                                  終える
    /// </summary>
    private static void Main()
    {
        SceneList.Register();
        SceneManager.LoadScene(SceneName.Main.ToString());
        Step(1);

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#"))
            {
                continue;
            }
            Console.WriteLine("> " + line.Trim());
            try
            {
                switch (words[0])
                {
                    case "wait":
                        Step((int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) * 60));
                        break;
                    case "click":
                        Click(words[1], words.Skip(2).ToArray());
                        Step(1);
                        break;
                    case "type":
                        Enter(words[1], string.Join(" ", words.Skip(2)));
                        Step(1);
                        break;
                    case "pause":
                    case "resume":
                        Engine.Pause(words[0] == "pause");
                        Step(1);
                        break;
                    case "touch":
                        Input.SetPointer(new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), 0f), true);
                        Step(1);
                        break;
                    case "release":
                        Input.SetPointer(Input.mousePosition, false);
                        Step(1);
                        break;
                    case "show":
                        foreach (Text text in Object.FindObjectsOfType<Text>())
                        {
                            if (!string.IsNullOrEmpty(text.text))
                            {
                                Console.WriteLine(text.text);
                            }
                        }
                        break;
                    case "quit":
                        Engine.Quit();
                        return;
                    default:
                        Console.WriteLine("unknown command: " + words[0]);
                        break;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + (e.InnerException ?? e).Message);
            }
            // ゲームが Application.Quit を呼んだら終わる
            if (Engine.HasQuit)
            {
                return;
            }
        }
        Engine.Quit();
    }

    /// <summary>
    /// frames フレーム進め、シーンが替わったら書き出す
    /// </summary>
    private static void Step(int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            Engine.Step();
            string now = SceneManager.GetActiveScene().name;
            if (now != sceneName)
            {
                sceneName = now;
                Console.WriteLine("[scene] " + now);
            }
        }
    }

    /// <summary>
    /// "Type.Method" か "Type[N].Method" の部品のメソッドを、引数を型に合わせて呼ぶ
    /// </summary>
    private static void Click(string target, string[] args)
    {
        Component component = Find(target, out Type type, out string name);
        MethodInfo method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public)
            .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
        if (method == null)
        {
            throw new ArgumentException("no public " + type.Name + "." + name + " with " + args.Length + " arguments");
        }
        object[] values = method.GetParameters().Select((p, i) => p.ParameterType.IsEnum
            ? Enum.Parse(p.ParameterType, args[i])
            : Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
        method.Invoke(component, values);
    }

    /// <summary>
    /// "Type.field" の部品のフィールドの InputField に文字を入れるか、Dropdown の項目を選ぶ (画面で打つのと同じ)
    /// </summary>
    private static void Enter(string target, string text)
    {
        Component component = Find(target, out _, out string name);
        object held = SceneList.Field(component, name).GetValue(component);
        if (held is Dropdown dropdown)
        {
            dropdown.value = int.Parse(text);
        }
        else
        {
            ((InputField)held).text = text;
        }
    }

    /// <summary>
    /// "Type.Member" か "Type[N].Member" の部品を探す
    /// </summary>
    private static Component Find(string target, out Type type, out string member)
    {
        Match match = Regex.Match(target, @"^(\w+)(?:\[(\d+)\])?\.(\w+)$");
        if (!match.Success)
        {
            throw new ArgumentException("expected Type.Member or Type[N].Member: " + target);
        }
        type = typeof(MainManager).Assembly.GetTypes().FirstOrDefault(t => t.Name == match.Groups[1].Value && typeof(Component).IsAssignableFrom(t));
        if (type == null)
        {
            throw new ArgumentException("no component type " + match.Groups[1].Value);
        }
        int index = match.Groups[2].Success ? int.Parse(match.Groups[2].Value) : 0;
        Object[] found = (Object[])typeof(Object).GetMethod("FindObjectsOfType").MakeGenericMethod(type).Invoke(null, null);
        if (index >= found.Length)
        {
            throw new ArgumentException("there are " + found.Length + " active " + type.Name);
        }
        member = match.Groups[3].Value;
        return (Component)found[index];
    }
}

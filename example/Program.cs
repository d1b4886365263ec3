using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The host that Unity would be: it loads scene 0, runs the frames and turns typed commands into
/// the clicks, keys and moves of a player. After each command it prints the loaded level, the time
/// scale and the active objects.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Application.LoadLevel(0);
        Engine.Frame();
        Show();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            try
            {
                Run(words);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
            Show();
        }
    }

    static void Show()
    {
        Console.WriteLine("level " + Application.loadedLevel + ", timeScale " + Time.timeScale + ": "
            + string.Join(", ", Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.name)));
    }

    /// <summary>
    /// wait S [Type.Method [args]], key Escape|Mouse0, move Name x y z, destroy Name, or a
    /// Type.Method [args] or Type.field [value] on the first active component of that type.
    /// </summary>
    static void Run(string[] words)
    {
        switch (words[0])
        {
            case "wait":
                Engine.Run(Number(words[1]), words.Length > 2 ? () => Call(words[2], words.Skip(3).ToArray()) : null);
                return;
            case "key":
                Engine.Press(Enum.Parse<KeyCode>(words[1]));
                break;
            case "move":
                Find(words[1]).transform.position = new Vector3(Number(words[2]), Number(words[3]), Number(words[4]));
                break;
            case "destroy":
                UnityEngine.Object.Destroy(Find(words[1]));
                break;
            default:
                Call(words[0], words.Skip(1).ToArray());
                break;
        }
        Engine.Frame();
    }

    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);

    static object To(string text, Type type) => type.IsEnum ? Enum.Parse(type, text) : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);

    /// <summary>
    /// Calls a public method as a button's OnClick does, its arguments in order, or sets or prints
    /// a public field or property. Static members need no object in the scene.
    /// </summary>
    static void Call(string target, string[] args)
    {
        string[] parts = target.Split('.');
        Type type = typeof(LevelControl).Assembly.GetTypes().Concat(typeof(GameObject).Assembly.GetTypes())
            .FirstOrDefault(t => t.Name == parts[0]) ?? throw new ArgumentException("no type " + parts[0]);
        MemberInfo member = type.GetMember(parts[1], BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static).FirstOrDefault()
            ?? throw new ArgumentException("no member " + target);
        bool isStatic = member is MethodInfo m ? m.IsStatic : member is FieldInfo f ? f.IsStatic : ((PropertyInfo)member).GetMethod.IsStatic;
        object obj = isStatic ? null : UnityEngine.Object.FindObjectOfType(type) ?? throw new ArgumentException("no active " + type.Name);
        switch (member)
        {
            case MethodInfo method:
                object[] values = method.GetParameters().Select((p, i) => i < args.Length ? To(args[i], p.ParameterType) : p.DefaultValue).ToArray();
                object result = method.Invoke(obj, BindingFlags.DoNotWrapExceptions, null, values, null);
                if (method.ReturnType != typeof(void)) Console.WriteLine(result);
                break;
            case FieldInfo field:
                if (args.Length == 0) Console.WriteLine(field.GetValue(obj)); else field.SetValue(obj, To(args[0], field.FieldType));
                break;
            case PropertyInfo property:
                if (args.Length == 0) Console.WriteLine(property.GetValue(obj)); else property.SetValue(obj, To(args[0], property.PropertyType));
                break;
        }
    }
}

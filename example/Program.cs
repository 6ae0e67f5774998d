using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The start: does the host's part. Loads scene 0 and runs frames until the menu is loaded, applies
/// the steps given on the command line (each followed by 1 s of frames), then prints the loaded
/// scene and every PlayerPrefs key.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        Scenes.Register();
        Start();
        foreach (string step in args)
        {
            Console.WriteLine("> " + step);
            var before = PlayerPrefs.All.ToDictionary(p => p.Key, p => p.Value);
            int errors = Engine.errors.Count;
            try { Step(step); }
            catch (Exception e) { Console.WriteLine("  error: " + (e.InnerException ?? e).Message); }
            foreach (var pair in PlayerPrefs.All)
                if (!before.TryGetValue(pair.Key, out string old) || old != pair.Value) Console.WriteLine("  " + pair.Key + "=" + pair.Value);
            foreach (Exception e in Engine.errors.Skip(errors)) Console.WriteLine("  error: " + e.Message);
        }
        Console.WriteLine("Scene: " + Application.loadedLevelName);
        foreach (var pair in PlayerPrefs.All) Console.WriteLine(pair.Key + "=" + pair.Value);
        return 0;
    }

    public static void Start()
    {
        Application.LoadLevel(0);
        for (int i = 0; i < 1000 && Application.loadedLevel != 1; i++) Engine.Frame();
    }

    /// <summary>Applies one step, then runs 1 s of frames.</summary>
    public static void Step(string step)
    {
        int colon = step.IndexOf(':');
        string kind = colon < 0 ? "" : step.Substring(0, colon), rest = step.Substring(colon + 1);
        float[] numbers = kind == "wait" || kind == "click" || kind == "drag"
            ? Numbers(rest) : null;
        switch (kind)
        {
            case "wait": Engine.Run(numbers[0]); break;
            case "open":
            case "close":
                List<GameObject> found = Engine.FindAll(rest);
                if (found.Count == 0) Console.WriteLine("  no object named " + rest);
                else found[0].SetActive(kind == "open");
                break;
            case "click":
                Press(numbers[0], numbers[1], numbers[0], numbers[1]);
                break;
            case "drag":
                Press(numbers[0], numbers[1], numbers[2], numbers[3]);
                break;
            case "print": Print(rest); break;
            default:
                int eq = step.IndexOf('=');
                if (eq > 0) Assign(step.Substring(0, eq), step.Substring(eq + 1));
                else Call(colon < 0 ? step : step.Substring(0, colon), colon < 0 ? new string[0] : rest.Split(','));
                break;
        }
        Engine.Run(1);
    }

    static void Press(float x0, float y0, float x1, float y1)
    {
        for (int i = 0; i <= 10; i++)
        {
            Input.SetMouse(new Vector3(x0 + (x1 - x0) * i / 10, y0 + (y1 - y0) * i / 10, 0), true);
            Engine.Frame();
            if (x0 == x1 && y0 == y1) break;
        }
        Input.SetMouse(new Vector3(x1, y1, 0), false);
    }

    /// <summary>Finds the named object, or its component, that has the member; active objects first.</summary>
    static (object target, MemberInfo member) Resolve(string path)
    {
        int dot = path.IndexOf('.');
        string objectName = dot < 0 ? path : path.Substring(0, dot), memberName = path.Substring(dot + 1);
        List<GameObject> found = Engine.FindAll(objectName);
        if (found.Count == 0) { Console.WriteLine("  no object named " + objectName); return (null, null); }
        foreach (GameObject go in found)
            foreach (object target in go.components.Prepend<object>(go.transform).Prepend(go))
            {
                MemberInfo member = target.GetType().GetMember(memberName, BindingFlags.Public | BindingFlags.Instance).FirstOrDefault();
                if (member != null) return (target, member);
            }
        Console.WriteLine("  " + objectName + " has no member " + memberName);
        return (null, null);
    }

    static void Call(string path, string[] args)
    {
        var (target, member) = Resolve(path);
        if (member is FieldInfo field && field.GetValue(target) is Delegate callback) callback.DynamicInvoke();
        else if (member is MethodInfo)
        {
            MethodInfo method = target.GetType().GetMethods().FirstOrDefault(m => m.Name == member.Name && m.GetParameters().Length == args.Length);
            if (method == null) { Console.WriteLine("  " + path + " takes other arguments"); return; }
            ParameterInfo[] parameters = method.GetParameters();
            method.Invoke(target, parameters.Select((p, i) => Parse(args[i], p.ParameterType)).ToArray());
        }
        else if (member != null) Console.WriteLine("  " + path + " is not a method");
    }

    static void Assign(string path, string value)
    {
        var (target, member) = Resolve(path);
        if (member is FieldInfo field) field.SetValue(target, Parse(value, field.FieldType));
        else if (member is PropertyInfo property) property.SetValue(target, Parse(value, property.PropertyType));
    }

    static void Print(string path)
    {
        var (target, member) = Resolve(path);
        object value = member is FieldInfo field ? field.GetValue(target) : member is PropertyInfo property ? property.GetValue(target) : null;
        if (member != null) Console.WriteLine("  " + path + " = " + value);
    }

    static float[] Numbers(string text) => text.Split(',').Select(n => float.Parse(n, CultureInfo.InvariantCulture)).ToArray();

    /// <summary>A text as the parameter's type; a name stands for that object or its component.</summary>
    static object Parse(string text, Type type)
    {
        if (type == typeof(Vector3))
        {
            float[] v = Numbers(text);
            return new Vector3(v[0], v[1], v[2]);
        }
        if (type == typeof(GameObject)) return Engine.FindAll(text).FirstOrDefault();
        if (typeof(Component).IsAssignableFrom(type)) return Engine.FindAll(text).Select(go => go.GetComponent(type)).FirstOrDefault(c => c != null);
        return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }
}

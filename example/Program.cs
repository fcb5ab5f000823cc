using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The start: does the Unity editor's and the engine's part. Arguments, in order: name=value sets a
/// public field of AdIdsManager or CraRotation as the inspector would; frame runs one frame; any
/// other word calls that public method of AdsManagerCustom.instance as a button would.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        AdsManagerCustom manager = new GameObject().AddComponent<AdsManagerCustom>();
        CraRotation rotation = new GameObject().AddComponent<CraRotation>();
        object[] inspected = { manager.GetComponent<AdIdsManager>(), rotation };

        foreach (string arg in args)
        {
            int equals = arg.IndexOf('=');
            if (equals > 0)
                Set(inspected, arg.Substring(0, equals), arg.Substring(equals + 1));
            else if (arg == "frame")
                GameObject.Frame();
            else
                Call(arg);
        }
        Vector3 angles = rotation.transform.eulerAngles;
        Console.WriteLine(FormattableString.Invariant($"rotation: ({angles.x}, {angles.y}, {angles.z})"));
    }

    static void Set(object[] inspected, string name, string value)
    {
        foreach (object script in inspected)
        {
            FieldInfo field = script.GetType().GetField(name);
            if (field != null)
            {
                Type type = field.FieldType;
                field.SetValue(script, type.IsEnum ? Enum.Parse(type, value) : Convert.ChangeType(value, type, CultureInfo.InvariantCulture));
                return;
            }
        }
        throw new ArgumentException("no field " + name);
    }

    static void Call(string name)
    {
        MethodInfo method = typeof(AdsManagerCustom).GetMethod(name);
        if (method == null)
            throw new ArgumentException("no method " + name);
        Action reward = () => Console.WriteLine("reward given");
        object result = method.Invoke(AdsManagerCustom.instance, method.GetParameters().Length == 0 ? null : new object[] { reward });
        if (method.ReturnType == typeof(bool))
            Console.WriteLine(name + ": " + result);
    }
}

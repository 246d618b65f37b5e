// The start: plays the engine's part. Loads the first scene, then reads commands from standard
// input, one a line: frames, the UI's and animation events' calls, the inspector's values, input,
// trigger entries and scene loads (see README).
using System.Collections;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Commands run until standard input ends; a failing command prints one error line and the loop
    /// goes on to the next one.
    /// </summary>
    public static void Main(string[] args)
    {
        // Registration comes first, since it maps each scene name, such as the default Cover, to
        // the code that builds that scene.
        Scenes.Register();
        Application.LoadLevel(args.Length > 0 ? args[0] : "Cover");
        for (string line; (line = Console.ReadLine()) != null;)
        {
            // Echoing only when input is piped keeps a transcript readable, with each output after
            // the command that made it.
            if (Console.IsInputRedirected) Console.WriteLine("> " + line);
            try
            {
                var result = Shell.Run(line);
                if (result != null) Console.WriteLine(result);
            }
            catch (Exception e)
            {
                // Reflective calls wrap what the invoked game code throws in
                // TargetInvocationException; one level is unwrapped so the game's own message is
                // shown.
                Console.WriteLine("error: " + (e is TargetInvocationException t ? t.InnerException : e).Message);
            }
        }
    }
}

public static class Shell
{
    /// <summary>
    /// NonPublic reaches private fields and methods as the inspector and engine messages would, and
    /// FlattenHierarchy adds inherited static members.
    /// </summary>
    const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    // Runs one command; gives what get and show print, else null.
    public static string Run(string line)
    {
        // Runs of spaces collapse, so no single argument to call can hold a space; set, axis and
        // button join their words back with one space.
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith('#')) return null;
        switch (w[0])
        {
            case "wait":
                // Time advances in fixed 1/30 s steps: wait 0.5 gives 15 steps, wait 1.2 gives 36,
                // and wait 0.01 rounds to 0 steps and does nothing.
                for (int i = (int)Math.Round(float.Parse(w[1], Inv) * 30); i > 0; i--) Host.Step(1 / 30f);
                return null;
            case "call":
            {
                var (go, name) = Split(w[1]);
                // The object is tried first, then its components in order; the first method whose
                // name and parameter count match wins, and each word after the member is one
                // argument.
                var (target, method) = Members(go).SelectMany(o => o.GetType().GetMethods(Flags)
                        .Where(m => m.Name == name && m.GetParameters().Length == w.Length - 2).Select(m => (o, m)))
                    .FirstOrDefault();
                if (method == null) throw new ArgumentException("no method " + w[1]);
                // The object goes along as context so that a clip name unknown to every Animation
                // can be added to this object's Animation.
                method.Invoke(target, method.GetParameters().Select((p, i) => Convert(w[i + 2], p.ParameterType, go)).ToArray());
                return null;
            }
            case "set":
            {
                var (go, name) = Split(w[1]);
                var target = Members(go).FirstOrDefault(o => Member(o, name) != null) ?? throw new ArgumentException("no member " + w[1]);
                var m = Member(target, name);
                // Everything after the member is the value, so set Cover.name My Cover stores the
                // text My Cover.
                var value = Convert(string.Join(' ', w.Skip(2)), m is FieldInfo f ? f.FieldType : ((PropertyInfo)m).PropertyType, go);
                if (m is FieldInfo field) field.SetValue(target, value); else ((PropertyInfo)m).SetValue(target, value);
                return null;
            }
            case "get":
            {
                var path = w[1].Split('.');
                // The second segment picks the first of the object and its components that has
                // that member; for get UI.gameTimeText.text the loop then reads gameTimeText from
                // it and text from that. A path without a dot fails here.
                object value = Members(Find(path[0])).FirstOrDefault(o => Member(o, path[1]) != null) ?? throw new ArgumentException("no member " + w[1]);
                foreach (var name in path.Skip(1)) value = Value(value, name);
                return Format(value);
            }
            case "new":
                new GameObject(w[1]).transform.SetParent(w.Length > 2 ? Find(w[2]).transform : null);
                return null;
            case "add":
                // Types are looked up by simple name in the game's assembly and the engine's; an
                // unknown name or a non-component makes First throw.
                Find(w[1]).AddComponent(new[] { typeof(CarParkGameRule), typeof(GameObject) }.SelectMany(t => t.Assembly.GetTypes())
                    .First(t => t.Name == w[2] && typeof(Component).IsAssignableFrom(t)));
                return null;
            case "axis":
            case "button":
                // All words between the command and the last one form the name, so axis Mouse X
                // 0.5 sets the entry Mouse X to 0.5; buttons take a number too.
                Input.values[string.Join(' ', w[1..^1])] = float.Parse(w[^1], Inv);
                return null;
            case "enter":
                Find(w[1]).SendMessage("OnTriggerEnter", Find(w[2]).GetComponent<Collider>());
                return null;
            case "scene":
                Application.LoadLevel(w[1]);
                return null;
            case "show":
                return string.Join("\n", UnityEngine.Object.FindObjectsOfType<Text>().Select(t => t.name + ": " + t.text));
        }
        throw new ArgumentException("unknown command " + w[0]);
    }

    // Inactive objects too.
    static GameObject Find(string name) =>
        Resources.FindObjectsOfTypeAll<GameObject>().FirstOrDefault(g => g.name == name) ?? throw new ArgumentException("no object " + name);

    static (GameObject, string) Split(string objectMember)
    {
        int dot = objectMember.IndexOf('.');
        // Splits at the first dot, so object names cannot contain dots; with no dot the range
        // [..-1] throws.
        return (Find(objectMember[..dot]), objectMember[(dot + 1)..]);
    }

    // The object itself, then its components.
    static IEnumerable<object> Members(GameObject go) => new object[] { go }.Concat(go.GetComponents<Component>());

    /// <summary>
    /// Methods and indexers such as Item are skipped, so set and get see only plain fields and
    /// properties.
    /// </summary>
    static MemberInfo Member(object o, string name) =>
        o.GetType().GetMember(name, Flags).FirstOrDefault(m => m is FieldInfo || m is PropertyInfo && ((PropertyInfo)m).GetIndexParameters().Length == 0);

    static object Value(object o, string name)
    {
        var m = Member(o, name) ?? throw new ArgumentException("no member " + name);
        return m is FieldInfo f ? f.GetValue(o) : ((PropertyInfo)m).GetValue(o);
    }

    /// <summary>
    /// String is matched before IEnumerable because a string is also a sequence of chars; floats
    /// keep up to three decimals (1.23456 gives 1.235, 2 gives 2), and lists join their formatted
    /// items with commas.
    /// </summary>
    static string Format(object value) => value switch
    {
        null => "null",
        string s => s,
        float f => f.ToString("0.###", Inv),
        IEnumerable list => string.Join(",", list.Cast<object>().Select(Format)),
        _ => value.ToString(),
    };

    // A VALUE of the type asked for: a number, true/false, a word, x,y,z, an object's name, or a
    // comma list of those.
    static object Convert(string s, Type type, GameObject context)
    {
        if (type == typeof(string)) return s;
        if (type.IsEnum) return Enum.Parse(type, s);
        if (type == typeof(Vector3))
        {
            // Needs at least three comma parts, such as 0,1.5,-1; a list of Vector3 cannot be
            // written, because its commas are taken as list separators first.
            var v = s.Split(',').Select(p => float.Parse(p, Inv)).ToArray();
            return new Vector3(v[0], v[1], v[2]);
        }
        if (type == typeof(GameObject)) return Find(s);
        if (type == typeof(AnimationClip))
        {
            // Reuses a clip of that name on any Animation, active or not; otherwise it adds a new
            // clip under the name to the context's Animation, and if there is none it returns a
            // loose clip with that name.
            var clip = Resources.FindObjectsOfTypeAll<Animation>().SelectMany(a => a.clips).FirstOrDefault(c => c.name == s);
            if (clip == null) context.GetComponent<Animation>()?.AddClip(clip = new AnimationClip(), s);
            return clip ?? new AnimationClip { name = s };
        }
        if (typeof(Component).IsAssignableFrom(type)) return Find(s).GetComponents<Component>().First(type.IsInstanceOfType);
        // Arrays and any generic type are read as comma lists, the element type being the first
        // type argument; an empty value gives an empty list.
        var element = type.IsArray ? type.GetElementType() : type.IsGenericType ? type.GetGenericArguments()[0] : null;
        if (element != null)
        {
            var items = s.Length == 0 ? new string[0] : s.Split(',');
            var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
            foreach (var item in items) list.Add(Convert(item, element, context));
            if (!type.IsArray) return list;
            var array = Array.CreateInstance(element, list.Count);
            list.CopyTo(array, 0);
            return array;
        }
        // Numbers and true or false go through ChangeType with the invariant culture, so 1.5
        // always uses a dot.
        return System.Convert.ChangeType(s, type, Inv);
    }
}

// The example's input and screen: what the engine does with the player's taps and drags, and
// what it would show. Not the game's code.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Turns a list of words into player actions and screen dumps. Run feeds the words through a queue:
/// each action word pulls its fixed arguments with Take, while send and show also take trailing
/// words up to the next action word. Object paths are resolved by Find, starting from Host.roots.
/// The send action reaches script methods by reflection through Send and Convert, and the show
/// action prints the active tree through Show and Describe. After every action Host.Frame runs
/// once, and bad input surfaces as an ArgumentException.
/// </summary>
public static class Player
{
    /// <summary>
    /// Besides naming the actions, this list marks where the optional words of send and show end,
    /// so an argument spelled like an action word ends the argument list.
    /// </summary>
    static readonly string[] actions = { "click", "drag", "hold", "type", "send", "wait", "scene", "show" };

    /// <summary>
    /// Finds an object by path from a root object, shown or not; a segment #N names child N.
    /// </summary>
    public static GameObject Find(string path)
    {
        // For example, "Canvas/PopUps/#0" looks up the root named Canvas, then its child PopUps,
        // then that child's first child.
        string[] parts = path.Split('/');
        // Only root objects are searched for the first segment; if several roots share that name,
        // the first one in Host.roots is used.
        Transform found = Host.roots.Where(r => r.name == parts[0]).Select(r => r.transform).FirstOrDefault();
        foreach (string part in parts.Skip(1))
        {
            if (found == null)
            {
                // Once a segment misses, the later segments are skipped and the throw below
                // reports the whole path.
                break;
            }
            int index;
            // A segment is an index only when it is # followed by an integer, so "#x" is looked up
            // by that literal name. An index past the last child gives null rather than an
            // exception: "#2" on a node with two children fails like an unknown name.
            found = part.StartsWith("#") && int.TryParse(part.Substring(1), out index) ? (index < found.childCount ? found.GetChild(index) : null) : found.Find(part);
        }
        if (found == null)
        {
            throw new ArgumentException("no object at " + path);
        }
        return found.gameObject;
    }

    /// <summary>Runs the actions in turn; each is followed by one frame.</summary>
    public static void Run(params string[] words)
    {
        var queue = new Queue<string>(words);
        while (queue.Count > 0)
        {
            string action = queue.Dequeue();
            switch (action)
            {
                case "click":
                    Host.Click(Find(Take(queue, action)));
                    break;
                case "drag":
                    Host.Drag(Find(Take(queue, action)), new Vector2(120, 80));
                    break;
                case "hold":
                    // For example, "hold Canvas/ButtonAD 1.5" presses the object, runs 1.5
                    // seconds, then releases the same object.
                    GameObject held = Find(Take(queue, action));
                    Host.PointerDown(held);
                    Host.Run(Seconds(Take(queue, action)));
                    Host.PointerUp(held);
                    break;
                case "type":
                    Text text = Find(Take(queue, action)).GetComponent<Text>();
                    // Only a Text registered in Scenes.inputFields is accepted, such as
                    // InputField/Text in the name popup.
                    if (text == null || !Scenes.inputFields.ContainsKey(text))
                    {
                        throw new ArgumentException("no input field there");
                    }
                    text.text = Take(queue, action);
                    // Invoking the registered event after the text is set is what reaches the
                    // field's value-changed listener.
                    Scenes.inputFields[text].Invoke();
                    break;
                case "send":
                    GameObject target = Find(Take(queue, action));
                    string method = Take(queue, action);
                    var args = new List<string>();
                    // Every word up to the next action word, or up to the end, is an argument:
                    // "send Girl Wave 2 Canvas wait 1" passes 2 and Canvas to Wave, then waits.
                    while (queue.Count > 0 && !actions.Contains(queue.Peek()))
                    {
                        args.Add(queue.Dequeue());
                    }
                    Send(target, method, args);
                    break;
                case "wait":
                    Host.Run(Seconds(Take(queue, action)));
                    break;
                case "scene":
                    string scene = Take(queue, action);
                    if (!Scenes.names.Contains(scene))
                    {
                        throw new ArgumentException("no scene " + scene + "; the scenes are " + string.Join(", ", Scenes.names));
                    }
                    SceneManager.LoadScene(scene);
                    break;
                case "show":
                    // The path is optional; without one, the scene name is printed and every root
                    // is shown.
                    string path = queue.Count > 0 && !actions.Contains(queue.Peek()) ? queue.Dequeue() : null;
                    if (path == null)
                    {
                        Console.WriteLine("scene " + Host.activeScene);
                    }
                    // A path may name a hidden object, but Show prints nothing for it because it
                    // checks activeSelf first.
                    foreach (GameObject root in path == null ? Host.roots : new[] { Find(path) })
                    {
                        Show(root.transform, 0);
                    }
                    break;
                default:
                    throw new ArgumentException("no action " + action + "; the actions are " + string.Join(", ", actions));
            }
            Host.Frame();
        }
    }

    static string Take(Queue<string> queue, string action)
    {
        // This names the action that ran out of words, for example a trailing "wait" with no
        // number after it.
        if (queue.Count == 0)
        {
            throw new ArgumentException(action + " is missing a word");
        }
        return queue.Dequeue();
    }

    static float Seconds(string word)
    {
        float seconds;
        // The number is parsed with the invariant culture, so "0.5" works on every machine and
        // "0,5" is refused.
        if (!float.TryParse(word, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds))
        {
            throw new ArgumentException(word + " is not a number of seconds");
        }
        return seconds;
    }

    /// <summary>
    /// Calls a method by name, as the engine does for an animation event or a message; each word
    /// is converted to the parameter's type (an object parameter takes a path).
    /// </summary>
    static void Send(GameObject target, string methodName, List<string> words)
    {
        // Components are tried in the order GetComponents returns them, and the first behaviour
        // with a matching method handles the call.
        foreach (MonoBehaviour behaviour in target.GetComponents<MonoBehaviour>())
        {
            // A method matches on its name and on having at least as many parameters as there are
            // words. Fewer words are allowed: the extra parameters get their declared default, or
            // null.
            MethodInfo method = behaviour.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length >= words.Count);
            if (method != null)
            {
                ParameterInfo[] parameters = method.GetParameters();
                // With the words 3 and Canvas and a method (int count, GameObject at, float speed
                // = 1), count gets 3, at gets the object found at Canvas, and speed gets 1.
                object[] args = parameters.Select((p, i) => i < words.Count ? Convert(words[i], p.ParameterType) : (p.HasDefaultValue ? p.DefaultValue : null)).ToArray();
                try
                {
                    method.Invoke(behaviour, args);
                }
                catch (TargetInvocationException e)
                {
                    // A failure inside the called method is printed and not rethrown, so the
                    // remaining actions still run.
                    Console.WriteLine(methodName + " failed: " + e.InnerException.Message);
                }
                return;
            }
        }
        throw new ArgumentException(target.name + " has no method " + methodName + " taking " + words.Count + " words");
    }

    static object Convert(string word, Type type)
    {
        // A GameObject parameter takes a path and goes through Find; an enum is parsed by member
        // name; any other type goes through ChangeType with the invariant culture, so "1.5"
        // becomes the float 1.5.
        if (type == typeof(GameObject))
        {
            return Find(word);
        }
        if (type.IsEnum)
        {
            return Enum.Parse(type, word);
        }
        return System.Convert.ChangeType(word, type, System.Globalization.CultureInfo.InvariantCulture);
    }

    static void Show(Transform node, int depth)
    {
        // The check uses activeSelf, so an inactive node hides its whole subtree, such as a popup
        // that was created hidden.
        if (!node.gameObject.activeSelf)
        {
            return;
        }
        var shown = new List<string> { node.name };
        foreach (Component component in node.gameObject.GetComponents<Component>())
        {
            string what = Describe(component);
            if (what != null)
            {
                shown.Add(what);
            }
        }
        // Each level indents by two spaces, and the name and the component summaries are joined by
        // two spaces.
        Console.WriteLine(new string(' ', depth * 2) + string.Join("  ", shown));
        foreach (Transform child in node)
        {
            Show(child, depth + 1);
        }
    }

    /// <summary>
    /// Returns null for component types it does not list, and Show leaves those out.
    /// </summary>
    static string Describe(object component)
    {
        if (component is Text)
        {
            Text text = (Text)component;
            // Alpha is added only when it is below 1, with two decimals, for example "Hi" alpha
            // 0.50.
            return "\"" + text.text + "\"" + (text.color.a < 1 ? " alpha " + text.color.a.ToString("0.00") : "");
        }
        if (component is Image)
        {
            Image image = (Image)component;
            return "image " + (image.sprite == null ? "none" : image.sprite.name) + " " + image.color;
        }
        if (component is RawImage)
        {
            RawImage rawImage = (RawImage)component;
            return "texture " + (rawImage.texture == null ? "none" : rawImage.texture.name);
        }
        if (component is Button)
        {
            return ((Button)component).interactable ? "[button]" : "[button, not interactable]";
        }
        if (component is ScrollRect)
        {
            return "scroll " + ((ScrollRect)component).normalizedPosition;
        }
        if (component is SkinnedMeshRenderer)
        {
            Material material = ((SkinnedMeshRenderer)component).material;
            return "material " + (material == null ? "none" : material.name + (material.mainTexture == null ? "" : " texture " + material.mainTexture.name));
        }
        if (component is Animator)
        {
            Animator animator = (Animator)component;
            return "animator state " + (animator.lastState ?? "-") + " trigger " + (animator.lastTrigger ?? "-");
        }
        if (component is ParticleSystem)
        {
            return "particles played " + ((ParticleSystem)component).timesPlayed;
        }
        if (component is AudioSource)
        {
            List<AudioClip> played = ((AudioSource)component).played;
            // Gives the count and, when the list is not empty, the name of the last clip in it.
            return "sounds played " + played.Count + (played.Count == 0 ? "" : ", last " + played.Last().name);
        }
        return null;
    }
}

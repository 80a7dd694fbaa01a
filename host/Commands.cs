// The host's typed commands: click PATH, press X Y, release, collide PATH PATH, type PATH TEXT, wait SECONDS,
// show [PATH], quit. A path may hold spaces (in collide and type, write it in double quotes) and may name the
// N-th of objects with the same name as NAME#N (show prints repeated names so).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
    public static class Commands
    {
        // Runs one line; returns what it prints, or null for quit.
        public static string Run(string line)
        {
            line = line.Trim();
            int space = line.IndexOf(' ');
            string command = space < 0 ? line : line.Substring(0, space), rest = space < 0 ? "" : line.Substring(space + 1).Trim();
            if (command.Length == 0 || command.StartsWith("#"))
            {
                return "";
            }
            string[] words = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            switch (command)
            {
                case "quit":
                    return null;
                case "wait":
                    EngineLoop.Run(Number(words, 0));
                    return "";
                case "press":
                    EngineLoop.Mouse(new Vector3(Number(words, 0), Number(words, 1), 0), true);
                    EngineLoop.Step();
                    return "";
                case "release":
                    EngineLoop.Mouse(Input.mousePosition, false);
                    EngineLoop.Step();
                    return "";
                case "click":
                    return Click(Unquote(rest));
                case "collide":
                    return Collide(rest);
                case "type":
                    return Type(rest);
                case "show":
                    return Show(rest.Length > 0 ? Unquote(rest).TrimEnd('/') : null);
                default:
                    return "unknown command: " + command + "\n";
            }
        }

        static float Number(string[] words, int index)
        {
            return words.Length > index ? float.Parse(words[index], CultureInfo.InvariantCulture) : 0f;
        }

        static string Unquote(string text)
        {
            return text.Length >= 2 && text[0] == '"' && text[text.Length - 1] == '"' ? text.Substring(1, text.Length - 2) : text;
        }

        // The first path of the text (quoted, or up to the first space) and what follows it.
        static string FirstPath(string text, out string rest)
        {
            int end = text.StartsWith("\"") ? text.IndexOf('"', 1) : text.IndexOf(' ');
            end = end < 0 ? text.Length : end + (text.StartsWith("\"") ? 1 : 0);
            rest = text.Substring(end).Trim();
            return Unquote(text.Substring(0, end));
        }

        // A path from a root object: "CanvasUI/Menu/StartBtn"; "NAME#N" is the N-th object of that name
        // under its parent. Where a plain name repeats, the first path that leads to an active object wins.
        // Null if no object is there (nothing is made).
        public static GameObject Find(string path)
        {
            string[] names = path.Split('/', StringSplitOptions.RemoveEmptyEntries);
            Transform[] roots = UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null).ToArray();
            Transform found = Walk(roots, names, 0, true) ?? Walk(roots, names, 0, false);
            return found == null ? null : found.gameObject;
        }

        static Transform Walk(IList<Transform> nodes, string[] names, int index, bool active)
        {
            foreach (Transform node in Named(nodes, names[index]))
            {
                Transform found = index == names.Length - 1
                    ? (!active || node.gameObject.activeInHierarchy ? node : null)
                    : Walk(node.Cast<Transform>().ToList(), names, index + 1, active);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        // The nodes a path part names: every one of the name, or the N-th of "name#N".
        static IEnumerable<Transform> Named(IList<Transform> nodes, string part)
        {
            int hash = part.LastIndexOf('#'), n;
            if (hash > 0 && int.TryParse(part.Substring(hash + 1), out n))
            {
                return nodes.Where(t => t.name == part.Substring(0, hash)).Skip(n - 1).Take(1);
            }
            return nodes.Where(t => t.name == part);
        }

        static string Click(string path)
        {
            GameObject target = Find(path);
            if (target == null || !target.activeInHierarchy)
            {
                return "no active object " + path + "\n";
            }
            try
            {
                ExecuteEvents.Execute(target, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
            }
            catch (Exception e)
            {
                return "click " + path + " failed: " + e + "\n";
            }
            finally
            {
                EngineLoop.Step();
            }
            return "";
        }

        // A physics contact between two different objects.
        static string Collide(string text)
        {
            string rest, first = FirstPath(text, out rest), second = Unquote(rest);
            GameObject a = Find(first), b = Find(second);
            if (a == null || b == null)
            {
                return "no object " + (a == null ? first : second) + "\n";
            }
            if (a == b)
            {
                return "an object does not collide with itself\n";
            }
            if (a.GetComponents<Collider>().Length == 0 || b.GetComponents<Collider>().Length == 0)
            {
                return "no collider on " + (a.GetComponents<Collider>().Length == 0 ? first : second) + "\n";
            }
            EngineLoop.Collide(a, b);
            EngineLoop.Step();
            return "";
        }

        // Text typed into the input field at PATH, as the keyboard would.
        static string Type(string text)
        {
            string typed, path = FirstPath(text, out typed);
            GameObject target = Find(path);
            InputField field = target == null || !target.activeInHierarchy ? null : target.GetComponent<InputField>();
            if (field == null)
            {
                return "no active input field " + path + "\n";
            }
            field.text = typed;
            EngineLoop.Step();
            return "";
        }

        // The stand-in for the screen: every active object under PATH (or every root) with its text, the
        // textures its mesh shows (a ball's pattern and number) and its image's sprite.
        static string Show(string path)
        {
            var output = new StringBuilder();
            if (path != null)
            {
                GameObject target = Find(path);
                if (target == null)
                {
                    return "no object " + path + "\n";
                }
                Print(target.transform, path.Contains('/') ? path.Substring(0, path.LastIndexOf('/') + 1) : "", output);
                return output.ToString();
            }
            foreach (Transform root in UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null))
            {
                Print(root, "", output);
            }
            return output.ToString();
        }

        static void Print(Transform node, string prefix, StringBuilder output)
        {
            if (!node.gameObject.activeSelf)
            {
                return;
            }
            string path = prefix + Name(node);
            Text text = node.GetComponents<Text>().FirstOrDefault();
            MeshRenderer mesh = node.GetComponents<MeshRenderer>().FirstOrDefault();
            Image image = node.GetComponents<Image>().FirstOrDefault();
            string[] textures = mesh == null ? new string[0] : mesh.materials.Where(m => m != null && m.mainTexture != null).Select(m => m.mainTexture.name).ToArray();
            textures = image == null || image.sprite == null ? textures : textures.Append(image.sprite.name).ToArray();
            output.Append(path).Append(text != null && text.text.Length > 0 ? " \"" + text.text + "\"" : "")
                .Append(textures.Length > 0 ? " [" + string.Join(" ", textures) + "]" : "").Append('\n');
            foreach (Transform child in node)
            {
                Print(child, path + "/", output);
            }
        }

        // The node's name, with #N where its parent has more than one of that name.
        static string Name(Transform node)
        {
            if (node.parent == null)
            {
                return node.name;
            }
            Transform[] same = node.parent.Cast<Transform>().Where(t => t.name == node.name).ToArray();
            return same.Length > 1 ? node.name + "#" + (Array.IndexOf(same, node) + 1) : node.name;
        }
    }
}

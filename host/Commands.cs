// The host's typed commands: click PATH, press X Y, release, collide PATH PATH, wait SECONDS, show [PATH], quit.
using System;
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
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#"))
            {
                return "";
            }
            switch (words[0])
            {
                case "quit":
                    return null;
                case "wait":
                    EngineLoop.Run(Number(words, 1));
                    return "";
                case "press":
                    EngineLoop.Mouse(new Vector3(Number(words, 1), Number(words, 2), 0), true);
                    EngineLoop.Step();
                    return "";
                case "release":
                    EngineLoop.Mouse(Input.mousePosition, false);
                    EngineLoop.Step();
                    return "";
                case "click":
                    return Click(words.Length > 1 ? words[1] : "");
                case "collide":
                    GameObject a = Find(words.Length > 1 ? words[1] : ""), b = Find(words.Length > 2 ? words[2] : "");
                    if (a == null || b == null)
                    {
                        return "no such object\n";
                    }
                    EngineLoop.Collide(a, b);
                    EngineLoop.Step();
                    return "";
                case "show":
                    return Show(words.Length > 1 ? words[1] : null);
                default:
                    return "unknown command: " + words[0] + "\n";
            }
        }

        static float Number(string[] words, int index)
        {
            return words.Length > index ? float.Parse(words[index], CultureInfo.InvariantCulture) : 0f;
        }

        // A path from a root object: "CanvasUI/Menu/StartBtn". Where names repeat, the first path that
        // leads to an active object wins; else the engine's own Find (which makes missing placeholder content).
        public static GameObject Find(string path)
        {
            string[] parts = path.Split(new[] { '/' }, 2);
            GameObject root = UnityEngine.Object.FindObjectsOfType<Transform>()
                .Where(t => t.parent == null && t.name == parts[0]).Select(t => t.gameObject).FirstOrDefault();
            if (root == null || parts.Length == 1)
            {
                return root;
            }
            Transform child = Walk(root.transform, parts[1].Split('/'), 0) ?? root.transform.Find(parts[1]);
            return child == null ? null : child.gameObject;
        }

        static Transform Walk(Transform node, string[] names, int index)
        {
            if (index == names.Length)
            {
                return node.gameObject.activeInHierarchy ? node : null;
            }
            foreach (Transform child in node)
            {
                Transform found = child.name == names[index] ? Walk(child, names, index + 1) : null;
                if (found != null)
                {
                    return found;
                }
            }
            return null;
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

        // The stand-in for the screen: every active object under PATH (or every root) with its text.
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
            string path = prefix + node.name;
            Text text = node.GetComponents<Text>().FirstOrDefault();
            output.Append(path).Append(text != null && text.text.Length > 0 ? " \"" + text.text + "\"" : "").Append('\n');
            foreach (Transform child in node)
            {
                Print(child, path + "/", output);
            }
        }
    }
}

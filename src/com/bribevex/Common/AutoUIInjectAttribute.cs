using System;

namespace com.bribevex.Common
{
    /// <summary>
    /// Marks a field that AutoUIInjector fills from the UI hierarchy: () the child named as the
    /// field, (path) the child at path, (path, start, count) an array from a '?' path numbered
    /// start, start+1 ..., (true) the injected object's own GameObject.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class AutoUIInjectAttribute : Attribute
    {
        public string Path { get; private set; }
        public int Start { get; private set; }
        public int Count { get; private set; }
        public bool IsSelf { get; private set; }

        public AutoUIInjectAttribute()
        {
        }

        public AutoUIInjectAttribute(string path)
        {
            Path = path;
        }

        public AutoUIInjectAttribute(string path, int start, int count)
        {
            Path = path;
            Start = start;
            Count = count;
        }

        public AutoUIInjectAttribute(bool isSelf)
        {
            IsSelf = isSelf;
        }
    }
}

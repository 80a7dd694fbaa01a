/*
 * Public fields grouping a color, a position, a width, a height and a _privot vector.
 */
using UnityEngine;
namespace com.bribevex
{
    class UnderlineProperty
    {
        public Color _color;
        public Vector3 _position;
        public float _width;
        public float _height;
        public Vector2 _privot;
    }
}

using System;
using UnityEngine;

namespace com.bribevex.Context.Game.Tower
{
    /// <summary>
    /// One step of a guide group: the tip, the object the mask opens on (none: the fixed hole),
    /// the hole's offset, the hand's offset from the object, and what a click on it does.
    /// </summary>
    public class GuideStep
    {
        public int groupIndex;
        public int step;
        public string tip;
        public Transform obj;
        public Vector2 offset;
        public Vector3 uiOffset;
        public Action callBack;

        // The step's type is not kept.
        public GuideStep(int groupIndex, int step, int type)
        {
            this.groupIndex = groupIndex;
            this.step = step;
        }
    }
}

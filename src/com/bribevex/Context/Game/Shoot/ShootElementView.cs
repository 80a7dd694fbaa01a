using System;
using com.bribevex.Common;
using com.bribevex.SDK.UI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.Context.Game.Shoot
{
    /// <summary>
    /// One number tile of the board (or the next tile to drop, when it is the source).
    /// </summary>
    public class ShootElementView : AutoInjectUI
    {
        [AutoUIInject("Text")]
        public Text NumText;

        public void Init(ShootMainUIView view, int num, bool isSource)
        {
            Owner = view;
            NumText.text = num.ToString();
        }

        // Moves the tile from one anchored position to another over seconds, then calls done.
        public void PlayTween(Vector2 from, Vector2 to, float seconds, Action done)
        {
            RectTransform rect = RectTransform;
            rect.anchoredPosition = from;
            DOTween.To(() => (Vector3)rect.anchoredPosition, v => rect.anchoredPosition = v, (Vector3)to, Math.Max(0, seconds)).OnComplete(() =>
            {
                if (null != done)
                {
                    done();
                }
            });
        }
    }
}

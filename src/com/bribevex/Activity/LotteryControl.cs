using System;
using DG.Tweening;
using UnityEngine;

namespace com.bribevex.Activity
{
    /// <summary>
    /// The prize wheel: slot i sits i slices clockwise from the top. StartTurn turns the wheel
    /// until slot location stops under pointer slot target, then reports location.
    /// </summary>
    public class LotteryControl : MonoBehaviour
    {
        private const float TurnTime = 3f;

        private int _slotCount;
        private Action<int> _onResult;

        public bool Spinning { get; private set; }

        public void Init(int slotCount, Action<int> onResult)
        {
            _slotCount = slotCount;
            _onResult = onResult;
        }

        public void StartTurn(int target, int location)
        {
            if (Spinning || _slotCount <= 0)
            {
                return;
            }
            Spinning = true;
            float slice = 360f / _slotCount;
            transform.DORotate(new Vector3(0, 0, (location - target) * slice), TurnTime).SetEase(Ease.OutQuad).OnComplete(() =>
            {
                Spinning = false;
                if (null != _onResult)
                {
                    _onResult(location);
                }
            });
        }
    }
}

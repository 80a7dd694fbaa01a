using com.bribevex.Common;
using UnityEngine;
using UnityEngine.UI;
using com.bribevex.SDK;
using DG.Tweening;
namespace com.bribevex.Context.UI
{
    /// <summary>
    /// UI显示的Tween脚本
    /// </summary>
    public class UIShowTween : TweenBase
    {

    }

    /// <summary>
    /// UI隐藏的Tween脚本
    /// </summary>
    public class UIHideTween : TweenBase
    {

    }
}

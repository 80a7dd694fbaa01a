/*
 * Draws one tutorial step: a mask with a shader hole over the target, a tip text, a pulsing hand
 * and arrow, and a click area. The step comes from GuideManager's current group index and step.
 * ClickEvent runs the step callback, then shows the group's next step or moves to step 1 of the
 * next group and closes. Progress is saved when the view hides.
 */
using DG.Tweening;
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using com.bribevex.Context.UI;
using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.Context.Game.Tower
{
    public class GuideUIView : TowerBaseUIView
    {
        [AutoUIInject("MaskNormal")]
        public Transform MaskNormal;

        [AutoUIInject("MaskSpecial")]
        public Transform MaskSpecial;
        
        [AutoUIInject("Tip")] 
        public GameObject Tip;
        
        [AutoUIInject("Tip/TipText")]
        public LinkImageText TipText;
        
        [AutoUIInject("Click")] 
        public Transform ClickTrans;
        
        [AutoUIInject("Click")]
        public EventTriggerListener Click;
        
        [AutoUIInject("Hand")]
        public Transform Hand;
        
        [AutoUIInject("JianTou")]
        public Transform JianTou;

        [AutoUIInject("TestPos")]
        public Transform TestPos;

        /// <summary>
        /// Hole vector for the mask material's _Origin: local x and y, then the padded width and
        /// height.
        /// </summary>
        private Vector4 guidePos;
        private Vector3 contentSize;

        private GuideStep guideData;
        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            Init();
        }
        
        public void Init()
        {
            guideData = Singleton<GuideManager>.Instance.GetGuideStepByIndexAndStep(Singleton<GuideManager>.Instance.curGroupIndex, Singleton<GuideManager>.Instance.curGroupStep);

            TipText.text = guideData.tip;
            GameObjectHelper.SetActiveSilent(this.Tip, true);
            Tip.transform.localPosition = new Vector3(0,390,0);
            // A step with no target object uses the special mask with a fixed hole at the origin
            // and a sliding hand, hides the click area and arrow, and returns early.
            if (guideData.obj == null)
            {
                var oriPos = Vector2.zero;
                var size = 50;
                GameObjectHelper.SetActiveSilent(this.ClickTrans.gameObject, false);
                GameObjectHelper.SetActiveSilent(this.JianTou.gameObject, false);
                GameObjectHelper.SetActiveSilent(this.MaskSpecial.gameObject, true);
                GameObjectHelper.SetActiveSilent(this.MaskNormal.gameObject, false);
                // With size 50, the vector is (0, -25, 50 + offset, 100 + offset), where each
                // offset comes from GetGuideOffset.
                MaskSpecial.GetComponent<Image>().material.SetVector("_Origin",
                    new Vector4(oriPos.x, oriPos.y - size / 2F, size + this.Model.GetGuideOffset(-12), size * 2 + this.Model.GetGuideOffset(-39)));
                var hole1 = MaskSpecial.transform.Find("Mask1");
                hole1.localPosition = new Vector3(hole1.localPosition.x + this.Model.GetGuideOffset(23), hole1.localPosition.y,0);
                Hand.localPosition = new Vector3(oriPos.x + size + this.Model.GetGuideOffset(-30), 90, 0);
                HandYMove();
                return;
            }

            // Converts the target's world position to screen space with the UI camera, then into
            // MaskNormal's local rect space, so the hole is in the mask's own coordinates.
            var screenPosition = Singleton<UIModel>.Instance.UI2DCamera.WorldToScreenPoint(guideData.obj.position);
            var anchoredPosition = new Vector2();
            RectTransformUtility.ScreenPointToLocalPointInRectangle(
                MaskNormal.GetComponent<RectTransform>(), screenPosition, Singleton<UIModel>.Instance.UI2DCamera, out anchoredPosition);
            // The hole is the target rect plus 30 in width and 36 in height, each with its
            // GetGuideOffset adjustment, moved by the step's offset.
            guidePos = new Vector4(anchoredPosition.x + guideData.offset.x, anchoredPosition.y + guideData.offset.y,
                guideData.obj.transform.GetComponent<RectTransform>().rect.width + 30 + this.Model.GetGuideOffset(-30), 
                guideData.obj.transform.GetComponent<RectTransform>().rect.height + 36 + this.Model.GetGuideOffset(-36));
            MaskNormal.GetComponent<Image>().material.SetVector("_Origin", guidePos);
            // The click area is 50 larger than the target in each dimension.
            ClickTrans.GetComponent<RectTransform>().sizeDelta = new Vector2(guideData.obj.transform.GetComponent<RectTransform>().rect.width + 50, guideData.obj.transform.GetComponent<RectTransform>().rect.height + 50);
            GameObjectHelper.SetActiveSilent(this.ClickTrans.gameObject, true);
            GameObjectHelper.SetActiveSilent(this.JianTou.gameObject, true);
            GameObjectHelper.SetActiveSilent(this.MaskSpecial.gameObject, false);
            GameObjectHelper.SetActiveSilent(this.MaskNormal.gameObject, true);
            // The hand sits at the target plus uiOffset, and the click area moves back onto the
            // target itself.
            Hand.position = guideData.obj.position + guideData.uiOffset;
            ClickTrans.position = Hand.position - guideData.uiOffset;
            // Group 4 step 2 places the tip 0.55 and the arrow 0.2 above the target; every other
            // step uses 0.75 and 0.4.
            if (Singleton<GuideManager>.Instance.curGroupIndex == 4 && Singleton<GuideManager>.Instance.curGroupStep == 2)
            {
                Tip.transform.position = new Vector3(100,Hand.position.y  - guideData.uiOffset.y + 0.55f, Hand.position.z);
                JianTou.position = Hand.position - guideData.uiOffset + new Vector3(0, 0.2f, 0);
            }
            else
            {
                Tip.transform.position = new Vector3(100,Hand.position.y + 0.75f - guideData.uiOffset.y, Hand.position.z);
                JianTou.position = Hand.position - guideData.uiOffset + new Vector3(0, 0.4f, 0);
            }

            JianTouBigger();
            HandBigger();
        }

        /// <summary>
        /// HandBigger and HandSmaller call each other from OnComplete, pulsing between scale 0.8
        /// and 1 every half second without end; the arrow does the same between 0.9 and 1.
        /// </summary>
        private void HandBigger()
        {
            Hand.DOScale(new Vector3(1,1,1), 0.5f).OnComplete((() => {
                HandSmaller();
            }));
        }

        private void HandSmaller()
        {
            Hand.DOScale(new Vector3(0.8f,0.8f,1), 0.5f).OnComplete((() =>
            {
                HandBigger();
            }));
        }
        
        private void HandYMove()
        {
            // Slides toward local y -160 over one second, for 600 loops.
            Hand.DOLocalMoveY(-160, 1).SetLoops(600);
        }
        
        private void JianTouBigger()
        {
            JianTou.DOScale(new Vector3(1,1,1), 0.5f).OnComplete((() => {
                JianTouSmaller();
            }));
        }

        private void JianTouSmaller()
        {
            JianTou.DOScale(new Vector3(0.9f,0.9f,1), 0.5f).OnComplete((() =>
            {
                JianTouBigger();
            }));
        }

        public void ClickEvent()
        {
            if (guideData.callBack != null)
            {
                guideData.callBack();
            }
            Singleton<GuideManager>.Instance.curGroupStep++;
            // Looks for the next step in the same group with a GuideStep built from the current
            // index and the incremented step, passing 1 as the third argument.
            if (Singleton<GuideManager>.Instance.IsContainsGuideGroup(Singleton<GuideManager>.Instance.curGroupIndex, new GuideStep(Singleton<GuideManager>.Instance.curGroupIndex, Singleton<GuideManager>.Instance.curGroupStep, 1)))
            {
                Singleton<GuideManager>.Instance.DoGuide();
            }
            else
            {
                // At the end of a group, moves to step 1 of the next group; finishing group 2
                // leaves the pointer at group 3, step 1.
                Singleton<GuideManager>.Instance.curGroupIndex++;
                Singleton<GuideManager>.Instance.curGroupStep = 1;
                Singleton<GuideManager>.Instance.CloseGuideView();
            }
        }

        protected override void OnHide()
        {
            base.OnHide();
            // Persists the index and step advanced by ClickEvent.
            Singleton<GuideManager>.Instance.SaveGuide();
        }

    }
}

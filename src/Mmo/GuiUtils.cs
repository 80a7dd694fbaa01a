/*
 * UI helpers for Unity: a color from packed RGB, activation that tolerates null, setting child
 * text or an image sprite, bulk child activation and destruction, and mapping a RectTransform's
 * bounds into canvas, screen or Android-style coordinates. GetRectInCanvas projects the object's
 * world position to the screen and maps it into the canvas rectangle. It then derives the corners
 * from size and pivot, scales them by the canvas scale factor and shifts them by half the screen
 * size; SpaceType picks which result is returned.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Mmo
{
    public static class GuiUtils
    {
        /// <summary>
        /// Selects the coordinate space GetRectInCanvas returns; any other value logs a warning and
        /// gives Rect.zero.
        /// </summary>
        public enum SpaceType
        {
            Canvas = 0,
            Screen = 1,
            AndroidScreen = 2,
        }

        public static Color RgbToColor(int rgb)
        {
            // The hex text is zero-padded to six digits: for example 0x00FF00 becomes "#00ff00".
            // On parse failure the color stays default.
            ColorUtility.TryParseHtmlString("#" + rgb.ToString("x6"), out Color color);
            return color;
        }

        public static void SetActive(Component component, bool value)
        {
            // component itself must not be null, because its gameObject is read before the
            // overload's null check.
            SetActive(component.gameObject, value);
        }

        public static void SetActive(GameObject gameObject, bool value)
        {
            if (gameObject == null) return;
            gameObject.SetActive(value);
        }

        public static void SetChildText(GameObject button, string content)
        {
            // Only the first Text found is set, searching the object itself before its children.
            var label = button.GetComponentInChildren<Text>();
            if (label != null)
            {
                label.text = content;
            }
        }

        public static void SetChildText(Component button, string content)
        {
            var label = button.GetComponentInChildren<Text>();
            if (label != null)
            {
                label.text = content;
            }
        }

        public static void SetImageSource(UnityEngine.Object obj, Sprite sourceImage)
        {
            Image image = null;
            // Accepts an Image directly or a GameObject that carries one; any other object is
            // ignored.
            if (obj is Image i)
            {
                image = i;
            }

            if (obj is GameObject go)
            {
                image = go.GetComponent<Image>();
            }

            if (image != null)
            {
                image.sprite = sourceImage;
            }
        }

        public static void SetChildrenActive(GameObject parent, bool b)
        {
            // Works on direct children only, not on deeper descendants.
            for (var i = 0; i < parent.transform.childCount; i++)
            {
                parent.transform.GetChild(i).gameObject.SetActive(b);
            }
        }

        public static void DestroyChildren(GameObject gameObject)
        {
            for (var i = 0; i < gameObject.transform.childCount; i++)
            {
                // Destroy takes effect at the end of the frame, so childCount stays the same
                // during the loop and every child is visited.
                UnityEngine.Object.Destroy(gameObject.transform.GetChild(i).gameObject);
            }
        }


        public static Rect GetRectInCanvas(RectTransform objectRect, Canvas canvas, Camera mCamera,
            SpaceType spaceType)
        {
            //计算屏幕坐标点为A
            Vector2 screenPos = mCamera.WorldToScreenPoint(objectRect.position);

            //计算画布坐标点为B
            RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.GetComponent<RectTransform>(), screenPos,
                mCamera, out Vector2 canvasPos);

            //获取画布大小比例
            float scaleFactor = canvas.scaleFactor;

            //物体自身的大小
            Vector2 objSize = objectRect.rect.size;

            //获取中心点
            Vector2 objPivot = objectRect.pivot;

            //计算物体坐标点C

            Vector2 sizePoint = objSize * objPivot;
            // Take a 200x100 object with pivot (0.5, 0.5) at canvasPos (0, 100): sizePoint is
            // (100, 50), so leftBottom is (-100, 50) and rightTop is (100, 150).
            Vector2 leftBottom = canvasPos - sizePoint;
            Vector2 rightTop = leftBottom + objSize;

            // Corners are found in canvas units first and then scaled into pixel offsets from the
            // canvas center.
            leftBottom *= scaleFactor;
            rightTop *= scaleFactor;

            // The returned Rect always uses this scaled size; only its position depends on
            // spaceType.
            Vector2 size = objSize * scaleFactor;

            //根据分辨率获取屏幕大小
            var screenSize = new Vector2(Screen.width, Screen.height);

            // Adding half the screen moves the origin from the canvas center to the screen's
            // lower-left corner, taking the canvas center to be the screen center. With scale 1 on
            // a 1920x1080 screen, leftTop becomes (860, 590).
            Vector2 leftTop = leftBottom + screenSize / 2f;
            Vector2 rightBottom = rightTop + screenSize / 2f;

            // Here y is measured down from the top, as half the height minus the top edge, so the
            // same example gives androidLeftTop (860, 540 - 150) = (860, 390).
            Vector2 androidLeftTop = new Vector2(screenSize.x / 2f + leftBottom.x, screenSize.y / 2 - rightTop.y);
            Vector2 androidRightTop = new Vector2(screenSize.x / 2f + rightTop.x, screenSize.y / 2 - leftBottom.y);

            // All three results are logged on every call, whichever one is returned.
            Debug.Log(string.Format("canvasPos: {0}, {1}", leftBottom, rightTop));
            Debug.Log(string.Format("screenPos: {0}, {1}", leftTop, rightBottom));
            Debug.Log(string.Format("androidPos: {0}, {1}", androidLeftTop, androidRightTop));
            Debug.Log(string.Format("size: {0}", size));


            if (spaceType == SpaceType.Canvas)
            {
                return new Rect(leftBottom, size);
            }

            if (spaceType == SpaceType.Screen)
            {
                return new Rect(leftTop, size);
            }

            if (spaceType == SpaceType.AndroidScreen)
            {
                return new Rect(androidLeftTop, size);
            
            }
            
            Debug.LogWarning("GetRectInCanvas error.");
            return Rect.zero;
        }
    }
}

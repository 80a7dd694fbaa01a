/*
 * Drives a number-merge board laid out in columns. InitAfterShow measures the board, records
 * padded x borders for each area and spawns a tile view for each saved ShootData. It keeps
 * ShootElements[column] index-for-index with Model.ShootDataDictionary[column].Datas, so row y
 * means the same tile in both. A newly shot tile rises from the bottom slot to its row and then
 * calls Composite. Composite counts equal neighbours left, right, above and below, slides them
 * into the target and removes them from both lists; after a short delay it raises the target's
 * number by the count, closes the gaps and checks moved tiles again, so chain merges cascade.
 */
using com.bribevex.Common;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.Context.Game.Shoot
{
    public class ShootMainUIView : ShootBaseUIView
    {
        /// <summary>
        /// 内容区
        /// </summary>
        [AutoUIInject("NumberArea")]
        public Transform NumberAreaPar;
        /// <summary>
        /// 区域
        /// </summary>
        [AutoUIInject("NumberArea/Area")]
        public Transform NumberArea;

        /// <summary>
        /// 每个区域
        /// </summary>
        [AutoUIInject("NumberArea/Area/Area?", 0, 5)]
        public RectTransform[] NumberAreaRects;

        /// <summary>
        /// 每个区域按钮
        /// </summary>
        [AutoUIInject("NumberArea/Area/Area?/Bg", 0, 5)]
        public EventTriggerListener[] AreaClicks;

        /// <summary>
        /// 数字区域
        /// </summary>
        [AutoUIInject("NumberArea/Area/Area?/Shoots", 0, 5)]
        public Transform[] Numbers;

        /// <summary>
        /// 默认后坐标
        /// </summary>
        [AutoUIInject("NumberArea/Area/Area0/Shoots")]
        public RectTransform ShootsRect;
        /// <summary>
        /// 来源区
        /// </summary>
        [AutoUIInject("SourceNumber")]
        public Transform SourceNumber;
        /// <summary>
        /// 来源区数字
        /// </summary>
        [AutoUIInject("SourceNumber/ShootElementView")]
        public ShootElementView SourceElementView;

        /// <summary>
        /// x轴坐标最大值
        /// </summary>
        public float MaxX;
        /// <summary>
        /// y轴坐标最大值
        /// </summary>
        public float MaxY;
        /// <summary>
        /// x轴坐标最小值
        /// </summary>
        public float MinX;
        /// <summary>
        /// y轴坐标最小值
        /// </summary>
        public float MinY;

        /// <summary>
        /// 来源区数字初始化时的坐标
        /// </summary>
        public Vector3 SourcePos;

        /// <summary>
        /// 所有区域检测块
        /// </summary>
        public List<float> AreaBorder = null;

        /// <summary>
        /// Tile views per column, kept index-for-index with that column's Datas; the removals in
        /// Composite are made in both lists together.
        /// </summary>
        public Dictionary<int, List<ShootElementView>> ShootElements = new Dictionary<int, List<ShootElementView>>();

        /// <summary>
        /// Tile width and height; _width is also the sideways distance a merging neighbour slides.
        /// </summary>
        private float _width = 88;
        private float _height = 88;

        /// <summary>
        /// Gap between rows, set in InitAfterShow so that seven tile heights and six gaps fill
        /// ShootsRect.
        /// </summary>
        private float _spacingY;
        /// <summary>
        /// Anchored position of the lowest of the seven rows, where shot tiles start.
        /// </summary>
        private Vector2 _maxPos;

        /// <summary>
        /// True while a merge is in progress; cleared when a check finds no equal neighbour.
        /// </summary>
        public bool IsCompo = false;

        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            ContextEntranceUtils.CanShellDestory = true;
            SourcePos = SourceElementView.transform.localPosition;
            // The area's position in the parent's local space. MinX and MaxX are its left and
            // right edges, MinY is its top edge and MaxY is the absolute value of its bottom edge.
            Vector2 pivot = NumberAreaPar.InverseTransformPoint(NumberArea.position);
            RectTransform areaRectTransform = NumberArea.GetComponent<RectTransform>();
            Rect rect = areaRectTransform.rect;
            MinX = pivot.x - rect.width / 2;
            MaxX = pivot.x + rect.width / 2;
            MinY = pivot.y + rect.height / 2;
            MaxY = Math.Abs(pivot.y - rect.height / 2);
            LogManager.LogErrorFormat("{0},{1},{2},{3},{4},{5}", rect.width, rect.height, MinX, MaxX, MinY, MaxY);
            SourceElementView.Init(this, Model.SourceNum, true);
            // For example, with a ShootsRect height of 796 the gap is (796 - 616) / 6 = 30, the
            // row pitch is 118 and the lowest row sits at y = -708.
            _spacingY = (ShootsRect.rect.height - _height * 7) / 6;
            _maxPos = new Vector3(0, -(ShootsRect.rect.height - _height));
            AreaBorder = new List<float>();
            for (int i = 0; i < NumberAreaRects.Length; i++)
            {
                float anchoredPositionX = NumberAreaRects[i].anchoredPosition.x;
                // Entries 2i and 2i+1 are the left and right x borders of area i, each widened by
                // 4 units.
                AreaBorder.Add(MinX + anchoredPositionX - 4);
                AreaBorder.Add(MinX + anchoredPositionX + NumberAreaRects[i].rect.width + 4);
                RefreshNumbers(i);
            }
        }

        /// <summary>
        /// 刷新所有区的数字
        /// </summary>
        public void RefreshNumbers(int dataIndex)
        {
            List<ShootData> datas = new List<ShootData>();
            // A column with no saved data leaves the list empty and spawns nothing.
            if (Model.ShootDataDictionary.ContainsKey(dataIndex))
            {
                datas = Model.ShootDataDictionary[dataIndex].Datas;
            }
            if (datas.Count != 0)
            {
                for (int j = 0; j < datas.Count; j++)
                {
                    // isInit true places each saved tile straight at its row, without a tween.
                    RefreshNumbers(datas[j], dataIndex, datas[j].Index, true);
                }
            }
        }

        /// <summary>
        /// 刷新区域数字
        /// </summary>
        public void RefreshNumbers(ShootData shootData, int xIndex, int yIndex, bool isInit = false)
        {
            // Loading is asynchronous, so the view is set up only in the callback; a failed load
            // adds no view and no list entry.
            RInstancePrefabLoader.Load(PathUtils.ShootElementViewResourcePath, true, Numbers[xIndex], (ok, go) =>
            {
                if (!ok)
                {
                    return;
                }
                ShootElementView element = AutoInjectUI.TouchAutoInjectUI<ShootElementView>((GameObject)go);
                element.Init(this, shootData.Num, false);
                // Row y rests at -y times the row pitch, so row 0 is at the top.
                Vector2 endVt2 = new Vector2(0, -yIndex * (_height + _spacingY));
                if (!ShootElements.ContainsKey(xIndex))
                {
                    ShootElements.Add(xIndex, new List<ShootElementView>());
                }
                ShootElements[xIndex].Add(element);
                if (!isInit)
                {
                    element.RectTransform.anchoredPosition = _maxPos;
                    // Duration scales with the distance risen. In the 796 example, row 0 rises 708
                    // units in 708 / 796 * 0.8, about 0.71 seconds, while row 6 takes none.
                    element.PlayTween(_maxPos, endVt2, (endVt2.y - _maxPos.y) / ShootsRect.rect.height * 0.8f, () =>
                    {
                        Composite(xIndex, yIndex); //不满足情况下的合成
                    });
                }
                else
                {
                    element.RectTransform.anchoredPosition = endVt2;
                }
            }, false);
        }

        /// <summary>
        /// 合成
        /// </summary>
        public void Composite(int xIndex, int yIndex, int index = 0)
        {
            // Stops when the column or the row no longer exists, for example after a neighbour
            // merge has shortened it.
            if (!Model.ShootDataDictionary.ContainsKey(xIndex) || Model.ShootDataDictionary[xIndex].Datas.Count <= yIndex)
            {
                return;
            }
            IsCompo = true;
            int count = 0;
            int targetNum = Model.ShootDataDictionary[xIndex].Datas[yIndex].Num;
            ShootElementView targetElemet = ShootElements[xIndex][yIndex];
            bool isLeftTop = false;
            bool isRightTop = false;
            bool isTop = false;
            Vector3 topPos = Vector3.zero;
            // index -1 skips looking left, and index 1 skips looking right.
            if (Model.ShootDataDictionary.ContainsKey(xIndex - 1) && index != -1) //看左边的
            {
                List<ShootData> horDatas = Model.ShootDataDictionary[xIndex - 1].Datas;
                if (horDatas.Count > yIndex && horDatas[yIndex].Num == targetNum)
                {
                    count++;
                    ShootElementView element = ShootElements[xIndex - 1][yIndex];
                    // The left tile slides to one width right of its own spot, toward the target.
                    Composite(horDatas, element, element.RectTransform.anchoredPosition + new Vector2(_width, 0), xIndex - 1, yIndex, -1);
                }
            }
            if (Model.ShootDataDictionary.ContainsKey(xIndex + 1) && index != 1) //看右边的
            {
                List<ShootData> horDatas = Model.ShootDataDictionary[xIndex + 1].Datas;
                if (horDatas.Count > yIndex && horDatas[yIndex].Num == targetNum)
                {
                    count++;
                    ShootElementView element = ShootElements[xIndex + 1][yIndex];
                    // The right tile slides to one width left of its own spot.
                    Composite(horDatas, element, element.RectTransform.anchoredPosition - new Vector2(_width, 0), xIndex + 1, yIndex, 1);
                }
            }
            if (Model.ShootDataDictionary.ContainsKey(xIndex)) //看上下的
            {
                List<ShootData> verDatas = Model.ShootDataDictionary[xIndex].Datas;
                // A match above is removed from both lists right away, while its tile slides down
                // onto the target and is destroyed when the slide ends.
                if (yIndex > 0 && verDatas.Count > yIndex - 1 && verDatas[yIndex - 1].Num == targetNum)
                {
                    count++;
                    isTop = true;
                    ShootElementView element = ShootElements[xIndex][yIndex - 1];
                    element.PlayTween(element.RectTransform.anchoredPosition, targetElemet.RectTransform.anchoredPosition, 0.4f, () =>
                    {
                        GameObjectHelper.Destroy(Numbers[xIndex].GetChild(yIndex - 1).gameObject);
                        verDatas[yIndex - 1].Index--; //减1是因为在此之前 已经从集合中移除该数字
                    });
                    topPos = element.RectTransform.anchoredPosition; ;
                    ShootElements[xIndex].RemoveAt(yIndex - 1);
                    Model.ShootDataDictionary[xIndex].Datas.RemoveAt(yIndex - 1);
                    Model.SaveData();
                }
                // After the removal above, the tile below the target sits at yIndex in the shortened
                // list.
                int belowIndex = isTop ? yIndex : yIndex + 1;
                if (verDatas.Count > belowIndex && verDatas[belowIndex].Num == targetNum)
                {
                    count++;
                    ShootElementView element = ShootElements[xIndex][belowIndex];
                    // The lower tile slides to the target's row position in the same column.
                    Composite(verDatas, element, new Vector2(0, -yIndex * (_height + _spacingY)), xIndex, belowIndex, 0);
                }
            }
            //延时 让需要合的数字都合完再合新的数字
            ManagerMediator.TaskQueueManager.DelayAction(() =>
            {
                if (count == 0)
                {
                    IsCompo = false;
                    return;
                }
                else
                {
                    IsCompo = true;
                    // Each equal neighbour adds one. For example, a 3 with equal tiles to its left
                    // and above has count 2 and becomes 5.
                    int destNum = targetNum + count; //全部集合在一起时的数字
                    #region 防止写死数字
                    if (destNum > Model.DestNum)
                    {
                        Model.DestNum = destNum;
                    }
                    #endregion
                    targetElemet.Init(this, destNum, false);
                    float time = (isLeftTop ? 0.4f : 0) + (isRightTop ? 0.4f : 0); //用于顶部数字的合成延时
                    if (isTop) //如果是上面的数字 目标目标数字变动
                    {
                        List<ShootData> topDatas = Model.ShootDataDictionary[xIndex].Datas;
                        // With the tile above removed, index yIndex - 1 now holds the target's own
                        // data, so the target takes the merged number and slides up into the freed
                        // slot.
                        Model.ShootDataDictionary[xIndex].Datas[yIndex - 1].Num = destNum;
                        targetElemet.PlayTween(targetElemet.RectTransform.anchoredPosition, topPos, 0.4f, () =>
                        {
                            // Tiles below the target each move up one row, have their Index
                            // renumbered and are checked again for merges.
                            if (topDatas.Count > yIndex)
                            {
                                for (int i = yIndex; i < topDatas.Count; i++)
                                {
                                    int i1 = i;
                                    ShootElementView element = ShootElements[xIndex][i];
                                    IsCompo = true;
                                    element.PlayTween(element.RectTransform.anchoredPosition, new Vector2(0, -i * (_height + _spacingY)), 0.4f, () =>
                                    {
                                        Composite(xIndex, i1);
                                    });
                                    topDatas[i].Index = i;
                                    Model.SaveData();
                                }
                            }
                            // The target is then checked again at its new row, yIndex - 1, so
                            // chain merges continue.
                            ManagerMediator.TaskQueueManager.DelayAction(() =>
                            {
                                Composite(xIndex, yIndex - 1); //需要合成顶部数字
                            }, time);
                        });
                    }
                    else
                    {
                        // Otherwise the target keeps its row, and a new check runs there with its
                        // raised number.
                        Model.ShootDataDictionary[xIndex].Datas[yIndex].Num = destNum;
                        ManagerMediator.TaskQueueManager.DelayAction(() =>
                        {
                            Composite(xIndex, yIndex); //不满足情况下的合成
                        }, time);
                    }
                }
                // Saved after either branch; the nested delayed checks save again as they change
                // data.
                Model.SaveData();
            }, 0.42f);
        }

        /// <summary>
        /// 合成 满足情况下的合成(看水平)
        /// </summary>
        public void Composite(List<ShootData> datas, ShootElementView element, Vector2 targetVt2, int xIndex, int yIndex, int index)
        {
            // Removes the merged tile from the column's data and views before its slide starts, so
            // later checks no longer see it.
            datas.RemoveAt(yIndex);
            ShootElements[xIndex].RemoveAt(yIndex);
            Model.ShootDataDictionary[xIndex].Datas = datas;
            Model.SaveData();
            element.PlayTween(element.RectTransform.anchoredPosition, targetVt2, 0.4f, () =>
            {
                // Destroys the merged tile's own object, so it does not depend on the child order
                // under Numbers.
                GameObjectHelper.Destroy(element.gameObject);
                // Tiles that were below the removed row each move up one row to -i times the row
                // pitch, get Index = i and are checked again.
                for (int i = yIndex; i < datas.Count; i++)
                {
                    int i1 = i;
                    ShootElementView shootElement = ShootElements[xIndex][i];
                    IsCompo = true;
                    shootElement.PlayTween(shootElement.RectTransform.anchoredPosition, new Vector2(0, -i * (_height + _spacingY)), 0.4f, () =>
                    {
                        // Passes the opposite of index so the moved tiles do not look back toward
                        // the column that merged them.
                        Composite(xIndex, i1, -index);
                    });
                    datas[i].Index = i;
                }
                // Writes the column's list back and saves once the shifted rows are renumbered.
                Model.ShootDataDictionary[xIndex].Datas = datas;
                Model.SaveData();
            });
        }
    }
}

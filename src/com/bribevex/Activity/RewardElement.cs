/*
 * Sets up one turntable slot. InitializeView rotates it to the given angle, recenters it on its
 * parent, and fills its name, count text and icon from a turntable table row.
 */
using UnityEngine;
using UnityEngine.UI;
using com.bribevex.Common;
using com.bribevex.Context.Game.Tower;
using static com.bribevex.ManagerMediator;
using com.bribevex.SDK;

namespace com.bribevex.Activity
{
    public class RewardElement : MonoBehaviour
    {
        [SerializeField] private Image BgImg;
        [SerializeField] private Image iconImg;
        [SerializeField] private Text nameTxt;
        [SerializeField] private Text numTxt;
        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        public void InitializeView(TableTemplateTurntable baseData,Vector3 rotateAngle)
        {
            ItemType t = TurnTableUIView.GetTypeByID(baseData.itemId);
            transform.eulerAngles = rotateAngle;
            GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
            nameTxt.text = baseData.itemName;
            // Red packets show no count. Gold shows count times five through ToLargeNum, so a
            // count of 200 is displayed as X plus the formatted 1000. Other items show the raw
            // count.
            if (t==ItemType.REDPACKET)
            {
                numTxt.text = "";
            }
            else if(t==ItemType.GOLD)
            {
                numTxt.text = "X" + StringUtils.ToLargeNum(baseData.count*5f);
            }else
            {
                numTxt.text = "X" + baseData.count.ToString();
            }
            RSpriteLoader.SetSprite(iconImg, GetSpriteId(baseData.itemId));
        }

        SpriteId GetSpriteId(int id)
        {
            // The id is ignored, so every item gets Buttun_01.
            return SpriteId.Buttun_01;
        }
    }
}

/*
 * Drives one of the key box tiles: clicking an unopened tile spends a key through the mediator,
 * rolls a reward and reveals it after the lid animation. The tile's id indexes the model's key box
 * list, and the button state, the reward roll and the revealed icon all read that list. The
 * mediator is looked up lazily because the view can call CheckBtnEnable before Start has run.
 */
using UnityEngine;
using UnityEngine.UI;

public class KeyBoxItemData : MonoBehaviour
{
    public int id;
    private KeyBoxUIMediator keyBoxUIMediator;
    private GameObject boxCon, rewardCon;
    // Use this for initialization
    void Start()
    {
        keyBoxUIMediator = GameObject.FindGameObjectWithTag("CanvasUI").transform.Find("KeyBoxUI").gameObject.GetComponent<KeyBoxUIMediator>();

        if (!transform.Find("Bg").gameObject.GetComponent<Button>())
        {
            transform.Find("Bg").gameObject.AddComponent<Button>().onClick.AddListener(OnClick);
        }
        CheckBtnEnable();
        boxCon = transform.Find("Bg").Find("Box").gameObject;
        rewardCon = transform.Find("Bg").Find("ShowReward").gameObject;
    }

    void OnClick()
    {
        // Needs a key in the model; with none the click does nothing and the button stays enabled.
        if (boxCon && GetKeyBoxUIMediator().model.GetKeyBoxKeyNum() > 0)
        {
            // Disabled at once so repeated clicks can't open the same tile twice during the
            // animation.
            transform.Find("Bg").gameObject.GetComponent<Button>().enabled = false;
            int index = 0;
            for (int i = 0; i < GetKeyBoxUIMediator().model.GetKeyBoxList().Count; i++)
            {
                if (GetKeyBoxUIMediator().model.GetKeyBoxList()[i].state == 1)
                {
                    index++;
                }
            }
            // Index becomes the ordinal of this opening: with three tiles already opened it is 4,
            // and the first def whose minCount..maxCount range holds 4 is used; if none matches,
            // the default-constructed def is used.
            index++;
            KeyBoxDef keyBoxDef = new KeyBoxDef();
            foreach (KeyBoxDef def in GameDefManager.INSTANCE.GetKeyBoxDefs())
            {
                if (index >= def.minCount && index <= def.maxCount)
                {
                    keyBoxDef = def;
                    break;
                }
            }
            // The int overload of Range excludes the upper bound, so rand is 0..99; with weight1
            // 50 and weight2 30, 0-49 gives type1, 50-79 type2 and 80-99 type3.
            int rand = UnityEngine.Random.Range(0, 100);
            if (rand < keyBoxDef.weight1)
            {
                GetKeyBoxUIMediator().GetReward(id, keyBoxDef.type1, keyBoxDef.number1);
            }
            else if (rand >= keyBoxDef.weight1 && rand < (keyBoxDef.weight1 + keyBoxDef.weight2))
            {
                GetKeyBoxUIMediator().GetReward(id, keyBoxDef.type2, keyBoxDef.number2);
            }
            else
            {
                GetKeyBoxUIMediator().GetReward(id, keyBoxDef.type3, keyBoxDef.number3);
            }
            boxCon.transform.Find("Muxiang_moxing").gameObject.GetComponent<Animation>().Play();
            // The delay lets the lid animation play before the box is swapped for the reward that
            // GetReward has already stored in the model.
            Invoke("ShowReward", 0.5f);
        }
    }
    public void CheckBtnEnable()
    {
        if (!transform.Find("Bg").gameObject.GetComponent<Button>())
        {
            transform.Find("Bg").gameObject.AddComponent<Button>().onClick.AddListener(OnClick);
        }
        // States other than 0 and 1 leave the button as it is.
        if (GetKeyBoxUIMediator().model.GetKeyBoxList()[id].state == 1)
        {
            transform.Find("Bg").gameObject.GetComponent<Button>().enabled = false;
        }
        else if (GetKeyBoxUIMediator().model.GetKeyBoxList()[id].state == 0)
        {
            transform.Find("Bg").gameObject.GetComponent<Button>().enabled = true;
        }
    }

    private KeyBoxUIMediator GetKeyBoxUIMediator()
    {
        if (keyBoxUIMediator == null)
        {
            keyBoxUIMediator = GameObject.FindGameObjectWithTag("CanvasUI").transform.Find("KeyBoxUI").gameObject.GetComponent<KeyBoxUIMediator>();
        }
        return keyBoxUIMediator;
    }

    void ShowReward()
    {
        boxCon.SetActive(false);
        rewardCon.SetActive(true);
        rewardCon.transform.Find("Icon").gameObject.GetComponent<Image>().sprite = Util.GetSpritePrefabs(GetKeyBoxUIMediator().model.GetKeyBoxList()[id].iconName, GetKeyBoxUIMediator().model.GetKeyBoxList()[id].iconPath);
        rewardCon.transform.Find("Icon").gameObject.GetComponent<Image>().SetNativeSize();
        rewardCon.transform.Find("NumText").gameObject.GetComponent<Text>().text = GetKeyBoxUIMediator().model.GetKeyBoxList()[id].num.ToString();
    }
}

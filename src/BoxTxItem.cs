/*
 * Makes a list item clickable at startup. A click shows the item's background and check image and
 * tints its level text with the box view's choice colour. It then passes the item's id to that
 * view's ResetChoiceItem.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoxTxItem : MonoBehaviour
{
    public int id;

    // Use this for initialization
    void Start()
    {
        gameObject.AddComponent<Button>().onClick.AddListener(OnClick);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnClick()
    {

        Transform li_transform = gameObject.transform;
        li_transform.Find("Bg").gameObject.SetActive(true);
        li_transform.Find("TriangleLevelText").GetComponent<Text>().color = GameObject.FindGameObjectWithTag("CanvasUI").transform.Find("BoxTxUI").GetComponent<BoxTxUIView>().choiceTextUIColor;
        li_transform.Find("ChoiceImg").gameObject.SetActive(true);
        GameObject.FindGameObjectWithTag("CanvasUI").transform.Find("BoxTxUI").GetComponent<BoxTxUIView>().ResetChoiceItem(this.id);
    }
}

/*
 * Records one box slot's opened state, reward icon lookup and amount.
 */
using UnityEngine;
using UnityEngine.UI;

public class KeyBoxItem
{
    public int state;//   0还没回    1已经摇过
    public string iconName = "";
    public string iconPath = "";
    public int num = 5;
}

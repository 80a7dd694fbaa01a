using System;
using UnityEngine;

/// <summary>
/// Shared helpers of the Ball2k part: resource loads, number and date formats, curves and
/// the ball light circle.
/// </summary>
public static class Util
{
    /// <summary>
    /// name is the asset's own name.
    /// </summary>
    private static T Load<T>(string name, string path) where T : UnityEngine.Object
    {
        T asset = Resources.Load(path, typeof(T)) as T;
        if (asset == null)
        {
            Debug.LogWarning("[Util] resource not found: " + name + " at " + path);
        }
        return asset;
    }

    public static GameObject GetObjPrefabs(string name, string path)
    {
        return Load<GameObject>(name, path);
    }

    public static Sprite GetSpritePrefabs(string name, string path)
    {
        return Load<Sprite>(name, path);
    }

    public static Sprite GetPrefabSprite(string name, string path)
    {
        return Load<Sprite>(name, path);
    }

    public static Mesh GetGameBallMesh(string name, string path)
    {
        return Load<Mesh>(name, path);
    }

    public static Texture GetTexture(string name, string path)
    {
        return Load<Texture>(name, path);
    }

    /// <summary>
    /// Unix time in seconds.
    /// </summary>
    public static long GetTimeStamp()
    {
        return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }

    /// <summary>
    /// Today's local date as yyyyMMdd, e.g. 20240131; a later day is always a larger number.
    /// </summary>
    public static int SpecificDateNum()
    {
        DateTime today = DateTime.Today;
        return today.Year * 10000 + today.Month * 100 + today.Day;
    }

    /// <summary>
    /// Scores as shown on the menu: 9999 stays as it is, 12345 is "12.3K", 2500000 is "2.5M".
    /// </summary>
    public static string NumToString(int num)
    {
        if (num >= 1000000)
        {
            return (Math.Floor(num / 100000.0) / 10).ToString("0.#") + "M";
        }
        if (num >= 10000)
        {
            return (Math.Floor(num / 100.0) / 10).ToString("0.#") + "K";
        }
        return num.ToString();
    }

    /// <summary>
    /// Point at t (0..1) on the cubic Bezier curve p0, p1, p2, p3.
    /// </summary>
    public static Vector2 GetCurveCoefficient(Vector2 p0, Vector2 p1, Vector2 p2, Vector2 p3, float t)
    {
        float u = 1 - t;
        return p0 * (u * u * u) + p1 * (3 * u * u * t) + p2 * (3 * u * t * t) + p3 * (t * t * t);
    }

    /// <summary>
    /// Applies a ball skin's light circle to a ball (the object holding its LightCon child). An
    /// empty skin name means the ball skin the player has chosen. LightCon shows only for skins
    /// with IsLightCircle == 1; its first three children take the skin's rotations ("x,y,z" or a
    /// z angle) and are hidden when their intensity is 0.
    /// </summary>
    public static void ChangeLightCircle(GameObject ball, string skinName)
    {
        Transform lightCon = ball.transform.Find("LightCon");
        SkinDef skin = FindBallSkin(skinName);
        if (lightCon == null || skin == null)
        {
            return;
        }
        lightCon.gameObject.SetActive(skin.IsLightCircle == 1);
        double[] intensities = { skin.lightIntensity1, skin.lightIntensity2, skin.lightIntensity3 };
        string[] rotations = { skin.lightRotation1, skin.lightRotation2, skin.lightRotation3 };
        for (int i = 0; i < 3 && i < lightCon.childCount; i++)
        {
            Transform light = lightCon.GetChild(i);
            light.gameObject.SetActive(intensities[i] > 0);
            light.localEulerAngles = ParseAngles(rotations[i]);
        }
    }

    private static SkinDef FindBallSkin(string skinName)
    {
        if (string.IsNullOrEmpty(skinName) && Model.instance != null)
        {
            skinName = Model.instance.curBallSkinName;
        }
        foreach (ShopItemDef item in GameDefManager.INSTANCE.GetShopItemDefs())
        {
            if (item.SkinDef != null && item.SkinDef.Image == skinName)
            {
                return item.SkinDef;
            }
        }
        return null;
    }

    private static Vector3 ParseAngles(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return Vector3.zero;
        }
        string[] parts = text.Split(',');
        float[] v = new float[3];
        for (int i = 0; i < parts.Length && i < 3; i++)
        {
            float.TryParse(parts[i], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out v[i]);
        }
        return parts.Length == 1 ? new Vector3(0, 0, v[0]) : new Vector3(v[0], v[1], v[2]);
    }
}

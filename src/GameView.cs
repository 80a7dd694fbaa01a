using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;

/// <summary>
/// The board's view, on the ScriptsController object: the ball looks by power (unless the scene
/// sets them, the textures the balls table names and blank colours), the goal ball label, screen
/// fitting, and the goal-ball clearance that starts the level-clear fall.
/// </summary>
public class GameView : View
{
    /// <summary>Base mass; a ball weighs this times its size ratio.</summary>
    public float ballMass = 1f;

    /// <summary>Colour by power - 1, with one more entry after the top power.</summary>
    public Color[] ballColors;
    /// <summary>Number texture by power - 1.</summary>
    public Texture[] ballSkins;
    /// <summary>Bomb and random-ball textures, by buff type - 1.</summary>
    public Texture[] buffBallSkins;
    /// <summary>Pattern textures by BallDef.meshImg - 1.</summary>
    public Texture[] ballColorMeshSkins;

    /// <summary>Objects scaled to the screen: uniformly by width, uniformly by height, in x only,
    /// in y only.</summary>
    public List<Transform> scaleAdaptationList = new List<Transform>();
    public List<Transform> scaleAdaptationHeightList = new List<Transform>();
    public List<Transform> scaleAdaptationList_x = new List<Transform>();
    public List<Transform> scaleAdaptationList_H = new List<Transform>();

    private VictoryFall victoryFall;

    internal void Init()
    {
        victoryFall = GetComponent<VictoryFall>();
        if (victoryFall == null)
        {
            victoryFall = gameObject.AddComponent<VictoryFall>();
        }
    }

    /// <summary>
    /// Fills the look arrays the scene left empty: the textures under MyImg/Ball that the balls
    /// table names, and one colour per ball of the table (and one more), all left zero.
    /// </summary>
    internal void InitBallData()
    {
        IList<BallDef> defs = GameDefManager.INSTANCE.GetBallDefList();
        if (ballColors == null || ballColors.Length == 0)
        {
            ballColors = new Color[defs.Count + 1];
        }
        if (ballSkins == null || ballSkins.Length == 0)
        {
            ballSkins = new Texture[defs.Count];
            for (int i = 0; i < defs.Count; i++)
            {
                ballSkins[i] = Util.GetTexture("ball_" + defs[i].Id, "MyImg/Ball/Num/ball_" + defs[i].Id);
            }
        }
        if (buffBallSkins == null || buffBallSkins.Length == 0)
        {
            buffBallSkins = new[]
            {
                Util.GetTexture("newBomb", "NewSkin/item/newBomb"),
                Util.GetTexture("newRandom", "NewSkin/item/newRandom"),
            };
        }
        if (ballColorMeshSkins == null || ballColorMeshSkins.Length == 0)
        {
            int meshCount = 0;
            foreach (BallDef def in defs)
            {
                meshCount = System.Math.Max(meshCount, def.meshImg);
            }
            ballColorMeshSkins = new Texture[meshCount];
            for (int i = 0; i < meshCount; i++)
            {
                ballColorMeshSkins[i] = Util.GetTexture("mesh_" + (i + 1), "MyImg/Ball/Mesh/mesh_" + (i + 1));
            }
        }
    }

    /// <summary>
    /// Shows the mission's goal ball (its value and colour) on CanvasBg/Target, which the
    /// level-clear fall replaces with a new canvas, so it is looked up each time.
    /// </summary>
    internal void InitTarGetBall(int targetPow)
    {
        GameObject canvasBg = GameObject.FindGameObjectWithTag("CanvasBg");
        Transform target = canvasBg != null ? canvasBg.transform.Find("Target") : null;
        BallDef def = GameDefManager.INSTANCE.GetBallDef(targetPow);
        if (target == null || def == null)
        {
            return;
        }
        Text label = target.GetComponentInChildren<Text>(true);
        if (label != null)
        {
            label.text = def.Value.ToString();
        }
        Image image = target.GetComponentInChildren<Image>(true);
        if (image != null && targetPow >= 1 && targetPow <= ballColors.Length)
        {
            image.color = ballColors[targetPow - 1];
        }
    }

    internal void ScaleAdaptationList()
    {
        Scale(scaleAdaptationList, ScreenManager.Instance.WidthScale, ScreenManager.Instance.WidthScale);
    }

    internal void ScaleAdaptationHeightList()
    {
        Scale(scaleAdaptationHeightList, ScreenManager.Instance.HeightScale, ScreenManager.Instance.HeightScale);
    }

    internal void ScaleAdaptationList_x()
    {
        Scale(scaleAdaptationList_x, ScreenManager.Instance.WidthScale, 1f);
    }

    internal void ScaleAdaptationList_H()
    {
        Scale(scaleAdaptationList_H, 1f, ScreenManager.Instance.HeightScale);
    }

    private static void Scale(List<Transform> list, float x, float y)
    {
        foreach (Transform t in list)
        {
            if (t != null)
            {
                Vector3 s = t.localScale;
                t.localScale = new Vector3(s.x * x, s.y * y, s.z);
            }
        }
    }

    /// <summary>
    /// Puts the chosen ball skin's light circle on every plain ball of the board again.
    /// </summary>
    internal void ChangeGlobalLight()
    {
        GameObject spart = GameObject.FindGameObjectWithTag("GameSpart");
        if (spart == null)
        {
            return;
        }
        foreach (Ball ball in spart.GetComponentsInChildren<Ball>())
        {
            ball.SetBallLightCircle();
        }
    }

    /// <summary>
    /// Clears the goal ball (the wrapper object of a ball; power -1 means the power is read from
    /// it) and starts the level-clear fall, which ends in GameMediator.OnVictoryComplete.
    /// </summary>
    internal void DestroyHightestBall(GameObject ball, int power)
    {
        if (ball != null)
        {
            Ball b = ball.transform.Find("Ball_Gem_0").GetComponent<Ball>();
            if (power == -1)
            {
                power = b.powerNum;
            }
            Debug.Log("[GameView] goal ball cleared, power " + power);
            b.ClearBall();
        }
        if (victoryFall == null)
        {
            Init();
        }
        victoryFall.FallStart();
    }
}

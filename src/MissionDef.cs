/*
 * Holds mission and key-box definitions built from the metadata. A MissionDef lists its weighted
 * start balls and maps a ball id to a size ratio through the shared ratio array, counting from
 * LowBallId.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Mmo;

/// <summary>
/// Three parallel groups of type, number and weight, filled by property copy from the metadata row.
/// </summary>
public class KeyBoxDef: BasedDef {
    // 最小个数
    public int minCount { get; set; }
    // 最大个数 (弃用)
    public int maxCount { get; set; }

    public int type1 { get; set; }
    public int number1 { get; set; }
    public double weight1 { get; set; }

    public int type2 { get; set; }
    public int number2 { get; set; }
    public double weight2 { get; set; }

    public int type3 { get; set; }
    public int number3 { get; set; }
    public double weight3 { get; set; }
}

public class MissionDef : BasedDef
{
    private float[] _sizeRatiosAsc;

    public int GoalBallId { get; set; }
    public int LowBallId { get; set; }
    public List<MissionStartBall> StartBalls;

    /// <summary>
    /// Always equal to GoalBallId.
    /// </summary>
    public int HighBallId
    {
        get { return GoalBallId; }
    }

    public float[] SizeRatiosAsc
    {
        get { return _sizeRatiosAsc; }
        set { _sizeRatiosAsc = value; }
    }

    /// <summary>
    /// Indexes the ratio array by ballId minus LowBallId, clamped to the array's ends. With
    /// LowBallId 3 and ratios .5 to 1 in steps of .1, ball 5 gives index 2 and .7, ball 1 clamps to
    /// index 0 and .5, and ball 20 clamps to the last entry and 1. With no ratios the result is 1.
    /// </summary>
    public float GetBallSizeRatio(int ballId)
    {
        int index = ballId - LowBallId;
        float ratio = 1;
        if (index < 0)
        {
            index = 0;
        }
        if (_sizeRatiosAsc != null && _sizeRatiosAsc.Length > 0)
        {
            if (index > _sizeRatiosAsc.Length - 1)
            { index = _sizeRatiosAsc.Length - 1; }
            ratio = _sizeRatiosAsc[index];
        }
        return ratio;
    }

    /// <summary>
    /// Gives 0 when StartBalls is empty; GetMinCreatBall gives Int32.MaxValue in that case.
    /// </summary>
    public int GetMaxCreatBall()
    {
        int max = 0;
        foreach (MissionStartBall ball in StartBalls)
        {
            max = Math.Max(max, ball.BallId);
        }

        return max;
    }
    public int GetMinCreatBall()
    {
        int min = Int32.MaxValue;
        foreach (MissionStartBall ball in StartBalls)
        {
            min = Math.Min(min, ball.BallId);
        }

        return min;
    }

    public override string ToString()
    {
        var sb = new StringBuilder();
        sb.Append("MissionDef {");
        sb.Append(String.Format("[MissionDef Id={0, 3}, GoalBallId={1, 3}, HighBallId={2, 3}]",
                                Id, GoalBallId, HighBallId));
        sb.Append(CollectionUtils.ToString(StartBalls, ","));
        sb.Append("}");
        return sb.ToString();
    }
}

public class MissionStartBall
{
    private int _ballId;
    private int _weight;

    public int BallId
    {
        get { return _ballId; }
        set { _ballId = value; }
    }

    public int Weight
    {
        get { return _weight; }
        set { _weight = value; }
    }

    public MissionStartBall(int ballId, int weight)
    {
        _ballId = ballId;
        _weight = weight;
    }

    public override string ToString()
    {
        return String.Format("[StartBall BallId={0}, Weight={1}]", BallId, Weight);
    }
}

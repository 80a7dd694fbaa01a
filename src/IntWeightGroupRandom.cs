/*
 * Picks one of the added values at random, with chances in proportion to their positive integer
 * weights. AddItem stores each entry and keeps a running total; Next draws a number below that
 * total and walks the entries to find the span that contains it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 权重阈值随机器(正整数权重)
/// </summary>
public class IntWeightGroupRandom<T>
{
    private class RandomEntry
    {
        public readonly int Weight;
        public readonly T Value;
        public RandomEntry(int weight, T value)
        {
            this.Weight = weight;
            this.Value = value;
        }
    }
    
    private int totalWeight = 0; // 总阈值
    private List<RandomEntry> entries = new List<RandomEntry>(); // 随机对象池
    
    public void AddItem(int weight, T o)
    {
        // Zero and negative weights are dropped, so every stored span is at least one wide.
        if(weight <= 0) return;
        entries.Add(new RandomEntry(weight, o));
        totalWeight += weight;
    }
    
    public T Next()
    {
        // 防止没有对象添加
        if (totalWeight <= 0)
        {
            return default(T);
        }
        
        // 防止只有1个对象的特殊情况
        if (entries != null && entries.Count == 1)
        {
            return entries[0].Value;
        }
        
        // 生成随机阈值数
        int randomValue = UnityEngine.Random.Range(0, totalWeight);
        
        // 计算当前带下确定的阈值链
        int weightSum = 0;
        foreach (var entry in entries)
        {
            int prev = weightSum;
            int next = weightSum + entry.Weight;
            
            if (randomValue >= prev && randomValue < next)
            {
                return entry.Value;
            }
            
            weightSum += entry.Weight;
        }
        
        return default(T);
    }
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Weighted random table: Get returns an entered id with a chance in proportion to its weight,
/// or -1 when nothing is entered.
/// </summary>
public class RandomEntry : MonoBehaviour
{
	private List<int> idList = new List<int>();
	private List<int> weightList = new List<int>();
	private int totalWeight;

	public void Init()
	{
		idList.Clear();
		weightList.Clear();
		totalWeight = 0;
	}

	public void Add(int id, int weight)
	{
		idList.Add(id);
		weightList.Add(weight);
		totalWeight += weight;
	}

	public int Get()
	{
		int r = UnityEngine.Random.Range(0, totalWeight);
		for (int i = 0; i < idList.Count; ++i)
		{
			r -= weightList[i];
			if (r < 0)
			{
				return idList[i];
			}
		}
		return -1;
	}
}

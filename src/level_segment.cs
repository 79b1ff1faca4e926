using System;
using UnityEngine;

[Serializable]
public class myCurve
{
	// singular curve
	public string platform_name = "platform_name";
	public AnimationCurve platform_height;
	public AnimationCurve platform_land;
}

[Serializable]
public class level_segment : MonoBehaviour
{
	public myCurve[] curveList = new myCurve[0]; // curve collection for each segment
	public object current_curve_name; // name of current curve
	private int current_curve;

	public int timeStep;	// current timestep for curve

	/// private int which returns a proper index
	private int solveCurve(string curveName)
	{
		for (int i = 0; i < curveList.Length; i++)
		{
			if (curveList[i].platform_name == curveName)
				return i;
		}
		Debug.Log("[ERROR] <curve name does not exist>");
		return -1;
	}

	// takes the name of a curve and a timestep
	public virtual float platform_height(string curveName, float timeStep)
	{
		int index = this.solveCurve(curveName);
		return curveList[index].platform_height.Evaluate(timeStep);
	}

	public virtual float platform_land(string curveName, float timeStep)
	{
		int index = this.solveCurve(curveName);
		return curveList[index].platform_land.Evaluate(timeStep);
	}

	public virtual void Start() { }

	public virtual void Update() { }
}

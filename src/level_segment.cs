using System;
using UnityEngine;
using UnityScript.Lang;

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
	private int solveCurve(object curveName)
	{
		for (int i = 0; i < curveList.Length; i++)
		{
			// Only matches when curveName is a string with the same value.
			if (object.Equals(curveList[i].platform_name, curveName))
				return i;
		}
		Debug.Log("[ERROR] <curve name does not exist>");
		return -1;
	}

	// takes the name of a curve and a timestep
	public virtual float platform_height(object curveName, object timeStep)
	{
		int index = this.solveCurve(curveName);
		// timeStep goes through its string form, so any object that prints as a number is
		// accepted.
		return curveList[index].platform_height.Evaluate(UnityBuiltins.parseFloat(timeStep.ToString()));
	}

	public virtual float platform_land(object curveName, object timeStep)
	{
		int index = this.solveCurve(curveName);
		return curveList[index].platform_land.Evaluate(UnityBuiltins.parseFloat(timeStep.ToString()));
	}

	public virtual void Start() { }

	public virtual void Update() { }
}

/*
 * Serializable record of one colour adjustment: its type, an on/off switch, bool, float and colour
 * parameters, and a matrix that starts as identity. Clone copies the values into a fresh matrix,
 * so the copy does not share the original's array.
 */
using UnityEngine;

namespace TORTEVIO.Filters2D
{
	[System.Serializable]
	public class ColorMatrixAdjustment
	{
		public ColorMatrixAdjustmentType type;
		public bool enabled = true;
		// parameters
		public bool boolValue;
		public float floatValue;
		public Color colorValue = Color.white;
		public ColorMatrix4x5 colorMatrix;

		public ColorMatrixAdjustment()
		{
			colorMatrix = ColorMatrix4x5.Identity();
		}

		public ColorMatrixAdjustment Clone()
		{
			var r = new ColorMatrixAdjustment();
			r.type 		 = type;
			r.enabled 	 = enabled;
			r.boolValue  = boolValue;
			r.floatValue = floatValue;
			r.colorValue  = colorValue;
			r.colorMatrix = ColorMatrix4x5.Identity();
			ColorMatrix4x5.Copy(colorMatrix, r.colorMatrix);
			return r;
		}
	}
}

/*
 * A 4x5 colour matrix stored row-major in 20 floats. Each row gives the RGBA weights for one
 * output channel plus a constant offset in column 4. The static create methods overwrite a passed
 * matrix with a hue, saturation, brightness, contrast, tint, solid colour, greyscale or invert
 * adjustment. Multiply composes two such matrices, and CropTo44, From44 and fromVec4 convert to
 * and from a Unity Matrix4x4 plus four offsets. The class is serializable, so its array is stored
 * with whatever holds it.
 */
using System;
using System.Linq;
using System.Text;
using UnityEngine;

namespace TORTEVIO.Filters2D
{
	[Serializable]
	public class ColorMatrix4x5
	{
		/// <summary>
		/// Luminance weights for red, green and blue; they sum to 1, so a grey input keeps its
		/// level.
		/// </summary>
		const float LUMA_R = 0.3086f;
		const float LUMA_G = 0.6094f;
		const float LUMA_B = 0.0820f;

		/// <summary>
		/// 20 floats, row-major: four rows (R, G, B, A out) of five entries, four channel weights
		/// then a constant offset.
		/// </summary>
		[SerializeField, HideInInspector]
		float[] matArray;

		public ColorMatrix4x5()
		{
			matArray = new float[20];
			ToIdentity();
		}

		public float[] MatArray{ get{ return matArray; } }
		
		public int Length{ get{ return matArray.Length; } }

		public float this[int index]
		{
			get
			{
				if(index > matArray.Length )
					throw new IndexOutOfRangeException("The matrix only has " + matArray.Length + " elements.");
				return matArray[index];
			}
			set
			{
				if(index > matArray.Length )
					throw new IndexOutOfRangeException("The matrix only has " + matArray.Length + " elements.");
				matArray[index] = value;
			}
		}

		/// <summary>
		/// Row-major lookup: [2, 3] reads index 2 * 5 + 3 = 13, the alpha weight of the blue row.
		/// </summary>
		public float this[int line, int column]
		{
			get
			{
				if((line * 5 + column)> matArray.Length )
					throw new IndexOutOfRangeException("The matrix only has " + matArray.Length + " elements.");
				return matArray[line * 5 + column];
			}
			set
			{
				if((line * 5 + column)> matArray.Length )
					throw new IndexOutOfRangeException("The matrix only has " + matArray.Length + " elements.");
				matArray[line * 5 + column] = value;
			}
		}

		#region static methods

		public static ColorMatrix4x5 Identity()
		{
			return new ColorMatrix4x5();
		}

		public ColorMatrix4x5 ToIdentity()
		{
			// An empty array is regrown to 20 entries first.
			if(matArray.Length == 0)
				matArray = new float[20];
			
			for (int i = 0; i < matArray.Length; i++)
				matArray[i] = i % 6 == 0 ? 1 : 0;
			
			return this;
		}

		public static ColorMatrix4x5 Copy(ColorMatrix4x5 from, ColorMatrix4x5 to)
		{
			// Copies values into the target's existing array, which must hold at least 20 entries.
			from.matArray.CopyTo(to.matArray, 0);
			return to;
		}

		/// <summary>
		/// Composes as 5x5 matrices with an implicit last row (0,0,0,0,1), so the left offset is
		/// added unweighted in column 4. The result applies right first, then left: contrast factor
		/// 2 with offset -0.5 on the right and brightness +0.1 on the left give the red row
		/// (2,0,0,0,-0.4), that is 2x - 0.5 + 0.1.
		/// </summary>
		public static ColorMatrix4x5 Multiply(ColorMatrix4x5 left, ColorMatrix4x5 right, ColorMatrix4x5 result = null)
		{
			if (result == null)
				result = Identity();

			for (int x = 0; x < 4; x++)
			{
				for (int y = 0; y < 5; y++)
				{
					result[5 * x + y] =
					left[5 * x]     * right[y]     +
					left[5 * x + 1] * right[y + 5] +
					left[5 * x + 2] * right[y + 10] +
					left[5 * x + 3] * right[y + 15] +
					(y == 4 ? left[5 * x + 4] : 0);
				}
			}

			return result;
		}

		/// <summary>
		/// Drops the offset column (indices 4, 9, 14, 19) and keeps the 4x4 channel weights.
		/// </summary>
		public static Matrix4x4 CropTo44(ColorMatrix4x5 m)
		{
			Matrix4x4 r = Matrix4x4.identity;
			r.m00 = m.matArray[0];
			r.m01 = m.matArray[1];
			r.m02 = m.matArray[2];
			r.m03 = m.matArray[3];

			r.m10 = m.matArray[5];
			r.m11 = m.matArray[6];
			r.m12 = m.matArray[7];
			r.m13 = m.matArray[8];

			r.m20 = m.matArray[10];
			r.m21 = m.matArray[11];
			r.m22 = m.matArray[12];
			r.m23 = m.matArray[13];

			r.m30 = m.matArray[15];
			r.m31 = m.matArray[16];
			r.m32 = m.matArray[17];
			r.m33 = m.matArray[18];

            return r;
		}

		/// <summary>
		/// Inverse of CropTo44: the four floats refill the offset column.
		/// </summary>
		public static ColorMatrix4x5 From44(Matrix4x4 m, float m04, float m14, float m24, float m34)
		{
			ColorMatrix4x5 cm = Identity();
			cm.matArray[0] = m.m00;
			cm.matArray[1] = m.m01;
			cm.matArray[2] = m.m02;
			cm.matArray[3] = m.m03;
			cm.matArray[4] = m04;

			cm.matArray[5] = m.m10;
			cm.matArray[6] = m.m11;
			cm.matArray[7] = m.m12;
			cm.matArray[8] = m.m13;
			cm.matArray[9] = m14;

			cm.matArray[10] = m.m20;
			cm.matArray[11] = m.m21;
			cm.matArray[12] = m.m22;
			cm.matArray[13] = m.m23;
			cm.matArray[14] = m24;

			cm.matArray[15] = m.m30;
			cm.matArray[16] = m.m31;
			cm.matArray[17] = m.m32;
			cm.matArray[18] = m.m33;
			cm.matArray[19] = m34;

			return cm;
		}

		/// <summary>
		/// The row's four channel weights without its offset; row 0 is the red output.
		/// </summary>
		public static Vector4 GetRowNoOffset(ColorMatrix4x5 m, int rowIndex = 0)
        {
			return new Vector4(m[rowIndex, 0], m[rowIndex, 1], m[rowIndex, 2], m[rowIndex, 3]);
        }

		public static ColorMatrix4x5 fromVec4(Vector4 v0, Vector4 v1, Vector4 v2, Vector4 v3, float m04, float m14, float m24, float m34)
		{
			ColorMatrix4x5 cm = Identity();
			cm.matArray[0] = v0.x;
			cm.matArray[1] = v0.y;
			cm.matArray[2] = v0.z;
			cm.matArray[3] = v0.w;
			cm.matArray[4] = m04;

			cm.matArray[5] = v1.x;
			cm.matArray[6] = v1.y;
			cm.matArray[7] = v1.z;
			cm.matArray[8] = v1.w;
			cm.matArray[9] = m14;

			cm.matArray[10] = v2.x;
			cm.matArray[11] = v2.y;
			cm.matArray[12] = v2.z;
			cm.matArray[13] = v2.w;
			cm.matArray[14] = m24;

			cm.matArray[15] = v3.x;
			cm.matArray[16] = v3.y;
			cm.matArray[17] = v3.z;
			cm.matArray[18] = v3.w;
			cm.matArray[19] = m34;

			return cm;
		}

		public static ColorMatrix4x5 createHueMatrix(float hue, ColorMatrix4x5 matrix)
		{
			// hue is in half-turns, so 1 rotates 180 degrees. At 0, cos = 1 and sin = 0, so index
			// 0 becomes 0.3086 + 0.6914 = 1 and the off-diagonals cancel to 0, giving identity.
			float rad = hue = hue * Mathf.PI;
			float cos = Mathf.Cos(rad), sin = Mathf.Sin(rad);
			matrix.ToIdentity();
			matrix.matArray[0] = LUMA_R + cos * 0.6914f + sin * -LUMA_R;
			matrix.matArray[1] = LUMA_G + cos * -LUMA_G + sin * -LUMA_G;
			matrix.matArray[2] = LUMA_B + cos * -LUMA_B + sin * 0.9180f;
			matrix.matArray[3] = 0.0f;
			matrix.matArray[5] = (float)(LUMA_R + cos * -LUMA_R + sin * 0.143);
			matrix.matArray[6] = (float)(LUMA_G + cos * (1 - LUMA_G) + sin * 0.14);
			matrix.matArray[7] = (float)(LUMA_B + cos * -LUMA_B + sin * -0.283);
			matrix.matArray[8] = 0.0f;
			matrix.matArray[10] = LUMA_R + cos * -LUMA_R + sin * -0.6914f;
			matrix.matArray[11] = LUMA_G + cos * -LUMA_G + sin * LUMA_G;
			matrix.matArray[12] = LUMA_B + cos * 0.9180f + sin * LUMA_B;
			matrix.matArray[13] = 0.0f;
			matrix.matArray[15] = 0.0f;
			matrix.matArray[16] = 0.0f;
			matrix.matArray[17] = 0.0f;
			matrix.matArray[18] = 1.0f;
			matrix.matArray[4] = 0.0f;
			matrix.matArray[9] = 0.0f;
			matrix.matArray[14] = 0.0f;
			matrix.matArray[19] = 0.0f;
			return matrix;
		}

		public static ColorMatrix4x5 createSaturationMatrix(float saturation, ColorMatrix4x5 matrix)
		{
			// saturation is an offset from 1: 0 gives identity, and -1 makes the factor 0 so each
			// RGB row is the luma weights, which is greyscale. A value of 1 doubles each channel's
			// distance from grey.
			float invSaturation = saturation + 1;
			float invLumR = (1 - invSaturation) * LUMA_R;
			float invLumG = (1 - invSaturation) * LUMA_G;
			float invLumB = (1 - invSaturation) * LUMA_B;
			matrix.ToIdentity();
			matrix.matArray[0] = invLumR + invSaturation;
			matrix.matArray[1] = invLumG;
			matrix.matArray[2] = invLumB;
			matrix.matArray[3] = 0.0f;
			matrix.matArray[5] = invLumR;
			matrix.matArray[6] = invLumG + invSaturation;
			matrix.matArray[7] = invLumB;
			matrix.matArray[8] = 0.0f;
			matrix.matArray[10] = invLumR;
			matrix.matArray[11] = invLumG;
			matrix.matArray[12] = invLumB + invSaturation;
			matrix.matArray[13] = 0.0f;
			matrix.matArray[15] = 0.0f;
			matrix.matArray[16] = 0.0f;
			matrix.matArray[17] = 0.0f;
			matrix.matArray[18] = 1.0f;
			matrix.matArray[4] = 0.0f;
			matrix.matArray[9] = 0.0f;
			matrix.matArray[14] = 0.0f;
			matrix.matArray[19] = 0.0f;
			return matrix;
		}

		public static ColorMatrix4x5 createBrightnessMatrix(float brightness, ColorMatrix4x5 matrix)
		{
			// Adds the value to the R, G and B offsets and leaves alpha alone; 0.2 lifts each
			// colour channel by 0.2.
			float b = brightness * 1;
			matrix.ToIdentity();
			matrix.matArray[0] = 1.0f;
			matrix.matArray[1] = 0.0f;
			matrix.matArray[2] = 0.0f;
			matrix.matArray[3] = 0.0f;
			matrix.matArray[5] = 0.0f;
			matrix.matArray[6] = 1.0f;
			matrix.matArray[7] = 0.0f;
			matrix.matArray[8] = 0.0f;
			matrix.matArray[10] = 0.0f;
			matrix.matArray[11] = 0.0f;
			matrix.matArray[12] = 1.0f;
			matrix.matArray[13] = 0.0f;
			matrix.matArray[15] = 0.0f;
			matrix.matArray[16] = 0.0f;
			matrix.matArray[17] = 0.0f;
			matrix.matArray[18] = 1.0f;
			matrix.matArray[4] = b;
			matrix.matArray[9] = b;
			matrix.matArray[14] = b;
			matrix.matArray[19] = 0.0f;
			return matrix;
		}

		public static ColorMatrix4x5 createContrastMatrix(float contrast, ColorMatrix4x5 matrix)
		{
			// Scales around mid-grey, with offset 0.5 * (1 - factor) keeping 0.5 fixed. Contrast 1
			// gives factor 2 and offset -0.5, so 0.5 stays 0.5 and 0.75 becomes 1.
			float contrastFactor = contrast + 1;
			float o = 0.5f * (1 - contrastFactor);
			matrix.ToIdentity();
			matrix.matArray[0] = contrastFactor;
			matrix.matArray[1] = 0.0f;
			matrix.matArray[2] = 0.0f;
			matrix.matArray[3] = 0.0f;
			matrix.matArray[5] = 0.0f;
			matrix.matArray[6] = contrastFactor;
			matrix.matArray[7] = 0.0f;
			matrix.matArray[8] = 0.0f;
			matrix.matArray[10] = 0.0f;
			matrix.matArray[11] = 0.0f;
			matrix.matArray[12] = contrastFactor;
			matrix.matArray[13] = 0.0f;
			matrix.matArray[15] = 0.0f;
			matrix.matArray[16] = 0.0f;
			matrix.matArray[17] = 0.0f;
			matrix.matArray[18] = 1.0f;
			matrix.matArray[4] = o;
			matrix.matArray[9] = o;
			matrix.matArray[14] = o;
			matrix.matArray[19] = 0.0f;
			return matrix;
		}

		public static ColorMatrix4x5 createTintMatrix(Color tint, ColorMatrix4x5 matrix)
		{
			// Keeps 1 - tint.a of the original and adds tint.a times the input's luminance times
			// the tint component for that row. An opaque red tint turns red into luminance and
			// zeroes green and blue; a tint alpha of 0 gives identity.
			float r = tint.r;
			float g = tint.g;
			float b = tint.b;
			float a = 1 - tint.a;
			float alphaR = tint.a * r;
			float alphaG = tint.a * g;
			float alphaB = tint.a * b;
			matrix.ToIdentity();
			matrix.matArray[0] = a + alphaR * LUMA_R;
			matrix.matArray[1] = alphaR * LUMA_G;
			matrix.matArray[2] = alphaR * LUMA_B;
			matrix.matArray[3] = 0.0f;
			matrix.matArray[5] = alphaG * LUMA_R;
			matrix.matArray[6] = a + alphaG * LUMA_G;
			matrix.matArray[7] = alphaG * LUMA_B;
			matrix.matArray[8] = 0.0f;
			matrix.matArray[10] = alphaB * LUMA_R;
			matrix.matArray[11] = alphaB * LUMA_G;
			matrix.matArray[12] = a + alphaB * LUMA_B;
			matrix.matArray[13] = 0.0f;
			matrix.matArray[15] = 0.0f;
			matrix.matArray[16] = 0.0f;
			matrix.matArray[17] = 0.0f;
			matrix.matArray[18] = 1.0f;
			matrix.matArray[4] = 0.0f;
			matrix.matArray[9] = 0.0f;
			matrix.matArray[14] = 0.0f;
			matrix.matArray[19] = 0.0f;
			return matrix;
		}

		public static ColorMatrix4x5 createSolidColorMatrix(Color color, ColorMatrix4x5 matrix)
		{
			// All weights are zero and the offsets are the colour, so every pixel gets its RGB;
			// output alpha is the input alpha times color.a.
			matrix.ToIdentity();
			matrix.matArray[0] = 0.0f;
			matrix.matArray[1] = 0.0f;
			matrix.matArray[2] = 0.0f;
			matrix.matArray[3] = 0.0f;
			matrix.matArray[5] = 0.0f;
			matrix.matArray[6] = 0.0f;
			matrix.matArray[7] = 0.0f;
			matrix.matArray[8] = 0.0f;
			matrix.matArray[10] = 0.0f;
			matrix.matArray[11] = 0.0f;
			matrix.matArray[12] = 0.0f;
			matrix.matArray[13] = 0.0f;
			matrix.matArray[15] = 0.0f;
			matrix.matArray[16] = 0.0f;
			matrix.matArray[17] = 0.0f;
			matrix.matArray[18] = color.a;
			matrix.matArray[4] = color.r;
			matrix.matArray[9] = color.g;
			matrix.matArray[14] = color.b;
			matrix.matArray[19] = 0.0f;
			return matrix;
		}

		public static ColorMatrix4x5 createGreyscaleMatrix(bool active, ColorMatrix4x5 matrix)
		{
			matrix.ToIdentity();
			// When inactive, the identity from ToIdentity is returned unchanged.
			if (active)
			{
				matrix.matArray[0] = LUMA_R;
				matrix.matArray[1] = LUMA_G;
				matrix.matArray[2] = LUMA_B;
				matrix.matArray[3] = 0.0f;
				matrix.matArray[5] = LUMA_R;
				matrix.matArray[6] = LUMA_G;
				matrix.matArray[7] = LUMA_B;
				matrix.matArray[8] = 0.0f;
				matrix.matArray[10] = LUMA_R;
				matrix.matArray[11] = LUMA_G;
				matrix.matArray[12] = LUMA_B;
				matrix.matArray[13] = 0.0f;
				matrix.matArray[15] = 0.0f;
				matrix.matArray[16] = 0.0f;
				matrix.matArray[17] = 0.0f;
				matrix.matArray[18] = 1.0f;
				matrix.matArray[4] = 0.0f;
				matrix.matArray[9] = 0.0f;
				matrix.matArray[14] = 0.0f;
				matrix.matArray[19] = 0.0f;
			}
			return matrix;
		}

		public static ColorMatrix4x5 createInvertMatrix(bool invert, ColorMatrix4x5 matrix)
		{
			matrix.ToIdentity();
			if (invert)
			{
				// The negated diagonal plus offset 1 gives out = 1 - in for R, G and B, so 0.2
				// becomes 0.8; alpha is kept.
				matrix.matArray[0] = matrix.matArray[0] * -1;
				matrix.matArray[6] = matrix.matArray[6] * -1;
				matrix.matArray[12] = matrix.matArray[12] * -1;
				matrix.matArray[4] = 1;
				matrix.matArray[9] = 1;
				matrix.matArray[14] = 1;
				matrix.matArray[19] = 0.0f;
			}
			return matrix;
		}

		#endregion

		#region unintersting stuff

		public override string ToString()
		{
			var str = new StringBuilder();
			// Five values per line, each followed by a comma, inside square brackets.
			for (int i = 0; i < matArray.Length; i++)
				str.Append(i % 5 == 4 ? matArray[i] + ",\n" : matArray[i] + ",");

			return "[" + str.ToString() + "]";
		}

		#endregion
	}
}

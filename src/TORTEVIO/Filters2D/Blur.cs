/*
 * Blur filter built on AFilter. Start picks one of three shaders for a sprite, UI graphic or
 * camera. UpdateShader pushes the intensity and, for sprites and UI images, the sprite's rectangle
 * and pivot in texture UV space plus stencil or mip values. A sprite swap, detected by name before
 * rendering, marks the parameters dirty. CopyEffect takes settings from another Blur, converting
 * intensity between sprite texels and screen pixels when exactly one side is a camera.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Rendering;

namespace TORTEVIO.Filters2D
{
	[AddComponentMenu("Filters2D/Sprite/Blur")]
	public class Blur : AFilter
	{
		/// <summary>
		/// Clamped to zero or above in OnValidate; for camera filters it is the only value sent.
		/// </summary>
		[SerializeField]
		float intensity = 0.3f;
		[Header("For sprites"), SerializeField]
		bool enlargeSpriteRenderingArea = true;
		/// <summary>
		/// Sent only for sprites; OnValidate warns when it is above zero but the sprite texture has
		/// a single mip level.
		/// </summary>
		[Range(0,3), SerializeField]
		int lodValue;
		[SerializeField]
		uiStencilComparaisonFuncitonValue stencilComparaison = uiStencilComparaisonFuncitonValue.ALWAYS;
		[Header("For masked UI"), SerializeField]
		int stencilID;

		SpriteRenderer _spriteRenderer;
		/// <summary>
		/// Name of the last sprite seen, compared before each render to notice frame changes from
		/// animation.
		/// </summary>
		string _prevAnim = string.Empty;

		public float Intensity
		{
			// Marks dirty without pushing; the next render callback calls UpdateShader to apply
			// it.
			set
			{
				_isDirty = true;
				intensity = value;
			}
			get { return intensity; }
		}

		public int LODValue
		{
			set
			{
				_isDirty = true;
				lodValue = value;
			}
			get { return lodValue; }
		}

		protected override void Start()
		{
			if (!_started)
			{
				Setup();

				if (!_isCameraFilter)
				{
					if (!_isUIElement)
					{
						SetupSpriteCustomMaterial(Shader.Find("Filters2D/Sprite/Blur"));
						_spriteRenderer = GetComponent<SpriteRenderer>();
						_prevAnim = _spriteRenderer.sprite.name;
					}
					else
						SetupSpriteCustomMaterial(Shader.Find("Filters2D/UI/Blur"));
				}
				else
					SetupCameraMaterial(Shader.Find("Filters2D/Camera/Blur"));

				_started = true;
			}

			UpdateShader();
		}

		protected override void OnValidate()
		{
			if (intensity < 0)
				intensity = 0;

			if(lodValue < 0)
				lodValue = 0;
			else if (lodValue > 0 && _renderer is SpriteRenderer && ((SpriteRenderer)_renderer).sprite.texture.mipmapCount == 1)
				Debug.LogWarning("Make sure you have enabled mip mapping on your sprite to use the LOD value.");
			
			base.OnValidate();
		}

		protected override void OnWillRenderObject()
		{
			if (!_isUIElement && _spriteRenderer && _prevAnim != _spriteRenderer.sprite.name)
			{
				_isDirty = true;
				_prevAnim = _spriteRenderer.sprite.name;
			}
			base.OnWillRenderObject();
		}
		
		protected override void UpdateShader()
		{
			if (!_isDirty)
				return;
			
			// && binds tighter than ||. This skips while the material for the current mode is
			// missing or the UI graphic is gone, and _isDirty stays set for a later retry.
			if (!_isCameraFilter && _customMaterial == null || _isCameraFilter && _cameraMaterial == null || _isUIElement && _maskableGraphic == null)
				return;
			
			if (_isCameraFilter)
				_cameraMaterial.SetFloat("_Intensity", intensity);
			else
			{
				Sprite sprite;
				if (_isUIElement)
				{
					sprite = ((Image)_maskableGraphic).sprite;
					_customMaterial.SetFloat("_Stencil", stencilID);
					_customMaterial.SetFloat("_StencilComp", (float)stencilComparaison);
				}
				else
				{
					sprite = ((SpriteRenderer)_renderer).sprite;
					_customMaterial.SetInt("_LODValue", lodValue);
				}
				
				// Sprite rect and pivot in texture UV units: a 32x32 sprite at (64, 0) in a
				// 256x128 texture gives (0.25, 0, 0.125, 0.25), and a pivot of (16, 16) gives
				// (0.0625, 0.125).
				Vector4 tr = new Vector4(	sprite.rect.x			/ sprite.texture.width,
											sprite.rect.y			/ sprite.texture.height,
											sprite.rect.width		/ sprite.texture.width,
											sprite.rect.height		/ sprite.texture.height );
				
				Vector2 pivot = new Vector2(sprite.pivot.x / sprite.texture.width,
											sprite.pivot.y / sprite.texture.height);
				
				// Tightly packed rectangular atlas sprites take their rect from textureRect, and
				// the pivot is shifted by textureRectOffset to stay in place.
				if (sprite.packed && sprite.packingMode == SpritePackingMode.Rectangle)
				{
					tr = new Vector4(sprite.textureRect.x     			/ sprite.texture.width,
										sprite.textureRect.y     		/ sprite.texture.height,
										sprite.textureRect.width    	/ sprite.texture.width,
										sprite.textureRect.height   	/ sprite.texture.height );
					pivot = new Vector2((sprite.pivot.x - sprite.textureRectOffset.x) / sprite.texture.width,
										(sprite.pivot.y - sprite.textureRectOffset.y) / sprite.texture.height);
				}

				_customMaterial.SetFloat("_Intensity", intensity);
				_customMaterial.SetVector("_Rect", tr);
				_customMaterial.SetVector("_Pivot", pivot);
				if(enlargeSpriteRenderingArea)
					_customMaterial.EnableKeyword("_ENLARGE_RENDER_AREA_ON");
				else
    				_customMaterial.DisableKeyword("_ENLARGE_RENDER_AREA_ON");
			}

			_isDirty = false;
		}

		public override void CopyEffect(AFilter from)
		{
			intensity = ((Blur)from).intensity;
			enlargeSpriteRenderingArea = ((Blur)from).enlargeSpriteRenderingArea;
			stencilID = ((Blur)from).stencilID;
			stencilComparaison = ((Blur)from).stencilComparaison;

			if ((_camera = GetComponent<Camera>()) != null)
			{
				if (from.GetComponent<Camera>() == null)
				{
					Matrix4x4 mMat = from.transform.localToWorldMatrix;
					Matrix4x4 vMat = _camera.worldToCameraMatrix;
					Matrix4x4 pMat = _camera.projectionMatrix;
					// |m[1,1]| is the clip-space height per local unit, and clip space spans two
					// units over Screen.height. So multiplier is screen pixels per sprite texel:
					// 1080 px, orthographic size 5, 100 pixels per unit and unit scale give 1080 *
					// 0.2 / 200 = 1.08.
					Matrix4x4 m = pMat * vMat * mMat;

					Sprite sprite = ((SpriteRenderer)((Blur)from)._renderer).sprite;
					float multiplier = Screen.height / (2 * sprite.pixelsPerUnit / Mathf.Abs(m[1, 1]));
					intensity *= multiplier;
				}
			}
			else if (from.GetComponent<Camera>() != null)
			{
				Camera fromCamera = from.GetComponent<Camera>();
				Matrix4x4 mMat = transform.localToWorldMatrix;
				Matrix4x4 vMat = fromCamera.worldToCameraMatrix;
				Matrix4x4 pMat = fromCamera.projectionMatrix;
				Matrix4x4 m = pMat * vMat * mMat;

				Sprite sprite = ((SpriteRenderer)_renderer).sprite;
				float multiplier = Screen.height / (2 * sprite.pixelsPerUnit / Mathf.Abs(m[1, 1]));
				// The same ratio in reverse: camera pixels back to sprite texels, so intensity is
				// divided.
				intensity /= multiplier;
			}
			else
			{
				Vector2 scale = from.transform.localScale;
				// Sprite to sprite: intensity scales with the x scale ratio, so a source at scale
				// 2 copied onto scale 1 doubles it.
				intensity *= scale.x / transform.localScale.x;
			}
		}
	}
}

/*
 * Base for filter components that draw through a generated material, either on a sprite renderer
 * or UI graphic or, when the object has a camera, as a full-screen blit in OnRenderImage. Setup
 * works out which of the three cases applies and records the material to restore;
 * SetupSpriteCustomMaterial or SetupCameraMaterial(Shader) then create a DontSave material.
 * OnEnable reinstalls it after re-enables and OnDisable restores the original. Inspector edits,
 * render callbacks and animation changes call the subclass's UpdateShader, with _isDirty marking
 * parameter changes not yet applied.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TORTEVIO.Filters2D
{
	[ExecuteInEditMode, DisallowMultipleComponent]
	public abstract class AFilter : MonoBehaviour
	{
		/// <summary>
		/// The values match Unity's CompareFunction numbering, so a subclass can pass them straight
		/// to a stencil comparison property.
		/// </summary>
		protected enum uiStencilComparaisonFuncitonValue
		{
			ALWAYS 		 = 8,
			NEVER 		 = 1,
			LESS 		 = 2,
			EQUAL 		 = 3,
			LESS_EQUAL 	 = 4,
			GREATER 	 = 5,
			NOT_EQUAL 	 = 6,
			GREATER_EQUAL= 7,
		}

		/// <summary>
		/// Shared by all instances; looked up once and used to build a fallback when no original
		/// material was recorded.
		/// </summary>
		protected static Shader defaultSpriteShader;
		protected Renderer _renderer;
		protected Camera _camera;
		protected MaskableGraphic _maskableGraphic;
		protected bool _started;
		protected bool _isUIElement;
		protected bool _isCameraFilter;

		[SerializeField, HideInInspector]
		protected Material _customMaterial;
		[SerializeField, HideInInspector]
		protected Material _oldMaterial;
		protected Material _cameraMaterial;

		protected bool _isDirty = true;

		protected virtual void OnEnable()
		{
			// The first enable comes before Start, which does the setup itself.
			if (!_started)
				return;
			
			if (!_isCameraFilter)
				SetupSpriteMaterial();
			else
				SetupCameraMaterial();
		}

		protected virtual void Start()
		{
			if (!_started)
			{
				Setup();

				if (!_isCameraFilter)
					SetupSpriteMaterial();
				else
					SetupCameraMaterial();

				_started = true;
			}
		}

		protected virtual void OnValidate()
		{
			_isDirty = true;
			UpdateShader();
		}

		protected virtual void OnDisable()
		{
			if (!_isCameraFilter)
				ResetSpriteMaterial();
			else
				ResetCameraMaterial();
		}

		protected virtual void OnDestroy()
		{
			// Materials made with DontSave outlive scene loads, so the ones this component created
			// are destroyed here.
			if (_customMaterial != null)
				DestroyImmediate(_customMaterial);
			if (_cameraMaterial != null)
				DestroyImmediate(_cameraMaterial);

			_started = false;
		}

		protected virtual void OnRenderImage(RenderTexture src, RenderTexture dest)
		{
			// Without a camera material the image passes through unchanged; parameter changes
			// pushed after the blit show on the next frame.
			if (_cameraMaterial)
			{
				Graphics.Blit(src, dest, _cameraMaterial);
				UpdateShader();
			}
			else
			{
				Graphics.Blit(src, dest);
			}
		}

		protected virtual void OnWillRenderObject()
		{
			UpdateShader();
		}

		protected virtual void OnDidApplyAnimationProperties()
		{
			_isDirty = true;
			// UI graphics get no OnWillRenderObject call, so animated UI values are pushed here
			// instead.
			if (_isUIElement)
				UpdateShader();
		}

		protected virtual void Setup()
		{
			_isCameraFilter = (_camera = GetComponent<Camera>()) != null;
			
			if (!_isCameraFilter)
			{
				if(!defaultSpriteShader)
					defaultSpriteShader = Shader.Find("Sprites/Default");

				// A UI graphic takes precedence; the renderer is only looked up when none is
				// present.
				if ((_maskableGraphic = GetComponent<MaskableGraphic>()))
					_isUIElement = true;
				else
					_renderer = GetComponent<Renderer>();

				_oldMaterial = _isUIElement ? _maskableGraphic.defaultMaterial : _renderer.sharedMaterial;
			}
		}

		protected abstract void UpdateShader();

		public abstract void CopyEffect(AFilter from);

		protected virtual void SetupSpriteCustomMaterial(Shader shader)
		{
			_customMaterial = new Material(shader) { hideFlags = HideFlags.DontSave };

			if (_isUIElement)
				_maskableGraphic.material = _customMaterial;
			else
				_renderer.sharedMaterial = _customMaterial;
		}

		protected virtual void SetupSpriteMaterial()
		{
			if (!_started)
			{
				Start();
				return;
			}
			
			if (!_isCameraFilter)
			{
				if (_isUIElement)
					_maskableGraphic.material = _customMaterial;
				else
					_renderer.sharedMaterial = _customMaterial;
			}
		}

		protected virtual void ResetSpriteMaterial()
		{
			if (!_isCameraFilter)
			{
				if (_maskableGraphic || _renderer)
				{
					if (_isUIElement)
						_maskableGraphic.material = _maskableGraphic.defaultMaterial;
					else
					{
						// With nothing recorded, a plain Sprites/Default material is made to
						// replace the filter material.
						if (_oldMaterial == null)
							_oldMaterial = new Material(defaultSpriteShader);
						_renderer.sharedMaterial = _oldMaterial;
					}
				}
			}
		}

		protected virtual void SetupCameraMaterial(Shader shader)
		{
			_cameraMaterial = new Material(shader) { hideFlags = HideFlags.DontSave };
			_cameraMaterial.SetInt("_Cull", 0);
			_cameraMaterial.SetInt("_ZWrite", -6000);
			_cameraMaterial.SetInt("_ZTest", (int)UnityEngine.Rendering.CompareFunction.Always);
		}

		protected virtual void SetupCameraMaterial()
		{
			UpdateShader();
		}

		/// <summary>
		/// Nothing to restore: a disabled component no longer receives OnRenderImage.
		/// </summary>
		protected virtual void ResetCameraMaterial()
		{
			
		}
	}
}

/*
 * Draws the target sprite through a child renderer instead of the target itself, so a material can
 * rotate and shrink it from per-renderer values. OnEnable creates the hidden, unsaved child when
 * none is assigned and turns the target renderer off, and OnDisable destroys the child. Each
 * Update copies the sprite, color, flips, material and sorting to the child and passes the
 * rotation angle, pivot center, sprite rect and shrink through a property block. GetShrinkedPixels
 * is a separate integer calculation from two public fields.
 */
using UnityEngine;
[RequireComponent(typeof(SpriteRenderer))]
[ExecuteInEditMode]
public class PixelShrinkSprite : MonoBehaviour {
	public bool Visible = true;
    public SpriteRenderer targetRenderer;
    public SpriteRenderer rotationRenderer;
	public float shrink = 1f;
	public float shrinkIncrement;
	public float sortingMapScale;
    public float dialogueYOffsetIncrement;
	private MaterialPropertyBlock propBlock;
	private Sprite Sprite { get { return targetRenderer.sprite; } }

	void OnEnable() {
		propBlock = new MaterialPropertyBlock();
		if (!rotationRenderer) {
			GameObject rotationObject = new GameObject("RotationSprite", typeof(SpriteRenderer));
			rotationObject.transform.parent = transform;
			rotationObject.transform.localPosition = Vector3.zero;
			rotationObject.transform.localScale = Vector3.one;
			rotationObject.transform.localRotation = Quaternion.identity;
			rotationRenderer = rotationObject.GetComponent<SpriteRenderer>();
			// HideAndDontSave keeps the helper out of the hierarchy and out of saved scenes, so
			// OnDisable has to destroy it itself.
			rotationObject.hideFlags = HideFlags.HideAndDontSave;
		}

		if (!targetRenderer)
			targetRenderer = GetComponent<SpriteRenderer>();
		if (targetRenderer) targetRenderer.enabled=false;
	}

	void OnDisable() {
		if (rotationRenderer) {
			// Destroy is used in play mode; in edit mode, where this component also runs,
			// DestroyImmediate is needed instead.
			if (Application.isPlaying) {
				Destroy(rotationRenderer.gameObject);
			} else {
				DestroyImmediate(rotationRenderer.gameObject);
			}
		}
	}

	void Update() {
		if (!targetRenderer || !rotationRenderer || !targetRenderer.sprite || !targetRenderer.sharedMaterial) return;

		Vector2 center = Sprite.pivot + Sprite.rect.position;
		Vector4 spriteRect = new Vector4(Sprite.rect.x, Sprite.rect.y, Sprite.textureRect.width, Sprite.textureRect.height);

		rotationRenderer.GetPropertyBlock(propBlock);
		// True when an odd number of the four flips holds (flipX, flipY, negative x scale,
		// negative y scale); for example flipX together with a negative x scale cancel out and the
		// angle keeps its sign.
		bool flipped = targetRenderer.flipX ^ targetRenderer.flipY ^ ((targetRenderer.transform.lossyScale.x < 0) ^
                                                                      (targetRenderer.transform.lossyScale.y < 0));
		propBlock.SetFloat("_Angle", transform.rotation.eulerAngles.z * (flipped ? -1 : 1));
		propBlock.SetFloat("_CenterX", center.x);
		propBlock.SetFloat("_CenterY", center.y);
		propBlock.SetVector("_SpriteRect", spriteRect);
		propBlock.SetFloat("_Shrink", shrink);
		rotationRenderer.SetPropertyBlock(propBlock);

		rotationRenderer.sprite = Sprite;
		rotationRenderer.color = targetRenderer.color;
		rotationRenderer.flipX = targetRenderer.flipX;
		rotationRenderer.flipY = targetRenderer.flipY;
		rotationRenderer.sharedMaterial = targetRenderer.sharedMaterial;
		rotationRenderer.sortingLayerID = targetRenderer.sortingLayerID;
		rotationRenderer.sortingOrder = targetRenderer.sortingOrder;
		rotationRenderer.enabled = Visible;
	}

	public int GetShrinkedPixels(){
		int minShrink =(int)Mathf.Round(sortingMapScale);
		// Example: sortingMapScale 80.4 rounds to 80, and with dialogueYOffsetIncrement 0.5 this
		// gives (100 - 80) * 2 * 0.5 = 20; negative results are clamped to 0 below.
		int shrinkedPixel=(int)Mathf.Round((100-minShrink)*2f* dialogueYOffsetIncrement);
		if(shrinkedPixel<0){
			return 0;
		}else {
			return shrinkedPixel;
		}
	}

}

/*
 * Pixelates a sprite, UI image or camera image by writing a pixel size to a filter material. Start
 * sets up the material once for the mode this filter is in, then UpdateShader writes values while
 * the dirty flag is set: UI gets stencil values and the pixel size, sprites also get their
 * normalized rect and pivot, and cameras only the pixel size. CopyEffect copies another Pixelate's
 * settings and, when one side is a camera and the other a sprite, converts the pixel size between
 * sprite pixels and screen pixels.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TORTEVIO.Filters2D
{
    [AddComponentMenu("Filters2D/Sprite/Pixelate")]
    public class Pixelate : AFilter
    {
        [SerializeField]
        private Vector2 pixelSize;
        public Vector2 PixelSize { get { return pixelSize; } set { _isDirty = true; pixelSize = value; } }

        [Header("For masked UI")]
        [SerializeField]
        private int stencilID;

        [SerializeField]
        private uiStencilComparaisonFuncitonValue stencilComparaison = uiStencilComparaisonFuncitonValue.ALWAYS;

        protected override void Start()
        {
            if (!_started)
            {
                Setup();

                if(!_isCameraFilter)
                {
                    if (!_isUIElement)
                        SetupSpriteCustomMaterial(Shader.Find("Filters2D/Sprite/Pixelate"));
                    else
                        SetupSpriteCustomMaterial(Shader.Find("Filters2D/UI/Pixelate"));
                }
                else
                    SetupCameraMaterial(Shader.Find("Filters2D/Camera/Pixelate"));

                _started = true;
            }

            UpdateShader();
        }

        protected override void UpdateShader()
        {
            if (!_isDirty)
                return;

            // Without the mode's material, or for UI without its graphic, the dirty flag stays set
            // for a later retry.
            if ((!_isCameraFilter && !_customMaterial) || (_isCameraFilter && !_cameraMaterial) || (_isUIElement && !_maskableGraphic))
                return;

            if(_isUIElement)
            {
                _customMaterial.SetFloat("_Stencil", stencilID);
                _customMaterial.SetFloat("_StencilComp", (float)stencilComparaison);

                _customMaterial.SetVector("_PixelSize", pixelSize);
            }
            else if(!_isCameraFilter)
            {
                var sprite = ((SpriteRenderer)_renderer).sprite;

                // Same texture-UV rect and pivot, and the same packed-atlas correction, as the
                // outline filter uses.
                var rect = new Vector4(sprite.rect.x / sprite.texture.width,
                                    sprite.rect.y / sprite.texture.height,
                                    sprite.rect.width / sprite.texture.width,
                                    sprite.rect.height / sprite.texture.height);

                var pivot = new Vector2(sprite.pivot.x / sprite.texture.width,
                                        sprite.pivot.y / sprite.texture.height);

                // packed texture
                if (sprite.packed && sprite.packingMode == SpritePackingMode.Rectangle)
                {
                    rect = new Vector4(sprite.textureRect.x / sprite.texture.width,
                                        sprite.textureRect.y / sprite.texture.height,
                                        sprite.textureRect.width / sprite.texture.width,
                                        sprite.textureRect.height / sprite.texture.height);

                    // we want the pivot position in the current texture
                    pivot = new Vector2((sprite.pivot.x - sprite.textureRectOffset.x) / sprite.texture.width,
                                        (sprite.pivot.y - sprite.textureRectOffset.y) / sprite.texture.height);
                }

                _customMaterial.SetVector("_PixelSize", PixelSize);
                _customMaterial.SetVector("_Rect", rect);
                _customMaterial.SetVector("_Pivot", pivot);
                
            }
            else if(_isCameraFilter)
                _cameraMaterial.SetVector("_PixelSize", PixelSize);

            _isDirty = false;
        }

        public override void CopyEffect(AFilter from)
        {
            // The setter marks this filter dirty, and the pixel size may be rescaled below.
            PixelSize = ((Pixelate)from).PixelSize;

            stencilID = ((Pixelate)from).stencilID;
            stencilComparaison = ((Pixelate)from).stencilComparaison;

            {
                // The assignment also stores this object's camera in _camera; the branch runs when
                // this filter is on a camera.
                if (_camera = this.GetComponent<Camera>())
                {
                    if(from.GetComponent<Camera>() == null)
                    {
                        Matrix4x4 objectTransform = from.transform.localToWorldMatrix;
                        Matrix4x4 viewTransform = _camera.worldToCameraMatrix;
                        Matrix4x4 projTransform = _camera.projectionMatrix;

                        // Only the [1,1] entry of the combined matrix is used, as the clip-space
                        // height of one unit of the source object.
                        Matrix4x4 modelViewProj = projTransform * viewTransform * objectTransform;
                        var sprite = ((SpriteRenderer)((Pixelate)from)._renderer).sprite;
                        // Screen pixels per sprite pixel: Screen.height * |m11| / (2 *
                        // pixelsPerUnit), since clip space spans 2 units over the screen height;
                        // for example 1080 * 0.2 / (2 * 100) = 1.08.
                        var spriteSizeScreenRatio = Screen.height / (2.0f * sprite.pixelsPerUnit / Mathf.Abs(modelViewProj[1, 1]));
                        
                        // Copying from a sprite to a camera multiplies, turning sprite pixels into
                        // screen pixels.
                        PixelSize *= spriteSizeScreenRatio;
                    }
                }
                else
                {
                    var fromCamera = from.GetComponent<Camera>();
                    if(fromCamera != null)
                    {
                        Matrix4x4 objectTransform = this.transform.localToWorldMatrix;
                        Matrix4x4 viewTransform = fromCamera.worldToCameraMatrix;
                        Matrix4x4 projTransform = fromCamera.projectionMatrix;

                        Matrix4x4 modelViewProj = projTransform * viewTransform * objectTransform;
                        var sprite = ((SpriteRenderer)_renderer).sprite;
                        var spriteSizeScreenRatio = Screen.height / (2.0f * sprite.pixelsPerUnit / Mathf.Abs(modelViewProj[1, 1]));

                        // Copying from a camera to a sprite divides, the reverse conversion.
                        PixelSize /= spriteSizeScreenRatio;
                    }
                    else
                    {
                        // Between two non-camera filters the size is scaled by the source's local
                        // scale, component by component.
                        Vector2 fromScale = from.transform.localScale;
                        PixelSize = new Vector2(PixelSize.x * fromScale.x, PixelSize.y * fromScale.y);
                    }
                }
            }
        }
    }
}

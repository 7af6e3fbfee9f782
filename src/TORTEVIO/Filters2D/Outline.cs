/*
 * Draws an outline around a sprite or UI image through a custom material; on a camera it only logs
 * a warning. Start sets up the material once and, for sprites, records the current sprite name.
 * Property setters and sprite changes detected before rendering set the dirty flag, and
 * UpdateShader then writes color, thickness, fill, shifting, the sprite's normalized rect and
 * pivot, the enlarge keyword and, for UI, stencil values.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TORTEVIO.Filters2D
{
    // doesn't work for vertices wich overlap from a surface to an other (with differents textures coordinates)

    [AddComponentMenu("Filters2D/Sprite/Outline")]
    public class Outline : AFilter
    {
        [SerializeField]
        private Color color;
        /// <summary>
        /// Each setter marks the filter dirty so the next UpdateShader pushes the new value.
        /// </summary>
        public Color Color { get { return color; } set { _isDirty = true; color = value; } }

        [Range(0, 20)]
        [SerializeField]
        private float thickness;
        public float Thickness { get { return thickness; } set { _isDirty = true; thickness = value; } }

        [Range(0, 1)]
        [SerializeField]
        private float fill = 1;
        public float Fill { get { return fill; } set { _isDirty = true; fill = value; } }

        [SerializeField]
        private Vector2 shifting;
        public Vector2 Shifting { get { return shifting; } set { _isDirty = true; shifting = value; } }

        [Header("For sprites")]
        [SerializeField]
        private bool enlargeSpriteRenderingArea = true;

        [Header("For masked UI")]
        [SerializeField]
        private int stencilID;

        [SerializeField]
        private uiStencilComparaisonFuncitonValue stencilComparaison = uiStencilComparaisonFuncitonValue.ALWAYS;

        protected override void Start()
        {
            if(!_started)
            {
                Setup();

                if (!_isCameraFilter)
                {
                    if (!_isUIElement)
                    {
                        SetupSpriteCustomMaterial(Shader.Find("Filters2D/Sprite/Outline"));

                        _spriteRenderer = this.GetComponent<SpriteRenderer>();
                        // Records the starting sprite name so OnWillRenderObject can detect later
                        // sprite swaps.
                        _prevAnim = _spriteRenderer.sprite.name;
                    }
                    else
                        SetupSpriteCustomMaterial(Shader.Find("Filters2D/UI/Outline"));
                }

                _started = true;
            }

            UpdateShader();
        }

        protected override void OnValidate()
        {
            // Negative thickness is clamped to 0 before the base validation runs.
            if(thickness < 0)
                thickness = 0;

            base.OnValidate();
        }

        private SpriteRenderer _spriteRenderer;
        private string _prevAnim = string.Empty;

        /// <summary>
        /// For sprites, a change of sprite name, such as a new animation frame, marks the rect and
        /// pivot stale; this check runs before the base call.
        /// </summary>
        protected override void OnWillRenderObject()
        {
            if(!_isUIElement)
            {
                // sprite changed !
                if (_spriteRenderer && _prevAnim != _spriteRenderer.sprite.name)
                {
                    _isDirty = true;
                    _prevAnim = _spriteRenderer.sprite.name;
                }
            }

            base.OnWillRenderObject();
        }

        protected override void UpdateShader()
        {
            if (!_isDirty)
                return;

            if (_isCameraFilter)
            {
                Debug.LogWarning("Can't add outline to a camera element.", this.gameObject);
                return;
            }

            // Without a material, or for UI without its graphic, the dirty flag stays set and a
            // later call retries.
            if ((!_isCameraFilter && !_customMaterial) || (_isUIElement && !_maskableGraphic))
                return;

            Sprite sprite;

            if (_isUIElement)
            {
                // UI mode casts the graphic to Image, so it must be an Image to supply a sprite.
                sprite = ((Image)_maskableGraphic).sprite;

                _customMaterial.SetFloat("_Stencil", stencilID);
                _customMaterial.SetFloat("_StencilComp", (float)stencilComparaison);
            }
            else
                sprite = ((SpriteRenderer)_renderer).sprite;

            // Rect and pivot are in texture UVs; for example a rect starting at x 64 in a 256
            // pixel wide texture gives 0.25.
            var rect = new Vector4(sprite.rect.x / sprite.texture.width,
                                  sprite.rect.y / sprite.texture.height,
                                  sprite.rect.width / sprite.texture.width,
                                  sprite.rect.height / sprite.texture.height);

            var pivot = new Vector2(sprite.pivot.x / sprite.texture.width,
                                    sprite.pivot.y / sprite.texture.height);

            // packed texture
            if (sprite.packed && sprite.packingMode == SpritePackingMode.Rectangle)
            {
                // With rectangle packing the sprite sits at textureRect inside the atlas, so that
                // rect is used and textureRectOffset is removed from the pivot to measure it from
                // there; for example pivot x 32, offset 8, width 512 gives 24 / 512 = 0.046875.
                rect = new Vector4(sprite.textureRect.x / sprite.texture.width,
                                       sprite.textureRect.y / sprite.texture.height,
                                       sprite.textureRect.width / sprite.texture.width,
                                       sprite.textureRect.height / sprite.texture.height);

                // we want the pivot position in the current texture
                pivot = new Vector2((sprite.pivot.x - sprite.textureRectOffset.x) / sprite.texture.width, 
                                    (sprite.pivot.y - sprite.textureRectOffset.y) / sprite.texture.height);
            }

            _customMaterial.SetColor("_Color", Color);
            _customMaterial.SetFloat("_Thickness", Thickness);
            _customMaterial.SetFloat("_Fill", Fill);
            _customMaterial.SetVector("_Rect", rect);
            _customMaterial.SetVector("_Pivot", pivot);
            _customMaterial.SetVector("_Shifting", Shifting);

            // The keyword is set or cleared to match the field each time values are written.
            if(enlargeSpriteRenderingArea)
                _customMaterial.EnableKeyword("_ENLARGE_RENDER_AREA_ON");
            else
                _customMaterial.DisableKeyword("_ENLARGE_RENDER_AREA_ON");

            _isDirty = false;
        }

        public override void CopyEffect(AFilter from)
        {
            // Assigning through the properties marks this filter dirty; the remaining fields are
            // plain copies.
            Color = ((Outline)from).Color;
            Thickness = ((Outline)from).Thickness;
            Shifting = ((Outline)from).Shifting;
            Fill = ((Outline)from).Fill;

            enlargeSpriteRenderingArea = ((Outline)from).enlargeSpriteRenderingArea;

            stencilID = ((Outline)from).stencilID;
            stencilComparaison = ((Outline)from).stencilComparaison;
        }
    }
}

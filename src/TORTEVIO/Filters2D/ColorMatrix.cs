/*
 * Builds one color matrix from an ordered list of adjustments and sends it to a sprite, UI or
 * camera material. Start creates the material once, picking the shader by where the filter sits,
 * then calls UpdateShader. Public edits only change the list and set the dirty flag; UpdateShader
 * does the work only while that flag is set, rebuilding each enabled adjustment's matrix and
 * folding them in list order into the stored matrix before writing it to the material. CopyEffect
 * clones another filter's list and stencil settings.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TORTEVIO.Filters2D
{
    [AddComponentMenu("Filters2D/Sprite/ColorMatrix")]
    public class ColorMatrix : AFilter
    {
        [SerializeField]
        [HideInInspector]
        private ColorMatrix4x5 colorMatrix;

        [HideInInspector]
        public List<ColorMatrixAdjustment> adjustments = new List<ColorMatrixAdjustment>();

        [Header("For masked UI")]
        [SerializeField]
        private int stencilID;

        [SerializeField]
        private uiStencilComparaisonFuncitonValue stencilComparaison = uiStencilComparaisonFuncitonValue.ALWAYS;

        protected override void Start()
        {
            // The _started guard makes setup run once even if Start is called again; UpdateShader
            // still runs on every call.
            if (!_started)
            {
                Setup();

                // A missing serialized matrix starts as identity, so Clear and UpdateShader, which
                // call ToIdentity on it, have an instance to work on.
                if (colorMatrix == null)
                    colorMatrix = ColorMatrix4x5.Identity();

                if (!_isCameraFilter)
                {
                    if (!_isUIElement)
                        SetupSpriteCustomMaterial(Shader.Find("Filters2D/Sprite/ColorMatrix"));
                    else
                        SetupSpriteCustomMaterial(Shader.Find("Filters2D/UI/ColorMatrix"));
                }
                else
                    SetupCameraMaterial(Shader.Find("Filters2D/Camera/ColorMatrix"));

                _started = true;
            }

            UpdateShader();
        }

        /// <summary>
        /// Replaces the list with clones of the preset's entries rather than the entries
        /// themselves.
        /// </summary>
        public void SetPreset(ColorMatrixPreset newPreset)
        {
            adjustments.Clear();
            ColorMatrixPreset.CloneAdjustmentsList(newPreset.Adjustments, adjustments);
            _isDirty = true;
        }

        public void Clear()
        {
            adjustments.Clear();
            colorMatrix.ToIdentity();
            _isDirty = true;
        }

        /// <summary>
        /// Each call appends one more USER adjustment, so repeated calls stack, and UpdateShader
        /// keeps this matrix as built here rather than regenerating it from floatValue.
        /// </summary>
        public void ApplyHue(float value = 0)
        {
            var hueMat = ColorMatrix4x5.Identity();
            ColorMatrix4x5.createHueMatrix(value, hueMat);

            adjustments.Add(new ColorMatrixAdjustment { type = ColorMatrixAdjustmentType.USER, colorMatrix = hueMat });
            _isDirty = true;
        }

        public void ApplyContrast(float value = 0)
        {
            var contrastMat = ColorMatrix4x5.Identity();
            ColorMatrix4x5.createContrastMatrix(value, contrastMat);

            adjustments.Add(new ColorMatrixAdjustment { type = ColorMatrixAdjustmentType.USER, colorMatrix = contrastMat });
            _isDirty = true;
        }

        public void ForceUpdate()
        {
            _isDirty = true;
        }

        protected override void UpdateShader()
        {
            if (!_isDirty)
                return;

            // Nothing is written until the material for the current mode exists, and for UI until
            // the graphic is known; the dirty flag stays set, so a later call retries.
            if ((!_isCameraFilter && !_customMaterial) || (_isCameraFilter && !_cameraMaterial) || (_isUIElement && !_maskableGraphic))
                return;

            // concat color matrix
            {
                // Reset before folding, so with no enabled adjustments the identity matrix is what
                // gets sent.
                colorMatrix.ToIdentity();
                int matrixOrder = 0;

                foreach (var adjustment in adjustments)
                {
                    if (!adjustment.enabled)
                        continue;

                    // first matrix defines lum or not
                    // second + are multiplicate with first defining lum
                    bool usingLum = true;

                    // Built-in types rebuild their matrix from floatValue or colorValue on every
                    // pass, so edits to those values take effect here; USER matrices are kept as
                    // they are.
                    switch (adjustment.type)
                    {
                        case ColorMatrixAdjustmentType.HUE:
                            ColorMatrix4x5.createHueMatrix(adjustment.floatValue, adjustment.colorMatrix);
                            break;

                        case ColorMatrixAdjustmentType.SATURATION:
                            ColorMatrix4x5.createSaturationMatrix(adjustment.floatValue, adjustment.colorMatrix);
                            break;

                        case ColorMatrixAdjustmentType.CONTRAST:
                            ColorMatrix4x5.createContrastMatrix(adjustment.floatValue, adjustment.colorMatrix);
                            break;

                        case ColorMatrixAdjustmentType.BRIGHTNESS:
                            ColorMatrix4x5.createBrightnessMatrix(adjustment.floatValue, adjustment.colorMatrix);
                            break;

                        case ColorMatrixAdjustmentType.TINT:
                            ColorMatrix4x5.createTintMatrix(adjustment.colorValue, adjustment.colorMatrix);
                            break;

                        case ColorMatrixAdjustmentType.INVERT:
                            ColorMatrix4x5.createInvertMatrix(true, adjustment.colorMatrix);
                            break;

                        case ColorMatrixAdjustmentType.COLOR:
                            ColorMatrix4x5.createSolidColorMatrix(adjustment.colorValue, adjustment.colorMatrix);
                            break;

                        case ColorMatrixAdjustmentType.USER:
                            // nothing to do...
                            break;
                    }

                    // usingLum is always true here, so the first enabled adjustment is copied in
                    // and each later one is combined by Multiply; reordering the list can change
                    // the result.
                    if (matrixOrder == 0 || !usingLum)
                        colorMatrix = ColorMatrix4x5.Copy(adjustment.colorMatrix, colorMatrix);
                    else
                        colorMatrix = ColorMatrix4x5.Multiply(adjustment.colorMatrix, colorMatrix);

                    matrixOrder++;
                }

                SetShaderMatrix(colorMatrix, _isCameraFilter ? _cameraMaterial : _customMaterial);

                // UI materials also get the stencil reference and comparison so the filtered
                // element can take part in masking.
                if (_isUIElement)
                {
                    _customMaterial.SetFloat("_Stencil", stencilID);
                    _customMaterial.SetFloat("_StencilComp", (float)stencilComparaison);
                }
            }

            // Cleared only after all values are written, so an early return above leaves the work
            // pending.
            _isDirty = false;
        }

        private void SetShaderMatrix(ColorMatrix4x5 matrix, Material mat)
        {
            if (!mat) return;

            // The shader receives the same matrix twice: as its 4x4 part, and as four row vectors
            // without offsets plus four separate offsets.
            mat.SetMatrix("_ColorMatrix", ColorMatrix4x5.CropTo44(matrix));

            mat.SetVector("_MatR", ColorMatrix4x5.GetRowNoOffset(matrix, 0));
            mat.SetVector("_MatG", ColorMatrix4x5.GetRowNoOffset(matrix, 1));
            mat.SetVector("_MatB", ColorMatrix4x5.GetRowNoOffset(matrix, 2));
            mat.SetVector("_MatA", ColorMatrix4x5.GetRowNoOffset(matrix, 3));

            // Indices 4, 9, 14 and 19 are the fifth entries of rows 0 to 3 when the 20 values are
            // read as four rows of five.
            mat.SetFloat("_Offset_R", matrix[4]);
            mat.SetFloat("_Offset_G", matrix[9]);
            mat.SetFloat("_Offset_B", matrix[14]);
            mat.SetFloat("_Offset_A", matrix[19]);
        }

        /// <summary>
        /// Casts from to ColorMatrix, so it must be that filter type. The adjustments are cloned
        /// into a fresh list and the stencil settings copied; unlike SetPreset, no dirty flag is
        /// set here.
        /// </summary>
        public override void CopyEffect(AFilter from)
        {
            adjustments = new List<ColorMatrixAdjustment>();
            ColorMatrixPreset.CloneAdjustmentsList(((ColorMatrix)from).adjustments, adjustments);

            stencilID = ((ColorMatrix)from).stencilID;
            stencilComparaison = ((ColorMatrix)from).stencilComparaison;
        }
    }
}

/*
 * Stores a serialized list of color matrix adjustments as an asset, and copies such lists by
 * clearing the target and adding a clone of each source entry.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TORTEVIO.Filters2D
{
    // just a wrap around a list to "store" preset as shader/gameobject asset
    [System.Serializable]
    public class ColorMatrixPreset : ScriptableObject
    {
        [SerializeField]
        private List<ColorMatrixAdjustment> adjustments = new List<ColorMatrixAdjustment>();
        public List<ColorMatrixAdjustment> Adjustments { get { return adjustments; } }

        public static void CloneAdjustmentsList(List<ColorMatrixAdjustment> from, List<ColorMatrixAdjustment> to)
        {
            // Because the target is cleared first, passing the same list as both arguments leaves
            // it empty.
            to.Clear();
            foreach(var a in from)
                to.Add(a.Clone());
        }
    }
}

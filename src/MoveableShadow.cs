using UnityEngine;

namespace GalaxyPixelEngine
{
    /// <summary>
    /// Base for shadows that are placed from the player's position instead of following a sprite.
    /// Subclasses compute x_comp and z_comp from these settings each frame, then copy the sprite.
    /// </summary>
    public class MoveableShadow : FakeShadow
    {
        public float xCompensation;
        public float zCompensation;
        public float zOnXInfluence;
        public float zMultiplier;
        public float xMultiplier;
        public int xDirection;
        public Vector3 offsetCorrection;
        public Vector3 offsetFineTuning;

        protected float x_comp;
        protected float z_comp;
    }
}

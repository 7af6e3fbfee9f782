/*
 * Runs the assigned shader as a full-screen pass over the camera image, giving it the screen width
 * and height once at Start through the resolution vector.
 */
using UnityEngine;

namespace TORTEVIO.Filters2D.ShadersTests
{
    public class testFloatDecimalPrecision : MonoBehaviour
    {
        protected Material _cameraMaterial;

        public Shader shader;

        void Start()
        {
            _cameraMaterial = new Material(shader);
            _cameraMaterial.SetVector("resolution", new Vector4(Screen.width, Screen.height, 0, 0));
        }

        void Update()
        {
        }

        protected virtual void OnRenderImage(RenderTexture src, RenderTexture dest)
        {
            Graphics.Blit(src, dest, _cameraMaterial);
        }
    }
}

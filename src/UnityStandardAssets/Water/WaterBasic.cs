/*
 * Each frame, in the editor too, scrolls the water material's waves: WaveSpeed times time over
 * twenty times _WaveScale, wrapped into 0 to 1, goes to _WaveOffset.
 */
using UnityEngine;

namespace UnityStandardAssets.Water
{
    [ExecuteInEditMode]
    public class WaterBasic : MonoBehaviour
    {
        void Update()
        {
            Renderer renderer = GetComponent<Renderer>();
            if (!renderer) return;

            // Editing the shared material scrolls every renderer using it together.
            Material mat = renderer.sharedMaterial;
            if (!mat) return;

            Vector4 waveSpeed = mat.GetVector("WaveSpeed");
            float waveScale = mat.GetFloat("_WaveScale");

            float t = Time.time / 20.0f;

            Vector4 offsetClamped = waveSpeed * (t * waveScale);
            // Repeat wraps each component, so 2.3 becomes 0.3.
            Vector4 offset = new Vector4(
                Mathf.Repeat(offsetClamped.x, 1.0f),
                Mathf.Repeat(offsetClamped.y, 1.0f),
                Mathf.Repeat(offsetClamped.z, 1.0f),
                Mathf.Repeat(offsetClamped.w, 1.0f)
                );
            mat.SetVector("_WaveOffset", offset);
        }
    }
}

/*
 * Scrolls the first material's main texture sideways at 0.2 offset units per second, one full
 * texture repeat every 5 seconds.
 */
using UnityEngine;

public class ScrollUV : MonoBehaviour
{
    void Update ()
    {
        MeshRenderer mesh_renderer = GetComponent<MeshRenderer>();
        Material material = mesh_renderer.materials[0];
        Vector2 offset = material.mainTextureOffset;
        offset.x+=Time.deltaTime / 5;
        material.mainTextureOffset = offset;
    }
}

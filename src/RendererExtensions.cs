using UnityEngine;

public static class RendererExtensions
{
    /// <summary>
    /// True when the renderer's bounds lie in the camera's view frustum.
    /// </summary>
    public static bool IsVisibleFrom(this Renderer renderer, Camera camera)
    {
        Plane[] planes = GeometryUtility.CalculateFrustumPlanes(camera);
        return GeometryUtility.TestPlanesAABB(planes, renderer.bounds);
    }
}

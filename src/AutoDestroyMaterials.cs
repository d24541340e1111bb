using UnityEngine;

/// <summary>
/// Put on battle characters and effects made from prefabs: when the object goes, the assets
/// (material copies) it no longer needs are released.
/// </summary>
public class AutoDestroyMaterials : MonoBehaviour
{
    private void OnDestroy()
    {
        Resources.UnloadUnusedAssets();
    }
}
